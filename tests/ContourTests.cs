/*
 * Tests DstvContour in several areas: the default outer contours CreateContours makes for each
 * section shape, trimming a contour between two X values, moving, rotating and cloning its points,
 * finding circles and slot ends as cells, and reporting notches and weld preparations. Contours
 * come either from a plate part or from the Contour helper, which takes flat x, y, radius triples.
 * Results are compared as text through Points.
 */
using System;
using System.Linq;
using TALLENEX.StruCam;
using Xunit;

namespace TALLENEX.DSTV.Tests
{
    /// <summary>
    /// Building, trimming, moving and analysing contours.
    /// </summary>
    public class ContourTests
    {
        /// <summary>
        /// Reads the values three at a time as the x, y and radius of one web point. A count that
        /// is not a multiple of three throws on the index past the end.
        /// </summary>
        private static DstvContour Contour(params double[] xyRadius)
        {
            DstvContour contour = new DstvContour { Face = Face.Web, TypeOfContour = DstvContour.ContourType.Internal };
            for (int index = 0; index < xyRadius.Length; index += 3)
            {
                contour.ContourPoints.Add(new DstvContourPoint(Face.Web, xyRadius[index], xyRadius[index + 1], xyRadius[index + 2], DimensionReference.None));
            }
            return contour;
        }

        private static string Points(DstvContour contour)
        {
            // The 0.## format rounds to two places and drops trailing zeros, so 65.8258 prints as
            // 65.83 and 50 prints as 50.
            return string.Join(" ", contour.ContourPoints.Select(point => $"{point.X:0.##},{point.Y:0.##},{point.Radius:0.##}"));
        }

        /// <summary>
        /// Gives the 100 by 50 plate's bottom-face contour: 0,0 0,50 100,50 100,0 0,0.
        /// </summary>
        private static DstvContour Plate()
        {
            DstvData part = new DstvData();
            part.Header.Shape = DstvUtility.Shape.B;
            part.Header.Length = 100;
            part.Header.ProfileHeight = 50;
            part.CreateContours();
            return part.ExternalContours[0];
        }

        [Theory]
        [InlineData(DstvUtility.Shape.I, "Bottom 300,Top 300,OS 150,NS 150")]
        [InlineData(DstvUtility.Shape.U, "Top 300,OS 150,NS 150")]
        [InlineData(DstvUtility.Shape.L, "Top 300,NS 150")]
        [InlineData(DstvUtility.Shape.B, "Bottom 300")]
        public void CreatesTheDefaultOuterContoursOfASection(DstvUtility.Shape shape, string faces)
        {
            DstvData part = new DstvData();
            part.Header.Shape = shape;
            part.Header.Length = 6000;
            part.Header.ProfileHeight = 300;
            part.Header.FlangeWidth = 150;

            part.CreateContours();

            // The second point's Y is each contour's height. It equals the profile height, 300,
            // for Bottom and Top, and the flange width, 150, for OS and NS.
            Assert.Equal(faces, string.Join(",", part.ExternalContours.Select(contour => contour.Face + " " + contour.ContourPoints[1].Y)));
            Assert.All(part.ExternalContours, contour => Assert.Equal(DstvContour.ContourType.External, contour.TypeOfContour));
            double height = part.ExternalContours[0].ContourPoints[1].Y;
            // The first contour is a closed rectangle along the whole 6000 length, with its first
            // point repeated at the end.
            Assert.Equal($"0,0,0 0,{height},0 6000,{height},0 6000,0,0 0,0,0", Points(part.ExternalContours[0]));
        }

        [Fact]
        public void TrimsAcrossStraightAndArcSegments()
        {
            // Trimming from 20 to 60 keeps a 40-wide rectangle that starts at its top-left corner
            // at X 20 and closes back there.
            Assert.Equal("20,50,0 60,50,0 60,0,0 20,0,0 20,50,0", Points(Plate().Trim(20, 60)));

            // an arc of radius 50 about (40,20) on top of a rectangle
            DstvContour arched = Contour(0, 0, 0, 0, 50, 50, 80, 50, 0, 80, 0, 0, 0, 0, 0);
            // At X 20 the arc meets Y = 20 + sqrt(50² − 20²) ≈ 65.83. That point keeps radius 50
            // because the remaining arc starts there, and it ends at the arc's top, 40,70. The
            // closing point is added with radius 0.
            Assert.Equal("20,65.83,50 40,70,0 40,0,0 20,0,0 20,65.83,0", Points(arched.Trim(20, 40)));
        }

