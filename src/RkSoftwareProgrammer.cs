using System;
using System.Collections.Generic;
using System.Linq;
using static Server.GlobalVariables;

namespace Server
{
    /// <summary>
    /// Writes the files of an .rks package into the RK robot's flash buffer through its loader.
    /// Loader commands go out as API packets with the loader's own ids; the loader answers in raw
    /// bytes, which the link reads in programmer mode.
    /// </summary>
    public class RkSoftwareProgrammer
    {
        /// <summary>
        /// Every result above Success is a failure.
        /// </summary>
        public enum RkSoftwareProgrammerResultType
        {
            Already_updated,
            Success,
            No_response,
            Write_failed,
            Verify_failed
        }

        #region Loader protocol
        public const byte LOADER_START = 0x40;
        /// <summary>
        /// Data: the flash-buffer offset (4 bytes, big-endian), then the bytes to write there.
        /// </summary>
        public const byte LOADER_WRITE = 0x41;
        /// <summary>
        /// Data: offset and size (4 bytes each, big-endian); the answer is the range's CRC-32 in 4
        /// bytes, big-endian.
        /// </summary>
        public const byte LOADER_CRC = 0x42;
        public const byte LOADER_FINISH = 0x43;
        public const byte LOADER_ACKNOWLEDGE = 0x79;
        public const byte LOADER_REFUSE = 0x1F;
        /// <summary>
        /// Bytes written by one command, so that a packet stays under its one-byte size.
        /// </summary>
        public const int WRITE_CHUNK_SIZE = 128;
        #endregion Loader protocol

        public CommunicationDevice Communication_device;

        public RkSoftwareProgrammer(ref CommunicationDevice communication_device)
        {
            Communication_device = communication_device;
        }

        private static byte[] Big_endian(params int[] values)
        {
            return values.SelectMany(value => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }).ToArray();
        }

        /// <summary>
        /// Sends a loader command and reads its answer of count bytes; null when it does not come.
        /// </summary>
        private byte[] Loader_command(byte command, byte[] data, int count)
        {
            if (!Communication_device.Send_api_message(command, data))
                return null;
            List<byte> answer = new List<byte>();
            while (answer.Count < count)
            {
                byte[] received = Communication_device.Receive(Manager.LONG_TIME_FOR_ROBOT_RESPONSE);
                if (received == null)
                    return null;
                answer.AddRange(received);
            }
            return answer.ToArray();
        }

        private bool Loader_acknowledged(byte command, byte[] data = null)
        {
            byte[] answer = Loader_command(command, data, 1);
            return answer != null && answer[0] == LOADER_ACKNOWLEDGE;
        }

        private uint? Loader_crc(int offset, int size)
        {
            byte[] answer = Loader_command(LOADER_CRC, Big_endian(offset, size), 4);
            return answer == null ? (uint?)null : (uint)(answer[0] << 24 | answer[1] << 16 | answer[2] << 8 | answer[3]);
        }

        public bool Start_dfu()
        {
            return Loader_acknowledged(LOADER_START);
        }

        /// <summary>
        /// Writes the file's bytes at its flash-buffer offset. Without force, a range whose CRC
        /// already matches the file is left as it is; with verify, the CRC is checked after
        /// writing.
        /// </summary>
        public RkSoftwareProgrammerResultType Download_to_flash_buffer(Packer.Fw_file fw_file, byte[] rks_data, bool force, bool verify)
        {
            if (!force)
            {
                uint? crc = Loader_crc(fw_file.fbuff_offset, fw_file.size);
                if (crc == null)
                    return RkSoftwareProgrammerResultType.No_response;
                if (crc == fw_file.crc)
                    return RkSoftwareProgrammerResultType.Already_updated;
            }
            for (int written = 0; written < fw_file.size; written += WRITE_CHUNK_SIZE)
            {
                byte[] chunk = rks_data.Skip(fw_file.data_offset + written).Take(Math.Min(WRITE_CHUNK_SIZE, fw_file.size - written)).ToArray();
                byte[] answer = Loader_command(LOADER_WRITE, Big_endian(fw_file.fbuff_offset + written).Concat(chunk).ToArray(), 1);
                if (answer == null)
                    return RkSoftwareProgrammerResultType.No_response;
                if (answer[0] != LOADER_ACKNOWLEDGE)
                    return RkSoftwareProgrammerResultType.Write_failed;
            }
            if (verify && Loader_crc(fw_file.fbuff_offset, fw_file.size) != fw_file.crc)
                return RkSoftwareProgrammerResultType.Verify_failed;
            return RkSoftwareProgrammerResultType.Success;
        }

        /// <summary>
        /// Ends the loader, which then starts the new firmware.
        /// </summary>
        public bool Finish_dfu()
        {
            return Loader_acknowledged(LOADER_FINISH);
        }

        public string Prepare_user_result_info(Dictionary<PackerFile.PackerTargetType, RkSoftwareProgrammerResultType> results)
        {
            return string.Join(Environment.NewLine, results.Select(result => result.Key + ": " + result.Value));
        }
    }
}
