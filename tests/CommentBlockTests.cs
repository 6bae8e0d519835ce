/*
 * Checks that the comment lines written by DstvCommentBlock.WriteBlockBounds can be read back. The
 * reads covered are the boundary tokens of a begin or end line and the GUIDs carried by a weld or
 * layout marking block. Each test writes one block's bounds into memory through Bounds, then feeds
 * the lines either to the static ParseLineForBoundaryTokens or to ParseBeginBlock on a fresh
 * block. The failing cases checked are a GUID line that no longer parses and a block that has no
 * data to write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace TALLENEX.DSTV.Tests
{
    /// <summary>
    /// Reading the comment-block lines that DstvCommentBlock.WriteBlockBounds writes.
    /// </summary>
    public class CommentBlockTests
    {
        /// <summary>
        /// These GUIDs are made fresh on each run, so a round trip cannot pass by matching fixed
        /// text. Primary and Secondary serve both marking types.
        /// </summary>
        private static readonly Guid Weld = Guid.NewGuid();
        private static readonly Guid Primary = Guid.NewGuid();
        private static readonly Guid Secondary = Guid.NewGuid();

        /// <summary>
        /// Returns the non-empty lines written for one boundary, after asserting that the write
        /// reported success.
        /// </summary>
        private static List<string> Bounds(DstvCommentBlock block, DstvCommentBlock.Boundary boundary)
        {
            MemoryStream stream = new MemoryStream();
            // Disposing the writer flushes its buffered text into the stream and closes the
            // MemoryStream. ToArray still works on a closed MemoryStream, so the bytes are copied
            // into a new stream for reading.
            using (StreamWriter writer = new StreamWriter(stream))
            {
                Assert.True(block.WriteBlockBounds(writer, boundary));
            }
            // Splitting on Environment.NewLine leaves an empty entry after the final line break.
            // The filter drops it, along with any blank line the block writes.
            return new StreamReader(new MemoryStream(stream.ToArray())).ReadToEnd()
                .Split(Environment.NewLine).Where(line => line.Length > 0).ToList();
        }

        [Fact]
        public void FindsTheBoundaryTokensOfAWrittenBlock()
        {
            DstvCommentBlock block = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.HorizontalHoleGroup };

            // Index 0 is the token line. For marking blocks the GUID lines follow it.
            Assert.True(DstvCommentBlock.ParseLineForBoundaryTokens(Bounds(block, DstvCommentBlock.Boundary.Begin)[0], out DstvCommentBlock.BlockType type, out DstvCommentBlock.Boundary boundary));
            Assert.Equal((DstvCommentBlock.BlockType.HorizontalHoleGroup, DstvCommentBlock.Boundary.Begin), (type, boundary));
            Assert.True(DstvCommentBlock.ParseLineForBoundaryTokens(Bounds(block, DstvCommentBlock.Boundary.End)[0], out type, out boundary));
            Assert.Equal((DstvCommentBlock.BlockType.HorizontalHoleGroup, DstvCommentBlock.Boundary.End), (type, boundary));
            // An ordinary comment line is not a boundary. Both out values are then set to Invalid
            // instead of keeping what the previous call gave.
            Assert.False(DstvCommentBlock.ParseLineForBoundaryTokens("** a comment", out type, out boundary));
            Assert.Equal((DstvCommentBlock.BlockType.Invalid, DstvCommentBlock.Boundary.Invalid), (type, boundary));
        }

        [Fact]
        public void ReadsTheGuidsOfAWrittenWeldAndLayoutMarking()
        {
            DstvCommentBlock weld = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.WeldMarking, BlockData = new DstvCommentWeldMarkingData(Weld, Primary, Secondary) };
            DstvCommentBlock readWeld = new DstvCommentBlock();
            // ParseBeginBlock takes every line of the begin bound and fills in both the block type
            // and a data object of the matching class.
            Assert.True(readWeld.ParseBeginBlock(Bounds(weld, DstvCommentBlock.Boundary.Begin)));
            Assert.Equal(DstvCommentBlock.BlockType.WeldMarking, readWeld.TypeOfBlock);
            DstvCommentWeldMarkingData weldData = Assert.IsType<DstvCommentWeldMarkingData>(readWeld.BlockData);
            Assert.Equal((Weld, Primary, Secondary), (weldData.WeldGuid, weldData.PrimaryGuid, weldData.SecondaryGuid));

            DstvCommentBlock layout = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.LayoutMarking, BlockData = new DstvCommentLayoutMarkingData(Primary, Secondary) };
            DstvCommentBlock readLayout = new DstvCommentBlock();
            Assert.True(readLayout.ParseBeginBlock(Bounds(layout, DstvCommentBlock.Boundary.Begin)));
            Assert.Equal(DstvCommentBlock.BlockType.LayoutMarking, readLayout.TypeOfBlock);
            DstvCommentLayoutMarkingData layoutData = Assert.IsType<DstvCommentLayoutMarkingData>(readLayout.BlockData);
            Assert.Equal((Primary, Secondary), (layoutData.PrimaryGuid, layoutData.SecondaryGuid));
        }

        [Fact]
        public void RefusesABlockWithABadGuid()
        {
            DstvCommentBlock layout = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.LayoutMarking, BlockData = new DstvCommentLayoutMarkingData(Primary, Secondary) };
            List<string> lines = Bounds(layout, DstvCommentBlock.Boundary.Begin);
            // For a layout block the lines run token, PRIMARY_GUID, SECONDARY_GUID, so index 2 is
            // the secondary GUID line.
            lines[2] = lines[2].Replace(Secondary.ToString(), "not-a-guid");

            DstvCommentBlock read = new DstvCommentBlock();
            Assert.False(read.ParseBeginBlock(lines));
            // A failed parse leaves the block at Invalid and keeps no partially read data.
            Assert.Equal(DstvCommentBlock.BlockType.Invalid, read.TypeOfBlock);
            Assert.Null(read.BlockData);
        }

        [Fact]
        public void WritesNoBoundsWithoutTheBlocksData()
        {
            using StreamWriter writer = new StreamWriter(new MemoryStream());

            // A marking block without BlockData writes nothing and returns false, and so does a
            // block left at its default type.
            Assert.False(new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.WeldMarking }.WriteBlockBounds(writer, DstvCommentBlock.Boundary.Begin));
            Assert.False(new DstvCommentBlock().WriteBlockBounds(writer, DstvCommentBlock.Boundary.Begin));
        }
    }
}
