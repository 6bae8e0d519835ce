using System;

namespace TALLENEX.Shared.Geometry
{
    /// <summary>
    /// A point or offset in the plane.
    /// </summary>
    public class Vector2
    {
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        /// <summary>
        /// The distance from the origin.
        /// </summary>
        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y);
        }
    }
}
