/*
 * Treats two stamps as the same when face, dimension reference, code and text match exactly, and
 * X, Y, angle and height agree within 0.001. Every non-null stamp gets the same hash, so Equals
 * alone tells stamps apart.
 */
using System;
using System.Collections.Generic;

namespace TALLENEX.DSTV
{
    public class SiBlockComparer : IEqualityComparer<DstvStamp>
    {
        #region Constructors

        public SiBlockComparer()
        { }

        #endregion Constructors

        #region Methods

        public bool Equals(DstvStamp x, DstvStamp y)
        {
            const double TOLD3 = 0.001;

            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }

            if (x.Face != y.Face)
            {
                return false;
            }

            if (x.DimensionReference != y.DimensionReference)
            {
                return false;
            }

            // Text is compared with the invariant culture, not ordinally. A null Text on x throws
            // here, while a null Text on y only gives false.
            if (!x.Text.Equals(y.Text, StringComparison.InvariantCulture))
            {
                return false;
            }

            if (Math.Abs(x.X - y.X) > TOLD3)
            {
                return false;
            }

            if (Math.Abs(x.Y - y.Y) > TOLD3)
            {
                return false;
            }

            if (Math.Abs(x.TextAngle - y.TextAngle) > TOLD3)
            {
                return false;
            }

            // Height is compared as stored, but DstvStamp.Write truncates it, so 5.0 and 5.5
            // differ here yet both print as 5.
            if (Math.Abs(x.TextHeight - y.TextHeight) > TOLD3)
            {
                return false;
            }

            if (x.Code != y.Code)
            {
                return false;
            }

            return true;
        }

        public int GetHashCode(DstvStamp stamp)
        {
            if (stamp == null)
            {
                return 0;
            }

            // A constant is the only hash that agrees with the tolerant comparisons above.
            return 1;
        }

        #endregion Methods
    }
}
