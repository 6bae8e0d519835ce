/*
 * Decides whether two DstvHole objects are the same hole. Face, dimension reference, hole type and
 * slot flag must match exactly. Position, diameter and depth must agree within 0.01. Slot size and
 * angle are compared only when both holes are slots. GetHashCode gives one constant for every
 * non-null hole, so every non-null pair is settled by Equals.
 */
using System;
using System.Collections.Generic;

namespace TALLENEX.DSTV
{
    public class HoleComparer : IEqualityComparer<DstvHole>
    {
        #region Constructors

        public HoleComparer()
        { }

        #endregion Constructors

        #region Methods

        public bool Equals(DstvHole x, DstvHole y)
        {
            // Two references to the same hole, or two nulls, match before the null check below.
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

            // For example, X values of 100.00 and 100.008 match, while 100.00 and 100.02 do not.
            if (Math.Abs(x.X - y.X) > DstvConstants.SAMEPOINT)
            {
                return false;
            }

            if (Math.Abs(x.Y - y.Y) > DstvConstants.SAMEPOINT)
            {
                return false;
            }

            if (Math.Abs(x.Diameter - y.Diameter) > 0.01)
            {
                return false;
            }

            if (x.DimensionReference != y.DimensionReference)
            {
                return false;
            }

            if (Math.Abs(x.Depth - y.Depth) > 0.01)
            {
                return false;
            }

            if (x.TypeOfHole != y.TypeOfHole)
            {
                return false;
            }

            if (x.IsASlot != y.IsASlot)
            {
                return false;
            }

            // Non-slot holes skip SlotWidth, SlotHeight and Angle, so two round holes that differ
            // only in Angle still match.
            if (x.IsASlot)
            {
                if (Math.Abs(x.SlotWidth - y.SlotWidth) > 0.01)
                {
                    return false;
                }
                if (Math.Abs(x.SlotHeight - y.SlotHeight) > 0.01)
                {
                    return false;
                }
                if (Math.Abs(x.Angle - y.Angle) > DstvConstants.SAMEANGLE)
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(DstvHole obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // Equal holes must hash alike, and a value-based hash cannot follow a tolerance, so
            // all non-null holes share one hash.
            return 1;
        }

        #endregion Methods
    }
}
