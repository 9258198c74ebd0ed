/*
 * Base for ellipse point input: it stores the ellipse type and the diameter flag and keeps the
 * status bar current while points are entered. Before the first point, the status shows an entry
 * hint and the cursor coordinates. After that it previews a centre and one radius, computed from
 * the entered points and the current point with the circle tool's three-point corner routine.
 * Subclasses call CreateDefaultCursor to get the ellipse cursor.
 */
using System;
using System.Text;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.PrilaZo;

using Brivelin.CyVisu;

using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
	public class ToolEllipse : ToolNPoints
	{
		readonly private EllipseType ellipseType;
		readonly private bool showDiameter;

		// ------------
		// Initializers
		// ------------

		public ToolEllipse(Document doc, BFoil foil, String undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode, int nPoints, EllipseType ellipseType, bool showDiameter)
			: base(doc, foil, undoText, cursor, exclusiveMode, nPoints)
		{
			this.ellipseType = ellipseType;
			this.showDiameter = showDiameter;
		}

		// -------
		// Methods
		// -------

		public override void SetStatusbarText()
		{
			StringBuilder status = new StringBuilder(ResourceHelper.GetString("strStatusToolEllipse"));
			status.Append(": ");

			Unit u = Application.DefaultLengthUnit;

			// With no point entered yet, only the hint and the live cursor position are shown.
			if (Count == 0)
			{
				if (ellipseType == EllipseType.TwoPointsRadius)
				{
					status.Append(ResourceHelper.GetString("strStatusHintCircleEnterCenter"));
				}
				else
				{
					status.Append(ResourceHelper.GetString("strStatusHintEllipseEnterPoint"));
				}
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

				switch (ellipseType)
				{
					// The preview radius uses x and y only, so z differences are ignored; the
					// centre is the start point.
					case EllipseType.TwoPointsRadius: // the center is already calculated
						{
							Vector2 pc = new Vector2(Points[0].x, Points[0].y);
							Vector2 pp = new Vector2(CurrentPoint.x, CurrentPoint.y);
							radius = pc.Subtracted(pp).Length;
							center.CopyValuesFrom(StartPoint);
						}
						break;

					case EllipseType.ThreePoints:
						// After one click of a three-point ellipse, the preview treats the current
						// point as the other end of a diameter.
						if (Count == 1)
						{
							goto case EllipseType.TwoPointsDiameter;
						}
						else
						{
							// You get some singularities, but sometimes also a nice ellipse
							Vector2 point = new Vector2(CurrentPoint.x, CurrentPoint.y);
							Vector2 rectWPoint = new Vector2();
							Vector2 rectEPoint = new Vector2();
						
							// If the bisectors don't intersect, the centre and radius keep their
							// initial values for the preview.
							if (ToolCircle.GetCornersFromThreePoints(point, new Vector2(Points[0]), new Vector2(Points[1]), rectWPoint, rectEPoint))
							{
								Vector3 cp = new Vector3(CurrentPoint);			// currentPoint is not calculated yet
								Vector3 wp = new Vector3(rectWPoint.x, rectWPoint.y, 0);
								Vector3 ep = new Vector3(rectEPoint.x, rectEPoint.y, 0);						
								// The centre is the midpoint of the west and east corners at z 0,
								// and the radius is its distance to the current point.
								center.CopyValuesFrom(wp.MidPoint(ep));
								radius = center.GetDistanceTo(cp);
							}
						}
						break;

					case EllipseType.TwoPointsDiameter: // both points form the endpoints of the diameter. the radius has to be calculated
						{
							Vector3 pp0 = new Vector3(Points[0]);
							Vector3 pc = new Vector3(CurrentPoint);
							// Example: first point (0,0,0) and current point (4,0,0) give centre
							// (2,0,0) and radius 2.
							center.CopyValuesFrom(pp0.MidPoint(pc));
							radius = center.GetDistanceTo(pc);
						}
						break;
				}

				// Once points exist, the ellipse point hint is shown for every type, followed by
				// centre and radius.
				status.Append(ResourceHelper.GetString("strStatusHintEllipseEnterPoint"));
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

		protected void CreateDefaultCursor()
		{
			cursor = new CursorEllipse(this);
		}

		// ---------------
		// Property access
		// ---------------

		public virtual EllipseType Type
		{ get { return ellipseType; } }

		public virtual bool WithDiameter
		{ get { return showDiameter; } }

		// --------------
		// Nested classes
		// --------------

		public enum EllipseType { TwoPointsRadius, TwoPointsDiameter, ThreePoints,
			/// <summary>
			/// Aliases share the values of the three base members, so code using Radius or Diagonal
			/// matches the TwoPointsRadius or TwoPointsDiameter cases.
			/// </summary>
			Radius = TwoPointsRadius, MidPointDistance = TwoPointsRadius, Diagonal = TwoPointsDiameter, A1A2 = TwoPointsDiameter,
			ThreePoint = ThreePoints, MidPointThreePoints = ThreePoints }
	}
}
