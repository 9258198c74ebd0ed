/*
 * Lets the user cut a 2D line or polygon wherever other lines, polygons and guide lines on the
 * same foil cross it, and then delete chosen pieces. A source object arrives through the
 * constructor or OnDataReceived. CreateLists checks its type, and m_CreateClosedList projects
 * every object into the start view's 2D coordinates and splits the source into pieces between
 * crossings. Each click toggles the picked piece in the cursor's SegmentsToDel set. With Shift
 * held, picking goes on; otherwise, or when the tool is finished, DoSplit drops the chosen pieces
 * and writes the rest back as undoable document changes. The first remaining piece reshapes the
 * source object, and each further piece is inserted as a clone of it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Graphics2D;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// A tool which splits lines at intersection points.
	/// </summary>
	public class ToolSplitLines : Tool
	{
		#region Definitions

		/// <summary>
		/// A static list of supported object types.
		/// </summary>
		public static Type[] SupportedObjectTypes =
			new Type[]{typeof(Brivelin.CyCore.Graphics2D.BaseLine),
					   typeof(Brivelin.CyCore.Graphics2D.BasePoly)
					  };

		/// <summary>
		/// Assigned object.
		/// </summary>
		private BaseObject m_SourceObject;

		/// <summary>
		/// The tool's view manager.
		/// </summary>
		private ViewMan2D m_ViewMan;

		/// <summary>
		/// Pieces of the source that lie between crossing points, in view-manager coordinates of
		/// the start view; only these can be picked for deletion.
		/// </summary>
		private readonly Line2List m_ClosedList = new Line2List();

		/// <summary>
		/// Polygon edges with no crossing; they are kept whole in the result and are never offered
		/// for picking.
		/// </summary>
		private readonly Line2List m_OpenList = new Line2List();

		#endregion

		#region Initialization

		/// <summary>
		/// Constructor.
		/// </summary>
		public ToolSplitLines(Document doc, BFoil foil, BaseObject sourceObject)
			: base(doc, foil, null, null, ExclusiveMode.IfStarted)
		{
			// The tool stays bound to its start view, since all stored pieces use that view
			// manager's coordinates.
			this.restrictToWorkingPlane = false;
			this.restrictToStartViewMap = true;
			
			this.flags |= ToolFlags.CanBeFinishedByKey;

			// Only a 2D view manager can convert between world and 2D view coordinates, so any
			// other view kind stops construction with an exception.
			this.m_ViewMan = this.startViewMap.ViewMan as ViewMan2D;
			if (this.m_ViewMan == null)
			{
				throw new BaseNotSupportedException("The split lines tool only" +
													" supports 2D-views.");
			}

			// Without a source object the lists stay empty until OnDataReceived delivers a picked
			// object.
			if (sourceObject != null)
			{
				this.m_SourceObject = sourceObject;
				this.CreateLists();
			}
		}

		#endregion

		#region Tool functions

		public override void OnActivate()
		{
			base.OnActivate();

			// On activation the tool keeps working in the view it started in, because the stored
			// pieces use that view's coordinates; the view manager is fetched again from it.
			this.currentViewMap = this.startViewMap;
			this.m_ViewMan = this.startViewMap.ViewMan as ViewMan2D;

			this.UpdateAllViews(ViewUpdateReason.CycleEnded);

		}

		public override void OnDataReceived(Tool.Result result)
		{
			// A newly received object replaces the source and rebuilds both lists and the cursor,
			// so any earlier selection is dropped.
			BaseObject obj = this.resultingObject as BaseObject;
			if (obj != null)
			{
				this.m_SourceObject = obj;
				this.CreateLists();

				this.UpdateAllViews(ViewUpdateReason.CycleEnded);
			}

			base.OnDataReceived(result);
		}

		/// <summary>
		/// A finish with nothing selected is reported as Failed instead of the base result, so no
		/// split is attempted.
		/// </summary>
		public override Tool.Result Finish(bool aborted)
		{
			Tool.Result result = base.Finish(aborted);

			if (!aborted && result == Tool.Result.Finish)
			{
				CursorSplitLines cursor = this.cursor as CursorSplitLines;
				if (cursor == null || cursor.SegmentsToDel.Count == 0)
				{
					return Result.Failed;
				}
				this.DoSplit();
			}

			return result;
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// The views are refreshed before the pick so the previous highlight is cleared.
			this.UpdateAllViews(ViewUpdateReason.Default);

			this.currentPoint = point;

			CursorSplitLines cursor = this.cursor as CursorSplitLines;
			if (cursor == null)
			{
				return Result.Finish;
			}

			// The hover highlight is cleared so the toggled piece shows its selection state
			// instead.
			cursor.CurrentSegment = null;

			Line2 line = this.m_GetSegment();
			if (line != null)
			{
				// A second click on the same piece takes it out of the deletion set again.
				if (cursor.SegmentsToDel.Contains(line))
				{
					cursor.SegmentsToDel.Remove(line);
				}
				else
				{
					cursor.SegmentsToDel.Add(line);
				}
			}

			// Shift is read from the global keyboard state at the moment of the click, not from
			// the event.
			bool modifierKeyHit =
                ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);

			if (modifierKeyHit)
			{
				return Result.Continue;
			}
			else
			{
				// Start splitting
				this.DoSplit();
				
				// Return a finish result.
				return Result.Finish;
			}
		}

		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// Hover highlighting is only computed in the start view, because the pieces use its
			// coordinates.
			if (!object.ReferenceEquals(viewMap, this.startViewMap))
			{
				return;
			}

			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null)
			{
				return;
			}

			CursorSplitLines cursor = this.cursor as CursorSplitLines;
			if (cursor == null)
			{
				return;
			}

			// Get the current closest segment.
			cursor.CurrentSegment = this.m_GetSegment();
		}

		public override void SetStatusbarText()
		{
			// An empty closed list means the source has no crossings, so the status bar reports
			// that splitting is impossible.
			if (this.m_ClosedList.Count == 0)
			{
				Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strToolSplitImpossible");
				return;
			}

			Brivelin.CyCore.Application.StatusbarText =
				ResourceHelper.GetString("strToolSplit");
		}

		/// <summary>
		/// Finishing by key uses the same rule as Finish: with no selected piece the result becomes
		/// Failed.
		/// </summary>
		public override Tool.Result OnKeyDown(object sender, KeyEventArgs e,
											  IViewMapGeo viewMap)
		{
			Result result = base.OnKeyDown(sender, e, viewMap);

			if (result == Result.Finish)
			{
				CursorSplitLines cursor = this.cursor as CursorSplitLines;
				if (cursor == null || cursor.SegmentsToDel.Count == 0)
				{
					return Result.Failed;
				}
				this.DoSplit();
			}

			return result;
		}

		#endregion

		#region Privates

		private void CreateLists()
		{
			// Check value.
			Type type = this.m_SourceObject.GetType();

			bool typeFound = false;
			foreach (Type t in SupportedObjectTypes)
			{
				if (type == t)
				{
					typeFound = true;
					break;
				}
			}

			if (!typeFound)
			{
				throw new BaseNotSupportedException("Selected object is not supported by" +
													" the parallel copy tool.");
			}

			// Create the list.
			this.m_CreateClosedList();

			// Create the cursor.
			this.cursor = new CursorSplitLines(this);
		}

		/// <summary>
		/// Both lists are rebuilt from scratch on each call, so repeated calls do not pile up
		/// pieces.
		/// </summary>
		private void m_CreateClosedList()
		{
			this.m_ClosedList.Clear();
			this.m_OpenList.Clear();

			// Cutter lines from every other object on the foil, converted to the start view's 2D
			// coordinates; the source itself is skipped by reference.
			Line2List otherLines = new Line2List();
			foreach (BaseObject obj in this.foil.BaseObjectList)
			{
				if (object.ReferenceEquals(obj, this.m_SourceObject))
				{
					continue;
				}

				// Objects to examine
				BaseLine baseLine = obj as BaseLine;
				if (baseLine != null)
				{
					Line2 line2 =
						new Line2(new Vector2(this.m_ViewMan.WCtoViewManC(baseLine.StartPoint)),
								  new Vector2(this.m_ViewMan.WCtoViewManC(baseLine.EndPoint)));
					otherLines.Add(line2);
					continue;
				}

				BasePoly basePoly = obj as BasePoly;
				if (basePoly != null)
				{
					Poly2 poly2 =
						new Poly2(this.m_ViewMan.WCtoViewManC(basePoly.Polygon));
					otherLines.AddRange(poly2.GetEdges());
					continue;
				}

				// Guides are taken from their 2D representations in the view manager rather than
				// from world data, and objects of any other type are ignored.
				BGuide baseGuide = obj as BGuide;
				if (baseGuide != null)
				{
					if (this.m_ViewMan.ObjectV2DDictionary[baseGuide] != null)
					{
						foreach (V2DObject v2DObject
							    in (V2DObjectCollList)this.m_ViewMan.ObjectV2DDictionary[baseGuide])
						{
							V2DLine v2DLine = v2DObject as V2DLine;
							if (v2DLine != null)
							{
								Line2 line2 = new Line2(v2DLine.Line);
								if (baseGuide.Type == GuideType.PermanentLine &&
								    baseGuide.ExtensionType == GuideLineExtensionType.Infinite)
								{
									// Infinite permanent guide lines are lengthened before the
									// tests, so crossings beyond the drawn part of the guide can
									// also be found.
									line2.Extend(100.0, 100.0);
								}

								otherLines.Add(line2);
								continue;
							}

							V2DPolygon v2DPoly = v2DObject as V2DPolygon;
							if (v2DPoly != null)
							{
								// Only the first contour of a guide polygon serves as a cutter.
								otherLines.AddRange(v2DPoly.Poly.Contours[0].GetEdges());
								continue;
							}
						}
					}
				}
			}

			// Closed self as line2list.
			BaseLine bLine = this.m_SourceObject as BaseLine;
			// A line with no valid crossing adds nothing, so the closed list stays empty and the
			// tool cannot split.
			if (bLine != null)
			{
				Line2 line2 =
					new Line2(new Vector2(this.m_ViewMan.WCtoViewManC(bLine.StartPoint)),
						      new Vector2(this.m_ViewMan.WCtoViewManC(bLine.EndPoint)));
				Vector2List intersections = new Vector2List();
				foreach (Line2 lineOther in otherLines)
				{
					// Get Closest intersecting point.
					IntersectionResult result = line2.Intersection(lineOther);
					// Only crossings that lie within both segments (lambda of this line strictly
					// between 0 and 1, of the other line in 0..1) count as cut points; crossings on
					// the extension of either line or at this line's endpoints are ignored.
					if (result.IsIntersecting &&
						result.LambdaA > 0.0 && result.LambdaA < 1.0 &&
						result.LambdaB >= 0.0 && result.LambdaB <= 1.0)
					{
						intersections.Add(result.Intersection2);
					}
				}

				// Sort by shortest distance.
				intersections.Sort(new VectorDistanceComparer(line2.p1));

				// Seperate into segments.
				for (int i = 0; i < intersections.Count; ++i)
				{
					if (i == 0)
					{
						this.m_ClosedList.Add(new Line2(line2.p1, intersections[i]));
					}

					if (i == intersections.Count - 1)
					{
						this.m_ClosedList.Add(new Line2(intersections[i], line2.p2));
					}
					else
					{
						this.m_ClosedList.Add(new Line2(intersections[i], intersections[i + 1]));
					}
				}
			}

			// Closed self as line2list.
			BasePoly bPoly = this.m_SourceObject as BasePoly;
			if (bPoly != null)
			{
				Poly2 poly2 = new Poly2(this.m_ViewMan.WCtoViewManC(bPoly.Polygon));
				Line2List edges = poly2.GetEdges();

				// Each polygon edge is handled like a single line, so pieces never span a polygon
				// corner.
				foreach (Line2 line2 in edges)
				{
					Vector2List intersections = new Vector2List();
					foreach (Line2 lineOther in otherLines)
					{
						// Get intersecting point. As for a line, a crossing at an end of the edge
						// is no cut point.
						IntersectionResult result = line2.Intersection(lineOther);
						if (result.IsIntersecting &&
							result.LambdaA > 0.0 && result.LambdaA < 1.0 &&
							result.LambdaB >= 0.0 && result.LambdaB <= 1.0)
						{
							intersections.Add(result.Intersection2);
						}
					}

					// Sort by shortest distance.
					if (intersections.Count > 1)
					{
						intersections.Sort(new VectorDistanceComparer(line2.p1));
					}

					// Seperate into segments.
					if (intersections.Count > 0)
					{
						for (int i = 0; i < intersections.Count; ++i)
						{
							if (i == 0)
							{
								this.m_ClosedList.Add(new Line2(line2.p1, intersections[i]));
							}

							if (i == intersections.Count - 1)
							{
								this.m_ClosedList.Add(new Line2(intersections[i], line2.p2));
							}
							else
							{
								this.m_ClosedList.Add(new Line2(intersections[i], intersections[i + 1]));
							}
						}
					}
					else {
						this.m_OpenList.Add(line2);
					}
				}
			}

		}

		/// <summary>
		/// Returns the piece under the current snap, or null when there is no snap or the snap type
		/// is neither point nor line.
		/// </summary>
		private Line2 m_GetSegment()
		{
			Line2 line = null;
			if (this.snapInfo != null && this.snapInfo.Count > 0)
			{
				if (this.snapInfo[0].Type == SnapData.SnapType.Point ||
					this.snapInfo[0].Type == SnapData.SnapType.ExPoint)
				{
					// With a point snap, the first piece in list order whose end is near the snap
					// point wins, so at a shared cut point the earlier piece is chosen.
					foreach (Line2 line2 in this.m_ClosedList)
					{
						if (line2.p1.NearEqual(this.snapInfo[0].SnapPoint) ||
							line2.p2.NearEqual(this.snapInfo[0].SnapPoint))
						{
							line = line2;
							break;
						}
					}
				}
				else if (this.snapInfo[0].Type == SnapData.SnapType.Line)
				{
					// With a line snap, the current world point is converted to view-manager
					// coordinates and the nearest piece is taken.
					Vector2 current =
						new Vector2(this.m_ViewMan.WCtoViewManC(this.currentPoint));
					line = this.m_ClosedList.GetNearestLine(current);
				}
			}

			return line;
		}

		/// <summary>
		/// Deleted pieces are removed from m_ClosedList itself, so the closed list holds only the
		/// kept pieces from then on.
		/// </summary>
		private Line2List m_GetFinalList()
		{
			Line2List newLines = new Line2List();
			CursorSplitLines cursor = this.cursor as CursorSplitLines;
			if (cursor == null)
			{
				return newLines;
			}

			foreach (Line2 line in cursor.SegmentsToDel)
			{
				this.m_ClosedList.Remove(line);
			}

			newLines.AddRange(this.m_ClosedList);
			newLines.AddRange(this.m_OpenList);

			return newLines;
		}

		private void DoSplit()
		{
			// With no crossings, or when every piece is deleted and no open edge remains, nothing
			// changes.
			if (this.m_ClosedList.Count == 0)
			{
				return;
			}

			Line2List newLines = this.m_GetFinalList();
			if (newLines.Count == 0)
			{
				return;
			}

			// View managers are only re-enabled in finally if this call reported disabling them.
			bool docLocked = this.document.DisableAllViewMans(
								ViewManEnableToggleFlags.ExcludeNavigateMode);
			try
			{
				BaseLine bLine = this.m_SourceObject as BaseLine;
				if (bLine != null)
				{
					string undoText = ResourceHelper.GetString("strToolSplitLines");
					string stepText = ResourceHelper.GetString("strToolStep");
					string firstUndoText = (newLines.Count > 1) ? undoText + " (" + stepText + " 1//2)" : undoText;
					this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.ManipulationMultiple,
														   firstUndoText, null, false);
					// The line is recorded in the undo entry before it changes, and is taken out
					// of the view managers and put back after its points are set.
					this.document.DocUndoManager.AddElement(bLine);
					this.document.ViewManRemove(bLine, false);

					// The first kept piece reuses the original object, so its identity stays and
					// Undo of this entry restores its old points.
					Line3 line = this.m_ViewMan.ViewManCtoWC(newLines[0]);
					bLine.StartPoint.CopyValuesFrom(line.p1);
					bLine.EndPoint.CopyValuesFrom(line.p2);

					this.document.ViewManInsert(bLine, false);
					this.document.DocUndoManager.CloseEntry();

					if (newLines.Count > 1)
					{
						this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted,
						                                       undoText + " (" + stepText + " 2//2)", null, false);
						for (int i = 1; i < newLines.Count; ++i)
						{
							// Each further piece is a clone of the already reshaped line, with
							// both points then overwritten.
							BaseLine newLine = (BaseLine)bLine.Clone();
							Line3 line3 = this.m_ViewMan.ViewManCtoWC(newLines[i]);
							newLine.StartPoint.CopyValuesFrom(line3.p1);
							newLine.EndPoint.CopyValuesFrom(line3.p2);

							// The insert is recorded in the surrounding entry, whose Undo takes
							// the piece out again.
							this.document.Insert(newLine, this.foil, Document.UndoMode.CreateItem);
						}
						this.document.DocUndoManager.CloseEntry();
					}
				}

				BasePoly bPoly = this.m_SourceObject as BasePoly;
				if (bPoly != null)
				{
					Poly2 pol = new Poly2(this.m_ViewMan.WCtoViewManC(bPoly.Polygon));
					// The kept edges and pieces are joined back into closed polygons using the
					// source polygon's winding; the first result reshapes the source and the
					// others become clones.
					Poly2List newPols = newLines.CreatePolygons(false, pol.Winding);
					string undoText = ResourceHelper.GetString("strToolSplitLines");
					string stepText = ResourceHelper.GetString("strToolStep");
					string firstUndoText = (newPols.Count > 1) ? undoText + " (" + stepText + " 1//2)" : undoText;
					this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.ManipulationMultiple,
														   firstUndoText, null, false);
					this.document.DocUndoManager.AddElement(bPoly);
					this.document.ViewManRemove(bPoly, false);

					Poly3 pol3 = this.m_ViewMan.ViewManCtoWC(newPols[0]);
					bPoly.Polygon.CopyValuesFrom(pol3);

					this.document.ViewManInsert(bPoly, false);
					this.document.DocUndoManager.CloseEntry();

					if (newPols.Count > 1)
					{
						this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted,
						                                       undoText + " (" + stepText + " 2//2)", null, false);
						for (int i = 1; i < newPols.Count; ++i)
						{
							BasePoly newPoly = (BasePoly)bPoly.Clone();
							Poly3 newPol3 = this.m_ViewMan.ViewManCtoWC(newPols[i]);
							newPoly.Polygon.CopyValuesFrom(newPol3);
							this.document.Insert(newPoly, this.foil, Document.UndoMode.CreateItem);
						}
						this.document.DocUndoManager.CloseEntry();
					}
				}
			}
			finally
			{
				if (docLocked == true)
				{
					this.document.EnableAllViewMans(true);
				}
			}
		}

		#endregion
	}
}
