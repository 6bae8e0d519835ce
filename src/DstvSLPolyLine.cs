/*
 * Holds the points of a structural line contour and writes them as one DSTV block. The block is a
 * header line followed by one line per point, built from the point's face, X, dimension reference,
 * Y, power code and radius.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using TALLENEX.StruCam;



namespace TALLENEX.DSTV
{
    /// <summary>
    /// Adds a radius and a power code to the position data inherited from Location.
    /// </summary>
    public class DstvSLPoint : Location
    {

        public DstvSLPoint()
        { }

        public double Radius { get; set; }

        public DstvUtility.SLPowerCode Power { get; set; }
    }


    public class DstvSLPolyLine
    {
        private List<DstvSLPoint> mCutPoint;
        private Face mContourFace;

        public DstvSLPolyLine()
        {
            mCutPoint = new List<DstvSLPoint>();
        }

        /// <summary>
        /// The getter and setter hand over the list instance itself, so changes made through either
        /// are seen by Write.
        /// </summary>
        public List<DstvSLPoint> CutPoint
        {
            get
            {
                return mCutPoint;
            }
            set
            {
                mCutPoint = value;
            }
        }

        public Face Face
        {
            get
            {
                return mContourFace;
            }
            set
            {
                mContourFace = value;
            }
        }

        /// <summary>
        /// Output the Structural Line contours to the provided StreamWriter
        /// </summary>
        /// <param name="streamOutputFile">Dstv File StreamWriter</param>
        public void Write(StreamWriter streamOutputFile, bool metricOutput)
        {
            // The block header is written even when CutPoint is empty.
            streamOutputFile.WriteLine(DstvConstants.SLBLOCKNAME);

            foreach (DstvSLPoint point in this.CutPoint)
            {
                string faceCode;
                // Each line uses the point's own Face; the polyline's Face property is not
                // written.
                EnumUtility.GetEnumDescription(point.Face, out faceCode);

                string dimRefCode;
                EnumUtility.GetEnumDescription(point.DimensionReference, out dimRefCode);

                string powerCode;
                // SLPowerCode carries "" for Full and "z" for Reduced as its descriptions.
                EnumUtility.GetEnumDescription(point.Power, out powerCode);

                StringBuilder outputLine = new StringBuilder("  " + faceCode + Format.DblToString(point.X, 9, ' ', 2) + dimRefCode + Format.DblToString(point.Y, 9, ' ', 2));
                outputLine.Append(powerCode + " ");
                outputLine.Append(Format.DblToString(point.Radius, 9, ' ', 2));
                streamOutputFile.WriteLine(outputLine);
            }

        }
    }
}
