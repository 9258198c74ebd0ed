/*
 * Turns clicked points into a circular guide in the document. The constructor loads default guide
 * properties, makes guides visible and sets the circle cursor. OnMouseDown pins the viewmap of the
 * first click. Once the configured number of points is collected, TransferPoint calls InsertGuide
 * and clears the points so the next circle can start. InsertGuide derives centre and radius from
 * the stored points according to the circle type, builds a BGuide lying in the view plane and
 * inserts it either into the start viewmap or into the foil.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Guides
{
	public class GuideCircleTool : ToolCircle
	{
        #region Member variables

        /// <summary>
        /// Default look of the new guides: the application's registered base properties, or a fresh
        /// GuideProperties when none are found.
        /// </summary>
        readonly private GuideProperties defProps;

		#endregion // Member variables

        #region Construction and destruction

        public GuideCircleTool(Document doc, BFoil foil, String undoText,
			int nPoints, CircleType circleType, bool bDiameter)
			: base(doc, foil, undoText, null, Tool.ExclusiveMode.Exclusive, nPoints, circleType, bDiameter)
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

        #endregion // Construction and destruction 

        #region Methods

        void InsertGuide()
		{
			UpdateAllViews(ViewUpdateReason.ClearCursor);

			// The start viewmap, not the one under the cursor now, decides the view; a view
			// manager that is not a ViewMan2D ends the action without inserting anything.
			ViewMan2D view = startViewMap.ViewMan as ViewMan2D;

			if (view == null)
			{
				Debug.Assert(false, "The active viewmap has no VieMan2D set, end of tool activity");

				return;
			}

			bool bViewSpecific = view.PrefersViewSpecific;
			// The Z axis of this transform becomes the guide's normal, so the circle lies in the
			// view plane.
			Matrix4 wv = view.Transform;

			switch (Type)
			{
				case CircleType.TwoPointsRadius:
				{
					// Point 0 is the centre and point 1 lies on the circle.
					double radius = Points[0].GetDistanceTo(Points[1]);

					// A near-zero radius, as from two clicks on the same spot, inserts nothing;
					// TransferPoint still clears the points afterwards.
					if (Util.NearZero(radius))
						return;

					BGuide guide = new BGuide(
						document,
						bViewSpecific, GuideType.Circle, defProps,
						Points[0], radius, wv.ZAxis
					);

					// View-specific guides go only into the start viewmap, all others into the
					// foil; both inserts carry the undo text.
					if (guide.IsViewSpecific)
					{
						document.InsertExclusively(guide, startViewMap, undoText);
					}
					else
					{
						document.Insert(guide, foil, undoText);
					}
				} break;

				case CircleType.TwoPointsDiameter:
				{
					// Example: (0,0,0) and (4,0,0) give centre (2,0,0) and radius 2.
					Vector3 midpoint = Points[0].MidPoint(Points[1]);
					double radius = midpoint.GetDistanceTo(Points[1]);

					if (Util.NearZero(radius))
						return;

					BGuide guide = new BGuide(
						document,
						bViewSpecific, GuideType.Circle, defProps,
						midpoint, radius, wv.ZAxis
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

				case CircleType.ThreePoints:
				{
					// The points are taken into view coordinates, and the centre back at the first
					// point's depth.
					Vector3 v0 = view.WCtoViewManC(Points[0]);
					Vector2 p = new Vector2(view.WCtoViewManC(Points[2]));
					Vector2 rectWPoint = new Vector2();
					Vector2 rectEPoint = new Vector2();
						
					// Points 0 and 1 are passed as start and first point, and point 2 as the
					// current one. The call fills the west and east corners in place and returns
					// false when the bisectors don't meet, for example for collinear points; then
					// nothing is inserted.
					if (ToolCircle.GetCornersFromThreePoints(p, new Vector2(v0), new Vector2(view.WCtoViewManC(Points[1])), rectWPoint, rectEPoint))
					{
						// The west corner is (cx − r, cy + r) and the east corner is (cx + r, cy −
						// r), so their midpoint is the centre and half their x distance is r.
						Vector2 mid2 = Vector2.MidPoint(rectWPoint, rectEPoint);
						Vector3 midpoint = view.ViewManCtoWC(new Vector3(mid2.x, mid2.y, v0.z));
						double radius = 0.5 * Util.Abs(rectEPoint.x - rectWPoint.x); // Calculate from Corners using x-coords

						if (Util.NearZero(radius))
							return;

						BGuide guide = new BGuide(
							document,
							bViewSpecific, GuideType.Circle, defProps,
							midpoint, radius, wv.ZAxis
						);
						if (guide.IsViewSpecific)
						{
							document.InsertExclusively(guide, startViewMap, undoText);
						}
						else
						{
							document.Insert(guide, foil, undoText);
						}
					}
				} break;

				case CircleType.TwoPointsRectangle:
				{
					Vector3 midpoint = Points[0].MidPoint(Points[1]);
					// Example: (0,0) and (6,4) give radius1 2 and radius2 3; the smaller, 2, is
					// kept so the circle fits the rectangle, centred at (3,2).
					double radius1 = 0.5 * Util.Abs(Points[1].y - Points[0].y);
					double radius2 = 0.5 * Util.Abs(Points[1].x - Points[0].x);

					double radius = radius1;
					if (radius2 < radius1)
					{
						radius = radius2;
					}

					if (Util.NearZero(radius))
						return;

					BGuide guide = new BGuide(
						document,
						bViewSpecific, GuideType.Circle, defProps,
						midpoint, radius, wv.ZAxis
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
				// Pins the viewmap of the first click; InsertGuide later takes its view manager
				// from it and inserts view-specific guides into it.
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
			base.TransferPoint(point);

			// When the last required point arrives, the guide is inserted and the point list is
			// reset; GoOn keeps the tool running for the next circle.
			if (Count >= NumberOfPoints)
			{
				// Insert and update with undo info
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
