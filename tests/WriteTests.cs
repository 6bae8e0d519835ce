/*
 * Writes parts with DstvData.Write and checks the resulting lines. The cases are the full layout
 * of every block type with its comment blocks, which header length each LengthOutput option
 * writes, writing to a bare file name or to a folder that cannot be made, and a hole with no face.
 * The expected text fixes the block order: header, holes, outer then inner contours, marking
 * blocks, stamps, punch and powder marks, bends, slot lines and the closing EN.
 */
using System;
using System.IO;
using TALLENEX.DSTV.LengthSettings;
using TALLENEX.StruCam;
using Xunit;

namespace TALLENEX.DSTV.Tests
{
    /// <summary>
    /// Writing a part with DstvData.Write.
    /// </summary>
    public class WriteTests
    {
        private static string[] WriteLines(DstvData part, LengthOutput lengthOption)
        {
            // Each call writes into a new GUID-named folder under the temp path, so no two writes
            // share a file. Nothing here creates that folder, so Write must make it.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "part.nc");
            part.Write(path, true, false, lengthOption, 1, "1");
            return File.ReadAllLines(path);
        }

        private static DstvContourPoint Point(double x, double y, double radius = 0)
        {
            return new DstvContourPoint(Face.Web, x, y, radius, DimensionReference.None);
        }

        [Fact]
        public void WritesEveryBlockWithItsCommentBlocks()
        {
            DstvData part = new DstvData();
            part.HeaderComments.Add("** part B1");
            part.Header = new DstvHeader
            {
                OrderIdentification = "1001", DrawingIdentification = "D1", PhaseIdentification = "1",
                PieceIdentification = "B1", SteelQuality = "S355", Quantity = 2, ProfileName = "PL10",
                Shape = DstvUtility.Shape.B, Length = 500, ProfileHeight = 200, FlangeWidth = 10, WebStartMitre = 12.34
            };
            // Only the first text field is set. The other three are written as lines holding just
            // the two-space indent.
            part.Header.TextInformation[0] = "text";

            // The grouped hole is the same object in Holes and in the VerticalHoleGroup. It is
            // written once, inside the group's bounds, before the remaining holes.
            DstvHole grouped = new DstvHole { Face = Face.Web, X = 10, Y = 20, Diameter = 22 };
            part.Holes.Add(grouped);
            part.Holes.Add(new DstvHole { Face = Face.Web, X = 30, Y = 40, TypeOfHole = DstvHole.HoleType.Mark });
            // DimensionReference.Origin writes an o after the X value, where the other holes have
            // a space.
            part.Holes.Add(new DstvHole { Face = Face.TopFlange, X = 50, Y = 5, Diameter = 18, DimensionReference = DimensionReference.Origin });
            // A slot writes, after its diameter, a depth of 0.00 with an l, followed by the slot
            // width, height and angle.
            part.Holes.Add(new DstvHole { Face = Face.Web, X = 60, Y = 70, Diameter = 18, IsASlot = true, SlotWidth = 40, SlotHeight = 10, Angle = 90 });
            // A countersunk hole writes s after Y, then the diameter, depth, head diameter, a 0.00
            // and the angle.
            part.Holes.Add(new DstvHole { Face = Face.Web, X = 80, Y = 70, Diameter = 14, TypeOfHole = DstvHole.HoleType.Countersunk, Depth = 10, HeadDiameter = 28, CounterSunkAngle = 90 });
            part.Holes.Add(new DstvHole { Face = Face.Web, X = 90, Y = 70, Diameter = 12, TypeOfHole = DstvHole.HoleType.BlindHole, Depth = 5 });
            DstvCommentBlock holeGroup = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.VerticalHoleGroup };
            holeGroup.ItemsInBlock.Add(grouped);
            part.CommentBlocks.Add(holeGroup);

            DstvContour outer = new DstvContour { Face = Face.Web, TypeOfContour = DstvContour.ContourType.External };
            outer.ContourPoints.Add(Point(0, 0));
            outer.ContourPoints.Add(Point(0, 200));
            outer.ContourPoints.Add(Point(500, 200));
            // The Tangential notch writes a t after that point's Y. The weld prep on the next
            // point adds four columns: angle 45.00, height 3.00 and two zeros.
            outer.ContourPoints[2].Notch = DstvUtility.NotchType.Tangential;
            outer.ContourPoints.Add(Point(500, 0));
            outer.ContourPoints[3].WeldPrepAngle1 = 45;
            outer.ContourPoints[3].WeldPrepHeight1 = 3;
            outer.ContourPoints.Add(Point(0, 0));
            part.ExternalContours.Add(outer);
            DstvContour inner = new DstvContour { Face = Face.Web, TypeOfContour = DstvContour.ContourType.Internal };
            // Radius 15 on the first two points gives the inner contour its arcs, and it closes
            // with radius 0. It is written as IK after the AK outer contour.
            inner.ContourPoints.Add(Point(100, 100, 15));
            inner.ContourPoints.Add(Point(130, 100, 15));
            inner.ContourPoints.Add(Point(100, 100));
            part.InternalContours.Add(inner);

