using System.Globalization;
using TALLENEX.DSTV;

namespace TALLENEX.StruCam
{
    /// <summary>
    /// Fixed-width number fields for DSTV output, written the same way whatever the culture.
    /// </summary>
    public static class Format
    {
        /// <summary>
        /// The value with DstvConstants.NUMBEROFDECIMALPLACES decimals, right-aligned in width
        /// characters; a longer number is not cut.
        /// </summary>
        public static string DblToString(double value, int width, char pad)
        {
            return DblToString(value, width, pad, DstvConstants.NUMBEROFDECIMALPLACES);
        }

        /// <summary>
        /// The value with the given number of decimals, right-aligned in width characters and
        /// filled on the left with pad; a longer number is not cut.
        /// </summary>
        public static string DblToString(double value, int width, char pad, int decimals)
        {
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(width, pad);
        }

        /// <summary>
        /// The value right-aligned in width characters and filled on the left with pad.
        /// </summary>
        public static string IntToString(int value, int width, char pad)
        {
            return value.ToString(CultureInfo.InvariantCulture).PadLeft(width, pad);
        }
    }
}
