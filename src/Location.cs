using System;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// Base position shared by holes, scribe points and stamps: two coordinates plus a face and a
    /// reference.
    /// </summary>
    [Serializable]
    public class Location
    {
        #region Fields

        private double mX;
        private double mY;
        private Face mFace;
        private DimensionReference mDimensionReference;

        #endregion Fields

        #region Constructors

        public Location()
        { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// the point x reference
        /// ie originated from the start or the end
        /// </summary>
        public double X
        {
            get => mX;
            set => mX = value;
        }

        /// <summary>
        /// the point y reference
        /// ie originated from top flange or bottom flange (dependent on the web/flange face)
        /// </summary>
        public double Y
        {
            get => mY;
            set => mY = value;
        }

        /// <summary>
        /// the face of data
        /// </summary>
        public Face Face
        {
            get => mFace;
            set => mFace = value;
        }

        /// <summary>
        /// is this point  referencing for a hole/mark/stamp to the
        /// top or bottom (ie TransZero),
        /// start or end of the section (ie LongZero)
        /// </summary>
        public DimensionReference DimensionReference
        {
            get => mDimensionReference;
            set => mDimensionReference = value;
        }

        #endregion Properties
    }
}
