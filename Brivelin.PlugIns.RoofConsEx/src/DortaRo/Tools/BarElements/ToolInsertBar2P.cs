/*
 * Runs a tool that inserts a bar element between two picked points. The first point is stored as
 * P1, and the cursor switches to a preview of the bar. The second point is stored as P2 and the
 * bar is inserted through the inherited InsertBar. The collected points are then cleared, so the
 * tool stays active for the next pair. In the top view, each target point is resolved on a
 * horizontal plane at the working plane's height; in other views it is resolved with no reference
 * plane.
 */
using System;
using System.Text;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyCore.Tools;
using System.Windows.Forms;
using Brivelin.CyNcStruct;

using Brivelin.CyCore.Cursors;
using DortaRo.Elements.BarElements;
using Brivelin.CyCore.UndoRedo;

using Brivelin.CyCore.Collections;
using DortaRo.Common.Tools.Roof;

using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Roof;


using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.GeoTools;

using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;


namespace DortaRo.Tools.BarElements
{
	// The class DortaRo.DortaRo hides its namespace here; the qualified names below mean the namespace.
	using DortaRo = global::DortaRo;
	public class ToolInsertBar2P : ToolRoofBarBase
	{
		private BasePropertiesCollList		mExProps			= new BasePropertiesCollList ();

		#region Constructors
		/// <summary>
		/// Contructor
		/// </summary>
		public ToolInsertBar2P(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProps) : base(doc, foil, undoText, cursor, exclusiveMode, barProps)
		{
			// The flags end with only the crosswire cursor set, which is the cursor used before
			// the first point is picked.
			UniversalCursor3D.CursorFlags		= 0;
			UniversalCursor3D.CursorFlags		= DortaRo.Common.Tools.Cursor3dUniversalFlags.crosswire;
		}
		#endregion Constructors




		#region Public Members
		/// <summary>
		/// Redraws the whole document, so no bar preview is left on screen, before the tool is
		/// popped with ExitTool.
		/// </summary>
		public override void Menu_CancelClick(object sender, System.EventArgs e)
		{
			this.UpdateAllViews(ViewUpdateReason.EntireDocument);
			document.ToolStack.Pop(Result.ExitTool);
		}





		/// <summary>
		/// The bar's placement comes from barEleMat, and its length comes from the tool's current
		/// AxisLength.
		/// </summary>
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
		/// Ignores point and clears the plane, setting both matrices to default-constructed values.
		/// It returns false only if that construction throws.
		/// </summary>
		protected override bool SetReferencePlane(Vector3 point)
		{
			try
			{
				Referenceplane		= null;
				ReferenceplaneMatrix		= new Matrix34();
				ReferenceplaneMatrixInvers	= new Matrix34();
				return true;
			}
			catch
			{
				return false;
			}
		}
		protected override void SetTargetPoint(IViewMapGeo viewMap)
		{
			// The plane origin takes x and y from the cursor and z from the working plane. For
			// example, a cursor at (3, 4, 7) with a working-plane z of 2.5 gives the origin (3, 4,
			// 2.5). A pure translation leaves unit Z unchanged, so the plane stays horizontal.
			if (CurrentViewMap.ViewMan is ViewManTopView)
			{
				ReferenceplaneMatrix		= Matrix34.Translation(currentPoint.x, currentPoint.y, foil.WorkingPlane.PlanePoint.z);
				ReferenceplaneMatrixInvers	= Matrix34.Invert(ReferenceplaneMatrix);
				referencePlane				= new PlanePN(ReferenceplaneMatrix.Origin, ReferenceplaneMatrix.MultNormalNotNormalize(Vector3.unitZ));
			}
			else
			{
				// Outside the top view the plane is cleared before the base call, so the base
				// resolves the target point without a plane.
				referencePlane		= null;
			}
			base.SetTargetPoint(viewMap);
		}




		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);


			// Count is read after base.TransferPoint has taken the point, so it is 1 on the first
			// pick.
			if (Count == 1)
			{	// get base line via 2P
				P1					= new Vector3(targetPoint);
				UniversalCursor3D.CursorFlags	= 0;
				UniversalCursor3D.CursorFlags	= DortaRo.Common.Tools.Cursor3dUniversalFlags.barEle | DortaRo.Common.Tools.Cursor3dUniversalFlags.crosswire | DortaRo.Common.Tools.Cursor3dUniversalFlags.barEleWireframe;
			}
			else if (Count > 1)
			{	// get 2nd edge
				P2					= new Vector3(targetPoint);
				InsertBar (true, mExProps);
				// Clearing the collected points lets the next pick begin a new pair instead of
				// extending this bar.
				Poly.Points.Clear ();
				return Result.Continue;
			}

			return Result.Continue;
		}





		public  override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			return base.OnKeyDown(sender, e, viewMap);
		}
		public override void SetStatusbarText()
		{
			base.SetStatusbarText();
			// Only counts 0 and 1 have their own prompt; any other count keeps the text set by the
			// base.
			switch(Count)
			{
				case 0:		// NothingTyped
					Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strBarEleEnterPoint1");
					break;
				case 1:		// P1 has been entered
					Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strBarEleEnterPoint2");
					break;
			}
		}
		#endregion Public Members






	}
}
