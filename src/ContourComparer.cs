/*
 * Decides whether two DSTV contours describe the same outline, for any API that takes an
 * IEqualityComparer<DstvContour>, such as Distinct or a HashSet. Equals compares contour type,
 * face and the point lists position by position. Coordinate-like values match within 0.001 and the
 * notch must match exactly. GetHashCode puts every non-null contour in one bucket, so a hashed
 * lookup always reaches Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALLENEX.DSTV
{
    public class ContourComparer : IEqualityComparer<DstvContour>
    {
        public ContourComparer()
        {
        }

        /// <summary>
        ///  Test to see if a dstv contour is identitical to the Source
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool Equals(DstvContour x, DstvContour y)
        {
            // When == holds, as for the same instance or two nulls, the contours are equal; past
            // this point a single null argument makes them differ.
            if (x == y)
            {
                return true;
            }
            else
            {
                if (x == null || y == null)
                    return false;
            }

            if (x.TypeOfContour != y.TypeOfContour)
                return false;
            if (x.Face != y.Face)
                return false;
            if (x.ContourPoints.Count != y.ContourPoints.Count)
                return false;
            // Points are paired by index, so the same vertices in another order, or starting at
            // another vertex, count as different contours.
            for (int j = 0; j < x.ContourPoints.Count; j++)
            {
                DstvContourPoint firstPoint = x.ContourPoints[j];
                DstvContourPoint secondPoint = y.ContourPoints[j];

                // The tolerance is absolute: X values 10.0 and 10.0008 differ by 0.0008 and pass,
                // while 10.0 and 10.002 fail.
                if (Math.Abs(firstPoint.X - secondPoint.X) > 0.001)
                    return false;
                if (Math.Abs(firstPoint.Y - secondPoint.Y) > 0.001)
                    return false;
                if (Math.Abs(firstPoint.Radius - secondPoint.Radius) > 0.001)
                    return false;
                if (firstPoint.Notch != secondPoint.Notch)
                    return false;
                if (Math.Abs(firstPoint.WeldPrepAngle1 - secondPoint.WeldPrepAngle1) > 0.001)
                    return false;
                if (Math.Abs(firstPoint.WeldPrepAngle2 - secondPoint.WeldPrepAngle2) > 0.001)
                    return false;
                if (Math.Abs(firstPoint.WeldPrepHeight1 - secondPoint.WeldPrepHeight1) > 0.001)
                    return false;
                if (Math.Abs(firstPoint.WeldPrepHeight2 - secondPoint.WeldPrepHeight2) > 0.001)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// returns the hashcode as one for any non-null contour.
        /// </summary>
        /// <param name="contour"></param>
        /// <returns></returns>
        public int GetHashCode(DstvContour contour)
        {
            // Any two non-null contours that Equals accepts therefore get the same hash, which a
            // hash of rounded coordinates could not promise for values near a rounding boundary.
            if (contour == null)
                return 0;
            else
                return 1; //  if all can return same, then it should work.
        }
    }
}
