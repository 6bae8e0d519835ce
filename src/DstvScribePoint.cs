using System;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    [Serializable]
    public class DstvScribePoint : Location, ICloneable
    {
        /// <summary>
        /// Coordinates and radius count as equal within 0.001.
        /// </summary>
        private const double TOLD3 = 0.001;

        private double mRadius;

        public DstvScribePoint()
        {
        }

        public DstvScribePoint(Face face, double x, double y)
        {
            Face = face;
            X = x;
            Y = y;
        }

        public double Radius
        {
            get => mRadius;
            set => mRadius = value;
        }

        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // If parameter cannot be cast to Point return false.
            if (!(obj is DstvScribePoint objectToCompareWith))
            {
                return false;
            }

            // DimensionReference is not compared, although KoComparer does compare it.
            if (Face != objectToCompareWith.Face)
            {
                return false;
            }

            if (Math.Abs(X - objectToCompareWith.X) > TOLD3)
            {
                return false;
            }

            if (Math.Abs(Y - objectToCompareWith.Y) > TOLD3)
            {
                return false;
            }

            if (Math.Abs(Radius - objectToCompareWith.Radius) > TOLD3)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Only the face feeds the hash, as coordinates equal within tolerance can round to
            // different numbers; points that Equals matches always hash alike.
            return unchecked(13 * 397) ^ (int)Face;
        }

        /// <summary>
        /// Clone (Deep copy)
        /// </summary>
        /// <returns>Clone</returns>
        public object Clone()
        {
            // all members are values, so a member copy is a deep copy
            return MemberwiseClone();
        }
    }
}
