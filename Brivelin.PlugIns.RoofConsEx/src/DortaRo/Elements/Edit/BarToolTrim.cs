using Brivelin.PlugIns.RoofConsEx;
#region STD Using directives

using System.Collections.Generic;
#endregion

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;
using DortaRo.Common.Tools; // for CadToolSelectPlanes

using DortaRo.Elements.BarTools; // for BarToolSelect
using Brivelin.CyNcStruct;

namespace DortaRo.Elements.Edit
{
	/// <summary>
	/// Trims the selected bars at the selected planes.
	/// </summary>
	public class BarToolTrim : Tool
	{
		#region Constructor

		public string statusText = "TODO !";
 
		private BaseObjectCollList selectedObj;
		private Vector3List selectedCorners;
		private List<PlanePN> selectedPln;
		private int cntTargetPlanes = -1;

		public BarToolTrim(

			  Document doc
			, BFoil foil
			, string undoText
			, Cursor cursor
			, ExclusiveMode exclusiveMode
			, int cntTargetPlanes
			) : base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// A value of 1 also switches the plane selection tool to single selection.
			this.cntTargetPlanes = cntTargetPlanes;
		}
		#endregion

		/// <summary>
		/// Runs twice per trim: first with the bar selection result, then with the plane selection
		/// result, told apart by the type of resultingObject.
		/// </summary>
		public override void OnDataReceived(Result result)
		{
			base.OnDataReceived(result);

			// Save data from select objects (center segment lines)
			BarToolSelect toolSelectObjects = resultingObject as BarToolSelect;
			if (toolSelectObjects != null)
			{
				this.selectedObj = toolSelectObjects.selectedObj;

				//		Its necessary save control points because if select segmenlines 
				// 	return to change center segline. When modify center segline desapear 
				//	end segment points. 

				// Create a control point list from elements
				selectedCorners = new Vector3List();
				// Each bar's node tag must hold a Vector3; it is later passed by index to CutBars,
				// so the corners list must stay in the same order as selectedObj.
				foreach (IBaseObject baseObject in this.selectedObj)
				{
					IBarNcBaseElement element = (IBarNcBaseElement)baseObject;
					Vector3 point = ((NcBaseNode)element.Bough).Tag as Vector3;
					selectedCorners.Add(point);
				}

				// Select planes 
				CadToolSelectPlanes toolSelectPlanes = new CadToolSelectPlanes(document, foil, this, undoText, null);
				toolSelectPlanes.statusText = statusText;
				toolSelectPlanes.SelectionCount = cntTargetPlanes;
				toolSelectPlanes.SingleSelection = (cntTargetPlanes == 1);
				// Pushed without useResult, so the plane tool's result comes back through
				// resultingObject on the next call.
				document.ToolStack.Push(toolSelectPlanes, false);
			}

			CadToolSelectPlanes toolSelectPlanes_ = resultingObject as CadToolSelectPlanes;
			if (toolSelectPlanes_ != null)
			{
				// Save planes reference 
				selectedPln = toolSelectPlanes_.selectedPln;

				// The planes list is shared, not copied, so later changes to the plane tool's list
				// would reach these properties.
				TrimCutProperties props = new TrimCutProperties(
				this.selectedObj, // selected objects (bars)
					this.selectedCorners, // selected points for cutting plane side determinant
					this.selectedPln, // selected planes (reference planes)
					false, // free cut
					false // show change cuting side button
					);

				// Blocks until the trim dialog closes; the undo entry and bar changes are made
				// inside it.
				TrimCutElement.CutObjects(this, props);

				BarToolSelect tool = new BarToolSelect(document, foil, this, undoText, null, null);
				tool.statusText = statusText;
				// Restarts bar selection, so the tool keeps trimming until it is aborted.
				document.ToolStack.Push(tool , true);
			}
		}
	}
}
