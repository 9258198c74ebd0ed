/*
 * Places chimneys the way ChimneyTool does, but it gets each point through a nested
 * NestToolPointRelativeTo tool and forces the chimney's z onto the working plane. The fields
 * firstTime and nest steer the hand-off. The first activation pushes the nested tool, and each
 * placed point pushes a new one. A half-complete or complete result sets firstTime, so the next
 * activation pops this tool with RESULT_COMPLETE. Every nested tool gets SurfaceUnderCursor, which
 * turns the roof crease under the cursor into triangles of its top cladding with roof-window
 * openings cut out.
 */
using System;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Chimney;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.Relative;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyVisu;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Brivelin.PlugIns.ConstructionalParts.Chimney
{
	public class ChimneyToolRelative : ToolOnePoint
	{
		public ChimneyToolRelative(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode)
		{
			BasePropertiesCollList baseProperties = Application.BaseProps.FindBasePropertiesList(typeof(BaseChimney), 0u);
			if (baseProperties.Count == 0)
			{
				baseProperties.Add(new BaseChimneyProperties(true));
			}
			cursoringObject = new BaseChimney(document, null, baseProperties);
			cursoringObject.AddToggleOffsets(toggleOffsets, Modifications.EDITMODS_COORDINATE);
			UpdateCursor();
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				// Null once OnDeactivate has disposed the preview.
				return (!(cursoringObject != null)) ? null : cursoringObject.Properties;
			}
		}

		public override void OnDataReceived(Result result)
		{
			// Every result clears firstTime. Only half-complete and complete results set it again,
			// and those skip the base handler.
			firstTime = false;
			if (result == Result.RESULT_HALF_COMPLETE || result == Result.RESULT_COMPLETE)
			{
				firstTime = true;
				return;
			}
			base.OnDataReceived(result);
		}

		public override Result Finish(bool aborted)
		{
			return base.Finish(aborted);
		}

		public override void OnActivate()
		{
			base.OnActivate();
			if (!firstTime)
			{
				// The nested tool is pushed only if it is not already on top and nest is still
				// true. That limits this push to the first activation, and TransferPoint pushes
				// the nested tools after that.
				Tool tool = Document.ToolStack.Peek();
				if (tool.GetType() != typeof(NestToolPointRelativeTo) && nest)
				{
					NestToolPointRelativeTo nestToolPointRelativeTo = new NestToolPointRelativeTo(this, Document, Foil, "Punkt relativ zu", null);
					nestToolPointRelativeTo.OnSurfaceUnderCursor += SurfaceUnderCursor;
					Document.ToolStack.Push(nestToolPointRelativeTo, true);
					nest = false;
					return;
				}
			}
			else
			{
				// A completion was received, so the views are refreshed and this tool is popped.
				Document.UpdateAllViews(ViewUpdateReason.UR_MOVED, currentViewMap);
				Document.ToolStack.Pop(Result.RESULT_COMPLETE);
			}
		}

		private Triangle3List SurfaceUnderCursor(object sender, EventArgsRelativeTo e)
		{
			// Anything other than a 3D view, or data that is not a sheet element inside a crease
			// with top cladding surfaces, yields null.
			if (base.CurrentViewMap is ViewMap3D)
			{
				SheetBaseElement sheetBaseElement = e.data as SheetBaseElement;
				if (sheetBaseElement != null)
				{
					BaseRoofCrease baseRoofCrease = sheetBaseElement.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
					if (baseRoofCrease != null && baseRoofCrease.TempGlobalTopCladdingSurfaceList != null)
					{
						Triangle3List triangle3List = new Triangle3List();
						foreach (CyRoofSurface cyRoofSurface in baseRoofCrease.TempGlobalTopCladdingSurfaceList)
						{
							Plane plane = cyRoofSurface.GetPolygonPlane();
							// This is the plane through the surface's first point, and window
							// outlines are projected onto it.
							PlanePN planePN = new PlanePN(cyRoofSurface.Points[0], plane.Normal);
							Poly3Ex poly3Ex = new Poly3Ex();
							poly3Ex.AddPoly(cyRoofSurface.Clone() as Poly3);
							// The surface's own holes are kept in the tessellated area.
							if (cyRoofSurface.Holes != null)
							{
								foreach (Poly3 poly in cyRoofSurface.Holes)
								{
									poly3Ex.AddHole(poly.Clone() as Poly3);
								}
							}
							if (((RoofCrease)baseRoofCrease.CreaseProperties.Data).RoofWindowList != null)
							{
								foreach (BaseRoofWindow baseRoofWindow in ((RoofCrease)baseRoofCrease.CreaseProperties.Data).RoofWindowList)
								{
									// Each window outline is moved into place by its
									// transformation. Each point is then projected onto the
									// surface plane along the normal. Example: with plane z=5 and
									// normal (0,0,1), the point (1,2,7) becomes (1,2,5).
									Poly3 topViewPoly = baseRoofWindow.GetTopViewPoly();
									if (topViewPoly != null)
									{
										topViewPoly.Transform(baseRoofWindow.Transformation.Matrix);
										Poly3 hole = new Poly3();
										foreach (Vector3 vector in topViewPoly.Points)
										{
											Vector3 point = planePN.Intersection(vector, vector + planePN.Normal);
											hole.Points.Add(point);
										}
										poly3Ex.AddHole(hole);
									}
								}
							}
							Triangle3List triangle3List2 = Tesselator.Tesselate(poly3Ex);
							foreach (Triangle3 triangle in triangle3List2)
							{
								// Degenerate triangles with an area of at most 0.000001 are
								// dropped.
								if (triangle.Area > 0.000001)
								{
									triangle3List.Add(triangle);
								}
							}
						}
						// An empty result is returned as null instead of an empty list.
						if (triangle3List.Count > 0)
						{
							return triangle3List;
						}
					}
				}
			}
			return null;
		}

		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			bool viewManEnables = document.DisableAllViewMans(ViewManEnableToggleFlags.VIEWMAN_ENABLE_PAINT);
			try
			{
				currentPoint = currentPoint + ToggleOffset;
				// The z coordinate is overwritten after the offset is applied, so neither the
				// picked height nor the offset's z counts. Example: (4,1,3.2) on a working plane
				// at z=0 becomes (4,1,0).
				currentPoint.z = foil.WorkingPlane.PlanePoint.z;
				BaseChimney baseChimney = new BaseChimney(document, currentPoint, cursoringObject.Properties);
				baseChimney.AssignWithRoof();
				document.Insert(baseChimney, foil, undoText);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				if (viewManEnables)
				{
					document.EnableAllViewMans(true);
				}
			}
			// Once the first nested tool has been pushed, each placement pushes a fresh one for
			// the next point, unless a completion was flagged.
			if (!firstTime && !nest)
			{
				NestToolPointRelativeTo tool = new NestToolPointRelativeTo(this, Document, Foil, "Punkt relativ zu", null);
				tool.OnSurfaceUnderCursor += SurfaceUnderCursor;
				Document.ToolStack.Push(tool, true);
			}
			return Result.RESULT_CONTINUE;
		}

		public override void OnDeactivate(Result result)
		{
			base.OnDeactivate(result);
			if (cursoringObject != null)
			{
				cursoringObject.Dispose();
				cursoringObject = null;
			}
		}

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			if (e.DialogResult == DialogResult.OK)
			{
				cursoringObject.ApplyDataToObject(Properties);
				// Offsets from the old properties are cleared first, so they are not added a
				// second time.
				ResetToggleOffsets();
				cursoringObject.AddToggleOffsets(toggleOffsets, Modifications.EDITMODS_COORDINATE);
				UpdateCursor();
			}
		}

		protected void UpdateCursor()
		{
			CursorStandard cursorStandard = cursor as CursorStandard;
			if (cursorStandard != null)
			{
				cursorStandard.TypeOfCursor = CursorStandard.CursorType.CURSOR_NONE;
				cursorStandard.Lines3DClear();
				cursorStandard.Cursor3D = cursoringObject.GetVisualizationObject();
				foreach (Solid solid in cursoringObject.Solids)
				{
					Poly3ExList polys = solid.FacesPolys();
					cursorStandard.Lines3DAddPolys(polys);
				}
			}
		}

		protected BaseChimney cursoringObject;

		/// <summary>
		/// Set by OnDataReceived on a half-complete or complete result. OnActivate then pops this
		/// tool instead of pushing.
		/// </summary>
		private bool firstTime;

		/// <summary>
		/// True until OnActivate pushes the first nested tool.
		/// </summary>
		private bool nest = true;
	}
}
