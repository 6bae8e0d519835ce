using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using TALLENEX.StruCam;
using System.ComponentModel;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.DSTV
{
	/// <summary>
	/// This class describes a contour
	/// </summary>
	[System.Serializable]
	public class DstvContour : ICloneable
	{
		public enum ContourType
		{
			/// <summary>
			/// Internal contour
			/// </summary>
			[Description(DstvConstants.IKBLOCKNAME)]
			Internal = 0,
			/// <summary>
			/// External contour
			/// </summary>
			[Description(DstvConstants.AKBLOCKNAME)]
			External
		};

		/// <summary>
		/// A set of DSTV contour points
		/// </summary>
		private List<DstvContourPoint> mContourPoints;
		
		/// <summary>
		/// The face to which this contour relates (IK or AK for contours around holes)
		/// </summary>
		private Face mContourFace;
		/// <summary>
		/// The type of contour
		/// </summary>
		private ContourType mContourType;

		private double TOLD3 = 0.001;

		/// <summary>
		/// Constructor for an ASC DSTV contour
		/// </summary>
		public DstvContour()
		{
			mContourPoints = new List<DstvContourPoint>();
		}

		/// <summary>
		/// Get/set contour points
		/// </summary>
		public List<DstvContourPoint> ContourPoints
		{
			get
			{
				return mContourPoints;
			}
			set
			{
				mContourPoints = value;
			}
		}

		/// <summary>
		/// Get/set face
		/// </summary>
		public Face Face
		{
			get
			{
				return mContourFace;
			}
			set
			{
				mContourFace = value;
			}
		}

		/// <summary>
		/// Get/set type of contour
		/// </summary>
		public ContourType TypeOfContour
		{
			get
			{
				return mContourType;
			}
			set
			{
				mContourType = value;
			}
		}

		/// <summary>
		/// Append the contours information to an output file
		/// </summary>
		/// <param name="streamOutputFile">Output file</param>
		/// <param name="metricOutput">Metric set?</param>
		public void Write(StreamWriter streamOutputFile, bool metricOutput)
		{
			string contourType;
			
			// Writes the type of contour, Internal or External
			EnumUtility.GetEnumDescription(TypeOfContour, out contourType);
			streamOutputFile.WriteLine(contourType);

			for (int pointIndex = 0; pointIndex < ContourPoints.Count; pointIndex++)
			{
				DstvContourPoint point = ContourPoints[pointIndex];
				string faceWord;
				string dimensionWord;
				if (pointIndex == 0)
				{
					
					EnumUtility.GetEnumDescription(point.Face, out faceWord);
					
					EnumUtility.GetEnumDescription(point.DimensionReference, out dimensionWord);

				}
				else
				{
					dimensionWord = " ";
					faceWord = " ";
				}

				
				// Only the first point carries its face and dimension reference text; later points
				// pad those columns with a single space.
				StringBuilder output = new StringBuilder("  " + faceWord +
					Format.DblToString(point.X, 9, ' ', 2) +
					dimensionWord +
					Format.DblToString(point.Y, 9, ' ', 2));

				string notch;
				EnumUtility.GetEnumDescription(point.Notch, out notch);
				output.Append(notch);
				// The last point closes the contour, so its radius is always written as zero.
				if (pointIndex < ContourPoints.Count - 1)
				{
					output.Append(Format.DblToString(point.Radius, 9, ' ', 2));
				}
				else
				{
					output.Append(Format.DblToString(0, 9, ' ', 2));
				}

				// The four bevel values follow only when an angle is non-zero; heights alone do
				// not trigger them.
				if (point.HasWeldPrep())
				{
					output.Append(" ");
					output.Append(Format.DblToString(point.WeldPrepAngle1, 9, ' ', 2));
					output.Append(" ");
					output.Append(Format.DblToString(point.WeldPrepHeight1, 9, ' ', 2));
					output.Append(" ");
					output.Append(Format.DblToString(point.WeldPrepAngle2, 9, ' ', 2));
					output.Append(" ");
					output.Append(Format.DblToString(point.WeldPrepHeight2, 9, ' ', 2));


				}

				streamOutputFile.WriteLine(output);
			}
		}

		/// <summary>
		/// Clone function
		/// </summary>
		/// <returns>Clone</returns>
		public object Clone()
		{
			// Deep copy through binary serialization; every object reached from this contour must
			// be marked Serializable.
			MemoryStream memoryStream = new MemoryStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();

			binaryFormatter.Serialize(memoryStream, this);
			memoryStream.Position = 0;

			object cloned = binaryFormatter.Deserialize(memoryStream);
			memoryStream.Close();

			return cloned;
		}		

		/// <summary>
		/// Rotates all the contours points about a specified point
		/// </summary>
		/// <param name="xorigin">x-ccordinate of the origin about which a contour is rotated</param>
		/// <param name="yorigin">y-ccordinate of the origin about which a contour is rotated</param>
		/// <param name="theta">Amount the contour must be rotated</param>
		public void RotateAboutAPoint(double xorigin, double yorigin, double theta)
		{
			double xrotated, yrotated;
			foreach (DstvContourPoint point in ContourPoints)
			{
				// Standard counter-clockwise rotation by theta radians about (xorigin, yorigin),
				// applied in place.
				xrotated = (point.X - xorigin) * Math.Cos(theta) - Math.Sin(theta)*(point.Y - yorigin) + xorigin;
				yrotated = (point.X - xorigin) * Math.Sin(theta) + Math.Cos(theta) * (point.Y - yorigin)+yorigin;
				point.X = xrotated;
				point.Y = yrotated;

			}


		}
		/// <summary>
		/// The mitre arguments are not read; true when any point has a notch or a weld prep angle.
		/// </summary>
		public bool HasProfileFeaturesCheckBevels(double dstvWebStartMitre, double dstvWebEndMitre, double dstvFlangeStartMitre, double dstvFlangeEndMitre)
		{
			DstvContourPoint point = ContourPoints.Where(currentPoint => (currentPoint.Notch != DstvUtility.NotchType.None)).FirstOrDefault();

			if (point != null)
			{
				return true;
			}


			point = ContourPoints.Where(currentPoint => (currentPoint.HasWeldPrep())).FirstOrDefault();
			if (point == null)
			{
				return false;
				
			}
			else
			{
				return true;

			}
		}
		

		/// <summary>
		/// Trim the contour upboth sides of the webs 
		/// </summary>
		/// <param name="xMin">Lower X limit of contour</param>
		/// <param name="xMax">Upper X limit of contour</param>
		/// <returns>Returns a trimmed contour</returns>
		public DstvContour Trim(double xMin, double xMax)
		{
			// A contour with fewer than three points, or one carrying bevel data, yields an empty
			// contour rather than a trimmed one.
			DstvContour newContour = new DstvContour();
			if (ContourPoints.Count < 3)
			{
				return newContour;
			}

			if (HasBevelData)
			{
				return newContour;
			}

			// Find out the max and min x-coordinates of the contour
			double minX = double.MaxValue, maxX = double.MinValue;
			DstvContourPoint firstPoint = ContourPoints[0];
			if (firstPoint.X < minX)
			{
				minX = firstPoint.X;
			}
			if (firstPoint.X > maxX)
			{
				maxX = firstPoint.X;
			}
			DstvContourPoint secondPoint;
			for (int contourLoop = 1; contourLoop < ContourPoints.Count; contourLoop++)
			{
				secondPoint = ContourPoints[contourLoop];
				if (secondPoint.X < minX)
				{
					minX = secondPoint.X;
				}
				if (secondPoint.X > maxX)
				{
					maxX = secondPoint.X;
				}

				firstPoint = secondPoint;
			}

			// Quick check to see if the contour lies outside the requested trim limits
			if (minX >= xMax)
			{
				return newContour;
			}
			if (maxX <= xMin)
			{
				return newContour;
			}

			// NOTE - this is operating on a copy of the original points!
			newContour = (DstvContour)this.Clone();

			double yintersection;
			double segmentMinX, segmentMaxX;

			Face currentFace = this.Face;
			DimensionReference dimRef = ContourPoints[0].DimensionReference;
			double radiusof1 = 0;

			int lastindex = newContour.ContourPoints.Count - 1;

			int contourIndex;
			// First loop - for all the elements that have a # 0 radius
			for (contourIndex = 0; contourIndex < newContour.ContourPoints.Count - 1; contourIndex++)
			{
				firstPoint = newContour.ContourPoints[contourIndex];
				secondPoint = newContour.ContourPoints[contourIndex + 1];

				int sign = Math.Sign(secondPoint.X - firstPoint.X);

				if (sign == 1 && secondPoint.X == xMax)
				{
					secondPoint.Radius = 0;
				}
				else if (sign == -1 && secondPoint.X == xMin)
				{
					secondPoint.Radius = 0;
				}

			}

			// Second loop - insert points to define additional cell
			contourIndex = 0;

			// lastindex grows with every insert so the walk still reaches the original last
			// segment; contourIndex skips past inserted points so they are never tested again.
			while (contourIndex < lastindex)
			{

				firstPoint = newContour.ContourPoints[contourIndex];
				secondPoint = newContour.ContourPoints[contourIndex + 1];

				// Each segment is classified by its X span against xMin and xMax.
				segmentMinX = Math.Min(firstPoint.X, secondPoint.X);
				segmentMaxX = Math.Max(firstPoint.X, secondPoint.X);

				int sign = Math.Sign(secondPoint.X - firstPoint.X);

				// Trim scenarios:
				if (segmentMaxX < xMin)
				{
					// Nothing to do
					contourIndex++;

				}
				else if (segmentMinX > xMax)
				{
					// Nothing to do
					contourIndex++;

				}
				else if (segmentMinX < xMin && segmentMaxX <= xMax)
				{
					// Need to modify the end point of the cell
					if (xMin < segmentMaxX)
					{
						// Moving toward decreasing X, the new point at xMin begins the part
						// outside the range, so its arc radius is dropped; moving forward it
						// inherits the arc of the segment it splits.
						if (sign == -1)
						{
							radiusof1 = 0;
						}
						else
						{
							radiusof1 = firstPoint.Radius;
						}

						yintersection = GetY(xMin, firstPoint, secondPoint);

						DstvContourPoint contourPoint = new DstvContourPoint(currentFace, xMin, yintersection, radiusof1, dimRef);
						newContour.ContourPoints.Insert(contourIndex + 1, contourPoint);
						lastindex++;
						contourIndex += 2;
					}
					else
					{
						contourIndex++;
					}
				}
				else if (segmentMinX < xMin && segmentMaxX > xMax)
				{
					// Two new points needed to generate a cell between these two current points!
					yintersection = GetY(xMin, firstPoint, secondPoint);
					double yintersection1 = GetY(xMax, firstPoint, secondPoint);

					// Segment spans both limits. Points are inserted in travel order, and the one
					// that leaves the range gets radius zero.
					if (sign == 1)
					{
						DstvContourPoint contourPoint = new DstvContourPoint(currentFace, xMin, yintersection, firstPoint.Radius, dimRef);
						newContour.ContourPoints.Insert(contourIndex + 1, contourPoint);

						DstvContourPoint contourPoint1 = new DstvContourPoint(currentFace, xMax, yintersection1, firstPoint.Radius, dimRef);
						contourPoint1.Radius = 0;
						newContour.ContourPoints.Insert(contourIndex + 2, contourPoint1);
						contourIndex += 3;
						lastindex += 2;

					}
					else
					{
						DstvContourPoint contourPoint1 = new DstvContourPoint(currentFace, xMax, yintersection1, firstPoint.Radius, dimRef);
						newContour.ContourPoints.Insert(contourIndex + 1, contourPoint1);

						DstvContourPoint contourPoint = new DstvContourPoint(currentFace, xMin, yintersection, firstPoint.Radius, dimRef);
						newContour.ContourPoints.Insert(contourIndex + 2, contourPoint);
						contourPoint.Radius = 0;
						contourIndex += 3;
						lastindex += 2;

					}


				}
				else if (segmentMinX > xMin && segmentMaxX < xMax)
				{
					contourIndex++;
					// nothing to do

				}
				else if (segmentMinX >= xMin && segmentMaxX > xMax)
				{
					// Need to modify the start point of the cell
					if (xMax > segmentMinX)
					{
						yintersection = GetY(xMax, firstPoint, secondPoint);
						double radius = 0;
						// Only when travelling toward decreasing X does the new point at xMax
						// start the kept part, so only then does it carry the arc radius.
						if (sign == -1)
						{
							radius = firstPoint.Radius;
						}
						else
						{
							radius = 0;

						}

						DstvContourPoint contourPoint = new DstvContourPoint(currentFace, xMax, yintersection, radius, dimRef);
						newContour.ContourPoints.Insert(contourIndex + 1, contourPoint);


						contourIndex += 2;
						lastindex++;
					}
					else
					{
						contourIndex++;
					}
				}
				else
				{
					contourIndex++;
				}

			}

			// Walks backward so RemoveAt never shifts an index still to be checked; points within
			// 0.01 in both X and Y of their predecessor are dropped.
			contourIndex = newContour.ContourPoints.Count - 1;
			while (contourIndex > 0)
			{
				if ((Math.Abs(newContour.ContourPoints[contourIndex].X - newContour.ContourPoints[contourIndex - 1].X) < DstvConstants.SAMEPOINT) && (Math.Abs(newContour.ContourPoints[contourIndex].Y - newContour.ContourPoints[contourIndex - 1].Y) < DstvConstants.SAMEPOINT))
				{
					newContour.ContourPoints.RemoveAt(contourIndex);
					contourIndex--;
				}
				else
				{
					contourIndex--;
				}
			}

			// Trim
			contourIndex = newContour.ContourPoints.Count - 1;

			// Backward for the same reason; everything outside [xMin, xMax] goes, leaving only
			// original points in range and the inserted limit points.
			for (; contourIndex >= 0; contourIndex--)
			{
				if (newContour.ContourPoints[contourIndex].X > xMax || newContour.ContourPoints[contourIndex].X < xMin)
				{
					newContour.ContourPoints.RemoveAt(contourIndex);
				}

			}

			// Closes the trimmed outline by repeating the first point when the last differs from
			// it by more than 0.001 in X or Y.
			if (newContour.ContourPoints.Count > 2)
			{
				lastindex = newContour.ContourPoints.Count - 1;
				if (Math.Abs(newContour.ContourPoints[lastindex].X - newContour.ContourPoints[0].X) > TOLD3 || Math.Abs(newContour.ContourPoints[lastindex].Y - newContour.ContourPoints[0].Y) > TOLD3)
				{
					DstvContourPoint endPoint = new DstvContourPoint(currentFace, newContour.ContourPoints[0].X, newContour.ContourPoints[0].Y, 0.0, dimRef);
					newContour.ContourPoints.Add(endPoint);
				}
			}

			return newContour;
		}

		/// <summary>
		/// Returns Y where the segment from currentPoint to nextPoint crosses X = xValue. With no
		/// usable arc radius it interpolates linearly, e.g. (0,0) to (10,20) at x = 5 gives 10. A
		/// vertical segment divides by zero. If no arc centre is found, 0 is returned.
		/// </summary>
		private double GetY(double xValue, DstvContourPoint currentPoint, DstvContourPoint nextPoint)
		{
			double yValue = 0;
			if (Math.Abs(currentPoint.Radius) > DstvConstants.SAMERADIUS)
			{

				double xCenter, yCenter;
				double radius = currentPoint.Radius;

				if (Geometry.FindCentreFromRadiusAndTwoPoints(currentPoint.X, currentPoint.Y, nextPoint.X, nextPoint.Y, radius, out xCenter, out yCenter))
				{

					int sign = Math.Sign((nextPoint.X - currentPoint.X));

					// find the  tangent intersection with the line Y=Y0
					yValue = yCenter + sign * Math.Sqrt((radius * radius) - (xValue - xCenter) * (xValue - xCenter));


				}

			}
			else
			{
				double x1Tox = (xValue - currentPoint.X) / (nextPoint.X - currentPoint.X);
				yValue = currentPoint.Y + (nextPoint.Y - currentPoint.Y) * x1Tox;

			}


			return yValue;

		}

		public bool HasBevelData
		{
			get { return (mContourPoints.Find(x => x.HasBevelData) != null); }
		}

		public bool HasNotch
		{
			get { return (mContourPoints.Find(x => x.HasNotch) != null); }
		}

		public void Translate(double xincrement, double yincrement)
		{

			foreach (DstvContourPoint point in ContourPoints)
			{
				point.X = point.X + xincrement;
				point.Y = point.Y + yincrement;
			}

		}

		/// <summary>
		/// Expects a full circle as two opposite points with equal non-zero radius, the third point
		/// repeating the first. E.g. (0,0) and (10,0) with radius 5 gives centre (5,0). Any
		/// mismatch beyond TOLD3 returns null. Needs at least three points.
		/// </summary>
		public Cell ExtractCellForCircularCell()
		{
			DstvContourPoint p0 = ContourPoints[0];
			DstvContourPoint p1 = ContourPoints[1];
			DstvContourPoint p2 = ContourPoints[2];

			if (Math.Abs(p0.X - p2.X) > TOLD3 || Math.Abs(p0.Y - p2.Y) > TOLD3)
			{
				return null;

			}

			if (Math.Abs(p0.Radius - p1.Radius) > TOLD3 || (Math.Abs(p0.Radius)<TOLD3))
			{
				return null;
				// Points specified incorrectly
			}

			double xDif = p1.X - p0.X;
			double yDif = p1.Y - p0.Y;

			Vector2 dif = new Vector2(xDif, yDif);

			double centreDist = 0.5 * dif.Length();
			double radius = Math.Abs(p0.Radius);
			if (Math.Abs(centreDist - radius) > TOLD3)
			{
				return null;
				// The circle is miss-defined
			}

			// Create a cell
			double centreX = p0.X + 0.5 * (p1.X - p0.X);
			double centreY = p0.Y + 0.5 * (p1.Y - p0.Y);

			return new Cell(new Vector2(centreX, centreY), Math.Abs(p0.Radius));
		}
		public List<Cell> ExtractElonglatedCells()
		{
			List<Cell> cells = new List<Cell>();

			// A slotted hole is recognised only by exactly three points with a negative radius;
			// any other count yields an empty list.
			int count = ContourPoints.Count(x => x.Radius < -TOLD3);
			if (count == 3)
			{

				// The left end cell assumes point 0 lies on the circle's left edge, so its centre
				// is one radius further along X.
				Cell newcell = CreateCellFromElonglatedLeftEnd(this, 0);
				cells.Add(newcell);

				// Contains a negative point - elongated hole
				newcell = CreateCellFromElonglatedRightEnd(this, 2);
				if (newcell != null)
				{
					cells.Add(newcell);

				}
			}

			return cells;
		}

		private Cell CreateCellFromElonglatedLeftEnd(DstvContour currentInnerContour, int index)
		{
			// Point on circle that is ON the contour
			DstvContourPoint newPoint = currentInnerContour.ContourPoints[index];

			// Project the point by the radius in the x axis, back to the centre
			double radius = Math.Abs(newPoint.Radius);
			return new Cell(new Vector2(newPoint.X + radius, newPoint.Y), radius);
		}

		/// <summary>
		/// Finds which of the next two points shares p0's X; the cell sits midway between them in
		/// Y. Returns null when neither does.
		/// </summary>
		private Cell CreateCellFromElonglatedRightEnd(DstvContour currentInnerContour, int index)
		{
			DstvContourPoint p0 = currentInnerContour.ContourPoints[index];
			DstvContourPoint p1 = currentInnerContour.ContourPoints[index + 1];
			DstvContourPoint p2 = currentInnerContour.ContourPoints[index + 2];

			DstvContourPoint pEnd;
			if (Math.Abs(p0.X - p1.X) < TOLD3)
			{
				pEnd = p1;
			}
			else if (Math.Abs(p0.X - p2.X) < TOLD3)
			{
				pEnd = p2;
			}
			else
			{
				return null;
				// an error
			}

			// Create a cell
			double radius = Math.Abs(p0.Radius);
			return new Cell(new Vector2(p0.X , 0.5*(p0.Y + pEnd.Y)), radius);
		}


	}
}
