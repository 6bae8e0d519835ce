using System.Linq;
using System.Text;
using System.IO;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    public class DstvBend
    {
        /// <summary>
        /// Dstv Bend 
        /// </summary>
        public DstvBend()
        { }

        /// <summary>
        /// Start of Bend Axis - X Coord
        /// </summary>
        public double XBendAxisStart { get; set; }
        /// <summary>
        /// Start of Bend Axis - Y Coord
        /// </summary>
        public double YBendAxisStart { get; set; }
        /// <summary>
        /// End of Bend Axis - X Coord
        /// </summary>
        public double XBendAxisEnd { get; set; }
        /// <summary>
        /// End of Bend Axis - Y Coord
        /// </summary>
        public double YBendAxisEnd { get; set; }
        /// <summary>
        /// Bend Angle in Degrees
        /// </summary>
        public double BendAngle { get; set; }

        /// <summary>
        /// Bend Radius - OPTIONAL
        /// </summary>
        public double? BendRadius { get; set; }

        /// <summary>
        /// Output the Bend component to the provided StreamWriter
        /// </summary>
        /// <param name="streamOutputFile">Dstv File StreamWriter</param>
        /// <param name="metricOutput"></param>
        public void Write(StreamWriter streamOutputFile, bool metricOutput)
        {
            // Each value is written in a field nine characters wide with two decimals after a
            // two-space indent, so a reader can split the line by column; the metric flag does not
            // change the output.
            StringBuilder outputLine = new StringBuilder("  " + Format.DblToString(this.XBendAxisStart, 9, ' ', 2) + Format.DblToString(this.YBendAxisStart, 9, ' ', 2) + Format.DblToString(this.XBendAxisEnd, 9, ' ', 2) + Format.DblToString(this.YBendAxisEnd, 9, ' ', 2) + Format.DblToString(this.BendAngle, 9, ' ', 2));

            // The radius is optional, so a bend without one writes five fields and a bend with one
            // writes six.
            if (this.BendRadius != null)
                outputLine.Append(Format.DblToString(this.BendRadius.Value, 9, ' ', 2));

            streamOutputFile.WriteLine(outputLine);
        }
    }
}
