using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// One punch or powder contour made of scribe points on a single face.
    /// </summary>
    [Serializable]
    public class DstvScribeContour : ICloneable
    {
        #region Fields

        private List<DstvScribePoint> mMarkPoint;
        private Face mContourFace;
        private MarkType mMarkType;

        #endregion Fields

        #region Constructors

        public DstvScribeContour(MarkType markType)
        {
            mMarkType = markType;
            mMarkPoint = new List<DstvScribePoint>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// get set punch or powder
        /// </summary>
        public MarkType TypeOfMark
        {
            get => mMarkType;
            set => mMarkType = value;
        }

        /// <summary>
        /// get set points to be punched or powdered
        /// </summary>
        public List<DstvScribePoint> MarkPoint
        {
            get => mMarkPoint;
            set => mMarkPoint = value;
        }

        /// <summary>
        /// the face to which this belangs
        /// </summary>
        public Face Face
        {
            get => mContourFace;
            set => mContourFace = value;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// calculate the bounds of this scribe contour
        /// </summary>
        /// <param name="minX">the minimum x</param>
        /// <param name="minY">the minimum y</param>
        /// <param name="maxX">the maximum x</param>
        /// <param name="maxY">the maximum y</param>
        /// <returns>true if bounds was calculated, check the output bounds, received as uninitialised would be
        /// the extremities of the double range in comparison, if no points are in this contour</returns>
        public bool CalculateBounds(out double minX, out double minY, out double maxX, out double maxY)
        {
            bool boundsOk = false;
            minX = minY = double.MaxValue;
            maxX = maxY = double.MinValue;

            // With no points the bounds stay at max and min double, so the min values end up
            // greater than the max values.
            if (mMarkPoint.Count > 0)
            {
                foreach (DstvScribePoint pt in mMarkPoint)
                {
                    minX = Math.Min(minX, pt.X);
                    minY = Math.Min(minY, pt.Y);
                    maxX = Math.Max(maxX, pt.X);
                    maxY = Math.Max(maxY, pt.Y);
                }

                boundsOk = true;
            }

            return boundsOk;
        }

        public void Write(StreamWriter streamOutputFile, bool metricOutput)
        {
            // Punch writes "KO" and powder writes "PU".
            string outputCode = TypeOfMark == MarkType.Punch ? DstvConstants.KOBLOCKNAME : DstvConstants.PUBLOCK;

            streamOutputFile.WriteLine(outputCode);

            foreach (DstvScribePoint pt in MarkPoint)
            {
                // Description lookup results are ignored here, so a missing description still
                // writes the line.
                EnumUtility.GetEnumDescription(pt.Face, out string scribeFace);
                EnumUtility.GetEnumDescription(pt.DimensionReference, out string coordRef);
                StringBuilder markPointLine =
                    new StringBuilder("  " + scribeFace + Format.DblToString(pt.X, 9, ' ') + coordRef +
                                      Format.DblToString(pt.Y, 9, ' '));

                // without a side indicated character
                markPointLine.Append(Format.DblToString(pt.Radius, 9, ' '));

                streamOutputFile.WriteLine(markPointLine);
            }
        }

        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // If parameter cannot be cast to this object return false.
            if (!(obj is DstvScribeContour objectToCompareWith))
            {
                return false;
            }

            if (Face != objectToCompareWith.Face)
            {
                return false;
            }

            if (TypeOfMark != objectToCompareWith.TypeOfMark)
            {
                return false;
            }

            if (MarkPoint.Count != objectToCompareWith.MarkPoint.Count)
            {
                return false;
            }

            for (int q = 0; q < MarkPoint.Count; ++q)
            {
                // The points are compared in order using DstvScribePoint.Equals, so the same
                // points in a different order do not match.
                if (!Equals(MarkPoint[q], objectToCompareWith.MarkPoint[q]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Clone (Deep copy)
        /// </summary>
        /// <returns>Clone</returns>
        public object Clone()
        {
            // copy the members, then give the copy its own list of copied points
            DstvScribeContour copy = (DstvScribeContour)MemberwiseClone();
            if (mMarkPoint != null)
            {
                copy.mMarkPoint = new List<DstvScribePoint>();
                foreach (DstvScribePoint point in mMarkPoint)
                {
                    // Each point is cloned so the copy and the original share no point objects;
                    // null entries stay null.
                    copy.mMarkPoint.Add((DstvScribePoint)point?.Clone());
                }
            }

            return copy;
        }

        #endregion Methods

        #region Nested type: MarkType

        /// <summary>
        /// the type of 'mark' to make a scribe line
        /// </summary>
        public enum MarkType
        {
            /// <summary>
            /// impact punch or ko (knockout)
            /// </summary>
            Punch,

            /// <summary>
            /// compressed air pistol with special powder to make an indicative mark, ka (kanon)
            /// </summary>
            Powder
        }

        #endregion Nested type: MarkType
    }
}
