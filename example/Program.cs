/*
 * Builds an I-section beam with two grouped web holes, one top-flange hole and a web stamp. It
 * writes the beam to the path in the first argument and prints the written text back to the
 * console. It then builds a second, identical beam, moves that beam's first hole 50 along X and
 * prints the result of comparing the two beams' holes. MakePart is called once for each beam, so
 * the two share no hole objects and the edit to the copy cannot reach the first beam.
 */
using System;
using System.IO;
using TALLENEX.DSTV.LengthSettings;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV.Example
{
    /// <summary>
    /// Writes one beam to the path it is given, prints the file, then compares the beam with a copy
    /// in which one hole has moved.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The path comes from args[0], so running with no arguments throws on the index before
            // anything is written.
            DstvData part = MakePart();
            part.Write(args[0], true, false, LengthOutput.ACTUALLENGTH, 2, "1");
            Console.Write(File.ReadAllText(args[0]));

            DstvData copy = MakePart();
            // Holes[0] is the web hole at X 100, so it moves to 150. The same object sits in the
            // copy's hole group, so the group entry moves with it.
            copy.Holes[0].X += 50;
            // The path and "copy" are passed as the names of the two sides, which label any
            // differences CompareHoles prints.
            Console.WriteLine("Holes equal: " + part.CompareHoles(copy, args[0], "copy"));
        }

        private static DstvData MakePart()
        {
            DstvData part = new DstvData();
            part.Header = new DstvHeader
            {
                OrderIdentification = "1001",
                DrawingIdentification = "D1",
                PhaseIdentification = "1",
                PieceIdentification = "B1",
                SteelQuality = "S355",
                Quantity = 2,
                ProfileName = "UB305x165x40",
                Shape = DstvUtility.Shape.I,
                Length = 6000,
                ProfileHeight = 303.4,
                FlangeWidth = 165,
                FlangeThickness = 10.2,
                WebThickness = 6,
                RootRadius = 8.9,
                WeightPerMetre = 40.3
            };
            // CreateContours derives the default outer contours from the header's shape, length
            // and sizes, so it must run after the header is assigned.
            part.CreateContours();

            // Each hole is added both to Holes and to the group's ItemsInBlock as the same object,
            // which is how the writer puts it inside the group's bounds.
            DstvCommentBlock group = new DstvCommentBlock { TypeOfBlock = DstvCommentBlock.BlockType.HorizontalHoleGroup };
            foreach (double x in new[] { 100.0, 200.0 })
            {
                DstvHole hole = new DstvHole { Face = Face.Web, X = x, Y = 100, Diameter = 22 };
                part.Holes.Add(hole);
                group.ItemsInBlock.Add(hole);
            }
            part.CommentBlocks.Add(group);
            // This flange hole belongs to no comment block, so it is written outside any bounds.
            part.Holes.Add(new DstvHole { Face = Face.TopFlange, X = 500, Y = 40, Diameter = 18 });

            part.StampLists.Add(new DstvStamp { Face = Face.Web, X = 300, Y = 150, TextHeight = 10, Text = "B1" });
            return part;
        }
    }
}
