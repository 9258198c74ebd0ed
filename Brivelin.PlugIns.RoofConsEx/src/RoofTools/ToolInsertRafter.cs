/*
 * Runs a tool that inserts rafters on a selected roof surface with a single pick. The base's
 * OnDataReceived calls this class's SetReferencePlane, which builds the surface plane and its
 * matrices; the local surfacePoly is then made by mapping the outline into that plane's space. As
 * the cursor moves, ModifyCursorOnReplace shoots a ray along local y through the cursor, clips it
 * against the outline, previews the pieces, and snaps P1 and P2 to their lowest and highest ends.
 * A pick repeats the same computation, passes the span to InsertRafter, and restarts.
 */
using System.Collections.Generic;
using System.Text;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using System.Windows.Forms;

using Brivelin.CyCore.Cursors;

using DortaRo.Elements.BarElements;
using DortaRo.Tools.BarElements;

using Brivelin.CyCore.UndoRedo;

using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Roof;

using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.GeoTools;

using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;




namespace RoofTools
{
	internal class ToolInsertRafter : ToolRoofBarBase
	{
		/// <summary>
		/// Pick counter, raised at the start of each pick and reset by Restart and by a new surface
		/// selection.
		/// </summary>
		private int							count;
		/// <summary>
		/// The selected surface outline in the reference plane's local coordinates; ProceedAxes
		/// clips against it.
		/// </summary>
		private Poly3						surfacePoly;
		private BasePropertiesCollList		mExProps			= new BasePropertiesCollList ();

		/// <summary>
		/// Contructor
		/// </summary>
		public ToolInsertRafter(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProps)
			: base(doc, foil, undoText, cursor, exclusiveMode, barProps)
		{
			Restart();
		}






		#region Public Members
		public  override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			return base.OnKeyDown(sender, e, viewMap);
		}
		public override void SetStatusbarText()
		{
			base.SetStatusbarText();
			// Only the 2D view without a plane and a count of 0 with a plane set their own prompt;
			// all other cases keep the base text.
			if (referencePlane == null)
			{
				if (CurrentViewMap is ViewMap2D)
				{
					Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strBarEleEnterPoint1");
				}
			}
			else
			{
				switch(count)
				{
					case 0:		// NothingTyped
						Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strBarEleEnterPoint1");
						break;
				}
			}
		}


