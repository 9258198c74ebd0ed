/*
 * Runs a tool that inserts bars by two points on a roof surface. After a surface is chosen, the
 * pick counter and plane are cleared and the cursor highlights the surface under it. Each pick
 * raises the counter. While no reference plane exists, the pick is used to set one, and
 * GetPlaneNextStep may adjust the counter. With a plane, the first counted pick becomes P1 and the
 * next becomes P2. The bar is then inserted under the roof shape, and Restart clears everything,
 * including the plane. Any exception during a pick ends the tool.
 */
using System.Text;
using Brivelin.CyNcStruct;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using System.Windows.Forms;

using Brivelin.CyCore.Cursors;

using DortaRo.Elements.BarElements;
using DortaRo.Tools.BarElements;

using Brivelin.CyAEC.Elements;

using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;




namespace RoofTools
{
	internal class ToolInsertBarSurface : ToolRoofBarBase
	{
		/// <summary>
		/// This tool's own pick counter, separate from the base Count. It is raised at the start of
		/// each pick and reset by Restart and by a new surface selection.
		/// </summary>
		private int							count;
		private BasePropertiesCollList		mExProps			= new BasePropertiesCollList ();

		/// <summary>
		/// Contructor
		/// </summary>
		public ToolInsertBarSurface(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProps)
			: base(doc, foil, undoText, cursor, exclusiveMode, barProps)
		{
			// Starts the tool with no points, no plane and the surface cursor.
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
			// Without a plane, a 2D view prompts for the first point and other views prompt for a
			// plane. With a plane, the prompt follows count.
			if (referencePlane == null)
			{
				if (CurrentViewMap is ViewMap2D)
				{
					Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strBarEleEnterPoint1");
				}
				else
				{
					Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strEnterPlane");
				}
			}
			else
			{
				switch(count)
				{
					case 0:		// NothingTyped
						Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strBarEleEnterPoint1");
						break;
					case 1:		// P1 has been entered
						Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strBarEleEnterPoint2");
						break;
				}
			}
		}

		public override void OnDataReceived(Result result)
		{
			base.OnDataReceived(result);

			DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces toolSelectSurface = resultingObject as DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces ;
			if (toolSelectSurface != null)
			{
				count		= 0;
				// A fresh surface selection drops any earlier plane, so the next pick sets it
				// again.
				Referenceplane = null;
				UniversalCursor3D.CursorFlags = 0;
				UniversalCursor3D.CursorFlags = DortaRo.Common.Tools.Cursor3dUniversalFlags.surfaceUnderCursor;
			}
		}

		protected override Result TransferPoint(Vector3 point)
		{
			try
			{
				// Raised before the base sees the point, so count already includes this pick.
				count++;
				base.TransferPoint(point);

				if (Referenceplane == null)				// Referenceplane need be set
				{
					SetReferencePlane(point);

					UniversalCursor3D.CursorFlags = 0;
					UniversalCursor3D.CursorFlags = DortaRo.Common.Tools.Cursor3dUniversalFlags.crosswire;

					// count is passed by reference, so this step can decide whether the plane pick
					// also counts as a bar point.
					GetPlaneNextStep(ref count);
				}

				// For example, with a plane already set, the first pick makes count 1 and sets P1;
				// the second makes it 2 and inserts the bar.
				if (count == 1)
				{
					// The target point is recomputed for the current view before it is copied.
					SetTargetPoint(CurrentViewMap as ViewMapGeo);
					P1					= new Vector3(targetPoint);
					System.Diagnostics.Trace.WriteLine("P1 :" + P1.ToString());
					UniversalCursor3D.CursorFlags	= 0;
					UniversalCursor3D.CursorFlags	= DortaRo.Common.Tools.Cursor3dUniversalFlags.barEle | DortaRo.Common.Tools.Cursor3dUniversalFlags.crosswire | DortaRo.Common.Tools.Cursor3dUniversalFlags.barEleWireframe;
				}
				else if (count > 1)
				{
					SetTargetPoint(CurrentViewMap as ViewMapGeo);
					P2					= new Vector3(targetPoint);
					InsertBar (true, mExProps);
					// Restart also clears the plane, so every bar begins again with a plane pick.
					return Restart();
				}

				return Result.Continue ;
			}
			catch
			{
				// Any exception from a pick ends the tool instead of leaving it half set up.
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
		/// Resets points, target, counter, polygon, plane and edge, and restores the surface
		/// cursor. It returns Continue, so the tool keeps running.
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