        [Fact]
        public void LeavesNothingWhenTheTrimMissesTheContour()
        {
            // Nothing is left in three cases: a range starting at the plate's far end, an open
            // two-point line even though it spans the range, and a plate with a weld preparation
            // angle on one point.
            Assert.Empty(Plate().Trim(100, 200).ContourPoints);
            Assert.Empty(Contour(0, 0, 0, 10, 0, 0).Trim(0, 5).ContourPoints);
            DstvContour bevelled = Plate();
            bevelled.ContourPoints[1].WeldPrepAngle1 = 45;
            Assert.Empty(bevelled.Trim(20, 60).ContourPoints);
        }

        [Fact]
        public void MovesEveryPointOnce()
        {
            DstvContour contour = Plate();
            // Every X gains 10 and every Y gains 5. The repeated closing point ends at 10,5, so it
            // is moved once rather than twice.
            contour.Translate(10, 5);
            Assert.Equal("10,5,0 10,55,0 110,55,0 110,5,0 10,5,0", Points(contour));

            contour = Plate();
            // A quarter turn about 100,0 in radians: 0,0 maps to 100,-100 and 100,50 maps to 50,0,
            // the usual counterclockwise rotation.
            contour.RotateAboutAPoint(100, 0, Math.PI / 2);
            Assert.Equal("100,-100,0 50,-100,0 50,0,0 100,0,0 100,-100,0", Points(contour));
        }

        [Fact]
        public void CloneSharesNoPoints()
        {
            DstvContour contour = Plate();

            // The copy keeps the face but holds its own point objects, so translating it leaves
            // the original untouched.
            DstvContour copy = (DstvContour)contour.Clone();
            copy.Translate(1, 1);

            Assert.Equal("0,0,0 0,50,0 100,50,0 100,0,0 0,0,0", Points(contour));
            Assert.Equal("1,1,0 1,51,0 101,51,0 101,1,0 1,1,0", Points(copy));
            Assert.Equal(Face.Bottom, copy.Face);
        }

        [Fact]
        public void FindsTheCellOfACircle()
        {
            // Two half arcs of radius 5, from 0,0 to 10,0 and back, make a circle centred at 5,0.
            // The cases below return null when the contour does not close, when the radii differ,
            // or when the radius is not half of 10.
            Cell cell = Contour(0, 0, 5, 10, 0, 5, 0, 0, 0).ExtractCellForCircularCell();
            Assert.Equal((5.0, 0.0, 5.0), (cell.Centre.X, cell.Centre.Y, cell.Radius));

            Assert.Null(Contour(0, 0, 5, 10, 0, 5, 1, 0, 0).ExtractCellForCircularCell());
            Assert.Null(Contour(0, 0, 5, 10, 0, 4, 0, 0, 0).ExtractCellForCircularCell());
            Assert.Null(Contour(0, 0, 6, 10, 0, 6, 0, 0, 0).ExtractCellForCircularCell());
        }

        [Fact]
        public void FindsTheEndCellsOfASlot()
        {
            // The left end is two quarter arcs and the right end is one half arc, all of radius
            // −5, joined by straight sides. The cell centres are 5,5 and 25,5, each with radius 5.
            DstvContour slot = Contour(0, 5, -5, 5, 0, 0, 25, 0, -5, 25, 10, 0, 5, 10, -5, 0, 5, 0);

            Assert.Equal("5,5,5 25,5,5", string.Join(" ", slot.ExtractElonglatedCells().Select(cell => $"{cell.Centre.X},{cell.Centre.Y},{cell.Radius}")));
            // Making the last arc straight breaks the left end, and then no cells are returned at
            // all, not even for the intact right end.
            Assert.Empty(Contour(0, 5, -5, 5, 0, 0, 25, 0, -5, 25, 10, 0, 5, 10, 0, 0, 5, 0).ExtractElonglatedCells());
        }

        [Fact]
        public void ReportsNotchesAndWeldPreps()
        {
            DstvContour contour = Plate();
            // A bare plate reports no profile features with these zero arguments.
            Assert.False(contour.HasProfileFeaturesCheckBevels(0, 0, 0, 0));

            contour.ContourPoints[1].WeldPrepHeight1 = 3;
            Assert.True(contour.HasBevelData);
            // A weld prep height on its own sets HasBevelData but is not reported as a profile
            // feature with these arguments, whereas the notch added next is.
            Assert.False(contour.HasProfileFeaturesCheckBevels(0, 0, 0, 0));

            contour.ContourPoints[2].Notch = DstvUtility.NotchType.WNotch;
            Assert.True(contour.HasNotch);
            Assert.True(contour.HasProfileFeaturesCheckBevels(0, 0, 0, 0));
        }
    }
}
