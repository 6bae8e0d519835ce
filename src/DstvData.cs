/*
 * Holds one DSTV part's header, header comments, hole, contour, mark, stamp, bend, slot-line and
 * comment-block lists, writes them to a file, and compares them with another instance. Write emits
 * each section in a fixed order between "ST" and "EN". Holes, stamps and scribes listed in a
 * comment block are written inside that block's bounds, and all the others follow afterwards. The
 * Compare methods print every difference they find to the console and return false if any exists.
 * CreateContours adds rectangular external contours sized from the header.
 */
using TALLENEX.StruCam;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TALLENEX.DSTV
{
    public class DstvData
    {
        #region Private Variables

        /// <summary>
        /// Replaced only through the Header setter; Write, CreateContours and the compare methods
        /// read its dimensions and identifications directly.
        /// </summary>
        private DstvHeader mHeader;
        private List<string> mHeaderComments;
        private List<DstvContour> mExternalContours;
        private List<DstvHole> mHoles;
        private List<DstvContour> mInternalContours;
        private List<DstvScribeContour> mMarkContours;
        private List<DstvStamp> mStampLists;
        private List<DstvSLPolyLine> mSlotLines;
        private List<DstvBend> mBends;
        /// <summary>
        /// Blocks whose ItemsInBlock may hold the same hole, stamp and scribe objects as the lists
        /// above. ProcessHoles and ProcessScribesAndMarks match items against those lists to decide
        /// which ones are written inside a block and which are written after all blocks.
        /// </summary>
        private List<DstvCommentBlock> mCommentBlocks;
        #endregion

        /// <summary>
        /// Every list starts empty rather than null, so Write, the Has properties and the compare
        /// methods work on a newly built instance.
        /// </summary>
        public DstvData()
        {
            mHeaderComments = new List<string>();
            mHeader = new DstvHeader();
            mHoles = new List<DstvHole>();
            mStampLists = new List<DstvStamp>();
            mExternalContours = new List<DstvContour>();
            mMarkContours = new List<DstvScribeContour>();
            mInternalContours = new List<DstvContour>();
            mSlotLines = new List<DstvSLPolyLine>();
            mBends = new List<DstvBend>();
            mCommentBlocks = new List<DstvCommentBlock>();
        }

        #region Public Properties

        public DstvHeader Header
        {
            get { return mHeader; }
            set { mHeader = value; }
        }
        /// <summary>
        /// This setter and the five like it below keep the caller's object when it already is a
        /// List, so later changes by the caller show up here. Any other IList is copied into a new
        /// List, and null is stored as null.
        /// </summary>
        public IList<DstvContour> ExternalContours
        {
            get { return mExternalContours; }
            set { mExternalContours = value as List<DstvContour> ?? value?.ToList(); }
        }

        public IList<DstvHole> Holes
        {
            get { return mHoles; }
            set { mHoles = value as List<DstvHole> ?? value?.ToList(); }
        }

        public IList<DstvContour> InternalContours
        {
            get { return mInternalContours; }
            set { mInternalContours = value as List<DstvContour> ?? value?.ToList(); }
        }

        public IList<DstvScribeContour> MarkContours
        {
            get { return mMarkContours; }
            set { mMarkContours = value as List<DstvScribeContour> ?? value?.ToList(); }
        }

        public IList<DstvSLPolyLine> SlotLines
        {
            get { return mSlotLines; }
            set { mSlotLines = value as List<DstvSLPolyLine> ?? value?.ToList(); }
        }

        public IList<DstvStamp> StampLists
        {
            get { return mStampLists; }
            set { mStampLists = value as List<DstvStamp> ?? value?.ToList(); }
        }

        /// <summary>
        /// Each string is written as a whole line, as given, right after the opening lines in
        /// Write, so any comment prefix must already be part of the string.
        /// </summary>
        public List<string> HeaderComments
        {
            get { return mHeaderComments; }
            set { mHeaderComments = value; }
        }


        /// <summary>
        /// Unlike the IList properties above, this setter and the one for CommentBlocks store
        /// exactly the list passed in.
        /// </summary>
        public List<DstvBend> BendLines
        {
            get { return mBends; }
            set { mBends = value; }
        }

        public List<DstvCommentBlock> CommentBlocks
        {
            get { return mCommentBlocks; }
            set { mCommentBlocks = value; }
        }

        /// <summary>
        /// True once at least one bend exists; ProcessBends uses the same count test to decide
        /// whether to write the bend section.
        /// </summary>
        public bool HasBendLines
        {
            get { return BendLines.Count > 0; }
        }

        /// <summary>
        /// Asks each external contour whether it has a notch; an empty list gives false.
        /// </summary>
        public bool HasNotches
        {
            get { return ExternalContours.Any(contour => contour.HasNotch); }
        }
        #endregion

        #region Public Functions

        public bool Validate()
        {
            return false;
        }

        /// <summary>   Compare headers. This assumes the text information is exactly in the same order
        ///             as it is optional in many cases.</summary>
        ///
        /// <param name="otherDstv">        The other dstv data. </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>

        public bool CompareHeaders(DstvData otherDstv)
        {
            // Relies entirely on DstvHeader's own Equals and prints nothing; CompareHeaderBlocks
            // is the field-by-field version that reports each mismatch.
            return Header.Equals(otherDstv.Header);
        }
        /// <summary>   Write dstv data to file.</summary>
        ///
        /// <param name="outputFileName">   Filename of the output file. </param>
        /// <param name="metricOutput">     True if metric output. </param>
        /// <param name="outputComments">   True to output comments. </param>
        /// <param name="lengthOption">     The length option. </param>
        /// <param name="angleRound">       The angle round. </param>
        /// <param name="version">          The version. </param>

        public void Write(string outputFileName, bool metricOutput, bool outputComments, LengthSettings.LengthOutput lengthOption, int angleRound, string version)
        {
            // Declared outside the try so the finally block can close the writer when an exception
            // is thrown after it was opened.
            StreamWriter streamOutputFile = null;

            try
            {
                // Creates the target folder when the name has one and it is missing; a bare file
                // name gives an empty folder name and is written to the current folder.
                var dirName = Path.GetDirectoryName(outputFileName);
                if (!string.IsNullOrEmpty(dirName) && !Directory.Exists(dirName))
                    Directory.CreateDirectory(dirName);
                // StreamWriter replaces an existing file of the same name instead of appending to
                // it.
                streamOutputFile = new StreamWriter(outputFileName);

                // The opening "ST" line and the closing "EN" line enclose every other line that
                // this method writes.
                streamOutputFile.WriteLine("ST");
                // When requested, two comment lines follow with the version string and the local
                // time. The time is formatted with the current culture, so it differs between
                // machines.
                if (outputComments)
                {
                    streamOutputFile.WriteLine("** LorviVia DSTV Post Processor " + version);
                    var localDate = DateTime.Now;
                    streamOutputFile.WriteLine("** " + localDate.ToString());
                }
                foreach (var headerLine in HeaderComments)
                {
                    streamOutputFile.WriteLine(headerLine);
                }

                // Only the header receives lengthOption and angleRound; every later section is
                // given just the metric flag.
                Header.Write(streamOutputFile, metricOutput, lengthOption, angleRound);
                // Holes come before the contours. Within them, the hole groups taken from comment
                // blocks come first and the ungrouped holes last.
                ProcessHoles(streamOutputFile, metricOutput);

                // All external contours are written before any internal contour, each in list
                // order.
                foreach (var externalContour in ExternalContours)
                {
                    externalContour.Write(streamOutputFile, metricOutput);
                }

                foreach (var internalContour in InternalContours)
                {
                    internalContour.Write(streamOutputFile, metricOutput);
                }

                // Markings follow the contours and come before bends and slot lines. If this call
                // is moved, the order of sections in the output file changes.
                ProcessScribesAndMarks(streamOutputFile, metricOutput);
                ProcessBends(streamOutputFile, metricOutput);

                foreach (var slotLine in SlotLines)
                {
                    slotLine.Write(streamOutputFile, metricOutput);
                }

                // Written only when every section above has succeeded, because an exception skips
                // straight past it to the finally block.
                streamOutputFile.WriteLine("EN");
            }
            catch (Exception)
            {
                // The caller learns that the file is missing or incomplete.
                throw;
            }
            finally
            {
                // Closing flushes the buffered text. On failure it still releases the file, which
                // may then hold only part of the output.
                if (streamOutputFile != null)
                    streamOutputFile.Close();
            }
        }

        /// <summary>   Process the holes.</summary>
        ///
        /// <param name="streamOutputFile"> The stream output file. </param>
        /// <param name="metricOutput">     True to metric output. </param>

        private void ProcessHoles(StreamWriter streamOutputFile, bool metricOutput)
        {
            // A working copy, so striking off grouped holes never changes the Holes list itself.
            var unprocessedHoles = new List<DstvHole>();
            unprocessedHoles.AddRange(Holes);

            // Only hole-group blocks are handled here; layout and weld marking blocks are left to
            // ProcessScribesAndMarks.
            foreach (var item in mCommentBlocks)
            {
                if (item.TypeOfBlock == DstvCommentBlock.BlockType.HorizontalHoleGroup ||
                    item.TypeOfBlock == DstvCommentBlock.BlockType.VerticalHoleGroup)
                {
                    if (item.ItemsInBlock.Count > 0)
                    {
                        // When WriteBlockBounds returns false for Begin, the block is skipped
                        // completely. Its holes stay in unprocessedHoles and are written with the
                        // ungrouped holes at the end.
                        if (item.WriteBlockBounds(streamOutputFile, DstvCommentBlock.Boundary.Begin) == true)
                        {
                            var holeList = new List<DstvHole>();
                            foreach (var commentItem in item.ItemsInBlock)
                            {
                                if (commentItem is DstvHole hole)
                                {
                                    holeList.Add(hole);
                                    // Removes the first entry that is equal under DstvHole's
                                    // Equals. A hole that is in a block but not in Holes is still
                                    // written inside the block, and the call simply finds nothing
                                    // to remove.
                                    unprocessedHoles.Remove(hole);
                                }
                            }
                            if (holeList.Count > 0)
                            {
                                // The holes of a block are sorted by face and kind just as the
                                // ungrouped ones are, so one block may produce several hole
                                // sections.
                                ProcessHoleList(holeList, streamOutputFile, metricOutput);
                            }
                            item.WriteBlockBounds(streamOutputFile, DstvCommentBlock.Boundary.End);
                        }
                    }
                }
            }

            // Example: five holes, of which two sit in a hole-group block that writes its Begin
            // bound. Two holes are written inside the block, and the remaining three are written
            // here.
            if (unprocessedHoles.Count > 0)
            {
                ProcessHoleList(unprocessedHoles, streamOutputFile, metricOutput);
            }
        }

        /// <summary>   Process the hole list.</summary>
        ///
        /// <param name="holeList">         List of holes. </param>
        /// <param name="streamOutputFile"> The stream output file. </param>
        /// <param name="metricOutput">     True to metric output. </param>

        private void ProcessHoleList(IEnumerable<DstvHole> holeList, StreamWriter streamOutputFile, bool metricOutput)
        {
            // Groups holes by face in the order the Face enum declares its values, then by
            // ordinary hole and pop mark. The list is scanned once for each group, and holes keep
            // their list order inside a group.
            foreach (Face face in Enum.GetValues(typeof(Face)))
            {
                // The counter only picks the two passes: 0 writes ordinary holes and 1 writes pop
                // marks.
                for (var isPopHole = 0; isPopHole < 2; isPopHole++)
                {
                    // Reset for every face and kind, so each group that is not empty gets exactly
                    // one section line, and empty groups get none.
                    var writeBo = true;
                    bool isPopmark;
                    if (isPopHole == 0)
                    {
                        isPopmark = false;
                    }
                    else
                    {
                        isPopmark = true;
                    }
                    foreach (var item in holeList)
                    {
                        if (face == item.Face && item.IsAPopMark() == isPopmark)
                        {
                            // Example: two ordinary holes on one face and one pop mark on another
                            // give two groups. That means two section lines, each followed by the
                            // holes of its group.
                            if (writeBo == true)
                            {
                                streamOutputFile.WriteLine(DstvConstants.HOLEBLOCKNAME);
                                writeBo = false;
                            }
                            item.Write(streamOutputFile, metricOutput);

                        }
                    }
                }
            }
        }

        /// <summary>   Process the bends.</summary>
        ///
        /// <param name="streamOutputFile"> The stream output file. </param>
        /// <param name="metricOutput">     True to metric output. </param>

        private void ProcessBends(StreamWriter streamOutputFile, bool metricOutput)
        {
            // With no bends nothing is written at all, not even the section line.
            if (BendLines.Count > 0)
            {
                streamOutputFile.WriteLine(DstvConstants.KABLOCK);
                foreach (var item in BendLines)
                {
                    item.Write(streamOutputFile, metricOutput);
                }
            }
        }

        /// <summary>   Process the scribes and marks.</summary>
        ///
        /// <param name="streamOutputFile"> The stream output file. </param>
        /// <param name="metricOutput">     True to write in metric output. </param>

        private void ProcessScribesAndMarks(StreamWriter streamOutputFile, bool metricOutput)
        {
            // Working copies, so marking the written items never changes StampLists or
            // MarkContours.
            var unprocessedStampList = new List<DstvStamp>();
            var unprocessedScribeList = new List<DstvScribeContour>();
            unprocessedStampList.AddRange(StampLists);
            unprocessedScribeList.AddRange(MarkContours);

            foreach (var comment in mCommentBlocks)
            {
                // Only layout and weld marking blocks are handled here. Hole-group blocks were
                // already handled by ProcessHoles, and other block types are ignored.
                if (comment.TypeOfBlock == DstvCommentBlock.BlockType.LayoutMarking ||
                    comment.TypeOfBlock == DstvCommentBlock.BlockType.WeldMarking)
                {
                    if (comment.ItemsInBlock.Count > 0)
                    {
                        // A block whose Begin bound returns false is skipped. Its stamps and
                        // scribes stay in the working copies and are written with the ungrouped
                        // items below.
                        if (comment.WriteBlockBounds(streamOutputFile, DstvCommentBlock.Boundary.Begin))
                        {
                            var scribeList = new List<DstvScribeContour>();
                            var stampList = new List<DstvStamp>();
                            // Items that are neither scribes nor stamps are ignored here.
                            foreach (var item in comment.ItemsInBlock)
                            {
                                if (item is DstvScribeContour scribe)
                                {
                                    scribeList.Add(scribe);
                                }
                                else if (item is DstvStamp stamp)
                                {
                                    stampList.Add(stamp);
                                }
                            }
                            // All stamps of a block share a single section line, which is written
                            // only when the block has at least one stamp.
                            if (stampList.Count > 0)
                            {
                                streamOutputFile.WriteLine(DstvConstants.SIBLOCKNAME);
                                foreach (var item in stampList)
                                {
                                    unprocessedStampList.Remove(item);
                                    item.Write(streamOutputFile, metricOutput);
                                }
                            }
                            // Scribe contours are written after the block's stamps without any
                            // extra line, so each one writes its own section line or none.
                            foreach (var item in scribeList)
                            {
                                unprocessedScribeList.Remove(item);
                                item.Write(streamOutputFile, metricOutput);
                            }
                            comment.WriteBlockBounds(streamOutputFile, DstvCommentBlock.Boundary.End);
                        }
                    }
                }
            }
            // Stamps that were in no written block share one final section line, and the ungrouped
            // scribes follow them.
            if (unprocessedStampList.Count > 0)
            {
                streamOutputFile.WriteLine(DstvConstants.SIBLOCKNAME);
                foreach (var item in unprocessedStampList)
                {
                    item.Write(streamOutputFile, metricOutput);
                }
            }
            foreach (var item in unprocessedScribeList)
            {
                item.Write(streamOutputFile, metricOutput);
            }

        }

        /// <summary>   This does comparisions between the holes.</summary>
        ///
        /// <param name="otherDstv">        The other dstv data. </param>
        /// <param name="fileName1">        Filename of the file 1. </param>
        /// <param name="fileName2">        Filename of the file 2. </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>

        public bool CompareHoles(DstvData otherDstv, string fileName1, string fileName2)
        {
            var bAreEqual = true;
            // When the counts differ, only the two counts are printed and the lists are not
            // compared item by item. The other Compare methods for lists work the same way.
            if (Holes.Count != otherDstv.Holes.Count)
            {
                Console.WriteLine("Number of Holes are different");
                Console.WriteLine("Number of Holes in File {0} is  {1:D}", fileName1, Holes.Count);
                Console.WriteLine("Number of Holes in File {0} is  {1:D}", fileName2, otherDstv.Holes.Count);
                bAreEqual = false;
            }
            else
            {

                // ExceptEach strikes off one match under HoleComparer for each hole, so a hole
                // held twice on one side and once on the other is reported.
                var onlyInFirstHoleList = ExceptEach(Holes, otherDstv.Holes, new HoleComparer());
                if (onlyInFirstHoleList.Count() > 0)
                {
                    bAreEqual = false;
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    foreach (var item in onlyInFirstHoleList)
                    {
                        Console.WriteLine("X Value " + item.X.ToString() + "  Y Value  " + item.Y.ToString() + "  Diameter " + item.Diameter.ToString());
                    }
                }
                // Example under HoleComparer: this side holds {A, A, B} and the other holds {A, B,
                // C}. The first call reports one A, and this call reports C.
                var onlyInSecondHoleList = ExceptEach(otherDstv.Holes, Holes, new HoleComparer());
                if (onlyInSecondHoleList.Count() > 0)
                {
                    bAreEqual = false;
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    foreach (var item in onlyInSecondHoleList)
                    {
                        Console.WriteLine("X Value " + item.X.ToString() + "  Y Value  " + item.Y.ToString() + "  Diameter " + item.Diameter.ToString());
                    }
                }
            }
            return bAreEqual;
        }

        /// <summary>   This does comparisions between the stamps</summary>
        ///
        /// <param name="otherDstv">    The other dstv data. </param>
        /// <param name="fileName1">    Filename of the file 1. </param>
        /// <param name="fileName2">    Filename of the file 2. </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>

        public bool CompareStamps(DstvData otherDstv, string fileName1, string fileName2)
        {
            var bAreEqual = true;
            // Same scheme as the hole comparison, using SiBlockComparer for stamp equality: a
            // count check first, then a difference in each direction that counts duplicates.
            if (StampLists.Count != otherDstv.StampLists.Count)
            {
                Console.WriteLine("Number of Stamps are different");
                Console.WriteLine("Number of Stamps in File {0} are {1} ", fileName1, StampLists.Count);
                Console.WriteLine("Number of Stamps in File {0} are {1} ", fileName2, otherDstv.StampLists.Count);
                bAreEqual = false;
            }
            else
            {

                var onlyInFirstStampList = ExceptEach(StampLists, otherDstv.StampLists, new SiBlockComparer());
                if (onlyInFirstStampList.Count() > 0)
                {
                    bAreEqual = false;
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    foreach (var item in onlyInFirstStampList)
                    {
                        Console.WriteLine(item.X.ToString() + "  " + item.Y.ToString() + " " + item.Text);
                    }
                }
                var onlyInSecondStampList = ExceptEach(otherDstv.StampLists, StampLists, new SiBlockComparer());
                if (onlyInSecondStampList.Count() > 0)
                {
                    bAreEqual = false;
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    foreach (var item in onlyInSecondStampList)
                    {
                        Console.WriteLine(item.X.ToString() + "  " + item.Y.ToString() + " " + item.Text);
                    }
                }
            }
            return bAreEqual;
        }

        /// <summary>   This does comparision between the AK blocks</summary>
        ///
        /// <param name="otherDstv">        The other dstv data. </param>
        /// <param name="fileName1">        Filename of the file 1. </param>
        /// <param name="fileName2">        Filename of the file 2. </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>
        ///

        public bool CompareAKBlocks(DstvData otherDstv, string fileName1, string fileName2)
        {
            var bAreEqual = true;
            // External and internal contours are checked one after the other, so a count mismatch
            // in one does not stop the check of the other, and both results count towards the
            // return value.
            if (ExternalContours.Count != otherDstv.ExternalContours.Count)
            {
                Console.WriteLine("Number of External Contours are different");
                Console.WriteLine("Number of External Contours in File {0} are  {1} ", fileName1, ExternalContours.Count);
                Console.WriteLine("Number of External Contours File {0} are  {1}", fileName2, otherDstv.ExternalContours.Count);
                bAreEqual = false;
            }
            else
            {

                var onlyInFirstExternalContours = ExceptEach(ExternalContours, otherDstv.ExternalContours, new ContourComparer());
                if (onlyInFirstExternalContours.Count() > 0)
                {
                    Console.WriteLine("External Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    bAreEqual = false;
                    foreach (var item in onlyInFirstExternalContours)
                    {
                        PrintContour(item);
                    }
                }
                var onlyInSecondExternalContours = ExceptEach(otherDstv.ExternalContours, ExternalContours, new ContourComparer());
                if (onlyInSecondExternalContours.Count() > 0)
                {
                    Console.WriteLine("External Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    bAreEqual = false;
                    foreach (var item in onlyInSecondExternalContours)
                    {
                        PrintContour(item);
                    }
                }
            }
            // Internal contours use the same ContourComparer and reporting as the external ones
            // above.
            if (InternalContours.Count != otherDstv.InternalContours.Count)
            {
                Console.WriteLine("Number of Internal Contours are different");
                Console.WriteLine("Number of Internal Contours in File {0} are  {1} ", fileName1, InternalContours.Count);
                Console.WriteLine("Number of Internal Contours File {0} are  {1}", fileName2, otherDstv.InternalContours.Count);
                bAreEqual = false;
            }
            else
            {

                var onlyInFirstInternalContours = ExceptEach(InternalContours, otherDstv.InternalContours, new ContourComparer());
                if (onlyInFirstInternalContours.Count() > 0)
                {
                    Console.WriteLine("Internal Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    bAreEqual = false;
                    foreach (var item in onlyInFirstInternalContours)
                    {
                        PrintContour(item);
                    }
                }
                var onlyInSecondInternalContours = ExceptEach(otherDstv.InternalContours, InternalContours, new ContourComparer());
                if (onlyInSecondInternalContours.Count() > 0)
                {
                    Console.WriteLine("Internal Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    bAreEqual = false;
                    foreach (var item in onlyInSecondInternalContours)
                    {
                        PrintContour(item);
                    }
                }
            }

            return bAreEqual;
        }

        /// <summary>   This does comparison between the KO blocks</summary>
        ///
        /// <param name="otherDstv">    The other dstv data. </param>
        /// <param name="fileName1">    Filename of the file 1. </param>
        /// <param name="fileName2">    Filename of the file 2. </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>
        ///

        public bool CompareKOBlocks(DstvData otherDstv, string fileName1, string fileName2)
        {
            var bAreEqual = true;
            // Scribe contours are compared with KoComparer, under the same
            // count-then-difference scheme.
            if (MarkContours.Count != otherDstv.MarkContours.Count)
            {
                Console.WriteLine("Number of Mark Contours are different");
                Console.WriteLine("Number of Mark Contours in File {0} are  {1} ", fileName1, MarkContours.Count);
                Console.WriteLine("Number of Mark Contours File {0} are  {1}", fileName2, otherDstv.MarkContours.Count);
                bAreEqual = false;
            }
            else
            {

                var onlyInFirstMarkContours = ExceptEach(MarkContours, otherDstv.MarkContours, new KoComparer());
                if (onlyInFirstMarkContours.Count() > 0)
                {
                    Console.WriteLine("Mark Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName1, fileName2);
                    bAreEqual = false;
                    foreach (var item in onlyInFirstMarkContours)
                    {
                        PrintMarkContour(item);
                    }
                }
                var onlyInSecondMarkContours = ExceptEach(otherDstv.MarkContours, MarkContours, new KoComparer());
                if (onlyInSecondMarkContours.Count() > 0)
                {
                    Console.WriteLine("Mark Contours are different");
                    Console.WriteLine("The following items exist in {0} but dont exist in {1}", fileName2, fileName1);
                    bAreEqual = false;
                    foreach (var item in onlyInSecondMarkContours)
                    {
                        PrintMarkContour(item);
                    }
                }
            }
            return bAreEqual;
        }

        /// <summary>   The items of the first list that the second lacks. Each item strikes off one
        ///             match of its own, so duplicates count as often as they occur.</summary>
        ///
        /// <param name="first">    The first list. </param>
        /// <param name="second">   The second list. </param>
        /// <param name="comparer"> The comparer. </param>
        ///
        /// <returns>   The unmatched items of the first list. </returns>

        private static List<T> ExceptEach<T>(IEnumerable<T> first, IEnumerable<T> second, IEqualityComparer<T> comparer)
        {
            // A copy of second, so that removing matches leaves the caller's list unchanged.
            var unmatched = new List<T>(second);
            var onlyInFirst = new List<T>();
            foreach (var item in first)
            {
                // Every item of first scans what is left of second, so the cost grows with the
                // product of the two sizes.
                var index = unmatched.FindIndex(other => comparer.Equals(item, other));
                // When no match is left, the item is reported. Otherwise one match is struck off
                // so it cannot pair with a second equal item. Example: first {A, A}, second {A}
                // leaves [] after the first A, so the second A is reported.
                if (index < 0)
                    onlyInFirst.Add(item);
                else
                    unmatched.RemoveAt(index);
            }
            return onlyInFirst;
        }

        /// <summary>   Prints a contour's face, then each point in the compare methods' wording.</summary>
        ///
        /// <param name="contour">  The contour. </param>

        private static void PrintContour(DstvContour contour)
        {
            // Face and point values are printed with ToString in the current culture, which may
            // differ from the format the file is written in.
            Console.WriteLine("Face " + contour.Face.ToString());
            foreach (var point in contour.ContourPoints)
            {
                Console.WriteLine("X Value " + point.X.ToString() + "  Y Value  " + point.Y.ToString() + "  Radius " + point.Radius.ToString());
            }
        }

        /// <summary>   Prints a mark contour's face, then each scribe point in the compare methods' wording.</summary>
        ///
        /// <param name="markContour">  The mark contour. </param>

        private static void PrintMarkContour(DstvScribeContour markContour)
        {
            // Reads the points from MarkPoint, the scribe contour's list of points, and uses the
            // same X, Y and Radius wording as PrintContour.
            Console.WriteLine("Face " + markContour.Face.ToString());
            foreach (var point in markContour.MarkPoint)
            {
                Console.WriteLine("X Value " + point.X.ToString() + "  Y Value  " + point.Y.ToString() + "  Radius " + point.Radius.ToString());
            }
        }

        /// <summary>   This does comparisions between the header sectioin of two messages.</summary>
        ///
        /// <param name="otherDstvData"> The other dstv data. </param>
        /// <param name="fileName1">    Filename of the file 1. </param>
        /// <param name="fileName2">    Filename of the file 2. </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>
        ///

        public bool CompareHeaderBlocks(DstvData otherDstvData, string fileName1, string fileName2)
        {
            var areEqual = true;
            // Text fields are compared ordinally, so case and culture make no difference to the
            // check. Two nulls compare as equal, while null against any string counts as a
            // difference.
            if (String.Compare(Header.OrderIdentification, otherDstvData.Header.OrderIdentification, StringComparison.Ordinal) != 0)
            {
                areEqual = false;
                Console.WriteLine("OrderIdentification is different {0} {1} ", Header.OrderIdentification,
                    otherDstvData.Header.OrderIdentification);
            }

            if (String.Compare(Header.DrawingIdentification, otherDstvData.Header.DrawingIdentification, StringComparison.Ordinal) != 0)
            {
                areEqual = false;
                Console.WriteLine("DrawingIdentification is different {0} {1} ", Header.DrawingIdentification,
                    otherDstvData.Header.DrawingIdentification);
            }

            if (String.Compare(Header.PhaseIdentification, otherDstvData.Header.PhaseIdentification, StringComparison.Ordinal) != 0)
            {
                Console.WriteLine("PhaseIdentification is different {0} {1} ", Header.PhaseIdentification,
                    otherDstvData.Header.PhaseIdentification);
                areEqual = false;
            }

            if (String.Compare(Header.PieceIdentification, otherDstvData.Header.PieceIdentification, StringComparison.Ordinal) != 0)
            {
                Console.WriteLine("PieceIdentification is different {0} {1} ", Header.PieceIdentification,
                    otherDstvData.Header.PieceIdentification);
                areEqual = false;
            }

            if (String.Compare(Header.SteelQuality, otherDstvData.Header.SteelQuality, StringComparison.Ordinal) != 0)
            {
                Console.WriteLine("SteelQuality is different {0} {1} ", Header.SteelQuality,
                    otherDstvData.Header.SteelQuality);
                areEqual = false;
            }
            // Quantity and Shape must match exactly, while the dimensions below allow an absolute
            // tolerance.
            if (Header.Quantity != otherDstvData.Header.Quantity)
            {
                Console.WriteLine("Quantity is different {0} {1} ", Header.Quantity,
                    otherDstvData.Header.Quantity);
                areEqual = false;
            }
            if (String.Compare(Header.ProfileName, otherDstvData.Header.ProfileName, StringComparison.Ordinal) != 0)
            {
                Console.WriteLine("ProfileName is different {0} {1} ", Header.ProfileName,
                    otherDstvData.Header.ProfileName);
                areEqual = false;
            }

            if (Header.Shape != otherDstvData.Header.Shape)
            {
                Console.WriteLine("Shape is different {0} {1} ", Header.Shape,
                    otherDstvData.Header.Shape);
                areEqual = false;
            }

            // Every numeric field allows an absolute difference of 0.01 in either direction.
            // Example: 100.004 against 100.012 differs by 0.008 and passes, while 100.00 against
            // 100.02 is reported.
            if (Math.Abs(Header.Length - otherDstvData.Header.Length) > .01)
            {
                Console.WriteLine("Length is different {0} {1} ", Header.Length,
                    otherDstvData.Header.Length);
                areEqual = false;
            }

            if (Math.Abs(Header.SawLength - otherDstvData.Header.SawLength) > 0.01)
            {
                Console.WriteLine("SawLength is different {0} {1} ", Header.SawLength,
                    otherDstvData.Header.SawLength);
                areEqual = false;
            }

            if (Math.Abs(Header.ProfileHeight - otherDstvData.Header.ProfileHeight) > 0.01)
            {
                Console.WriteLine("ProfileHeight is different {0} {1} ", Header.ProfileHeight,
                    otherDstvData.Header.ProfileHeight);
                areEqual = false;
            }

            if (Math.Abs(Header.FlangeWidth - otherDstvData.Header.FlangeWidth) > 0.01)
            {
                areEqual = false;
                Console.WriteLine("FlangeWidth is different {0} {1} ", Header.FlangeWidth,
                    otherDstvData.Header.FlangeWidth);
            }

            if (Math.Abs(Header.FlangeThickness - otherDstvData.Header.FlangeThickness) > 0.01)
            {
                areEqual = false;
                Console.WriteLine("FlangeThickness is different {0} {1} ", Header.FlangeThickness,
                    otherDstvData.Header.FlangeThickness);
            }

            if (Math.Abs(Header.WebThickness - otherDstvData.Header.WebThickness) > 0.01)
            {
                Console.WriteLine("WebThickness is different {0} {1} ", Header.WebThickness,
                    otherDstvData.Header.WebThickness);
                areEqual = false;
            }

            if (Math.Abs(Header.RootRadius - otherDstvData.Header.RootRadius) > 0.01)
            {
                Console.WriteLine("RootRadius is different {0} {1} ", Header.RootRadius,
                    otherDstvData.Header.RootRadius);
                areEqual = false;
            }

            if (Math.Abs(Header.WeightPerMetre - otherDstvData.Header.WeightPerMetre) > 0.01)
            {
                Console.WriteLine("WeightPerMetre is different {0} {1} ", Header.WeightPerMetre,
                    otherDstvData.Header.WeightPerMetre);
                areEqual = false;
            }

            if (Math.Abs(Header.PaintingSurface - otherDstvData.Header.PaintingSurface) > 0.01)
            {
                Console.WriteLine("PaintingSurface is different {0} {1} ", Header.PaintingSurface,
                    otherDstvData.Header.PaintingSurface);
                areEqual = false;
            }

            if (Math.Abs(Header.WebStartMitre - otherDstvData.Header.WebStartMitre) > 0.01)
            {
                Console.WriteLine("WebStartMitre is different {0} {1} ", Header.WebStartMitre,
                    otherDstvData.Header.WebStartMitre);
                areEqual = false;
            }

            if (Math.Abs(Header.WebEndMitre - otherDstvData.Header.WebEndMitre) > 0.01)
            {
                Console.WriteLine("WebEndMitre is different {0} {1} ", Header.WebEndMitre,
                    otherDstvData.Header.WebEndMitre);
                areEqual = false;
            }

            if (Math.Abs(Header.FlangeStartMitre - otherDstvData.Header.FlangeStartMitre) > 0.01)
            {
                Console.WriteLine("FlangeStartMitre is different {0} {1} ", Header.FlangeStartMitre,
                    otherDstvData.Header.FlangeStartMitre);
                areEqual = false;
            }

            if (Math.Abs(Header.FlangeEndMitre - otherDstvData.Header.FlangeEndMitre) > 0.01)
            {
                Console.WriteLine("FlangeEndMitre is different {0} {1} ", Header.FlangeEndMitre,
                    otherDstvData.Header.FlangeEndMitre);
                areEqual = false;
            }

            // The loop runs over this header's TextInformation length and pairs entries by index,
            // so the same text placed at another index is reported as a difference.
            for (var index = 0; index < Header.TextInformation.Length; index++)
            {
                if (String.Compare(Header.TextInformation[index], otherDstvData.Header.TextInformation[index], StringComparison.Ordinal) != 0)
                {
                    Console.WriteLine("TextInformation[{0}]  is different {1} {2} ", index, Header.TextInformation[index],
                          otherDstvData.Header.TextInformation[index]);
                    areEqual = false;
                }
            }

            // Every field is checked even after a mismatch has been found, so one call prints all
            // the differing fields.
            return areEqual;
        }

        /// <summary>   Creates the contours.</summary>

        public void CreateContours()
        {
            // New contours are added to the ExternalContours already present, so calling this
            // twice adds each face twice. Shapes without a case here add nothing.
            switch (Header.Shape)
            {
                case DstvUtility.Shape.I:
                case DstvUtility.Shape.M:
                    ExternalContours.Add(CreateFace(Face.Bottom, Header.ProfileHeight, Header.Length));
                    ExternalContours.Add(CreateFace(Face.Top, Header.ProfileHeight, Header.Length));
                    ExternalContours.Add(CreateFace(Face.OS, Header.FlangeWidth, Header.Length));
                    ExternalContours.Add(CreateFace(Face.NS, Header.FlangeWidth, Header.Length));
                    break;
                case DstvUtility.Shape.U:
                    ExternalContours.Add(CreateFace(Face.Top, Header.ProfileHeight, Header.Length));
                    ExternalContours.Add(CreateFace(Face.OS, Header.FlangeWidth, Header.Length));
                    ExternalContours.Add(CreateFace(Face.NS, Header.FlangeWidth, Header.Length));
                    break;
                // L and T get one face that uses ProfileHeight and one that uses FlangeWidth.
                case DstvUtility.Shape.L:
                case DstvUtility.Shape.T:
                    ExternalContours.Add(CreateFace(Face.Top, Header.ProfileHeight, Header.Length));
                    ExternalContours.Add(CreateFace(Face.NS, Header.FlangeWidth, Header.Length));
                    break;
                // B gets only a Bottom face, sized from ProfileHeight.
                case DstvUtility.Shape.B:
                    ExternalContours.Add(CreateFace(Face.Bottom, Header.ProfileHeight, Header.Length));
                    break;
            }
        }

        /// <summary>   Create a face.</summary>
        ///
        /// <param name="face">     The face. </param>
        /// <param name="height">   The height. </param>
        /// <param name="length">   The length. </param>
        ///
        /// <returns>   A DstvContour. </returns>

        private DstvContour CreateFace(Face face, double height, double length)
        {
            // Builds an axis-aligned rectangle, with X along the length and Y across the height.
            // Each point is given the same Face as the contour.
            var contour = new DstvContour
            {
                Face = face,
                TypeOfContour = DstvContour.ContourType.External
            };
            // Example: height 300 and length 6000 give (0,0), (0,300), (6000,300), (6000,0) and a
            // closing (0,0).
            contour.ContourPoints.Add(new DstvContourPoint { X = 0.0, Y = 0.0, Face = face });
            contour.ContourPoints.Add(new DstvContourPoint { X = 0.0, Y = height, Face = face });
            contour.ContourPoints.Add(new DstvContourPoint { X = length, Y = height, Face = face });
            contour.ContourPoints.Add(new DstvContourPoint { X = length, Y = 0.0, Face = face });
            // A point of its own closes the contour on the start, so Translate and
            // RotateAboutAPoint move each point once.
            contour.ContourPoints.Add(new DstvContourPoint { X = 0.0, Y = 0.0, Face = face });
            return contour;
        }

        #endregion
    }
}
