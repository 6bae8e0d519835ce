/*
 * Pairs a centre point with a radius; the constructor stores both unchecked, and either stays
 * settable.
 */
using TALLENEX.Shared.Geometry;

namespace TALLENEX.DSTV
{
	public class Cell
	{
		
		public Vector2 Centre { get; set; }

		public double Radius { get; set; }



		public Cell(Vector2 centre, double radius)
		{
			Centre = centre;
			Radius = radius;
		}
	}
}
