using System;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
	/// <summary>
	/// Contour point, this is used to find which face the contour point is on. Based on the ASC DSTV convention.
	/// </summary>
	[Serializable]
	public class DstvContourPoint : Location
	{
		/// <summary>
		/// Notch type - N no notch, T tangential notch, W a W notch
		/// </summary>
		private DstvUtility.NotchType mNotchType;
		/// <summary>
		/// Radius type - radius to the next contour points
		/// </summary>
		private double mRadius;

		private double mWeldPrepAngle1;
		private double mWeldPrepHeight1;
		private double mWeldPrepAngle2;
		private double mWeldPrepHeight2;

		/// <summary>
		/// Constructor of a DstvContourPoint
		/// </summary>
		public DstvContourPoint()
		{
			Notch = DstvUtility.NotchType.None;

		}

		/// <summary>
		/// Another constructor of a DstvContourPoint
		/// </summary>
		/// <param name="face">Face of DstvContourPoint</param>
		/// <param name="x">x-coordinate of DstvContourPoint</param>
		/// <param name="y">y-coordinate of DstvContourPoint</param>
		/// <param name="radius">Radius between this point and the next contour point</param>
		/// <param name="dimRef">Dimension reference E or P</param>
		public DstvContourPoint(Face face, double x, double y, double radius, DimensionReference dimRef)
		{
			this.Face = face;
			this.X = x;
			this.Y = y;
			// A negative radius is read by the slotted hole detection as an arc of the slot's
			// ends.
			this.Radius = radius;
			this.DimensionReference = dimRef;
		}

		/// <summary>
		/// Get/Set the notch type, T or W
		/// </summary>
		public DstvUtility.NotchType Notch
		{
			get
			{
				return mNotchType;
			}
			set
			{
				mNotchType = value;
			}
		}

		/// <summary>
		/// Gets/Sets the radius of the arc or circle caused by the Dstv Notch
		/// </summary>
		public double Radius
		{
			get
			{
				return mRadius;
			}
			set
			{
				mRadius = value;
			}
		}

		public double WeldPrepAngle1
		{
			get
			{
				return mWeldPrepAngle1;
			}
			set
			{
				mWeldPrepAngle1 = value;
			}
		}

		public double WeldPrepHeight1
		{
			get
			{
				return mWeldPrepHeight1;
			}
			set
			{
				mWeldPrepHeight1 = value;
			}
		}

		public double WeldPrepAngle2
		{
			get
			{
				return mWeldPrepAngle2;
			}
			set
			{
				mWeldPrepAngle2 = value;
			}
		}

		public double WeldPrepHeight2
		{
			get
			{
				return mWeldPrepHeight2;
			}
			set
			{
				mWeldPrepHeight2 = value;
			}
		}

		public bool HasBevelData
		{
			// Bevel data also counts heights above 0.1, unlike HasWeldPrep, which checks only the
			// angles against 0.01.
			get { return (Math.Abs(WeldPrepAngle1) > DstvConstants.SAMEANGLE || Math.Abs(WeldPrepAngle2) > DstvConstants.SAMEANGLE || Math.Abs(WeldPrepHeight1) > DstvConstants.SAMEHEIGHT || Math.Abs(WeldPrepHeight2) > DstvConstants.SAMEHEIGHT); }
		}

		public bool HasNotch
		{
			get { return (Notch == DstvUtility.NotchType.Tangential || Notch == DstvUtility.NotchType.WNotch); }
		}
		public bool HasWeldPrep()
		{
			// Heights alone do not count as a weld prep here, so Write omits them when both angles
			// are zero.
			if (Math.Abs(WeldPrepAngle1) > DstvConstants.SAMEANGLE || Math.Abs(WeldPrepAngle2) > DstvConstants.SAMEANGLE)
			{
				return true;
			}
			return false;
			}
	}
}
