using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public static class GlobalFunctions
    {
        #region Database formats
        /// <summary>
        /// Reads the database list format, where each number is followed by a comma: "3,5," gives
        /// [3, 5] and "" gives an empty list. A non-number throws, and the table loaders catch it.
        /// </summary>
        public static List<int> Convert_db_string_format_to_List_int(string db_string)
        {
            return db_string.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(item => Int32.Parse(item.Trim())).ToList();
        }
        #endregion Database formats

        #region Packet words
        /// <summary>
        /// Packet words are big-endian: array[index] is the high byte.
        /// </summary>
        public static ushort Convert_byte_array_to_ushort_value(byte[] array, int index)
        {
            return (ushort)((array[index] << 8) | array[index + 1]);
        }

        /// <summary>
        /// Reads a word as a signed value in two's complement, so 0xFFFF gives -1.
        /// </summary>
        public static short Convert_ushort_to_short(ushort value)
        {
            return unchecked((short)value);
        }
        #endregion Packet words
    }
}
