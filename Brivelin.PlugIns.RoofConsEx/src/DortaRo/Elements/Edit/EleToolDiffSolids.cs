using Brivelin.PlugIns.RoofConsEx;
#region STD Using directives

using System;
using System.Collections.Generic;
using System.Text;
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
using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;
using DortaRo.Common.Tools; // for DeSelectObjects, SelectCursor
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;

namespace DortaRo.Elements.Edit
{
	/// <summary>
	/// Subtracts the solids of the selected elements from other selected elements.
	/// </summary>
	public class EleToolDiffSolids : Tool
	{
		#region Constructor

		public string statusText = "TODO !";

		private BaseObjectCollList selectedObjList = new BaseObjectCollList();
		private BaseObjectCollList selectedDiffObjList = new BaseObjectCollList();  
		/// <summary>
		/// Stage 1 collects the elements to cut and stage 2 the elements whose solids are removed;
		/// after stage 2 it goes back to 1.
		/// </summary>
		private int stage = 1;


		public EleToolDiffSolids(
			Document doc
			, BFoil foil
			, string undoText
			, Cursor cursor
			, ExclusiveMode exclusiveMode
			) : base(doc, foil, undoText, cursor, exclusiveMode)
		{
			
		}

		#endregion

		private void CleanUp()
		{
			CadTool3dUniversal.DeSelectObjects(true, this.document, this.selectedObjList);
			CadTool3dUniversal.DeSelectObjects(true, this.document, this.selectedDiffObjList);
		}


		#region Methods

		/// <summary>
		/// Is called when finishing the tool.
		/// </summary>
		public override Result Finish(bool aborted)
		{
			CleanUp();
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
			CleanUp();
			 
			base.OnDeactivate(result);
		}



		private void OutPutToHostCAD()
		{
			try
			{
				// With no target elements, nothing is recorded for undo and no redraw happens.
				if (this.selectedObjList.Count > 0)
				{
					// The undo entry is closed before the difference guids are added, so undo
					// restores the state before the subtraction.
					TreeUndoEntry mergeUndoEntry = new TreeUndoEntry(this.document, UndoManager.UndoType.FORM_CONSTRUCTION, Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strUndoCutSolidDiff"));
					mergeUndoEntry.AddUndoElementList(this.selectedObjList);
					mergeUndoEntry.CloseEntry();

					foreach (NcElement element in this.selectedObjList)
					{
						foreach (NcElement elementDiff in this.selectedDiffObjList)
						{

							// A guid is only recorded when SetReferenceTo accepts the pair, and
							// each guid is recorded only once per element.
							if (element.SetReferenceTo(elementDiff) == true)
							{
								if (element.DiffElementGuids.Contains(elementDiff.ObjectGuid) == false)
								{
									// Add reference to object for remove its geometry from the main object
									element.DiffElementGuids.Add(elementDiff.ObjectGuid);
								}
							}
						}

					}

					foreach (AECElement element in this.selectedObjList)
					{
						// Rebuilding the solid applies the new difference guids; the element is
						// then removed and reinserted so the views show the new geometry.
						element.ConstructSolidGeometry();

						document.ViewManRemove(element, true);
						document.ViewManInsert(element, true);
					}
					DortaRo.RaiseEditNcElements(new DortaRoEventArgs(DortaRoEventDescription.finishedCutNcElements, this, this.selectedObjList));
				}
			}
			catch
			{
			}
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
			base.OnDataReceived(result);

			try
			{	// Save data from select objects (center segment lines)
				CadToolSelectElements toolSelectElements = resultingObject as CadToolSelectElements;
				
				if (toolSelectElements == null)
					return;
								
				// Both lists keep growing until stage 2 ends, so several selections are added
				// together.
				if(this.stage == 1)
				{
					this.selectedObjList.AddRange(toolSelectElements.selectedObj);
				}
				else if(this.stage == 2)
				{
					this.selectedDiffObjList.AddRange(toolSelectElements.selectedObj);
					
					OutPutToHostCAD();
				}

				this.stage++;

				if(this.stage > 2)
				{
					// Clears the highlight before the lists are emptied, since CleanUp only acts
					// on the current lists.
					CleanUp();

					this.selectedObjList.Clear();
					this.selectedDiffObjList.Clear();
					this.stage = 1;
				}

				// Select elements 
				CadToolSelectElements toolSelect = new CadToolSelectElements(document, foil, this, undoText, null, null);
				toolSelect.statusText = statusText;
				// A new selection is always pushed, so the tool loops until it is aborted.
				document.ToolStack.Push(toolSelect, true);

			}
			catch
			{
				CleanUp();
			}
		}
		#endregion

		public BaseObjectCollList ObjectList
		{
			get { return this.selectedObjList; }
			set { this.selectedObjList = value; }
		}

	    public BaseObjectCollList DiffObjectList
	    {
            get { return this.selectedDiffObjList; }
            set { this.selectedDiffObjList = value; }
        }
	}
}
