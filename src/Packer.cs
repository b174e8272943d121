using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Server
{
    /// <summary>
    /// Builds and reads the .rks firmware packages that the RK robot's loader takes. A package is
    /// "RKS", its name, the count of files, one entry per file (target, MCU, flash-buffer offset,
    /// target offset, version, data offset after the entries, size, CRC-32), then the files'
    /// data; numbers are little-endian.
    /// </summary>
    public static class Packer
    {
        private static readonly byte[] RKS_HEADER = Encoding.ASCII.GetBytes("RKS");

        public class Fw_file
        {
            public int target;
            public string mcu;
            public int fbuff_offset;
            public int target_offset;
            public int version_major;
            public int version_minor;
            public int version_patch;
            /// <summary>
            /// Where the file's data starts in the package.
            /// </summary>
            public int data_offset;
            public int size;
            public uint crc;
        }

        /// <summary>
        /// Converts an Intel HEX file (data, end of file and extended linear address records) into
        /// "path without extension".bin, from its lowest address to its highest; gaps are 0xFF. A
        /// record whose checksum is wrong throws.
        /// </summary>
        public static void Convert_hex_file_to_bin_file(string hex_path)
        {
            SortedDictionary<long, byte> memory = new SortedDictionary<long, byte>();
            long extended_address = 0;
            foreach (string line in File.ReadLines(hex_path).Select(text => text.Trim()).Where(text => text.StartsWith(":")))
            {
                byte[] record = Enumerable.Range(0, (line.Length - 1) / 2).Select(index => Convert.ToByte(line.Substring(1 + index * 2, 2), 16)).ToArray();
                if (record.Length < 5 || record.Length != record[0] + 5 || (byte)record.Sum(value => value) != 0)
                    throw new InvalidDataException("Bad HEX record: " + line);
                int address = record[1] << 8 | record[2];
                byte record_type = record[3];
                if (record_type == 0x00)
                {
                    for (int index = 0; index < record[0]; index++)
                        memory[extended_address + address + index] = record[4 + index];
                }
                else if (record_type == 0x01)
                    break;
                else if (record_type == 0x04)
                    extended_address = (long)(record[4] << 8 | record[5]) << 16;
            }
            byte[] bin = new byte[memory.Count == 0 ? 0 : memory.Keys.Last() - memory.Keys.First() + 1];
            for (int index = 0; index < bin.Length; index++)
                bin[index] = 0xFF;
            foreach (KeyValuePair<long, byte> value in memory)
                bin[value.Key - memory.Keys.First()] = value.Value;
            File.WriteAllBytes(Path.ChangeExtension(hex_path, null) + ".bin", bin);
        }

        public static void Packer_rks_file(List<GlobalVariables.PackerFile> files, string rks_path, string package_name)
        {
            List<byte[]> files_data = files.Select(file => File.ReadAllBytes(file.Bin_file)).ToList();
            using (BinaryWriter writer = new BinaryWriter(File.Create(rks_path)))
            {
                writer.Write(RKS_HEADER);
                writer.Write(package_name);
                writer.Write((byte)files.Count);
                int data_offset = 0;
                for (int index = 0; index < files.Count; index++)
                {
                    GlobalVariables.PackerFile file = files[index];
                    writer.Write((byte)file.Target);
                    writer.Write(file.Mcu);
                    writer.Write(file.Fbuff_offset);
                    writer.Write(file.Target_offset);
                    writer.Write((byte)file.Version_major);
                    writer.Write((byte)file.Version_minor);
                    writer.Write((byte)file.Version_patch);
                    writer.Write(data_offset);
                    writer.Write(files_data[index].Length);
                    writer.Write(Crc32(files_data[index], 0, files_data[index].Length));
                    data_offset += files_data[index].Length;
                }
                foreach (byte[] data in files_data)
                    writer.Write(data);
            }
        }

        /// <summary>
        /// The files of a package; empty for anything that is not a whole package with the data
        /// that its entries describe.
        /// </summary>
        public static List<Fw_file> Unpack_fw_info(byte[] rks_data)
        {
            List<Fw_file> fw_files = new List<Fw_file>();
            try
            {
                using (BinaryReader reader = new BinaryReader(new MemoryStream(rks_data)))
                {
                    if (!reader.ReadBytes(RKS_HEADER.Length).SequenceEqual(RKS_HEADER))
                        return new List<Fw_file>();
                    reader.ReadString();
                    int count = reader.ReadByte();
                    for (int index = 0; index < count; index++)
                    {
                        fw_files.Add(new Fw_file
                        {
                            target = reader.ReadByte(),
                            mcu = reader.ReadString(),
                            fbuff_offset = reader.ReadInt32(),
                            target_offset = reader.ReadInt32(),
                            version_major = reader.ReadByte(),
                            version_minor = reader.ReadByte(),
                            version_patch = reader.ReadByte(),
                            data_offset = reader.ReadInt32(),
                            size = reader.ReadInt32(),
                            crc = reader.ReadUInt32()
                        });
                    }
                    int data_start = (int)reader.BaseStream.Position;
                    foreach (Fw_file fw_file in fw_files)
                    {
                        fw_file.data_offset += data_start;
                        if (fw_file.data_offset + fw_file.size > rks_data.Length || Crc32(rks_data, fw_file.data_offset, fw_file.size) != fw_file.crc)
                            return new List<Fw_file>();
                    }
                }
            }
            catch (EndOfStreamException)
            {
                return new List<Fw_file>();
            }
            return fw_files;
        }

        /// <summary>
        /// CRC-32 (IEEE 802.3, reflected, as zip uses it): "123456789" gives 0xCBF43926.
        /// </summary>
        public static uint Crc32(byte[] data, int offset, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int index = offset; index < offset + count; index++)
            {
                crc ^= data[index];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? crc >> 1 ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}
