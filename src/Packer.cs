using System;
using System.Collections.Generic;

namespace Server
{
    /// <summary>
    /// Builds and reads the .rks firmware packages that the RK robot's loader takes.
    /// </summary>
    public static class Packer
    {
        public class Fw_file
        {
            public int target;
            public string mcu;
            public int fbuff_offset;
            public int target_offset;
            public int version_major;
            public int version_minor;
            public int version_patch;
            public int data_offset;
            public int size;
            public uint crc;
        }

        public static void Convert_hex_file_to_bin_file(string hex_path)
        {
            throw new NotImplementedException();
        }

        public static void Packer_rks_file(List<GlobalVariables.PackerFile> files, string rks_path, string package_name)
        {
            throw new NotImplementedException();
        }

        public static List<Fw_file> Unpack_fw_info(byte[] rks_data)
        {
            throw new NotImplementedException();
        }

        public static uint Crc32(byte[] data, int offset, int count)
        {
            throw new NotImplementedException();
        }
    }
}
