/*
 * Draws the rubber-band preview of a 2D measurement while the measure tool is active, through a
 * GdiXorDrawing wrapper. Draw reads the tool's type, click count, stepping state and points. For
 * line measures it moves the picked points sideways to follow the mouse and writes the results
 * back into the tool's MeasurePoints, P1 and P2, so the cursor changes tool state as it draws.
 * DrawLineMeasure draws a dimension line with end ticks, and DrawMargin adds slanted dashes for
 * the Dash style. DrawHeightMeasure draws a triangle marker. All geometry is worked out in the 2D
 * coordinates returned by VD and turned into device points only for the actual lines.
 */
using System.Drawing;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

#pragma warning disable 1591

namespace Brivelin.CyCore.Measurement
{
	/// <summary>
	/// Adds no fields; all state lives in the MeasureTool it is built with.
	/// </summary>
	public class CursorMeasure : Cursor
	{
		#region Constructor

		public CursorMeasure(Tool tool)
			: base(tool)
		{
		}
		#endregion


		#region Cursor functionality

		/// <summary>
		/// Non-2D views are ignored; the measurement preview is drawn only for a MeasureTool and
		/// only in the view manager where the measurement started.
		/// </summary>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null) return;
			base.Draw(graphics, viewMap, point);
			viewMap.WCtoDC(point);
			MeasureTool measureTool = Tool as MeasureTool;
			if (measureTool != null)
			{
				//Hack for malloc fail!!!
				// Problem was, that if you start drawing a 2D measurement in a ViewMan (opened window),
				// then you switch to another 2D window, the previous crashed because it ran into
				// need for disposal of the quasi-3D-transform-matrix .. no idea, too complicated  to
				// trace the reference and disposal troubles here -- so a cheap symptomatic hack was to do this!
				if (viewMap.ViewMan != measureTool.StartViewMap.ViewMan) return;

				using (GdiXorDrawing xor = new GdiXorDrawing(graphics))
				{
					switch (measureTool.Type)
					{
						case MeasureType.Single:
						case MeasureType.MultiAuto:
						case MeasureType.CumulativeAuto:
							// With one point placed, a rubber line runs from the start point to
							// the mouse.
							if (measureTool.Count == 1)
							{
								DrawLineMeasure(xor,
												viewMap,
												measureTool.StartPoint,
												point,
												measureTool.Props.MarginStyle);
							}

							//tool end - preview
							if (measureTool.Count == 2)
							{
								// With both points placed, the mouse sets the offset of the
								// dimension line. A line through the mouse parallel to the segment
								// is cut with a perpendicular through the second point, and the
								// distance to that cut is the shift. For example, segment
								// (0,0)-(4,0) and mouse (1,3) give the cut (4,3) and shift 3, so
								// both ends move 3 units along the perpendicular chosen by the
								// OnLeftSide test.
								Vector2 mgPos0 = viewMap2D.VD(measureTool.Points[0]);
								Vector2 mgPos1 = viewMap2D.VD(measureTool.Points[1]);
								Vector2 viewManPoint = viewMap2D.VD(point);

								Vector2 directionVec = mgPos1.SubtractNormalized(mgPos0);
								Vector2 movedViewManPoint = viewManPoint.AddedToPoint(1.0, directionVec);

								Vector2 perpendicularVec;
								if (viewManPoint.OnLeftSide(mgPos0, mgPos1))
								{
									perpendicularVec = directionVec.Perpendiculared();
								}
								else
								{
									perpendicularVec = directionVec.PerpendicularedRight();
								}

								perpendicularVec.Normalize();
								Vector2 movedMgPos1 = mgPos1.AddedToPoint(1.0, perpendicularVec);

								Intersection2.LineIntersectionResult lineIntersection =
									Intersection2.IntersectionTwoLines(viewManPoint, movedViewManPoint, mgPos1, movedMgPos1);

								if (lineIntersection.Hit)
								{
									double shift = mgPos1.Subtracted(lineIntersection.IntersectionPoint).Length;

									viewManPoint = mgPos0.AddedToPoint(shift, perpendicularVec);
									movedViewManPoint = mgPos1.AddedToPoint(shift, perpendicularVec);

									// The first frame adds the two offset points and later frames
									// overwrite them, so MeasurePoints holds the current pair.
									if (measureTool.MeasurePoints.Count > 0)
									{
										measureTool.MeasurePoints[0] = viewMap2D.Ve(viewManPoint);
									}
									else
									{
										measureTool.MeasurePoints.Add(viewMap2D.Ve(viewManPoint));
									}
									if (measureTool.MeasurePoints.Count > 1)
									{
										measureTool.MeasurePoints[1] = viewMap2D.Ve(movedViewManPoint);
									}
									else
									{
										measureTool.MeasurePoints.Add(viewMap2D.Ve(movedViewManPoint));
									}

									DrawLineMeasure(xor,
													viewMap,
													measureTool.MeasurePoints[0],
													measureTool.MeasurePoints[1],
													measureTool.Props.MarginStyle);
								}
							}
							break;

						case MeasureType.MultiNPoints:
						case MeasureType.CumulativeNPoints:
							// Once all points are placed, the whole chain is moved as one, using
							// the first and last point as the reference direction.
							if (measureTool.LineMoving)
							{
								Vector2 start2d = viewMap2D.VD(measureTool.Points[0]);
								Vector2 end2d = viewMap2D.VD(measureTool.Points[measureTool.Points.Count - 1]);

								Vector2 viewManPoint = viewMap2D.VD(point);

								Vector2 directionVec = end2d.SubtractNormalized(start2d);
								Vector2 movedViewManPoint = viewManPoint.AddedToPoint(1.0, directionVec);

								Vector2 perpendicularVec;
								if (viewManPoint.OnLeftSide(start2d, end2d))
								{
									perpendicularVec = directionVec.Perpendiculared();
								}
								else
								{
									perpendicularVec = directionVec.PerpendicularedRight();
								}

								perpendicularVec.Normalize();
								Vector2 movedEnd2d = end2d.AddedToPoint(1.0, perpendicularVec);

								Intersection2.LineIntersectionResult lineIntersection =
									Intersection2.IntersectionTwoLines(viewManPoint, movedViewManPoint, end2d, movedEnd2d);

								if (lineIntersection.Hit)
								{
									double shift = end2d.Subtracted(lineIntersection.IntersectionPoint).Length;
									// Writes by index, so MeasurePoints must already hold at least
									// as many entries as Points.
									for (int i = 0; i < measureTool.Points.Count; i++)
									{
										Vector2 pos2dVM = viewMap2D.VD(measureTool.Points[i]);

										Vector2 posMoved2dVM = pos2dVM.AddedToPoint(shift, perpendicularVec);

										measureTool.MeasurePoints[i] = viewMap2D.Ve(posMoved2dVM);
									}

									// n points give n-1 dimension lines.
									for (int i = 0; i < measureTool.MeasurePoints.Count - 1; i++)
									{
										DrawLineMeasure(xor,
														viewMap,
														measureTool.MeasurePoints[i],
														measureTool.MeasurePoints[i + 1],
														measureTool.Props.MarginStyle);
									}
								}
							}
							else if (measureTool.Steps != measureTool.NSteps)
							{
								// P2 starts as the raw mouse point and is replaced by the
								// projected point below when one is found.
								measureTool.P2 = point;
								if (measureTool.Steps < measureTool.NSteps - 1)
								{
									// With a single measure point only a rubber line to the mouse
									// is shown.
									if (measureTool.MeasurePoints.Count == 1)
									{
										DrawLineMeasure(xor,
														viewMap,
														measureTool.MeasurePoints[0],
														point,
														measureTool.Props.MarginStyle);
									}
									if (measureTool.MeasurePoints.Count >= 2)
									{
										for (int i = 0; i < measureTool.MeasurePoints.Count - 1; i++)
										{
											DrawLineMeasure(xor,
															viewMap,
															measureTool.MeasurePoints[i],
															measureTool.MeasurePoints[i + 1],
															measureTool.Props.MarginStyle);
										}

										// Projects the mouse onto the line through the first two
										// measure points, so further points stay in line with the
										// first segment; for example points (0,0),(2,0) and mouse
										// (5,1) give P2 at (5,0). The side test does not change
										// the result, because the perpendicular line meets the
										// segment line at the same place either way.
										Vector2 mgPos0 = viewMap2D.VD(measureTool.MeasurePoints[0]);
										Vector2 mgPos1 = viewMap2D.VD(measureTool.MeasurePoints[1]);
										Vector2 viewManPoint = viewMap2D.VD(point);

										Vector2 directionVec = mgPos1.SubtractNormalized(mgPos0);

										Vector2 perpendicularVec;
										if (viewManPoint.OnLeftSide(mgPos0, mgPos1))
										{
											perpendicularVec = directionVec.Perpendiculared();
										}
										else
										{
											perpendicularVec = directionVec.PerpendicularedRight();
										}

										perpendicularVec.Normalize();
										Vector2 movedViewManPoint = viewManPoint.AddedToPoint(1.0, perpendicularVec);

										Intersection2.LineIntersectionResult lineIntersection =
											Intersection2.IntersectionTwoLines(mgPos0, mgPos1, viewManPoint, movedViewManPoint);

										if (lineIntersection.Hit)
										{
											measureTool.P2 = viewMap2D.Ve(lineIntersection.IntersectionPoint);

											DrawLineMeasure(xor,
															viewMap,
															measureTool.MeasurePoints[measureTool.MeasurePoints.Count - 1],
															measureTool.P2,
															measureTool.Props.MarginStyle);
										}
									}
								}
								else
								{
									// On the last step the same sideways shift as in the two-point
									// case is used, taken from the first and last measure points,
									// and the shifted pair is stored in P1 and P2.
									Vector2 mgPos0 = viewMap2D.VD(measureTool.MeasurePoints[0]);
									Vector2 mgPos1 = viewMap2D.VD(measureTool.MeasurePoints[measureTool.MeasurePoints.Count - 1]);
									Vector2 wmPos = viewMap2D.VD(point);

									Vector2 directionVec = mgPos1.SubtractNormalized(mgPos0);
									Vector2 movedViewManPoint = wmPos.AddedToPoint(1.0, directionVec);

									Vector2 perpendicularVec;
									if (wmPos.OnLeftSide(mgPos0, mgPos1))
									{
										perpendicularVec = directionVec.Perpendiculared();
									}
									else
									{
										perpendicularVec = directionVec.PerpendicularedRight();
									}

									perpendicularVec.Normalize();
									Vector2 movedMgPos1 = mgPos1.AddedToPoint(1.0, perpendicularVec);

									Intersection2.LineIntersectionResult lineIntersection =
										Intersection2.IntersectionTwoLines(wmPos, movedViewManPoint, mgPos1, movedMgPos1);

									if (lineIntersection.Hit)
									{
										double shift = mgPos1.Subtracted(lineIntersection.IntersectionPoint).Length;

										wmPos = mgPos0.AddedToPoint(shift, perpendicularVec);
										movedViewManPoint = mgPos1.AddedToPoint(shift, perpendicularVec);

										measureTool.P1 = viewMap2D.Ve(wmPos);
										measureTool.P2 = viewMap2D.Ve(movedViewManPoint);
										viewMap.WCtoDC(measureTool.P1);
										viewMap.WCtoDC(measureTool.P2);
										DrawLineMeasure(xor,
														viewMap,
														measureTool.P1,
														measureTool.P2,
														measureTool.Props.MarginStyle);
									}
								}
							}
							break;

						case MeasureType.Height1:
						case MeasureType.Height2:
							// Only the first click is previewed; both the compare point and the
							// side point are the mouse position.
							if (measureTool.Count == 1)
							{
								Vector3 compPos = new Vector3(point);
								DrawHeightMeasure(xor,
												viewMap,
												measureTool.StartPoint,
												compPos,
												point);
							}
							break;
						default:
							break;
					}
				}
			}
		}