            // TextHeight 10.7 is written as 10, with no decimals.
            DstvStamp weldStamp = new DstvStamp { Face = Face.Web, X = 150, Y = 50, TextHeight = 10.7, Text = "W1" };
            part.StampLists.Add(weldStamp);
            part.StampLists.Add(new DstvStamp { Face = Face.Web, X = 200, Y = 50, TextAngle = 90, TextHeight = 10, Text = "B1" });
            DstvScribeContour layoutLine = new DstvScribeContour(DstvScribeContour.MarkType.Punch) { Face = Face.Web };
            layoutLine.MarkPoint.Add(new DstvScribePoint(Face.Web, 250, 0));
            layoutLine.MarkPoint.Add(new DstvScribePoint(Face.Web, 250, 200));
            part.MarkContours.Add(layoutLine);
            DstvScribeContour powderLine = new DstvScribeContour(DstvScribeContour.MarkType.Powder) { Face = Face.Web };
            // The Powder mark goes into a PU block, while Punch marks go into KO.
            powderLine.MarkPoint.Add(new DstvScribePoint(Face.Web, 300, 0) { Radius = 5 });
            part.MarkContours.Add(powderLine);
            // The GUIDs are fixed so the expected text can spell them out.
            Guid weld = new Guid("11111111-1111-1111-1111-111111111111");
            Guid primary = new Guid("22222222-2222-2222-2222-222222222222");
            Guid secondary = new Guid("33333333-3333-3333-3333-333333333333");
            DstvCommentBlock weldBlock = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.WeldMarking, BlockData = new DstvCommentWeldMarkingData(weld, primary, secondary) };
            // The weld stamp and the layout line are written inside their marking blocks, after
            // the GUID lines, so the plain SI block keeps only B1.
            weldBlock.ItemsInBlock.Add(weldStamp);
            part.CommentBlocks.Add(weldBlock);
            DstvCommentBlock layoutBlock = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.LayoutMarking, BlockData = new DstvCommentLayoutMarkingData(primary, secondary) };
            layoutBlock.ItemsInBlock.Add(layoutLine);
            part.CommentBlocks.Add(layoutBlock);

            // Each bend writes one KA line with start X and Y, end X and Y, and the angle. The
            // radius is left off when it is 0 and written when it is 10.
            part.BendLines.Add(new DstvBend { XBendAxisStart = 400, XBendAxisEnd = 400, YBendAxisEnd = 200, BendAngle = 90 });
            part.BendLines.Add(new DstvBend { XBendAxisStart = 450, XBendAxisEnd = 450, YBendAxisEnd = 200, BendAngle = -45, BendRadius = 10 });
            DstvSLPolyLine slotLine = new DstvSLPolyLine { Face = Face.Web };
            slotLine.CutPoint.Add(new DstvSLPoint { Face = Face.Web, X = 10, Y = 10 });
            // Reduced power writes z after Y, the same character ConvertPowerCodeCharToPowerCode
            // reads back as Reduced.
            slotLine.CutPoint.Add(new DstvSLPoint { Face = Face.Web, X = 20, Y = 10, Power = DstvUtility.SLPowerCode.Reduced, Radius = 2 });
            part.SlotLines.Add(slotLine);

            string[] lines = WriteLines(part, LengthOutput.ACTUALLENGTH);

            for (int index = 0; index < lines.Length; index++)
            {
                // Boundary lines are replaced by their parsed boundary and type, so the expected
                // text does not depend on the exact token format.
                if (DstvCommentBlock.ParseLineForBoundaryTokens(lines[index], out DstvCommentBlock.BlockType type, out DstvCommentBlock.Boundary boundary))
                {
                    lines[index] = boundary + " " + type;
                }
            }
            // After the shape code come Length, ProfileHeight and FlangeWidth, then five zero
            // values. Next comes WebStartMitre 12.34 written with one decimal as 12.3, three more
            // one-decimal zeros and the four text lines. Each comment block is followed by an
            // empty line.
            Assert.Equal(@"ST
** part B1
  1001
  D1
  1
  B1
  S355
       2
  PL10
  B
     500.00
     200.00
      10.00
       0.00
       0.00
       0.00
       0.00
       0.00
       12.3
        0.0
        0.0
        0.0
  text
  
  
  
Begin VerticalHoleGroup
BO
  v    10.00     20.00  22.00
End VerticalHoleGroup

BO
  v    60.00     70.00  18.00  0.00l  40.00  10.00  90.00
  v    80.00     70.00s 14.00 10.00   28.00   0.00  90.00
  v    90.00     70.00  12.00  5.00
BO
  v    30.00     40.00m  0.00
BO
  o    50.00o     5.00  18.00
AK
  v     0.00      0.00      0.00
        0.00    200.00      0.00
      500.00    200.00t     0.00
      500.00      0.00      0.00     45.00      3.00      0.00      0.00
        0.00      0.00      0.00
IK
  v   100.00    100.00     15.00
      130.00    100.00     15.00
      100.00    100.00      0.00
Begin WeldMarking
** WELD_GUID = 11111111-1111-1111-1111-111111111111
** PRIMARY_GUID = 22222222-2222-2222-2222-222222222222
** SECONDARY_GUID = 33333333-3333-3333-3333-333333333333
SI
  v   150.00s   50.00    0.00  10 W1
End WeldMarking

Begin LayoutMarking
** PRIMARY_GUID = 22222222-2222-2222-2222-222222222222
** SECONDARY_GUID = 33333333-3333-3333-3333-333333333333
KO
  v   250.00      0.00     0.00
  v   250.00    200.00     0.00
End LayoutMarking

SI
  v   200.00s   50.00   90.00  10 B1
PU
  v   300.00      0.00     5.00
KA
     400.00     0.00   400.00   200.00    90.00
     450.00     0.00   450.00   200.00   -45.00    10.00
SL
  v    10.00     10.00      0.00
  v    20.00     10.00z      2.00
EN".Split('\n'), lines);
        }

        /// <summary>
        /// With BOTHLENGTHS both values appear only when the saw length differs enough: 6010 gives
        /// both, while 6000.5 gives the length alone. Without a saw length, EXTENDEDLENGTH falls
        /// back to the length.
        /// </summary>
        [Theory]
        [InlineData(LengthOutput.ACTUALLENGTH, 6010.0, "    6000.00")]
        [InlineData(LengthOutput.EXTENDEDLENGTH, 6010.0, "    6010.00")]
        [InlineData(LengthOutput.BOTHLENGTHS, 6010.0, "    6000.00,  6010.00")]
        [InlineData(LengthOutput.BOTHLENGTHS, 6000.5, "    6000.00")]
        [InlineData(LengthOutput.BOTHLENGTHS, null, "    6000.00")]
        [InlineData(LengthOutput.EXTENDEDLENGTH, null, "    6000.00")]
        public void WritesTheLengthsTheOptionAsksFor(LengthOutput lengthOption, double? sawLength, string lengthLine)
        {
            DstvData part = new DstvData();
            part.Header.Quantity = 1;
            part.Header.Length = 6000;
            if (sawLength != null)
            {
                part.Header.SawLength = sawLength.Value;
            }

            // With no header comments the lines run ST followed by eight identification and
            // profile lines, so index 9 is the length line.
            Assert.Equal(lengthLine, WriteLines(part, lengthOption)[9]);
        }

        [Fact]
        public void WritesToABareFileNameInTheCurrentFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = Directory.GetCurrentDirectory();
            // A bare file name resolves against the process-wide current directory. The directory
            // is switched into a fresh folder and restored in finally, even if the write throws.
            Directory.SetCurrentDirectory(folder);
            try
            {
                DstvData part = new DstvData();
                part.Header.Quantity = 1;
                part.Write("part.nc", true, false, LengthOutput.BOTHLENGTHS, 2, "1");
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }

            // [^1] is the last line, and EN there shows the file was written through to its end.
            Assert.Equal("EN", File.ReadAllLines(Path.Combine(folder, "part.nc"))[^1]);
            // a folder that cannot be made, under a file, fails the write instead of passing silently
            Assert.ThrowsAny<IOException>(() => new DstvData().Write(Path.Combine(folder, "part.nc", "part.nc"), true, false, LengthOutput.BOTHLENGTHS, 2, "1"));
        }

        [Fact]
        public void HoleWithoutAFaceFailsToWrite()
        {
            using StreamWriter writer = new StreamWriter(new MemoryStream());

            Assert.True(new DstvHole { Face = Face.Web, Diameter = 22 }.Write(writer, true));
            // Write returns false instead of throwing when the hole's face was never set.
            Assert.False(new DstvHole { Diameter = 22 }.Write(writer, true));
        }
    }
}
