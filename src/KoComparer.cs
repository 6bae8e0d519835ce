/*
 * Matches two scribe contours point by point, in list order. The point counts must be equal. Each
 * pair of points must then agree exactly on face and dimension reference, and on X, Y and radius
 * within 0.01. The contours' own Face and TypeOfMark are not compared, so a punch contour and a
 * powder contour with the same points match.
 */
using System.Collections.Generic;
using System;

namespace TALLENEX.DSTV
{
    public class KoComparer : IEqualityComparer<DstvScribeContour>
    {
        #region Constructors

        public KoComparer()
        {
        }

        #endregion Constructors

        #region Methods

        public bool Equals(DstvScribeContour x, DstvScribeContour y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null || y == null)
                return false;

            // A count mismatch returns at once, which also keeps the index below within y's list.
            if (x.MarkPoint.Count != y.MarkPoint.Count)
                return false;

            for (int i = 0; i < x.MarkPoint.Count; i++)
            {
                var p1 = x.MarkPoint[i];
                var p2 = y.MarkPoint[i];

                if (Math.Abs(p1.X - p2.X) > DstvConstants.SAMEPOINT)
                {
                    return false;
                }
                if (Math.Abs(p1.Y - p2.Y) > DstvConstants.SAMEPOINT)
                {
                    return false;
                }
                // For example, radii of 5.00 and 5.005 match, while 5.00 and 5.02 do not.
                if (Math.Abs(p1.Radius - p2.Radius) > DstvConstants.SAMERADIUS)
                {
                    return false;
                }
                if (p1.Face != p2.Face)
                {
                    return false;
                }
                if (p1.DimensionReference != p2.DimensionReference)
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(DstvScribeContour scribeContour)
        {
            if (scribeContour == null)
            {
                return 0;
            }

            // Every non-null contour hashes to 1, so each comparison is decided by Equals.
            return 1;
        }

        #endregion Methods
    }
}
