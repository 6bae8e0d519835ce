namespace TALLENEX.DSTV
{
    /// <summary>
    /// Shared tolerances, field widths and block codes for writing DSTV data; the widths are
    /// character counts of fixed-width output columns.
    /// </summary>
    public static class DstvConstants
    {
        public const double SAMEPOINT = 0.01;
        public const double SAMEANGLE = 0.01;
        public const double SAMEHEIGHT = 0.1;
        public const double SAMERADIUS = 0.01;

        // the acceptable tolerance for a point to be considered the same (applies to both x and y)
        public const double TOLD2 = 0.01;

        /// <summary>
        /// The header always carries this many text information lines, matching the four slots
        /// DstvHeader creates.
        /// </summary>
        public const int NUMBEROFCOMMENTLINES = 4;
        public const int NUMBEROFDECIMALPLACES = 2;
        public const int WIDTHOFCOORDINATEOUTPUT = 9;
        public const int WIDTHOFNONCOORDINATEOUTPUT = 6;
        public const int WIDTHOFSLOTDATA = 7;
        public const int WIDTHOFPOSITIONINSIBLOCK = 8;
        public const int WIDTHOFANGLEINSIBLOCK = 7;
        public const int WIDTHFOFTEXTHEIGHT = 3;
        public const int WIDTHOFWELDPREPOUTPUT = 6;
        /// <summary>
        /// Stamps write this character in place of the usual dimension reference description.
        /// </summary>
        public const string DIMENSIONALREFERENCEFORSTAMPING = "s";

        // the predefined DSTV file blocks for holes and ko and SI (stamping, weld preps) and lines
        public const string AKBLOCKNAME = "AK";
        public const string IKBLOCKNAME = "IK";
        public const string HOLEBLOCKNAME = "BO";
        public const string KOBLOCKNAME = "KO";
        public const string SIBLOCKNAME = "SI";
        public const string SLBLOCKNAME = "SL";
        public const string PUBLOCK = "PU"; // powder scribe block
        public const string KABLOCK = "KA";  // bend block

    }
}
