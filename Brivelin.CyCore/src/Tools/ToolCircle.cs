using System;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

using Brivelin.CyVisu;

using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// Point-entry tool for circles; the circle type fixes how the clicked points are read (center
	/// and rim, diameter ends, three points or a rectangle).
	/// </summary>
	public class ToolCircle : ToolNPoints
	{
		// Parameters
		readonly private CircleType circleType;
		readonly private bool withDiameter;

        // --------------
		// Initialization
        // --------------

		public ToolCircle(Document doc, BFoil foil, String undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode, int nPoints, CircleType circleType, bool withDiameter)
			: base(doc, foil, undoText, cursor, exclusiveMode, nPoints)
		{
			this.circleType = circleType;
			this.withDiameter = withDiameter;
		}

		// -------
		// Methods
		// -------

		public override void SetStatusbarText()
		{
			StringBuilder status = new StringBuilder(ResourceHelper.GetString("strStatusToolCircle"));
			status.Append(": ");

			Unit u = Application.DefaultLengthUnit;

			if (Count == 0)
			{
				if (circleType == CircleType.TwoPointsRadius)
				{
					status.Append(ResourceHelper.GetString("strStatusHintCircleEnterCenter"));
				}
				else
				{
					status.Append(ResourceHelper.GetString("strStatusHintCircleEnterPoint"));
				}
				// Before the first click only the cursor position is shown, because there is no
				// center or radius to derive yet.
				status.Append(
					String.Format(" (x: {0}, y: {1}, z: {2})",
						u.FormatValue(currentPoint.x, false),
						u.FormatValue(currentPoint.y, false),
						u.FormatValue(currentPoint.z, false)));
			}
			else
			{
				Vector3 center = new Vector3();
				double radius = 0;

				switch (circleType)
				{
					case CircleType.TwoPointsRadius: // the center is already calculated
						{
							Vector2 pc = new Vector2(Points[0].x, Points[0].y);
							Vector2 pp = new Vector2(CurrentPoint.x, CurrentPoint.y);
							// Radius is measured in the x/y plane only, so a z difference between
							// center and cursor does not enlarge it.
							radius = pc.Subtracted(pp).Length;
							center.CopyValuesFrom(StartPoint);
						}
						break;

					case CircleType.ThreePoints:
						// With only one of three points placed, the status falls back to treating
						// the first point and the cursor as the ends of a diameter.
						if (Count == 1)
						{
							// with only one point entered, handle like two points forming the diameter
							goto case CircleType.TwoPointsDiameter;
						}
						else
						{
							// You get some singularities, but sometimes also a nice circle
							Vector2 point = new Vector2(currentPoint.x, currentPoint.y);
							Vector2 rectWPoint = new Vector2();
							Vector2 rectEPoint = new Vector2();
							
							// If the construction finds no intersection, center and radius stay at
							// zero and the status shows those zeros.
							if (ToolCircle.GetCornersFromThreePoints(point, new Vector2(Points[0]), new Vector2(Points[1]), rectWPoint, rectEPoint))
							{
								Vector3 cp = new Vector3(currentPoint); // currentPoint is not calculated yet
								Vector3 wp = new Vector3(rectWPoint.x, rectWPoint.y, 0);
								Vector3 ep = new Vector3(rectEPoint.x, rectEPoint.y, 0);						
								// The center is the midpoint of the west and east corners, which
								// lie on one horizontal line at the intersection's height.
								center.CopyValuesFrom(wp.MidPoint(ep));
								radius = center.GetDistanceTo(cp);
							}
						}
						break;

					case CircleType.TwoPointsDiameter: // both points form the endpoints of the diameter. the radius has to be calculated
						{
							Vector3 pp0 = new Vector3(Points[0]);
							Vector3 pc = new Vector3(CurrentPoint);

							center.CopyValuesFrom(pp0.MidPoint(pc));

							radius = center.GetDistanceTo(pc);
						}
						break;
				}

				// Once points exist, the hint always asks for a further point, whichever circle
				// type is active.
				status.Append(ResourceHelper.GetString("strStatusHintCircleEnterPoint"));
				status.Append(
					String.Format(" ({0}  x: {1}, y: {2}, z: {3}; {4}: {5})",
					ResourceHelper.GetString("strStatusToolCenter"),
					u.FormatValue(center.x, false),
					u.FormatValue(center.y, false),
					u.FormatValue(center.z, false),
					ResourceHelper.GetString("strStatusToolRadius"),
					u.FormatValue(radius, false)));
			}

			Application.StatusbarText = status.ToString();
		}

		// calculate center point from 3 given points
		public static Vector2 GetCenterFromThreePoints(Vector2 p0, Vector2 p1, Vector2 p2)
		{
			// calculate half way through first and second points, with rotated of 90 degrees left direction 
			Vector2 mid1 = p0.MidPoint(p1);
			// The bisector direction is the chord rotated by 90 degrees; its length does not
			// matter, only the line it spans.
			Vector2 dir1 = p1.Subtracted(p0);
			dir1 = dir1.Perpendiculared();
			Vector2 mid1p90 = mid1.Added(dir1);

			// calculate half way though second and third point, with rotated of 90 degrees left direction
			Vector2 mid2 = p1.MidPoint(p2);
			Vector2 dir2 = p2.Subtracted(p1);
			dir2 = dir2.Perpendiculared();
			Vector2 mid2p90 = mid2.Added(dir2);

			// serach the intersection point between the 2 previous lines, gived by the 4 previous points
			Intersection2.LineIntersectionResult iResult = Intersection2.IntersectionTwoLines(mid1, mid1p90, mid2, mid2p90);

			// if there is a intersection then return the intersection point
			if (iResult.Hit == true)
			{
				return iResult.IntersectionPoint;
			}

			// else return null
			return null;
		}

		// calculate the West and East corners of the circle rectangle passing by 3 given points
		// p is the current point
		// p0 is the start point
		// p1 is the first clicked point
		// return false if p is undefined
		public static bool GetCornersFromThreePoints(Vector2 p, Vector2 p0, Vector2 p1, Vector2 resP1, Vector2 resP2)
		{
			Vector2 start = new Vector2(p0.x, p0.y); // start point
			Vector2 end = new Vector2(p1.x, p1.y); // end point

			// The perpendicular bisectors of start-end and p-end meet at the circle's center;
			// parallel bisectors, as with collinear points, give no hit.
			Vector2 dir1 = end.Subtracted(start).Perpendiculared();
			Vector2 dir_p = end.Subtracted(p).Perpendiculared();

			Vector2 mid0 = new Vector2((start.x + end.x) / 2, (start.y + end.y) / 2);
			Vector2 mid2 = new Vector2((p.x + end.x) / 2, (p.y + end.y) / 2);

			Vector2 mid0d1 = mid0.Added(dir1);
			Vector2 mid2dp = mid2.Added(dir_p);

			Intersection2.LineIntersectionResult iResult = Intersection2.IntersectionTwoLines(mid0, mid0d1, mid2, mid2dp);

			if (iResult.Hit == true)
			{
				// The radius is the distance from the center to start. For example, a center at
				// (0,0) with start at (3,4) gives 5, so west is (-5,0) and east is (5,0).
				dir1 = start.Subtracted(iResult.IntersectionPoint);
				double lgth = dir1.Length;
				// dir1 and dir_p are reused as scratch points above and below the center before
				// they are shifted sideways.
				dir1.x = iResult.IntersectionPoint.x; dir1.y = iResult.IntersectionPoint.y + lgth;
				dir_p.x = iResult.IntersectionPoint.x; dir_p.y = iResult.IntersectionPoint.y - lgth;

				mid0d1.x = -lgth; mid0d1.y = 0;
				mid2dp.x = lgth; mid2dp.y = 0;
				Vector2 wp = dir1.Added(mid0d1);
				Vector2 ep = dir_p.Added(mid2dp);

				resP1.x = wp.x; resP1.y = wp.y; // west
				resP2.x = ep.x; resP2.y = ep.y; // east

				return true;
			}

			return false;
		}

		protected void CreateDefaultCursor()
		{
			cursor = new CursorCircle(this);
		}

		// ---------------
		// Property access
		// ---------------

		public virtual CircleType Type
		{ get { return circleType; } }

		/// <summary>
		/// Stored and exposed without further use in this class.
		/// </summary>
		public virtual bool WithDiameter
		{ get { return withDiameter; } }

		// --------------
		// Nested classes
		// --------------
		
		public enum CircleType { TwoPointsRadius, TwoPointsDiameter, ThreePoints, TwoPointsRectangle,
			Center = TwoPointsRadius, RadMid = TwoPointsRadius, Diameter = TwoPointsDiameter, Rad2p = TwoPointsDiameter, D3p = ThreePoints,
			// Names of the constructional parts (walls, openings, ceilings, building tools).
			RadiusDefinition = TwoPointsRadius
}
	}
}
