using System;

namespace TALLENEX.StruCam
{
    /// <summary>
    /// Plane geometry for contour arcs.
    /// </summary>
    public static class Geometry
    {
        /// <summary>
        /// Finds the centre of the circle of the given radius through both points. A positive
        /// radius puts the centre to the right of the way from the first point to the second, a
        /// negative radius to the left. False when there is no such circle: the same point twice,
        /// or points farther apart than twice the radius.
        /// </summary>
        public static bool FindCentreFromRadiusAndTwoPoints(double x1, double y1, double x2, double y2, double radius, out double xCentre, out double yCentre)
        {
            xCentre = 0;
            yCentre = 0;

            double xDif = x2 - x1;
            double yDif = y2 - y1;
            double chord = Math.Sqrt(xDif * xDif + yDif * yDif);
            if (chord == 0 || chord > 2 * Math.Abs(radius))
            {
                return false;
            }

            // the centre lies this many chord lengths from the chord's middle, along its right normal
            double offset = Math.Sign(radius) * Math.Sqrt(radius * radius - chord * chord / 4) / chord;
            xCentre = x1 + xDif / 2 + offset * yDif;
            yCentre = y1 + yDif / 2 - offset * xDif;
            return true;
        }
    }
}
