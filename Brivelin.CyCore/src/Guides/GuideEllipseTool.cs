/*
 * Turns clicked points into an elliptical guide, following the same flow as the circle guide tool.
 * The constructor loads default guide properties, makes guides visible and sets the ellipse
 * cursor, and the first point pins the start viewmap. Once enough points are collected,
 * InsertGuide builds the guide and the point list is cleared for the next one. Points are mapped
 * into the view plane's own coordinates, where radii and rotation are measured, and the guide uses
 * that plane's normal.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Brivelin.PrilaZo;

using Brivelin.CyVisu;
using Brivelin.CyCore.Tools;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Guides
{
	public class GuideEllipseTool : ToolEllipse
	{
		#region Member variables

		readonly private GuideProperties defProps;

		#endregion // Member variables

		#region Construction and destruction

		public GuideEllipseTool(Document doc, BFoil foil, String undoText, int nPoints, ToolEllipse.EllipseType ellipseType, bool bDiameter)
			: base(doc, foil, undoText, null, Tool.ExclusiveMode.Exclusive, nPoints, ellipseType, bDiameter)
		{
			restrictToWorkingPlane = false;

			{
				defProps = (GuideProperties)Application.BaseProps.FindBaseProperties(typeof(BGuide), GuideSubTypes.DimType2D);

				if (defProps == null)
				{
					defProps = new GuideProperties();
				}

				// if the guides are not visible for us, make it visible
				Tool.EnsureVisibiliy(Application.ActiveView, typeof(BGuide));
			}

			// create and set cursor
			CreateDefaultCursor();
		}

		#endregion

		#region Methods

		void InsertGuide()
		{
			UpdateAllViews(ViewUpdateReason.ClearCursor);

			ViewMan2D view = startViewMap.ViewMan as ViewMan2D;

			if (view == null)
			{
				Debug.Assert(false, "Tool end because not implemented for this viewmap: " + startViewMap.ToString());

				return;
			}

			bool bViewSpecific = view.PrefersViewSpecific;
			// Inverse of the view plane matrix: transforming a world point by it yields plane
			// coordinates, whose x and y are used below.
			Matrix4 wv = view.ViewPlane.CreateInverseMatrix();

			switch (Type)
			{
				case EllipseType.TwoPointsRadius:
				{
					// Point 0 is the centre, and the x and y offsets to point 1 become the two
					// radii, with no rotation. Example: plane points (0,0) and (3,2) give radii 3
					// and 2.
					Vector2 p0 = new Vector2(Points[0].Transformed(wv));
					Vector2 p1 = new Vector2(Points[1].Transformed(wv));
					double r1 = Util.Abs(p1.x - p0.x);
					double r2 = Util.Abs(p1.y - p0.y);

					// If either offset is near zero, as when both points lie on one horizontal or
					// vertical line of the plane, nothing is inserted.
					if (Util.NearZero(r1) || Util.NearZero(r2))
						return;
				
					BGuide guide = new BGuide(
						document,
						bViewSpecific, GuideType.Ellipse, defProps,
						Points[0], r1, r2, 0, wv.ZAxis
					);

					if (guide.IsViewSpecific)
					{
						document.InsertExclusively(guide, startViewMap, undoText);
					}
					else
					{
						document.Insert(guide, foil, undoText);
					}
				} break;

				case EllipseType.TwoPointsDiameter:
				{
					// The points are opposite corners of the bounding box: (0,0) and (6,4) give
					// centre (3,2) and radii 3 and 2.
					Vector3 midpoint = Points[0].MidPoint(Points[1]);
				
					Vector2 p0 = new Vector2(midpoint.Transformed(wv));
					Vector2 p1 = new Vector2(Points[1].Transformed(wv));
					double r1 = Util.Abs(p1.x - p0.x);
					double r2 = Util.Abs(p1.y - p0.y);

					if (Util.NearZero(r1) || Util.NearZero(r2))
						return;

					BGuide guide = new BGuide(
						document,
						bViewSpecific, GuideType.Ellipse, defProps,
						midpoint, r1, r2, 0, wv.ZAxis
					);

					if (guide.IsViewSpecific)
					{
						document.InsertExclusively(guide, startViewMap, undoText);
					}
					else
					{
						document.Insert(guide, foil, undoText);
					}
				} break;

				case EllipseType.ThreePoints:
				{
					Vector2 a = new Vector2(Points[0].Transformed(wv));
					Vector2 b = new Vector2(Points[1].Transformed(wv));
					Vector2 c = new Vector2(Points[2].Transformed(wv));
					// Points a and b span the first axis: its midpoint is the centre, half its
					// length is the first radius and its direction is the rotation. The distance
					// from c to the centre is the second radius. Example: a (0,0), b (4,0) and c
					// (2,1) give centre (2,0) and radii 2 and 1.
					double angle = b.Subtracted(a).Angle;
					Vector2 center = Vector2.MidPoint(a, b);
					double r1 = b.Subtracted(center).Length;
					double r2 = c.Subtracted(center).Length;
					if (Util.NearZero(r1) || Util.NearZero(r2))
						return;

					// The centre is mapped back from plane to world coordinates with the inverse
					// of wv.
					Vector3 ps = new Vector3(center).Transformed(wv.Inverse());

					BGuide guide = new BGuide(
						document,
						bViewSpecific, GuideType.Ellipse, defProps,
						ps, r1, r2, angle, wv.ZAxis
					);

					if (guide.IsViewSpecific)
					{
						document.InsertExclusively(guide, startViewMap, undoText);
					}
					else
					{
						document.Insert(guide, foil, undoText);
					}
				} break;
			}
		}

		#endregion // Methods

		#region Overridden tool behavior

		public override Tool.Result OnMouseDown(
			object sender,
			MouseEventArgs e,
			IViewMapGeo viewMap)
		{
			// Starting from here, always stick with the start viewmap
			if (Count == 0)
			{
				startViewMap = Application.ActiveViewMap;

				return base.OnMouseDown(sender, e, startViewMap as IViewMapGeo);
			}
			else
			{
				return base.OnMouseDown(sender, e, viewMap);
			}
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// The start viewmap is captured here too, so it is set for the first point even when
			// that point did not come through OnMouseDown.
			if (Count == 0)
			{
				startViewMap = Application.ActiveViewMap;
			}

			base.TransferPoint(point);

			if (Count >= NumberOfPoints)
			{
				InsertGuide();

				// Response ready for new value input
				Count = 0;
				Points.Clear();
			}

			return Result.GoOn;
		}

		#endregion // Overridden tool behavior
	}
}
