// Stand-in for the robot's mainboard, which these machines lack. It answers the API messages that
// the back end sends from its own state: Dummy, Telemetry (battery and state words),
// Eeprom_string_get (version and serial strings), Bit (the results that its caller configured for
// a test id) and Software_Version_Burn, after which it acts as the loader: it stores what is
// written into its flash buffer and answers the CRC of a range, until the loader's finish.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Server;
using static Server.GlobalVariables;

namespace StandIns
{
    public class RobotStandIn : DeviceStandIn
    {
        public class Bit_result
        {
            public int[] Inputs = new int[0];
            public int[] Outputs = new int[0];
            public long Errors;
            public long Warnings;
        }

        /// <summary>
        /// The result word of a BIT that the robot does not know, which it cannot perform.
        /// </summary>
        public const int BIT_NOT_PERFORMED = 0xFFFF;

        public int Battery_voltage = 25000;
        public int State;
        public string Mainboard_version_name = "MB-1.0";
        public string Robot_serial_number = "RS0000000001";
        public string Mainboard_serial_number = "M0000000001";
        public readonly Dictionary<int, Bit_result> Bit_results = new Dictionary<int, Bit_result>();
        public byte[] Flash_buffer = Enumerable.Repeat((byte)0xFF, 0x100000).ToArray();
        public bool Loader_mode;

        public RobotStandIn(string port_name = "ROBOT") : base(port_name)
        {
        }

        protected override void Answer(byte[] written)
        {
            byte message_id = written[3];
            byte[] data = Data(written);
            if (Loader_mode)
            {
                Answer_loader(message_id, data);
                return;
            }
            switch ((API_Device_To_Mainboard_Messages)message_id)
            {
                case API_Device_To_Mainboard_Messages.Dummy:
                    Send_reply(message_id, null);
                    break;
                case API_Device_To_Mainboard_Messages.Software_Version_Burn:
                    Send_reply(message_id, null);
                    Loader_mode = true;
                    break;
                case API_Device_To_Mainboard_Messages.Telemetry:
                    Send_reply(message_id, Words(new[] { Battery_voltage, State }));
                    break;
                case API_Device_To_Mainboard_Messages.Eeprom_string_get:
                    Send_reply(message_id, Encoding.ASCII.GetBytes(Mainboard_version_name + "\0" + Robot_serial_number + "\0" + Mainboard_serial_number + "\0"));
                    break;
                case API_Device_To_Mainboard_Messages.Bit:
                    int test_id = GlobalFunctions.Convert_byte_array_to_ushort_value(data, 0);
                    if (!Bit_results.TryGetValue(test_id, out Bit_result result))
                    {
                        Send_reply(message_id, Words(new[] { BIT_NOT_PERFORMED }));
                        break;
                    }
                    // The result word, the count of the words after it, then the input count, the
                    // errors and warnings as high and low words, the inputs and the outputs.
                    List<int> words = new List<int> { result.Inputs.Length, (int)(result.Errors >> 16), (int)result.Errors, (int)(result.Warnings >> 16), (int)result.Warnings };
                    words.AddRange(result.Inputs.Concat(result.Outputs));
                    Send_reply(message_id, Words(new[] { 0, words.Count }.Concat(words)));
                    break;
            }
        }

        private static int Big_endian(byte[] data, int index)
        {
            return data[index] << 24 | data[index + 1] << 16 | data[index + 2] << 8 | data[index + 3];
        }

        /// <summary>
        /// The loader answers in raw bytes: acknowledge, refuse, or a CRC in 4 bytes.
        /// </summary>
        private void Answer_loader(byte command, byte[] data)
        {
            switch (command)
            {
                case RkSoftwareProgrammer.LOADER_START:
                    Send_raw(RkSoftwareProgrammer.LOADER_ACKNOWLEDGE);
                    break;
                case RkSoftwareProgrammer.LOADER_WRITE:
                    int offset = Big_endian(data, 0);
                    if (offset < 0 || offset + data.Length - 4 > Flash_buffer.Length)
                    {
                        Send_raw(RkSoftwareProgrammer.LOADER_REFUSE);
                        break;
                    }
                    Array.Copy(data, 4, Flash_buffer, offset, data.Length - 4);
                    Send_raw(RkSoftwareProgrammer.LOADER_ACKNOWLEDGE);
                    break;
                case RkSoftwareProgrammer.LOADER_CRC:
                    uint crc = Packer.Crc32(Flash_buffer, Big_endian(data, 0), Big_endian(data, 4));
                    Send_raw((byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc);
                    break;
                case RkSoftwareProgrammer.LOADER_FINISH:
                    Send_raw(RkSoftwareProgrammer.LOADER_ACKNOWLEDGE);
                    Loader_mode = false;
                    break;
                default:
                    Send_raw(RkSoftwareProgrammer.LOADER_REFUSE);
                    break;
            }
        }
    }
}
