/*
 * Checks DstvData's Compare methods on pairs of parts built the same way. Each part holds a 500 by
 * 200 plate outline, one web hole, one stamp and one punch mark. Equal parts must pass every
 * comparison even with differences inside the tolerances, and each kind of change must fail its
 * own comparison. The last case captures console output to check how a differing outer contour and
 * mark are reported from each side.
 */
using System;
using System.IO;
using TALLENEX.StruCam;
using Xunit;

namespace TALLENEX.DSTV.Tests
{
    /// <summary>
    /// Comparing two parts with DstvData's Compare methods.
    /// </summary>
    public class CompareTests
    {
        private static DstvData MakePart()
        {
            DstvData part = new DstvData();
            part.Header.Quantity = 1;
            part.Header.Shape = DstvUtility.Shape.B;
            part.Header.Length = 500;
            part.Header.ProfileHeight = 200;
            // Shape B gives a single bottom-face contour, 0,0 to 0,200 to 500,200 to 500,0 and
            // back, which the report text below relies on.
            part.CreateContours();
            part.Holes.Add(new DstvHole { Face = Face.Web, X = 10, Y = 20, Diameter = 22 });
            part.StampLists.Add(new DstvStamp { Face = Face.Web, X = 30, Y = 40, TextHeight = 10, Text = "B1" });
            DstvScribeContour scribe = new DstvScribeContour(DstvScribeContour.MarkType.Punch) { Face = Face.Web };
            scribe.MarkPoint.Add(new DstvScribePoint(Face.Web, 50, 60));
            part.MarkContours.Add(scribe);
            return part;
        }

        /// <summary>
        /// The non-short-circuit &amp; makes every comparison run and print its report even after
        /// one has failed.
        /// </summary>
        private static bool AllEqual(DstvData first, DstvData second)
        {
            return first.CompareHeaders(second) & first.CompareHeaderBlocks(second, "1.nc", "2.nc") &
                   first.CompareHoles(second, "1.nc", "2.nc") & first.CompareStamps(second, "1.nc", "2.nc") &
                   first.CompareAKBlocks(second, "1.nc", "2.nc") & first.CompareKOBlocks(second, "1.nc", "2.nc");
        }

        [Fact]
        public void FindsNoDifferenceBetweenTheSamePart()
        {
            DstvData first = MakePart();
            DstvData second = MakePart();
            // within the tolerances
            second.Holes[0].X += 0.005;
            // A hole shift of 0.005 and a length change of 0.0005 must still count as equal.
            second.Header.Length += 0.0005;

            Assert.True(AllEqual(first, second));
        }

        [Fact]
        public void EachComparisonFindsItsDifference()
        {
            DstvData first = MakePart();
            DstvData second = MakePart();
            second.Header.PieceIdentification = "B2";
            Assert.False(first.CompareHeaders(second));
            // The piece identification is also part of the header block, so both header
            // comparisons see the change.
            Assert.False(first.CompareHeaderBlocks(second, "1.nc", "2.nc"));

            second = MakePart();
            second.Holes[0].Diameter = 18;
            Assert.False(first.CompareHoles(second, "1.nc", "2.nc"));
            // The second part now holds an 18 and a 22 hole against the first part's single 22
            // hole, so the comparison still fails.
            second.Holes.Add(new DstvHole { Face = Face.Web, X = 10, Y = 20, Diameter = 22 });
            Assert.False(first.CompareHoles(second, "1.nc", "2.nc"));

            second = MakePart();
            second.StampLists[0].Text = "B2";
            Assert.False(first.CompareStamps(second, "1.nc", "2.nc"));

            second = MakePart();
            // Adding only an empty internal contour fails CompareAKBlocks, so that comparison
            // covers internal contours as well as outer ones.
            second.InternalContours.Add(new DstvContour());
            Assert.False(first.CompareAKBlocks(second, "1.nc", "2.nc"));

            // each side's differing contour and mark is listed with its face and points
            second = MakePart();
            // Point [2] is the 500,200 corner, so the second part's third point becomes 400,200.
            second.ExternalContours[0].ContourPoints[2].X = 400;
            second.MarkContours[0].MarkPoint[0].Y = 61;
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Output is redirected so the report can be read. The finally block restores the
            // console so later code still writes to it.
            Console.SetOut(output);
            try
            {
                Assert.False(first.CompareAKBlocks(second, "1.nc", "2.nc"));
                Assert.False(first.CompareKOBlocks(second, "1.nc", "2.nc"));
            }
            finally
            {
                Console.SetOut(console);
            }
            string report = output.ToString();
            // Each row gives the file the item exists in, the other file, the X of the third
            // contour point on that side and the mark's Y on that side. Both directions must
            // appear in the report.
            foreach (string[] side in new[] { new[] { "1.nc", "2.nc", "500", "60" }, new[] { "2.nc", "1.nc", "400", "61" } })
            {
                string headline = "exist in " + side[0] + " but dont exist in " + side[1] + Environment.NewLine;
                // The check matches only the first three contour points, up to the changed one.
                Assert.Contains(headline + "Face Bottom" + Environment.NewLine + "X Value 0  Y Value  0  Radius 0" + Environment.NewLine +
                                "X Value 0  Y Value  200  Radius 0" + Environment.NewLine + "X Value " + side[2] + "  Y Value  200  Radius 0", report);
                Assert.Contains(headline + "Face Web" + Environment.NewLine + "X Value 50  Y Value  " + side[3] + "  Radius 0", report);
            }
        }
    }
}