		// sets the marginals for the measurement lines 
		private void DrawMargin(GdiXorDrawing xor, IViewMapGeo viewMap,
					   Vector2 start,
					   Vector2 end,
					   Vector2 perpendicular, MarginStyle ms)
		{
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null) return;

			// Only the Dash style draws anything; other styles leave the ends bare.
			if (MarginStyle.Dash == ms)
			{
				// Adding 0.25 of perpendicular and 0.25 of its perpendicular, then normalizing,
				// gives a diagonal unit vector; each dash reaches 0.075 both ways from the
				// endpoint, so it is 0.15 long.
				Vector2 dashVector = start.AddedToPoint(0.25, perpendicular);
				dashVector = dashVector.AddedToPoint(0.25,
								 perpendicular.Perpendiculared());
				Vector2 directionVec = dashVector.SubtractNormalized(start);
				Vector3 dashPoint = viewMap2D.Ve(start.AddedToPoint(0.075, directionVec));
				Vector3 negDashPoint = viewMap2D.Ve(start.AddedToPoint(0.075,
												directionVec.Inverted()));

				Point startDash = viewMap2D.WCtoDC(dashPoint);
				Point negStartDash = viewMap2D.WCtoDC(negDashPoint);
				xor.DrawLine(startDash, negStartDash);

				// end
				dashVector = end.AddedToPoint(0.25, perpendicular);
				dashVector = dashVector.AddedToPoint(0.25,
								 perpendicular.Perpendiculared());
				directionVec = dashVector.SubtractNormalized(end);
				dashPoint = viewMap2D.Ve(end.AddedToPoint(0.075, directionVec));
				negDashPoint = viewMap2D.Ve(end.AddedToPoint(0.075,
										 directionVec.Inverted()));

				startDash = viewMap2D.WCtoDC(dashPoint);
				negStartDash = viewMap2D.WCtoDC(negDashPoint);
				xor.DrawLine(startDash, negStartDash);
			}
		}


		// Draw of the line measurement
		private void DrawLineMeasure(GdiXorDrawing xor, IViewMapGeo viewMap,
						   Vector3 start,
						   Vector3 end,
						   MarginStyle ms)
		{
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null) return;

			Vector2 start2d = viewMap2D.VD(start);
			Vector2 end2d = viewMap2D.VD(end);

			// In spite of its name, this holds the unit direction from start to end, and every
			// offset below is built from it.
			Vector2 perpendicularVec = end2d.SubtractNormalized(start2d);

			//extend lines
			Vector3 negStart = viewMap2D.Ve(start2d.AddedToPoint(0.15,
							 perpendicularVec.Inverted()));
			Vector3 negEnd = viewMap2D.Ve(end2d.AddedToPoint(0.15,
						 perpendicularVec));

			// The main line runs 0.15 past each endpoint along the direction.
			Point startMargin = viewMap2D.WCtoDC(negStart);
			Point endMargin = viewMap2D.WCtoDC(negEnd);
			xor.DrawLine(startMargin, endMargin);

			//extend lines
			negStart = viewMap2D.Ve(start2d.AddedToPoint(0.25,
						perpendicularVec.PerpendicularedRight()));
			// Each end gets a tick across the line reaching 0.25 to either side, first at the
			// start and then at the end.
			Vector3 negEndPerpendicular = viewMap2D.Ve(start2d.AddedToPoint(0.25,
							  perpendicularVec.Perpendiculared()));

			startMargin = viewMap2D.WCtoDC(negStart);
			endMargin = viewMap2D.WCtoDC(negEndPerpendicular);
			xor.DrawLine(startMargin, endMargin);

			negStart = viewMap2D.Ve(end2d.AddedToPoint(0.25,
				   perpendicularVec.PerpendicularedRight()));
			negEndPerpendicular = viewMap2D.Ve(end2d.AddedToPoint(0.25,
								  perpendicularVec.Perpendiculared()));
			startMargin = viewMap2D.WCtoDC(negStart);
			endMargin = viewMap2D.WCtoDC(negEndPerpendicular);
			xor.DrawLine(startMargin, endMargin);

			// Receives the direction, not a perpendicular, as its perpendicular argument.
			DrawMargin(xor, viewMap, start2d, end2d, perpendicularVec, ms);
		}
		private void DrawHeightMeasure(GdiXorDrawing xor, IViewMapGeo viewMap,
										Vector3 pos1,
										Vector3 comparePos1,
										Vector3 pos2)
		{
			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null) return;

			ViewMan2D viewMan2D = viewMap2D.ViewMan2D;

			Vector2 pos1_2d = viewMap2D.VD(pos1);
			Vector2 comparePos_2d = viewMap2D.VD(comparePos1);
			// Forcing the compare point onto the start's y makes the base line horizontal in these
			// 2D coordinates.
			comparePos_2d.y = pos1_2d.y;

			Vector2 text3d2View2dVec = comparePos_2d.SubtractNormalized(pos1_2d);
			Vector2 pointToCompare = viewMap2D.VD(pos2);
			Line2 horMeasureLine = new Line2(pos1_2d, comparePos_2d);

			// The side the mouse is on decides which way the marker points.
			if (pointToCompare.OnLeftSide(pos1_2d, comparePos_2d))
			{
				text3d2View2dVec = text3d2View2dVec.Perpendiculared();
			}
			else
			{
				text3d2View2dVec = text3d2View2dVec.PerpendicularedRight();
			}

			// Triangle with its apex at the compare point and its base 0.3 out along the chosen
			// perpendicular, reaching 0.15 to each side, so 0.3 wide.
			Vector2 vecLineStart = comparePos_2d.AddedToPoint(0.3, text3d2View2dVec);
			Vector2 lineTop = vecLineStart.AddedToPoint(0.15, text3d2View2dVec.Perpendiculared());
			Vector2 lineBottom = vecLineStart.AddedToPoint(0.15, text3d2View2dVec.PerpendicularedRight());

			Point start = viewMap2D.ViewManCtoDC(pos1_2d);
			Point end = viewMap2D.ViewManCtoDC(comparePos_2d);
			Point linesTop = viewMap2D.ViewManCtoDC(lineTop);
			Point linesBottom = viewMap2D.ViewManCtoDC(lineBottom);

			xor.DrawLine(end, linesTop);
			xor.DrawLine(linesTop, linesBottom);
			xor.DrawLine(linesBottom, end);

			// The base line is left out when both points coincide, for example when the mouse is
			// straight above or below the start.
			if (!pos1_2d.NearEqual(comparePos_2d))
			{
				xor.DrawLine(start, end);
			}
		}


		#endregion
	}
}
