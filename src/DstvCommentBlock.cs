/*
 * Reads and writes marker blocks carried in DSTV comment lines, each line starting with "** " and
 * a fixed token. ParseBeginBlock takes the begin line plus the lines after it and sets the block
 * type from the token. It also reads an optional "V<n>" version and, for weld and layout markings,
 * builds a data object from "TOKEN = guid" lines. OutputBlockBounds rebuilds the same text from
 * the type and data, so WriteBlockBounds can write a parsed block back out. The output is a begin
 * line padded with asterisks to 80 characters, its GUID lines, and later an end line. The two
 * small classes at the end hold the GUIDs for each marking type.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace TALLENEX.DSTV
{
    public class DstvCommentBlock : Location
    {
        /// <summary>
        /// Invalid is what ParseLineForBoundaryTokens reports when a line matches no begin or end
        /// token.
        /// </summary>
        public enum Boundary
        {
            Invalid,
            Begin,
            End
        }

        /// <summary>
        /// Invalid marks a line with no known token, or a block whose GUID lines failed to parse;
        /// OutputBlockBounds writes nothing for it.
        /// </summary>
        public enum BlockType
        {
            Invalid,
            WeldMarking,
            LayoutMarking,
            HorizontalHoleGroup,
            VerticalHoleGroup
        }

        /// <summary>
        /// used to identify the type of GUID in a comment line
        /// </summary>
        private enum GuidTokenType
        {
            /// <summary>
            /// Invalid comes back from ParseLineForGuidToken when a line starts with none of the
            /// GuidTokens.
            /// </summary>
            Invalid,
            Weld,
            MainAssembly,
            SecondaryAssembly
        }
        
        /// <summary>
        /// Written after every begin token as " V" + VERSION + " " by AppendVersionNumber.
        /// </summary>
        private const int VERSION = 1;
        private const string COMMENT = "**";
        private const string SPACE = " ";

        /// <summary>
        /// Item1 is the begin token and Item2 the end token; both are matched as prefixes after "**
        /// ", so the version and padding that follow are ignored when matching.
        /// </summary>
        private static Dictionary<BlockType, Tuple<string, string>> BoundaryTokens = new Dictionary<BlockType,Tuple<string,string>>()
        {
            {BlockType.WeldMarking, new Tuple<string, string>("STRUMIS_BEGIN_WELD_MARKING", "STRUMIS_END_WELD_MARKING")}
            ,{BlockType.LayoutMarking, new Tuple<string, string>("STRUMIS_BEGIN_LAYOUT_MARKING", "STRUMIS_END_LAYOUT_MARKING")}
            ,{BlockType.HorizontalHoleGroup, new Tuple<string, string>("STRUMIS_BEGIN_HOLE_GROUP_HORIZONTAL", "STRUMIS_END_HOLE_GROUP_HORIZONTAL")}
            ,{BlockType.VerticalHoleGroup, new Tuple<string, string>("STRUMIS_BEGIN_HOLE_GROUP_VERTICAL", "STRUMIS_END_HOLE_GROUP_VERTICAL")}
        };

        /// <summary>
        /// Each entry is the key of a "** KEY = guid" line in the body of a marking block.
        /// </summary>
        private static Dictionary<GuidTokenType, string> GuidTokens = new Dictionary<GuidTokenType, string>()
        {
            {GuidTokenType.Weld, "WELD_GUID"}
            ,{GuidTokenType.MainAssembly, "PRIMARY_GUID"}
            ,{GuidTokenType.SecondaryAssembly, "SECONDARY_GUID"}
        };

        /// <summary>
        /// Set by ParseBeginBlock or the TypeOfBlock setter; it decides which data class
        /// OutputBlockBounds expects in mBlockData.
        /// </summary>
        private BlockType   mBlockType;
        /// <summary>
        /// Holds a DstvCommentWeldMarkingData for weld markings, a DstvCommentLayoutMarkingData for
        /// layout markings, or null; a mismatch with mBlockType makes OutputBlockBounds return
        /// false.
        /// </summary>
        private object      mBlockData;
        /// <summary>
        /// Stays at its default of 0 unless a begin line carries digits after its version letter.
        /// </summary>
        private int         mVersionNumber;

        /// <summary>
        /// looks at a comment line and determines if it is the begining or ending of a comment block
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool ParseLineForBoundaryTokens(string line, out BlockType blockType, out Boundary boundary)
        {
            // Both outs are reset first, so a line that matches nothing returns false with Invalid
            // in each; a null line throws at StartsWith.
            boundary = Boundary.Invalid;
            blockType = BlockType.Invalid;

            foreach (KeyValuePair<BlockType, Tuple<string, string>> kvp in BoundaryTokens)
            {
                Tuple<string, string> t = kvp.Value;
                // Each type's begin token is tested before its end token, and the first match ends
                // the search; matching is case-sensitive and needs exactly one space after the two
                // asterisks.
                if(line.StartsWith(COMMENT + SPACE + t.Item1))
                {
                    boundary = Boundary.Begin;
                    blockType = kvp.Key;
                    break;
                }
                if (line.StartsWith(COMMENT + SPACE + t.Item2))
                {
                    boundary = Boundary.End;
                    blockType = kvp.Key;
                    break;
                }
            }
            return blockType != BlockType.Invalid;
        }

        /// <summary>
        /// attempts to parse a line of text for the version number of a block
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool ParseBeginLineForVersionNumber(string line)
        {   
            // Reads the number after the first "V" that follows the begin token, growing a prefix
            // one character at a time while int.TryParse accepts it. Example: a begin line written
            // by OutputBlockBounds leaves "1 ****" after the V. "1" and "1 " both parse, because
            // TryParse allows trailing white space, but "1 *" does not, so 1 is stored.
            bool returnValue = false;

            Boundary boundary;
            BlockType blockType;
            if (ParseLineForBoundaryTokens(line, out blockType, out boundary))
            {
                if (boundary == Boundary.Begin)
                {
                    // find the start of the block tokens
                    int index = line.IndexOf(BoundaryTokens[blockType].Item1) + BoundaryTokens[blockType].Item1.Length;
                    // The begin token is present here, since ParseLineForBoundaryTokens matched it
                    // as a prefix.
                    string blockData = line.Substring(index);
                    int vIndex = blockData.IndexOf("V");
                    // A V as the last character leaves nothing to parse, so the stored version is
                    // left unchanged.
                    if (vIndex >= 0 && (vIndex + 1) < blockData.Length)
                    {
                        blockData = blockData.Substring(vIndex + 1);
                        int cursor = 0;
                        int parseChars = 1;
                        int versionNumber = -1;
                        // A prefix that overflows int fails TryParse and stops the loop, so
                        // "V9999999999" stores 999999999. A space or a sign right after the V
                        // stops the loop at once and keeps the old version.
                        while ((cursor + parseChars) <= blockData.Length)
                        {
                            int integerValue = -1;
                            if(!int.TryParse(blockData.Substring(cursor, parseChars), out integerValue))
                            {
                                break;
                            }
                            versionNumber = integerValue;
                            ++parseChars;
                        }

                        if (versionNumber != -1)
                        {
                            mVersionNumber = versionNumber;
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Exposed through ItemsInBlock; the setter replaces the list instance.
        /// </summary>
        private List<object> mItemsInBlock = new List<object>();

        public DstvCommentBlock()
        { }

        public BlockType TypeOfBlock
        {
            get
            {
                return this.mBlockType;
            }

            set
            {
                this.mBlockType = value;
            }
        }

        /// <summary>
        /// Untyped: read it with a cast or "as" to the data class that matches TypeOfBlock.
        /// </summary>
        public object BlockData
        {
            get
            {
                return this.mBlockData;
            }

            set
            {
                this.mBlockData = value;
            }
        }

        public List<object> ItemsInBlock
        {
            get
            {
                return this.mItemsInBlock;
            }

            set
            {
                this.mItemsInBlock = value;
            }
        }

        /// <summary>
        /// Expects commentLines[0] to be the begin line and the rest to be the block's header
        /// lines; null or empty input returns false. Because parsed starts true, a first line that
        /// is not a begin line still returns true. TypeOfBlock is then Invalid for an unknown line,
        /// or the matched type for an end line, so callers should check it as well.
        /// </summary>
        public bool ParseBeginBlock(List<string> commentLines)
        {
            bool returnValue = false;

            if (commentLines != null && commentLines.Count > 0)
            {
                bool parsed = true;
                Boundary boundary = Boundary.Invalid;
                // The field itself is the out target, so the block type is overwritten before any
                // other step.
                if (ParseLineForBoundaryTokens(commentLines[0], out this.mBlockType, out boundary))
                {
                    if (boundary == Boundary.Begin)
                    {
                        // check for version
                        ParseBeginLineForVersionNumber(commentLines[0]);

                        // The version is read before the data, and its outcome does not affect the
                        // return value.
                        switch (this.mBlockType)
                        {
                            case BlockType.WeldMarking:
                                parsed = ParseWeldMarkingBeginData(commentLines);
                                break;
                            case BlockType.LayoutMarking:
                                parsed = ParseLayoutMarkingBeginData(commentLines);
                                break;
                            // can parse these blocks later if they become useful for other conversions (not required at this time)
                            case BlockType.HorizontalHoleGroup:
                            // Hole group blocks are accepted without reading their lines, and
                            // mBlockData is left as it was.
                            case BlockType.VerticalHoleGroup:
                                parsed = true;
                                break;
                        }

                        // if the block did not parse then declare the block to be invalid
                        if (!parsed)
                        {
                            // Resetting the type makes OutputBlockBounds write nothing for a block
                            // whose GUIDs could not be read.
                            this.mBlockType = BlockType.Invalid;
                        }
                    }
                }

                returnValue = parsed;
            }

            return returnValue;
        }

        private bool ParseWeldMarkingBeginData(List<string> commentLines)
        {
            // Cleared first so that a failed parse leaves no data from an earlier call.
            this.mBlockData = null;
            // should be 4 lines
            // 1. begin block
            // 2. weld guid
            // 3. primary guid
            // 4. secondary guid
            if (commentLines.Count == 4)
            {
                Guid guid;
                GuidTokenType guidType;

                // GUID lines may come in any order because each is keyed by its token. A line that
                // fails to parse is skipped, and two lines with the same token make Dictionary.Add
                // throw ArgumentException.
                Dictionary<GuidTokenType, Guid> guidLineTypes = new Dictionary<GuidTokenType, Guid>();
                if (ParseLineAsGuid(commentLines[1], out guidType, out guid))
                {
                    guidLineTypes.Add(guidType, guid);
                }
                if (ParseLineAsGuid(commentLines[2], out guidType, out guid))
                {
                    guidLineTypes.Add(guidType, guid);
                }
                if (ParseLineAsGuid(commentLines[3], out guidType, out guid))
                {
                    guidLineTypes.Add(guidType, guid);
                }

                // A missing GUID, or a line count other than four, leaves mBlockData null and the
                // method returns false.
                if(guidLineTypes.ContainsKey(GuidTokenType.Weld) &&
                   guidLineTypes.ContainsKey(GuidTokenType.MainAssembly) &&
                   guidLineTypes.ContainsKey(GuidTokenType.SecondaryAssembly))
                {
                    this.mBlockData = new DstvCommentWeldMarkingData(guidLineTypes[GuidTokenType.Weld], guidLineTypes[GuidTokenType.MainAssembly], guidLineTypes[GuidTokenType.SecondaryAssembly]);
                }
            }

            return (this.mBlockData != null);
        }

        private bool ParseLayoutMarkingBeginData(List<string> commentLines)
        {
            // Needs exactly three lines, with primary and secondary in either order. A WELD_GUID
            // line is stored but does not satisfy the check, so WELD plus PRIMARY returns false.
            this.mBlockData = null;
            // should be 3 lines
            // 1. begin block
            // 2. primary guid
            // 3. secondary guid
            if (commentLines.Count == 3)
            {
                Guid guid;
                GuidTokenType guidType;

                Dictionary<GuidTokenType, Guid> guidLineTypes = new Dictionary<GuidTokenType, Guid>();
                if (ParseLineAsGuid(commentLines[1], out guidType, out guid))
                {
                    guidLineTypes.Add(guidType, guid);
                }
                if (ParseLineAsGuid(commentLines[2], out guidType, out guid))
                {
                    guidLineTypes.Add(guidType, guid);
                }

                if (guidLineTypes.ContainsKey(GuidTokenType.MainAssembly) &&
                   guidLineTypes.ContainsKey(GuidTokenType.SecondaryAssembly))
                {
                    this.mBlockData = new DstvCommentLayoutMarkingData(guidLineTypes[GuidTokenType.MainAssembly], guidLineTypes[GuidTokenType.SecondaryAssembly]);
                }
            }

            return (this.mBlockData != null);
        }

        private bool ParseLineAsGuid(string line, out GuidTokenType guidType, out Guid guid)
        {
            // A line is read as "** TOKEN = value": the token is found by prefix, and the line
            // must split into exactly two parts at '='. The right part, trimmed of spaces, must
            // then parse as a Guid. guidType keeps the token even when the value fails to parse,
            // but guid is reset to Guid.Empty and false is returned.
            bool returnValue = false;
            guid = Guid.Empty;

            guidType = ParseLineForGuidToken(line);
            if (guidType != GuidTokenType.Invalid)
            {
                string[] splitToken = line.Split(new char[]{'='});
                if (splitToken != null && splitToken.Length == 2)
                {
                    returnValue = Guid.TryParse(splitToken[1].Trim(new char[] {' '}), out guid);
                    if (!returnValue)
                    {
                        guid = Guid.Empty;
                    }
                }
            }

            return returnValue;
        }

        private GuidTokenType ParseLineForGuidToken(string line)
        {
            // Prefix matching means a line such as "** PRIMARY_GUID_OLD = ..." also counts as the
            // primary token; no token is a prefix of another, so at most one matches.
            GuidTokenType guidType = GuidTokenType.Invalid;
            foreach (KeyValuePair<GuidTokenType, string> kvp in GuidTokens)
            {
                string token = COMMENT + SPACE + kvp.Value;
                if (line.StartsWith(token))
                {
                    guidType = kvp.Key;
                    break;
                }
            }

            return guidType;
        }

        public bool WriteBlockBounds(System.IO.StreamWriter outputStream, Boundary boundary)
        {
            // A null stream throws; otherwise nothing is written, and false is returned, when
            // OutputBlockBounds produces no text.
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            StringBuilder builder;
            bool returnValue = OutputBlockBounds(out builder, boundary);
            if (returnValue)
            {
                outputStream.WriteLine(builder);
            }

            return returnValue;
        }

        private bool OutputBlockBounds(out StringBuilder commentOutput, Boundary boundary)
        {
            // Returns false with an empty builder for an Invalid type, or for a marking type whose
            // mBlockData is missing or of the other class. The last line of a begin block has no
            // trailing newline because WriteBlockBounds adds one through WriteLine.
            bool returnValue = false;
            commentOutput = new StringBuilder(string.Empty);

            switch (mBlockType)
	        {
                case BlockType.WeldMarking:
                    {
                        DstvCommentWeldMarkingData itemData = this.mBlockData as DstvCommentWeldMarkingData;
                        if (itemData != null)
                        {
                            if (boundary == Boundary.Begin)
                            {
                                string token = COMMENT + SPACE + BoundaryTokens[this.mBlockType].Item1;
                                AppendVersionNumber(ref token);
                                // Padding example: the weld begin token is 26 characters, so with
                                // "** " and " V1 " the line has 33, and 47 asterisks bring it to
                                // 80.
                                commentOutput.Append(token + AppendBoundaryLinePadding(token) + Environment.NewLine);
                                string guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.Weld];
                                // Guid.ToString() gives the hyphenated 36-character form, which
                                // ParseLineAsGuid reads back after splitting at '=' and trimming
                                // spaces.
                                commentOutput.Append(guidLine + " = " + itemData.WeldGuid.ToString() + Environment.NewLine);
                                guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.MainAssembly];
                                commentOutput.Append(guidLine + " = " + itemData.PrimaryGuid.ToString() + Environment.NewLine);
                                guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.SecondaryAssembly];
                                commentOutput.Append(guidLine + " = " + itemData.SecondaryGuid.ToString());
                                returnValue = true;
                            }
                            else if (boundary == Boundary.End)
                            {
                                // End lines carry no version; matching them needs only the token
                                // prefix.
                                string token = COMMENT + SPACE + BoundaryTokens[this.mBlockType].Item2;
                                commentOutput.Append(token + AppendBoundaryLinePadding(token) + Environment.NewLine);
                                returnValue = true;
                            }
                        }
                        break;
                    }
                case BlockType.LayoutMarking:
                    {
                        DstvCommentLayoutMarkingData itemData = this.mBlockData as DstvCommentLayoutMarkingData;
                        if (itemData != null)
                        {
                            if (boundary == Boundary.Begin)
                            {
                                string token = COMMENT + SPACE + BoundaryTokens[this.mBlockType].Item1;
                                AppendVersionNumber(ref token);
                                commentOutput.Append(token + AppendBoundaryLinePadding(token) + Environment.NewLine);
                                string guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.MainAssembly];
                                commentOutput.Append(guidLine + " = " + itemData.PrimaryGuid.ToString() + Environment.NewLine);
                                guidLine = COMMENT + SPACE + GuidTokens[GuidTokenType.SecondaryAssembly];
                                commentOutput.Append(guidLine + " = " + itemData.SecondaryGuid.ToString());
                                returnValue = true;
                            }
                            else if (boundary == Boundary.End)
                            {
                                string token = COMMENT + SPACE + BoundaryTokens[this.mBlockType].Item2;
                                commentOutput.Append(token + AppendBoundaryLinePadding(token) + Environment.NewLine);
                                returnValue = true;
                            }
                        }
                        break;
                    }
                // Hole group bounds need no data, so they are written whenever the type is set.
                case BlockType.HorizontalHoleGroup:
                case BlockType.VerticalHoleGroup:
                    {
                        if (boundary == Boundary.Begin)
                        {
                            string token = COMMENT + SPACE + BoundaryTokens[this.mBlockType].Item1;
                            AppendVersionNumber(ref token);
                            commentOutput.Append(token + AppendBoundaryLinePadding(token));
                            returnValue = true;
                        }
                        else if (boundary == Boundary.End)
                        {
                            string token = COMMENT + SPACE + BoundaryTokens[this.mBlockType].Item2;
                            commentOutput.Append(token + AppendBoundaryLinePadding(token) + Environment.NewLine);
                            returnValue = true;
                        }
                        break;                                                        
                    }
		        // Invalid falls through to here and yields no output.
		        default:
                    {
                        break;
                    }
	        }
            
            return returnValue;
        }

        private void AppendVersionNumber(ref string token)
        {
            // The trailing space separates the number from the asterisk padding, which lets the
            // version parser stop after the digits.
            token += " V" + VERSION.ToString() + " ";
        }

        private string AppendBoundaryLinePadding(string line)
        {
            // Returns an empty string for lines of 80 characters or more, so a long line is never
            // cut.
            string retString = "";

            for (int i = line.Length; i < 80; ++i )
            {
                retString += "*";
            }

            return retString;
        }
    }

    /// <summary>
    /// Holds the three GUIDs from a weld marking header; they are fixed at construction and exposed
    /// read-only.
    /// </summary>
    public class DstvCommentWeldMarkingData
    {
        private Guid mWeldGuid          = Guid.Empty;
        private Guid mPrimaryGuid       = Guid.Empty;
        private Guid mSecondaryGuid     = Guid.Empty;

        public DstvCommentWeldMarkingData(Guid weldGuid, Guid primaryGuid, Guid secondaryGuid)
        {
            this.mWeldGuid = weldGuid;
            this.mPrimaryGuid = primaryGuid;
            this.mSecondaryGuid = secondaryGuid;
        }

        public Guid WeldGuid
        {
            get
            {
                return this.mWeldGuid;
            }
        }

        public Guid PrimaryGuid
        {
            get
            {
                return this.mPrimaryGuid;
            }
        }

        public Guid SecondaryGuid
        {
            get
            {
                return this.mSecondaryGuid;
            }
        }
    }

    /// <summary>
    /// Holds the primary and secondary GUIDs from a layout marking header, fixed at construction.
    /// </summary>
    public class DstvCommentLayoutMarkingData
    {
        private Guid mPrimaryGuid = Guid.Empty;
        private Guid mSecondaryGuid = Guid.Empty;

        public DstvCommentLayoutMarkingData(Guid primaryGuid, Guid secondaryGuid)
        {
            this.mPrimaryGuid = primaryGuid;
            this.mSecondaryGuid = secondaryGuid;
        }

        public Guid PrimaryGuid
        {
            get
            {
                return this.mPrimaryGuid;
            }
        }

        public Guid SecondaryGuid
        {
            get
            {
                return this.mSecondaryGuid;
            }
        }
    }
}
