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

using Brivelin.CyNcStruct;
using DortaRo.Elements.BarTools; // for Cursor3dSelectBar

namespace DortaRo.Elements.Edit
{
	/// <summary>
	/// Cuts the selected elements with the selected planes.
	/// </summary>
	public class ElementToolCut : Tool
	{
		#region Fields
		public string statusText = "TODO !"; 
		private BaseObjectCollList selectedObj;
		private Vector3List selectedCorners;
		private List<PlanePN> selectedPln;
		private int cntTargetPlanes = -1;

		#endregion

		#region Constructor

		public ElementToolCut(
			Document doc,
			BFoil foil,
			string undoText,
			Cursor cursor,
			ExclusiveMode exclusiveMode,
			int cntTargetPlanes
			) : base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// A value of 1 also makes plane selection single select.
			this.cntTargetPlanes = cntTargetPlanes;
		}

		#endregion

		#region Methods
		
		/// <summary>
		/// Is called when finishing the tool.
		/// </summary>
		public override Result Finish(bool aborted)
		{
			// Deselects the elements left from the last selection so that no highlight remains
			// after the tool ends.
			CadTool3dUniversal.DeSelectObjects(true, this.document, this.selectedObj);
			return base.Finish(aborted);
		}

		/// <summary>
		/// Is called when activating the tool.
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();
		}

		/// <summary>
		/// Is called when deactivating the tool.
		/// </summary>
		public override void OnDeactivate(Result result)
		{
			
			// Deselect objects
			if (this.selectedObj != null)
			{
				CadTool3dUniversal.DeSelectObjects(true, this.document, this.selectedObj);
			}

			base.OnDeactivate(result);
		}

		/// <summary>
		/// Will be called when this tool receives a result of any other tool which was 
		/// pushed onto the document's tool stack by this tool with option 'useResult = true' 
		/// in method 
		/// 'Tool.Push(Tool tool, bool useResult)' (see file '../CyCore/Tools/Tool.cs').
		/// </summary>
		/// <param name="result">
		/// Can be null if result has been canceled or was not supported 
		/// in sub tool.
		/// </param>
		public override void OnDataReceived(Result result)
		{
			// Handles the element selection result first and the plane selection result on the
			// next call, told apart by the type of resultingObject.
			base.OnDataReceived(result);

			try
			{
				// Save data from select objects (center segment lines)
				CadToolSelectElements toolSelectElements = resultingObject as CadToolSelectElements;
				if (toolSelectElements != null)
				{
					this.selectedObj = toolSelectElements.selectedObj;

					//		Its necessary save control points because if select segmenlines 
					// 	return to change center segline. When modify center segline desapear 
					//	end segment points. 

					// Create a control point list from elements
					selectedCorners = new Vector3List();
					// Each element's node tag must hold a Vector3, and its index must match
					// selectedObj for the later cut.
					foreach (IBaseObject baseObject in selectedObj)
					{
						INcElement element = (INcElement)baseObject;
						Vector3 point = ((NcBaseNode)element.Bough).Tag as Vector3;
						selectedCorners.Add(point);
					}

					// The selected elements are removed from the view while the planes are chosen;
					// the cut is expected to redraw them.
					foreach (IBaseObject baseObject in selectedObj)
					{
						INcElement element = (INcElement)baseObject;
						document.ViewManRemove(element as BaseObject, false);

					}

					Cursor3dSelectBar cursor = new Cursor3dSelectBar(toolSelectElements);

					cursor.cursorFlags = Cursor3dSelectBarFlags.none;
					// Only the plane flag takes effect, because the value set just before is
					// overwritten.
					cursor.cursorFlags = Cursor3dSelectBarFlags.plane;

					// Select planes 
					CadToolSelectPlanes toolSelectPlanes = new CadToolSelectPlanes(document, foil, this, undoText, cursor);
					toolSelectPlanes.statusText = statusText;
					toolSelectPlanes.SelectionCount = cntTargetPlanes;
					toolSelectPlanes.SingleSelection = (cntTargetPlanes == 1);
					document.ToolStack.Push(toolSelectPlanes, false);
				}

				// Cut elements
				CadToolSelectPlanes toolSelectPlanes_ = resultingObject as CadToolSelectPlanes;
				if (toolSelectPlanes_ != null)
				{
					// Save planes reference 
					selectedPln = new List<PlanePN>();
					// The planes are cloned so that the cut keeps them even if the selection tool
					// later reuses or changes its own list.
					foreach (PlanePN pln in toolSelectPlanes_.selectedPln)
					{
						PlanePN clon = new PlanePN( pln);
						selectedPln.Add(clon);
					}

					TrimCutProperties props = new TrimCutProperties(
						this.selectedObj, // selected objects (bars)
						this.selectedCorners, // selected points for cutting plane side determinant
						this.selectedPln, // selected planes (reference planes)
						true, // free cut
						true // show change cuting side button
						);
					// Deselects before the dialog opens so that the highlight does not hide the
					// preview.
					CadTool3dUniversal.DeSelectObjects(true, this.document, this.selectedObj);

					TrimCutElement.CutObjectsFree(this, props);

					CadToolSelectElements tool = new CadToolSelectElements(document, foil, this, undoText, null, null);
					tool.statusText = statusText;
					document.ToolStack.Push(tool, true);
				}
			}
			catch
			{
				// Any failure in either stage is swallowed here; only the selection highlight is
				// cleared.
				CadTool3dUniversal.DeSelectObjects(true, this.document, this.selectedObj);
			}
		}

		#endregion
	}
}
