using System;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// Base class for tools that create arcs.
	/// </summary>
	public class ToolArc : ToolNPoints
	{
		#region Variables and Properties

		/// <summary>
		/// The enum values are explicit and the enum points to CursorArc, so keep the values in
		/// step with that class.
		/// </summary>
		public enum ArcType  // see also CursorArc
		{
			ThreePointsRadius = 0,
			ThreePointsDiameter = 1,
			ThreePoints = 2,
			ThreePointCenter = ThreePointsDiameter, ThreePointsAngle = ThreePointsRadius,
			TwoPointCenter = ThreePointsRadius, MidPointAngle = ThreePointsDiameter, ThreePoint = ThreePoints
		};

		/// <summary>
		/// Type of the current arc.
		/// </summary>
		private readonly ArcType type;
		public ArcType Type
		{
			get
			{
				return this.type;
			}
		}

		/// <summary>
		/// Whether the arc is circular.
		/// </summary>
		private readonly bool arcCircle;
		/// <summary>
		/// In the radius type this selects a circle with radius r, or an ellipse with axes dX and
		/// dY (see GuideArcTool.CreateObject).
		/// </summary>
		public bool ArcCircle
		{
			get
			{
				return this.arcCircle;
			}
		}

		/// <summary>
		/// Radius in x direction for internal temporary circular arc parameters.
		/// </summary>
		private double radiusX;
		public double RadiusX
		{
			get
			{
				return this.radiusX;
			}
			set
			{
				this.radiusX = value;
			}
		}

		/// <summary>
		/// Radius in y direction for internal temporary circular arc parameters.
		/// </summary>
		private double radiusY;
		public double RadiusY
		{
			get
			{
				return this.radiusY;
			}
			set
			{
				this.radiusY = value;
			}
		}

		/// <summary>
		/// Controls whether the arc area is invalidated while tracking the mouse.
		/// </summary>
		private readonly bool drawXorGDIPlus = false;
		/// <summary>
		/// Always false, since the constructor sets it again. So OnMouseMove never invalidates from
		/// here.
		/// </summary>
		public bool DrawXorGDIPlus
		{
			get
			{
				return this.drawXorGDIPlus;
			}
		}
		#endregion

		#region Con-/Destructors

		/// <summary>
		/// Standard constructor for tools that create circle arcs with a given number of clicks.
		/// </summary>
		/// <param name="doc">Current document.</param>
		/// <param name="foil">Current foil.</param>
		/// <param name="undoText">Text that describes the current action on the undo stack.</param>
		/// <param name="cursor">Cursor appearance for the current tool.</param>
		/// <param name="exclusiveMode">Exclusive mode of the tool.</param>
		/// <param name="nPoints">Number of points to click.</param>
		/// <param name="arcType">Type of the current arc.</param>
		/// <param name="ac">Arc circle.</param>
		public ToolArc(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor,
				Tool.ExclusiveMode exclusiveMode, int nPoints, ArcType arcType, bool ac) :
				base(doc, foil, undoText, cursor, exclusiveMode, nPoints)
		{
			this.drawXorGDIPlus = false;
			this.arcCircle = ac;
			this.radiusX = 0.0;
			this.radiusY = 0.0;
			this.type = arcType;
		}
		#endregion

		/// <summary>
		/// Sets the statusbar text according to the current tool.
		/// </summary>
		public override void SetStatusbarText()
		{
			System.Text.StringBuilder strBld = new System.Text.StringBuilder(ResourceHelper.GetString("strStatusToolArc"));
			strBld.Append(": ");
			Brivelin.PrilaZo.Unit u = Application.DefaultLengthUnit;

			// With no points picked yet, only the hint and the cursor coordinates are shown.
			if (Count == 0)
			{
				if (this.type == ArcType.ThreePointsRadius)
				{
					strBld.Append(ResourceHelper.GetString("strStatusHintCircleEnterCenter"));
				}
				else
				{
					strBld.Append(ResourceHelper.GetString("strStatusHintArcEnterPoint"));
				}
				strBld.Append(string.Format(" (x: {0}, y: {1}, z: {2})", u.FormatValue(currentPoint.x, false), u.FormatValue(currentPoint.y, false), u.FormatValue(currentPoint.z, false)));
			}
			else
			{
				Vector3 center = new Vector3();
				double radius = 0.0;

				switch (this.type)
				{
					case ArcType.ThreePointsRadius:
					{
						Vector2 v1 = new Vector2(Points[0].x, Points[0].y);
						Vector2 v2 = new Vector2(CurrentPoint.x, CurrentPoint.y);

						// The radius is measured in the XY plane only, from the first point (the
						// center) to the cursor. Z is ignored.
						radius = v1.Subtracted(v2).Length;
						center.CopyValuesFrom(StartPoint);
						break;
					}


					case ArcType.ThreePoints:
					{
						if (Count == 1)
						{
							// After one click a three-point arc has no third point yet. The
							// preview treats the first point and the cursor as a diameter.
							goto case ArcType.ThreePointsDiameter;
						}

						Vector2 cP = new Vector2(currentPoint.x, currentPoint.y);
						Vector2 leftCorner = new Vector2();
						Vector2 rightCorner = new Vector2();
						// If the corners cannot be found (for example, collinear points), center
						// and radius stay at zero and are shown as zero.
						if (ToolCircle.GetCornersFromThreePoints(cP, new Vector2(Points[0]), new Vector2(Points[1]), leftCorner, rightCorner))
						{
							Vector3 startPoint = new Vector3(currentPoint);
							Vector3 c1 = new Vector3(leftCorner.x, leftCorner.y, 0.0);
							Vector3 c2 = new Vector3(rightCorner.x, rightCorner.y, 0.0);
							// The center is the midpoint of the two corners, and the radius is
							// measured to the cursor.
							center.CopyValuesFrom(c1.MidPoint(c2));
							radius = center.GetDistanceTo(startPoint);
						}
						break;
					}

					case ArcType.ThreePointsDiameter:
					{
						Vector3 start = new Vector3(Points[0]);
						Vector3 current = new Vector3(CurrentPoint);
						center.CopyValuesFrom(start.MidPoint(current));
						radius = center.GetDistanceTo(current);
						break;
					}
				}

				strBld.Append(ResourceHelper.GetString("strStatusHintArcEnterPoint"));
				strBld.Append(string.Format(" ({0}  x: {1}, y: {2}, z: {3}; {4}: {5})",
					ResourceHelper.GetString("strStatusToolCenter"), u.FormatValue(center.x, false), u.FormatValue(center.y, false), u.FormatValue(center.z, false),
					ResourceHelper.GetString("strStatusToolRadius"), u.FormatValue(radius, false)));
			}

			Application.StatusbarText = strBld.ToString();
		}

		/// <summary>
		/// Mouse move event.
		/// </summary>
		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (drawXorGDIPlus)
			{
				if (Count > 0)
				{
					this.InvalidateArea(viewMap);
				}
			}
			return base.OnMouseMove(sender, e, viewMap);
		}

		#region abstract methods
		/// <summary>
		/// Creates the tool's default cursor.
		/// </summary>
		protected void CreateDefaultCursor()
		{
			this.cursor = new Cursors.CursorArc(this);
		}
		#endregion

		#region helpers
		/// <summary>
		/// Returns the axis-aligned world bounds of the picked points and the cursor. It needs at
		/// least one point in Points.
		/// </summary>
		private void GetArcRect(out Vector2 minVector, out Vector2 maxVector)
		{
			minVector = new Vector2(Points[0].x, Points[0].y);
			maxVector = new Vector2(Points[0].x, Points[0].y);
			for (int i = 1; i < Count; i++)
			{
				if (minVector.x > Points[i].x)
				{
					minVector.x = Points[i].x;
				}
				if (minVector.y > Points[i].y)
				{
					minVector.y = Points[i].y;
				}
				if (maxVector.x < Points[i].x)
				{
					maxVector.x = Points[i].x;
				}
				if (maxVector.y < Points[i].y)
				{
					maxVector.y = Points[i].y;
				}
			}
			if (minVector.x > CurrentPoint.x)
			{
				minVector.x = CurrentPoint.x;
			}
			if (minVector.y > CurrentPoint.y)
			{
				minVector.y = CurrentPoint.y;
			}
			if (maxVector.x < CurrentPoint.x)
			{
				maxVector.x = CurrentPoint.x;
			}
			if (maxVector.y < CurrentPoint.y)
			{
				maxVector.y = CurrentPoint.y;
			}
		}

		/// <summary>
		/// Requests repainting of the current area for the specified view.
		/// </summary>
		/// <param name="viewMap"></param>
		private void InvalidateArea(IViewMapGeo viewMap)
		{
			Vector2 min, max;
			GetArcRect(out min, out max);
			// One world unit is added on each side so the redrawn area covers the line width at
			// the box edge.
			System.Drawing.Point ptTopLeftDC = viewMap.WCtoDC(new Vector3(min.x - 1, min.y - 1, 0));
			System.Drawing.Point ptBottomRightDC = viewMap.WCtoDC(new Vector3(max.x + 1, max.y + 1, 0));

			int aBoundingWidth = ptBottomRightDC.X - ptTopLeftDC.X;
			// The height is top minus bottom because device y grows downward while world y grows
			// upward.
			int aBoundingHeight = ptTopLeftDC.Y - ptBottomRightDC.Y;

			System.Drawing.Rectangle oRect = new System.Drawing.Rectangle(ptTopLeftDC.X, ptBottomRightDC.Y, aBoundingWidth, aBoundingHeight);
			System.Windows.Forms.Form formRect = viewMap.View as System.Windows.Forms.Form;
			if (formRect != null)
			{
				formRect.Invalidate(oRect);
			}
		}
		#endregion
	}
}
