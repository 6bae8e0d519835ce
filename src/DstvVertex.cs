/*
 * Holds one contour point as X and Y with a radius; the constructors and properties only store
 * values, with no range checks.
 */
namespace TALLENEX.DSTV
{
    public class DstvVertex
    {
        #region Fields

        private double mX;
        private double mY;
        private double mRadius;

        #endregion Fields

        #region Constructors

        public DstvVertex()
        { }

        /// <summary>
        /// Sets through the properties, so it gives the same state as setting each one in turn; the
        /// empty constructor leaves all three at zero.
        /// </summary>
        public DstvVertex(double xvalue, double yvalue, double radius)
        {
            X = xvalue;
            Y = yvalue;
            Radius = radius;
        }

        #endregion Constructors

        #region Properties

        public double X
        {
            get => mX;
            set => mX = value;
        }

        public double Y
        {
            get => mY;
            set => mY = value;
        }

        /// <summary>
        /// The previous segment radius applied to the next segement
        /// </summary>
        public double Radius
        {
            get => mRadius;
            set => mRadius = value;
        }

        #endregion Properties
    }
}
