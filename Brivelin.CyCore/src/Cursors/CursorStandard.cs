/*
 * Draws cursor feedback for interactive tools in a view. CursorStandard turns its CursorType into
 * a cross wire at the cursor, a rubber line from the tool's stored points, or a rectangle from the
 * first point, all drawn through a GdiXorDrawing that uses the base line width and color.
 * CursorAngle reuses that switch by setting cursorType before calling the base Draw. Once the
 * angle tool holds two points, it draws two rays from the start point, a protractor arc, filled
 * arrow heads and a text label with the measured angle. The label font belongs to CursorAngle and
 * is released in its Dispose.
 */
using System;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
	#region Classe CursorStandard
	/// <summary>
	/// Curseurs "standard" : croix, ligne élastique, flèche élastique, rectangle.
	/// </summary>
	public class CursorStandard : Cursor
	{

		/// <summary>
		/// Every name after Rectangle is an alias that equals one of the first five values, so Draw
		/// only ever tells apart None, CrossWire, RubberLine, RubberArrow and Rectangle. For a
		/// value with several names, ToString is not guaranteed to return any particular one of
		/// them.
		/// </summary>
		public enum CursorType
		{
			None,
			CrossWire,
			RubberLine,
			RubberArrow,
			Rectangle,
			Crosshair = CrossWire, Unidirectional = RubberLine,
			// Cursors of the solid tools: one showing an element not yet built, one for loading.
			_NotConstructedBuilding = None, Load = CrossWire,
			// Names of the constructional parts (walls, openings, ceilings, building tools).
			circle = CrossWire, CURSOR_NONE = None, SnapFeedback = CrossWire, Form3D = CrossWire, prompt = None, Planecursor = CrossWire,
			TargetCross = CrossWire, SimpleCursor = CrossWire, DotLine3D = RubberLine, MoveBuilding = CrossWire, SquareCursor = CrossWire,
			Rectangular = Rectangle, MirrorBuilding = RubberLine, Object = CrossWire, Custom = CrossWire, AEC = CrossWire, Windowcursor = CrossWire,
			// Cursors of the opening construction tools.
			Foil = CrossWire, Vertical = CrossWire, Pencil = CrossWire,
			// Cursors of the roof window and solar panel tools: a place the element fits on, one it does not.
			eCylinder = CrossWire, Constructive = CrossWire, Normal = CrossWire, Colored = CrossWire, Std = CrossWire, Arrow = CrossWire,
			Prohibited = None, Disabled = None
		};

		#region Variables Privees
		/// <summary>
		/// Set at construction and changeable through TypeOfCursor; CursorAngle overwrites it
		/// during its own Draw.
		/// </summary>
		protected CursorType cursorType;
		/// <summary>
		/// When true, which is the default, the rubber and rectangle shapes jump on to the cross
		/// wire case, so the cross is drawn at the cursor as well; when false, only the shape is
		/// drawn.
		/// </summary>
		protected bool       cursorCrossWireAlways = true;
		#endregion

		#region Constructeur
		public CursorStandard(Tool tool, CursorType cursorType)
			: base(tool)
		{
			this.cursorType = cursorType;
		}
		#endregion

		#region Methodes Publiques
		/// <summary>
		/// The base drawing runs first, then the cursor is converted to device coordinates (pDst),
		/// which every shape in the switch uses as its moving end.
		/// </summary>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw(graphics, viewMap, point);

			Point pDst = viewMap.WCtoDC(point);
			using (GdiXorDrawing gdiXorDrawing =
				new GdiXorDrawing(graphics, base.lineWidth, base.lineColor))
			{
				// RUBBER_LINE
				//			~~~~~~~~~~~~~~~~~~~
				// avec 1er point : dessinons un trait du 1er point ŕ hv_Cursor.
				switch (this.cursorType)
				{
					case CursorType.RubberLine:
					case CursorType.RubberArrow:
						// RubberLine and RubberArrow draw the same figure here. The four tool
						// checks below are independent; each one draws only when the tool casts to
						// that type and already holds a start point.
						ToolTwoPoints toolTwoPoints = this.Tool as ToolTwoPoints;
						if (toolTwoPoints != null && toolTwoPoints.Count > 0)
						{
							Point pSrc = viewMap.WCtoDC(toolTwoPoints.StartPoint);
							gdiXorDrawing.DrawLine(pSrc, pDst);
						}
						ToolNPoints toolNPoints = this.Tool as ToolNPoints;
						if (toolNPoints != null && toolNPoints.Count > 0)
						{
							// With three points P0, P1, P2, the loop draws P0-P1, P1-P2 and then
							// P2 to the cursor, giving the fixed polyline plus one rubber segment.
							for (int i = 0; i < toolNPoints.Count; i++)
							{
								Point pSrc = viewMap.WCtoDC(toolNPoints.Points[i]);
								if (i == toolNPoints.Count - 1)
								{
									// Ligne vers le curseur.
									gdiXorDrawing.DrawLine(pSrc, pDst);
								}
								else
								{
									// Traits reliant les PtTracer_ToList.
									Point ps2 = viewMap.WCtoDC(toolNPoints.Points[i + 1]);
									gdiXorDrawing.DrawLine(pSrc, ps2);
								}
							}
						}
						// Movement: Tool ne détient pas les points dans ce cas. Donc le backup viewmap suffit.
						ToolRotate toolRotate = this.Tool as ToolRotate;
						if (toolRotate != null && toolRotate.StartPoint != null)
						{
							// 2d ou 3d: même chose.
							Point pSrc = viewMap.WCtoDC(toolRotate.StartPoint);
							gdiXorDrawing.DrawLine(pSrc, pDst);
						}
						ToolRotateInViewPlane toolRotateInViewPlane = this.Tool as ToolRotateInViewPlane;
						// StartPoint2D is already in view-plane coordinates, so it goes through
						// ViewManCtoDC rather than WCtoDC, and it can only be drawn in a
						// ViewMap2D.
						if (toolRotateInViewPlane != null && toolRotateInViewPlane.StartPoint2D != null)
						{
							ViewMap2D viewMap2D = viewMap as ViewMap2D;
							if (viewMap2D != null)
							{
								Point pSrc = viewMap2D.ViewManCtoDC(toolRotateInViewPlane.StartPoint2D);
								gdiXorDrawing.DrawLine(pSrc, pDst);
							}
						}

						if (!this.cursorCrossWireAlways) break;
						// C# allows no implicit fall-through, so goto case is how the cross wire
						// is added after the shape.
						goto case CursorType.CrossWire;
					case CursorType.Rectangle:
						ToolNPoints toolNPointsFrame = this.Tool as ToolNPoints;
						// The frame follows the cursor only while exactly one point is held; that
						// point and the cursor are opposite corners.
						if (toolNPointsFrame != null && toolNPointsFrame.Count == 1)
						{
							Point pSrc = viewMap.WCtoDC(toolNPointsFrame.StartPoint);

							gdiXorDrawing.DrawRectangle(pSrc, pDst);
						}

						if (!this.cursorCrossWireAlways) break;
						goto case CursorType.CrossWire;
					case CursorType.CrossWire:
						// Two 20-pixel strokes centred on pDst: for pDst (100,50), these are
						// (100,40)-(100,60) and (90,50)-(110,50).
						Point pU = new Point(pDst.X, pDst.Y - 10);
						Point pD = new Point(pDst.X, pDst.Y + 10);
						gdiXorDrawing.DrawLine(pU, pD);
						pU.X = pDst.X - 10;
						pU.Y = pDst.Y;
						pD.X = pDst.X + 10;
						pD.Y = pDst.Y;
						gdiXorDrawing.DrawLine(pU, pD);
						break;

					// Curseur invisible: None
					default:
						// Because every alias equals a listed value, this is reached only by None
						// and its aliases, or by a cast integer outside the enum.
						break;
				}
			}
		}
		#endregion

		#region Proprietes Accesseurs

		/// <summary>
		/// A new value takes effect on the next Draw.
		/// </summary>
		public CursorType TypeOfCursor
		{
			get { return this.cursorType; }
			set { this.cursorType = value;}
		}
		public bool DrawCrossWireAlways
		{
			get { return this.cursorCrossWireAlways; }
			set { this.cursorCrossWireAlways = value; }
		}

		#endregion
	}
	#endregion

	#region Classe PlugIn

	#region Classe CursorAngle
	/// <summary>
	/// Starts as None and chooses its cursor type on each Draw from how many points the angle tool
	/// holds.
	/// </summary>
	public class CursorAngle : CursorStandard
	{
		#region Variables Privées
		/// <summary>
		/// Stops the font from being disposed a second time.
		/// </summary>
		bool disposed;
		protected Font font;
		#endregion

		#region Constructeur
		public CursorAngle(Tool tool) :
			base(tool, CursorType.None)
		{
			// Font for the angle label, owned by this cursor and disposed in Dispose.
			font = new Font("Arial", 12);
		}
		#endregion

		#region Méthodes Publiques
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			if (graphics == null || viewMap == null || point == null)
				return;

			// Feedback appears only in the view map where the tool started; every other view gets
			// nothing.
			if (!ReferenceEquals(viewMap, this.tool.StartViewMap))
				return;

			//Convert World Coordinates to Device Context
			Point pDst = viewMap.WCtoDC(point);

			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null)
				return;

			ViewMan2D viewMan = viewMap2D.ViewMan2D;
			if (viewMan == null)
				return;

			ToolAngle toolAngle = this.tool as ToolAngle;
			if (toolAngle != null)
			{
				// Before a start point exists, only the cross wire is shown. cursorType keeps the
				// value set here after the call returns.
				if (!(toolAngle.StartPoint != null))
				{
					this.cursorType = CursorType.CrossWire;
					base.Draw(graphics, viewMap, point);
				}

				// With one point, the base rubber line runs from it to the cursor; a count of 0 or
				// more than 2 draws nothing more here.
				switch (toolAngle.Points.Count)
				{
					default: break;

					case 1:
						this.cursorType = CursorType.RubberLine;
						base.Draw(graphics, viewMap, point);
						break;

					// Measures the angle between the fixed ray Points[0]->Points[1] and the ray
					// from Points[0] to the cursor.
					case 2:
						{
							Vector2 CusorPosView2D = viewMap2D.VD(point);
							BView2D viewFoil = viewMap2D.ViewFoil as BView2D;
							if (viewFoil != null)
							{
								Line2 line12D;
								Line2 line22D;
								double angle;
								using (GdiXorDrawing gdiXorDrawing = new
										  GdiXorDrawing(graphics, this.lineWidth, this.lineColor))
								{
									Point pU = new Point(pDst.X, pDst.Y - 10);
									Point pD = new Point(pDst.X, pDst.Y + 10);
									gdiXorDrawing.DrawLine(pU, pD);
									pU.X = pDst.X - 10;
									pU.Y = pDst.Y;
									pD.X = pDst.X + 10;
									pD.Y = pDst.Y;
									gdiXorDrawing.DrawLine(pU, pD);

									Vector2 startPoint = viewMap2D.VD(toolAngle.StartPoint);

									Line3 line13D = new Line3(toolAngle.Points[0].x, toolAngle.Points[0].y, toolAngle.Points[0].z,
																	toolAngle.Points[1].x, toolAngle.Points[1].y, toolAngle.Points[1].z);
									// Starting at line13D.p1, which is Points[0], gives both rays
									// the same vertex.
									Line3 line23D = new Line3(line13D.p1.x, line13D.p1.y, line13D.p1.z,
																 point.x, point.y, point.z);

									ViewManSection viewManSection = viewMap.ViewMan as ViewManSection;
									if (viewManSection != null)
									{
										// In a section view, both lines are mapped with the
										// inverse section transform before their angles are
										// compared.
										line13D.Transform(viewManSection.Transform.Inverse());
										line23D.Transform(viewManSection.Transform.Inverse());
									}

									// Equals line23D.Angle minus line13D.Angle: with the fixed ray
									// at 0.5 rad and the cursor ray at 1.2 rad, this gives 0.7. A
									// negative result is wrapped later in DrawAngleText.
									angle = -(line13D.Angle - line23D.Angle);


									Point startPointPt = viewMap2D.ViewManCtoDC(startPoint);
									// In a section view, the second point is projected through VD;
									// otherwise its x and y are used directly.
									Point Tool2DP2 = viewMap2D.ViewManCtoDC(viewFoil.IsSectionView ? viewMap2D.VD(toolAngle.Points[1]) : new Vector2(toolAngle.Points[1]));
									line12D = new Line2(new Vector2(startPointPt.X, startPointPt.Y),
																 new Vector2(Tool2DP2.X,     Tool2DP2.Y));

									Point pointViewManCtoDC = viewMap2D.ViewManCtoDC(CusorPosView2D);
									line22D = new Line2(new Vector2(startPointPt.X, startPointPt.Y),
									 new Vector2(pointViewManCtoDC.X, pointViewManCtoDC.Y));

									// Allonger la ligne de la distance du curseur par rapport au start point.
									// Nécessaire pour voir l'angle au-delà du 2nd point.
									if (line12D.Length > 0)
									{
										// Resizes the fixed ray to match the cursor ray's length,
										// so the angle stays visible past the second point. A
										// 40-pixel ray and a 100-pixel cursor ray pass 60; the
										// difference is negative when the cursor is nearer. The
										// Length guard skips a zero-length ray, which has no
										// direction.
										line12D.Extend(0.0, line22D.Length - line12D.Length);
										// The end is rounded here because it is truncated to a
										// Point just below.
										line12D.p2.x = Util.RoundToInt(line12D.p2.x);
										line12D.p2.y = Util.RoundToInt(line12D.p2.y);
									}

									startPointPt = new Point((int)line12D.p1.x, (int)line12D.p1.y);
									Tool2DP2 = new Point((int)line12D.p2.x, (int)line12D.p2.y);

									gdiXorDrawing.DrawLine(startPointPt, Tool2DP2);

									double distance = startPoint.GetDistanceTo(CusorPosView2D);

									gdiXorDrawing.DrawLine(startPointPt, pointViewManCtoDC);

									// The protractor radius is a quarter of the start-to-cursor
									// distance, in view coordinates.
									Circle2 circle = new Circle2(startPoint, distance * 0.25);

									Vector2 c = default(Vector2), d = default(Vector2);
									circle.GetCorners(ref c, ref d);

									Point AngleProtractorStartPoint = viewMap2D.ViewManCtoDC(c);
									Point AngleProtractorEndPoint = viewMap2D.ViewManCtoDC(d);

									Point NextPoint1 = pointViewManCtoDC;
									Point NextPoint2 = Tool2DP2;

									gdiXorDrawing.DrawArc(AngleProtractorStartPoint, AngleProtractorEndPoint, NextPoint2, NextPoint1);
								}

								// The label is drawn directly on graphics in black, after the XOR
								// drawing object has been disposed.
								DrawAngleText(graphics, line12D, line22D, angle);

								#region Part for making the fish head

								// Faire la tête du poisson

								double temp;
								Vector2 v_temp;
								// temp becomes the view-coordinate width of 12 pixels, so each
								// arrow head is 12 pixels long and 2 × 4.8 pixels wide at any
								// zoom. For example, if 12 pixels are 0.6 units, then weight is
								// 0.24.
								v_temp = viewMap2D.DCtoViewManC(new Point(0, 0));
								temp = viewMap2D.DCtoViewManC(new Point(12, 0)).x;

								temp = temp - v_temp.x;
								double weight = 0.4 * temp;

								Vector2 startPointPart = viewMap2D.DCtoViewManC(new Point((int)line12D.p1.x, (int)line12D.p1.y));
								Vector2 endPointPart = viewMap2D.DCtoViewManC(new Point((int)line12D.p2.x, (int)line12D.p2.y));
								// pg is the unit direction of the ray; ph steps back temp from the
								// tip, and pi and pj sit weight to either side, forming a triangle
								// with its tip at the ray end.
								Vector2 pg = endPointPart.SubtractNormalized(startPointPart);
								Vector2 ph = endPointPart.AddedToPoint(temp, pg.Inverted());
								Vector2 pi = ph.AddedToPoint(weight, pg.Perpendiculared());
								Vector2 pj = ph.AddedToPoint(weight, pg.PerpendicularedRight());
								Point pk = viewMap2D.ViewManCtoDC(endPointPart);
								Point pl = viewMap2D.ViewManCtoDC(pi);
								Point pm = viewMap2D.ViewManCtoDC(pj);
								Point[] ptsArray = new Point[3] { pk, pl, pm };
								// The head is filled with a solid brush on graphics, not through
								// GdiXorDrawing.
								graphics.FillPolygon(Brushes.Blue, ptsArray);

								v_temp = viewMap2D.DCtoViewManC(new Point(0, 0));
								temp = viewMap2D.DCtoViewManC(new Point(12, 0)).x;
								temp = temp - v_temp.x;
								weight = 0.4 * temp;

								// The second head sits on the cursor ray, whose end is the cursor
								// position.
								startPointPart = viewMap2D.DCtoViewManC(new Point((int)line22D.p1.x, (int)line22D.p1.y));
								endPointPart = viewMap2D.DCtoViewManC(new Point((int)line22D.p2.x, (int)line22D.p2.y));
								pg = endPointPart.SubtractNormalized(startPointPart);
								ph = endPointPart.AddedToPoint(temp, pg.Inverted());
								pi = ph.AddedToPoint(weight, pg.Perpendiculared());
								pj = ph.AddedToPoint(weight, pg.PerpendicularedRight());
								pk = viewMap2D.ViewManCtoDC(endPointPart);
								pl = viewMap2D.ViewManCtoDC(pi);
								pm = viewMap2D.ViewManCtoDC(pj);
								ptsArray = new Point[3] { pk, pl, pm };
								graphics.FillPolygon(Brushes.Blue, ptsArray);

								#endregion
							}
						}
						break;
				}
			}

		}

		/// <summary>
		/// The angle cursor draws nothing in 3D views.
		/// </summary>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{

		}
		#endregion


		#region Méthodes Protégées
		/// <summary>
		/// The font is released only when disposing is true; base.Dispose runs in finally, so base
		/// cleanup happens even if releasing the font throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!this.disposed)
				{
					if (disposing && this.font != null)
					{
						this.font.Dispose();
					}
				}
				this.disposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		
		protected void DrawAngleText(System.Drawing.Graphics graphics, Brivelin.CyMath.Geo2D.Line2 line, Brivelin.CyMath.Geo2D.Line2 line2, double ang)
		{

			// Wraps a negative angle into [0, 2π): -0.5 becomes about 5.78.
			if (ang < 0.0)
			{
				ang = ang + (2.0 * Math.PI);
			}

			// Both ray ends are in device pixels, so the label sits at the midpoint between the
			// two ray tips.
			Vector2 a = line.p2.MidPoint(line2.p2);
			Unit unit = Application.Settings.Unit.Units[(int)UnitType.Angle];
			// Converted to the configured angle unit; without a unit, the raw radian value is
			// printed with one decimal.
			double shownAngle = (unit != null) ? unit.GetPresentationValue(ang) : ang;
			string s = string.Format("{0:F1} {1}", shownAngle, "°");
			Point point = new Point((int)a.x, (int)a.y);
			using (StringFormat fmt = new StringFormat(StringFormat.GenericTypographic))
			{
				fmt.LineAlignment = StringAlignment.Near;
				graphics.DrawString(s, this.font, Brushes.Black, (float)point.X, (float)point.Y, fmt);
			}
		}
		#endregion
	}
	#endregion
	#endregion
}
