using System;
using System.Runtime.InteropServices;
using BraleLix.ZENLELIX;

namespace BraleLix.Util
{
    /// <summary>
    /// Byte-array string helpers, reached elsewhere through the Convert alias.
    /// </summary>
    public class Convert
    {
        /// <summary>
        /// The text before the first NUL byte (or of the whole array), read as UTF-8.
        /// </summary>
        public static string StringFromBytes(byte[] bytes)
        {
            var length = Array.IndexOf(bytes, (byte) 0);
            return System.Text.Encoding.UTF8.GetString(bytes, 0, length < 0 ? bytes.Length : length);
        }

        /// <summary>
        /// Frees the old native UTF-8 text when its wrapper owns it and returns a native copy of
        /// value that the caller then owns (null gives a null pointer).
        /// </summary>
        internal static IntPtr ReplaceUTF8(IntPtr old, bool ownsOld, string value)
        {
            if (ownsOld)
                Marshal.FreeCoTaskMem(old);
            return Marshal.StringToCoTaskMemUTF8(value);
        }
    }
}
