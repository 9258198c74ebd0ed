using System.Windows.Forms;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.Guides
{
	/// <summary>
	/// Standard tool for creation of arc guides.
	/// </summary>
	public class GuideArcTool : ToolArc
	{
		/// <summary>
		/// Guide properties to create an arc guide.
		/// </summary>
		private readonly GuideProperties guideProps;

		/// <summary>
		/// Standard constructor for tools that create arc guides with given properties.
		/// </summary>
		/// <param name="doc">Current document.</param>
		/// <param name="foil">Current foil.</param>
		/// <param name="undoText">Text that describes the current action on the undo stack.</param>
		/// <param name="nPoints">Points to click.</param>
		/// <param name="arcType">Type of the current arc.</param>
		/// <param name="ac">Arc Circle.</param>
		public GuideArcTool(Document doc, BFoil foil, string undoText, int nPoints,
				ArcType arcType, bool ac) :
				base(doc, foil, undoText, null, Tool.ExclusiveMode.Exclusive, nPoints, arcType, ac)
		{
			// Arc guides are not snapped to the working plane.
			this.restrictToWorkingPlane = false;
			// The shared guide properties are used if they exist. Otherwise defaults are used, so
			// guideProps is never null.
			this.guideProps = (GuideProperties)Application.BaseProps.FindBaseProperties(typeof(BGuide), GuideSubTypes.DimType2D);
			if (this.guideProps == null)
			{
				this.guideProps = new GuideProperties();
			}

			Brivelin.CyCore.Tools.Tool.EnsureVisibiliy(Application.ActiveView, typeof(BGuide));
			CreateDefaultCursor();
		}

		/// <summary>
		/// Creates a new arc guide.
		/// </summary>
		private void CreateObject()
		{
			this.UpdateAllViews(ViewUpdateReason.ClearCursor);

			// Guides are created only in a 2D view manager. Otherwise the picked points are
			// discarded with no object made.
			ViewMan2D viewMan2D = this.startViewMap.ViewMan as ViewMan2D;
			if (viewMan2D == null)
			{
				return;
			}

			bool viewSpecific = viewMan2D.PrefersViewSpecific;
			Matrix4 transformMatrix = viewMan2D.Transform;
			switch (Type)
			{
				case ArcType.ThreePointsDiameter:
				{
					// Points[0] and Points[1] are diameter ends. With (0,0) and (4,0) the center
					// is (2,0) and the radius is 2.
					Vector3 center = Points[0].MidPoint(Points[1]);
					double radius = center.GetDistanceTo(Points[1]);
					BGuide guide = new BGuide(this.document, viewSpecific, GuideType.Arc, this.guideProps, center, radius, transformMatrix.ZAxis);
					// A view-specific guide goes only into the start view. Otherwise it is
					// inserted on the current foil with the undo text.
					if (guide.IsViewSpecific)
					{
						document.InsertExclusively(guide, this.startViewMap, this.undoText);
						return;
					}
					document.Insert(guide, this.foil, this.undoText);
					return;
				}

				case ArcType.ThreePointsRadius:
				{
					if (this.ArcCircle)
					{
						// Points[0] is the center and the radius is its distance to Points[1].
						// Points[2] and Points[1] are passed as the arc's bounding points in that
						// order.
						double r = Points[0].GetDistanceTo(Points[1]);
						BGuide guideA = new BGuide(this.document, viewSpecific, GuideType.Arc, this.guideProps, Points[0], r, r,
								Points[2], Points[1], transformMatrix.ZAxis);
						if (guideA.IsViewSpecific)
						{
							document.InsertExclusively(guideA, this.startViewMap, this.undoText);
							return;
						}
						document.Insert(guideA, this.foil, this.undoText);
					}
					else
					{
						// The axes are the view-plane extents between center and Points[1]. A
						// center of (0,0) and a point of (3,4) give an ellipse with dX 3 and dY 4.
						Vector2 start = new Vector2(Points[0].Transformed(transformMatrix));
						Vector2 end = new Vector2(Points[1].Transformed(transformMatrix));
						double dX = (CyMath.Util.Abs(end.x - start.x));
						double dY = (CyMath.Util.Abs(end.y - start.y));
						BGuide guideE = new BGuide(this.document, viewSpecific, GuideType.Arc, this.guideProps, Points[0], dX, dY,
								Points[2], Points[1], transformMatrix.ZAxis);
						if (guideE.IsViewSpecific)
						{
							document.InsertExclusively(guideE, this.startViewMap, this.undoText);
							return;
						}
						document.Insert(guideE, this.foil, this.undoText);
					}
					return;
				}
				case ArcType.ThreePoints:
				{
					// The circle center is the intersection of the perpendicular bisectors of AB
					// and BC, computed in view coordinates and then transformed back. Collinear
					// points give no hit and no guide.
					Vector2 A = new Vector2(Points[0].Transformed(transformMatrix));
					Vector2 B = new Vector2(Points[1].Transformed(transformMatrix));
					Vector2 C = new Vector2(Points[2].Transformed(transformMatrix));
					Vector2 AB_half = Vector2.MidPoint(A, B);
					Vector2 AB_normal = B.SubtractNormalized(A).Perpendiculared();
					Vector2 AB_normalPoint = AB_half.AddedToPoint(5.0, AB_normal);
					Vector2 BC_half = Vector2.MidPoint(B, C);
					Vector2 BC_normal = C.SubtractNormalized(B).Perpendiculared();
					Vector2 BC_normalPoint = BC_half.AddedToPoint(5.0, BC_normal);

					Intersection2.LineIntersectionResult lineIntersectionResult = Intersection2.IntersectionTwoLines(AB_half, AB_normalPoint, BC_half, BC_normalPoint);
					if (lineIntersectionResult.Hit)
					{
						Vector3 center = new Vector3(lineIntersectionResult.IntersectionPoint).Transformed(transformMatrix.Inverse());
						double radius = center.GetDistanceTo(Points[2]);
						// The side of C relative to AB sets the order of the end points. That
						// order makes the arc pass through C.
						if (C.OnLeftSide(A, B))
						{
							BGuide guideB = new BGuide(this.document, viewSpecific, GuideType.Arc, this.guideProps, center, radius, radius, Points[1], Points[0], transformMatrix.ZAxis);
							if (guideB.IsViewSpecific)
							{
								document.InsertExclusively(guideB, this.startViewMap, this.undoText);
								return;
							}
							document.Insert(guideB, this.foil, this.undoText);
						}
						else
						{
							BGuide guideC = new BGuide(this.document, viewSpecific, GuideType.Arc, this.guideProps, center, radius, radius, Points[0], Points[1], transformMatrix.ZAxis);
							if (guideC.IsViewSpecific)
							{
								document.InsertExclusively(guideC, this.startViewMap, this.undoText);
								return;
							}
							document.Insert(guideC, this.foil, this.undoText);
						}
					}
					return;
				}
			}
		}


		/// <summary>
		/// Mouse down event.
		/// </summary>
		/// <param name="sender">Object that sends the message.</param>
		/// <param name="e">MouseEventArgs that specifies the x/y-coordinate of the mouse pointer.</param>
		/// <param name="viewMap">ViewMap on which the mouse down event occurred.</param>
		public override Tool.Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (Count == 0)
			{
				// The first click binds the tool to the active view map, whatever view the event
				// came from.
				startViewMap = Application.ActiveViewMap;
				return base.OnMouseDown(sender, e, startViewMap as IViewMapGeo);
			}
			return base.OnMouseDown(sender, e, viewMap);
		}

		/// <summary>
		/// Helper to transfer a checked and transformed coordinates to the tool.
		/// </summary>
		/// <param name="point">Checked and transformed point.</param>
		/// <returns>Result</returns>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			if (Count == 0)
			{
				startViewMap = Application.ActiveViewMap;
			}

			base.TransferPoint(point);
			// Once enough points are picked the guide is created, and the tool resets so it can
			// start the next guide.
			if (Count >= this.NumberOfPoints)
			{
				this.CreateObject();

				// Initialize member variables again.
				Count = 0;
				Points.Clear();
			}
			return Result.GoOn;
		}
	}
}