		/// <summary>
		/// The cursor is mapped into plane space, then ProceedAxes finds the span. The preview axes
		/// are refilled, and the target snaps to the high end P2. Without a plane or a span, the
		/// axis list stays empty. Exceptions are swallowed so cursor movement continues.
		/// </summary>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			base.ModifyCursorOnReplace(viewMap);
			try
			{
				AxisList.Clear();
				if (referencePlane != null)
				{
					Vector3 p                   = ReferenceplaneMatrixInvers.MultPoint(TargetPoint);
					Vector3 po1,po2;
					Line3List l;
					if(ProceedAxes(p, out po1, out po2, out l))
					{
						P1							= po1;
						P2							= po2;
						targetPoint.CopyValuesFrom(po2);
						AxisList.AddRange(l);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds one ray from the point's local x and y with z 0 and the components 0, 1, 0, and
		/// clips it against surfacePoly with no extra polygons. Each resulting piece is mapped back
		/// to document coordinates as an axis. p1 and p2 take the piece ends with the lowest and
		/// highest local y. For example, pieces (2,1)-(2,4) and (2,6)-(2,9) give p1 from (2,1) and
		/// p2 from (2,9). A null clip result returns false with zero vectors.
		/// </summary>
		private bool ProceedAxes(Vector3 point, out Vector3 p1, out Vector3 p2, out Line3List axes)
		{
			axes								= new Line3List();
			RayXYZArray rays					= new RayXYZArray();
			rays.Add(new RayXYZ(point.x, point.y, 0.0, 0.0, 1.0, 0.0));
			RayXYZArray clipped					= AxisClipping.ClippAxisList(rays, surfacePoly, new Poly3List());
			if (clipped != null)
			{
				// Both extremes start from the first piece, so the loop only has to widen them.
				Vector3 lowPoint				= new Vector3(clipped.Item(0).Org);
				Vector3 highPoint				= new Vector3(clipped.Item(0).End);
				foreach (RayXYZ ray in clipped.Rays)
				{
					axes.Add(new Line3(ReferenceplaneMatrix.MultPoint(ray.Org), ReferenceplaneMatrix.MultPoint(ray.End)));
					if (ray.Org.y < lowPoint.y)
					{
						lowPoint.CopyValuesFrom(ray.Org);
					}
					if (ray.End.y < lowPoint.y)
					{
						lowPoint.CopyValuesFrom(ray.End);
					}
					if (ray.Org.y > highPoint.y)
					{
						highPoint.CopyValuesFrom(ray.Org);
					}
					if (ray.End.y > highPoint.y)
					{
						highPoint.CopyValuesFrom(ray.End);
					}
				}
				p1								= ReferenceplaneMatrix.MultPoint(lowPoint);
				p2								= ReferenceplaneMatrix.MultPoint(highPoint);
				return true;
			}
			p1									= new Vector3();
			p2									= new Vector3();
			return false;
		}

		/// <summary>
		/// The base has already run SetReferencePlane by now, so ReferenceplaneMatrixInvers belongs
		/// to the new surface when the copy is transformed.
		/// </summary>
		public override void OnDataReceived(Result result)
		{
			base.OnDataReceived(result);

			DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces toolSelectSurface = resultingObject as DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces ;
			if (toolSelectSurface != null)
			{
 
				count		= 0;
				UniversalCursor3D.CursorFlags = 0;
				UniversalCursor3D.CursorFlags = DortaRo.Common.Tools.Cursor3dUniversalFlags.barEle | DortaRo.Common.Tools.Cursor3dUniversalFlags.crosswire;
				surfacePoly = new Poly3(currSurfacePoly);

				surfacePoly.Transform (new Matrix4 (ReferenceplaneMatrixInvers));
			}
		}



		/// <summary>
		/// Builds a point-normal plane from the surface polygon's plane, using the normal scaled by
		/// D as its point. It stores the inverse matrix from the plane and derives the forward
		/// matrix from it. Returns false when no surface is selected or any step throws.
		/// </summary>
		protected override bool SetReferencePlane(Vector3 point)
		{
			try
			{
				if (currAecElement != null)
				{
					Plane plane							= currSurfacePoly.GetPolygonPlane();

					PlanePN check						= new PlanePN(plane.Normal * plane.D, plane.Normal);
					Referenceplane						= check;


					ReferenceplaneMatrixInvers	= referencePlane.CreateInverseMatrix ();

					ReferenceplaneMatrix		= Matrix34.Invert(ReferenceplaneMatrixInvers);
					explizitOrigin				= false;


					return true;
				
				}
				return false;
			}
			catch
			{
				return false;
			}
		}
		protected override Result TransferPoint(Vector3 point)
		{
			try
			{
				count++;
				base.TransferPoint(point);

				// Without a plane, this pick only sets the plane from the selected surface and
				// lets GetPlaneNextStep adjust count.
				if (Referenceplane == null)				// Referenceplane need be set
				{
              
					SetReferencePlane(point);

                    UniversalCursor3D.CursorFlags = 0;
                    UniversalCursor3D.CursorFlags = DortaRo.Common.Tools.Cursor3dUniversalFlags.crosswire;

					GetPlaneNextStep(ref count);
				}
				else if (count > 0)
				{
					SetTargetPoint(CurrentViewMap as ViewMapGeo);
					Vector3 p                   = ReferenceplaneMatrixInvers.MultPoint(TargetPoint);
					Vector3 p1,p2;
					Line3List l;
					if(ProceedAxes(p, out p1, out p2, out l))
					{
						P1							= p1;
						P2							= p2;
						// InsertRafter is called only when the clip found a span. Otherwise the
						// pick ends with just a restart.
						InsertRafter(true, mExProps);
					}

					// Restart clears the plane, so the next pick rebuilds it from the surface
					// before another rafter can be placed.
					return Restart();
				}


				return Result.Continue ;
			}
			catch
			{
				// Any exception from a pick ends the tool.
				return Result.ExitTool;
			}
		}

		protected override BarBaseElement NewBarElement(Matrix34 barEleMat, BarBaseProperties currProps)
		{
			return new BarBaseElement(Document, barEleMat, this.AxisLength, currProps);
		}

		protected override void OnBeforeInsertToDocument(AECElement aec)
		{
		}

		protected override void OnAfterInsertToDocument(AECElement aec)
		{
		}

		/// <summary>
		/// Same reset as the surface bar tool. It also clears the plane, but surfacePoly is kept
		/// until the next surface selection.
		/// </summary>
		private Result Restart()
		{
			P1							= null;
			P2							= null;
			P3							= null;
			TargetPoint					= null;
			count						= 0;
			Poly.Points.Clear ();
			UniversalCursor3D.CursorFlags = 0;
			UniversalCursor3D.CursorFlags = DortaRo.Common.Tools.Cursor3dUniversalFlags.surfaceUnderCursor;
			Referenceplane				= null;
			RefEdge						= null;
			return Result.Continue;
		}

		#endregion Public Members
	}
}
