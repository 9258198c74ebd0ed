/*
 * Hosts a TrimCutProperties instance as a document element so that it can be shown as a dialog,
 * and builds its own solids from the cut copies in ObjectsBuffer as a preview. The three static
 * Cut methods share one flow. Each creates the element from the given properties and shows it
 * modally. On OK with a non-empty buffer, it records an undo entry for the original objects. It
 * then grafts each buffered copy's Bough onto the original with the same index, marks that
 * original as changed, and raises one finishedCutNcElements event. Objects and ObjectsBuffer must
 * stay index-aligned for this hand-over to work.
 */
#region STD Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
#endregion

using Brivelin.CyCore;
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
using Brivelin.CySolid;

using Brivelin.PlugIns.RoofConsEx;			// ResourceHelper
using Brivelin.CyNcStruct;					// NcTree

using Brivelin.CyAEC.Elements;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;



namespace DortaRo.Elements.Edit
{
	/// <summary>
	/// Element for trimming and cutting elements.
	/// </summary>
	public class TrimCutElement : Brivelin.CyAEC.Elements.AECElement
	{

		#region Constructor for serialiser
		/// <summary>
		/// Builds geometry at once, so TrimProps.ObjectsBuffer must already be non-null here, or
		/// the foreach in ConstructSolidGeometry throws.
		/// </summary>
		public TrimCutElement(TrimCutProperties props) : base(null)
		{
			this.objectProps.Add(props);
			this.ConstructSolidGeometry();
		}

		/// <summary>
		/// Does not build geometry; the Cut methods use this constructor before the dialog fills
		/// the buffer.
		/// </summary>
		public TrimCutElement(Document doc
			, TrimCutProperties props
			) : base(doc)
		{
			this.objectProps.Add(props);
		}
		#endregion

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public TrimCutElement(TrimCutElement source)
			: base(source)
		{
		}

		#region Implementation abstract method BaseObject

		/// <summary>
		/// Both Clone and CloneUndo go through the copy constructor.
		/// </summary>
		public override object Clone()
		{
			return new TrimCutElement(this);
		}

		/// <summary>
		/// Geometry is rebuilt only when there is no inner event data, the case used by value undo
		/// and redo.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			// apply changes also for value undo and value redo
			if (eventArgs == null || eventArgs.EventArgs == null) 
			{
				this.ConstructSolidGeometry();
            }
		}

		public override object CloneUndo()
		{
			return new TrimCutElement(this);
		}
		#endregion

		/// <summary>
		/// Gets localized name of type (useful for export from SDK).
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			// Every case, including default, returns the same localized string.
			switch (nameCase)
			{
				case TypeNameCase.FirstUpper:
				default:
					return ResourceHelper.GetString("strTrimCut");
				case TypeNameCase.Upper:
					return ResourceHelper.GetString("strTrimCut");
				case TypeNameCase.Lower:
					return ResourceHelper.GetString("strTrimCut");
			}
		}

		/// <summary>
		/// Clears the old solids, then rebuilds each buffered copy and appends its solids, so the
		/// preview shows the cut copies rather than the originals. Every buffer entry must be an
		/// AECElement, or the cast throws.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			base.ClearSolidGeometry();
			foreach (IBaseObject elem in this.TrimProps.ObjectsBuffer)
			{
				AECElement element = (AECElement)elem;
				element.ConstructSolidGeometry();
				this.Solids.AddRange(element.Solids);
			}
		}

		public static void CutObjects(Tool theTool, TrimCutProperties properties)
		{ 
			// View managers stay disabled without redraw while the originals change; the returned
			// flag decides whether the finally block re-enables them.
			bool hasToReenableViewMan = theTool.Document.DisableAllViewMans(ViewManEnableToggleFlags.DisableButNotRedraw);
			try
			{
				Document doc = theTool.Document;
				TrimCutElement trimCutElement = new TrimCutElement(doc, properties);

				// Modal dialog parented to the MDI main window; any result other than OK leaves
				// the document untouched.
				if (DialogResult.OK == trimCutElement.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window))// Obtain input
				{
					TrimCutProperties trimCutResult = trimCutElement.TrimProps;

					// An empty buffer means no cut copies were produced, so no undo entry is
					// recorded.
					if (trimCutResult.ObjectsBuffer.Count > 0)
					{
						//creation undo entry before to changes elements
						TreeUndoEntry mergeUndoEntry = new TreeUndoEntry(doc, UndoManager.UndoType.FORM_CONSTRUCTION, ResourceHelper.GetString("strTrimCut"));
						// The undo entry must capture the originals before the loop replaces their
						// boughs.
						mergeUndoEntry.AddUndoElementList(trimCutResult.Objects);
						mergeUndoEntry.CloseEntry();

						// Objects[j] pairs with ObjectsBuffer[j]; for example, three bars need
						// buffer entries 0 to 2, and a shorter buffer throws, which the catch
						// logs.
						for (int j = 0; j < trimCutResult.Objects.Count; j++)
						{
							IBarNcBaseElement element = (trimCutResult.Objects[j]) as IBarNcBaseElement;

							IBarNcBaseElement elementBuffer = (trimCutResult.ObjectsBuffer[j]) as IBarNcBaseElement;
							element.Document = doc;
							elementBuffer.Document = doc;

							// A fresh NcTree per element; the node returned by AddClient for the
							// copy's bough becomes the original's bough, so the original takes the
							// cut structure.
							NcTree treeOri = new NcTree();
							element.Bough = treeOri.Root.AddClient(elementBuffer.Bough);
							element.SetManuel(ComponentManuelFlags.manuel_vertical);
							element.CallUpdateModifiedObjectChanged();

						}

						// Raised once for the whole batch, with the original Objects list.
						DortaRo.RaiseEditNcElements(new DortaRoEventArgs(DortaRoEventDescription.finishedCutNcElements, theTool, trimCutResult.Objects));

					}
				}
			}
			catch (System.Exception ex)
			{
				// Only the stack trace is logged, and the exception is swallowed.
				Logging.Log(null, ex.StackTrace , LoggingType.Error);
			}
			finally
			{
				// Reactivate automatic display update
				if (hasToReenableViewMan)
				{
					theTool.Document.EnableAllViewMans(true);
				}
			}

		}

		/// <summary>
		/// Same steps as CutObjects, except that view managers are not disabled around the changes.
		/// </summary>
		public static void CutAlongObjects(Tool theTool, TrimCutProperties properties)
		{
			try
			{
				Document doc = theTool.Document;
				TrimCutElement trimCutElement = new TrimCutElement(doc, properties);

				if (DialogResult.OK == trimCutElement.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window))// Obtain input
				{
					TrimCutProperties trimCutResult = trimCutElement.TrimProps;

					if (trimCutResult.ObjectsBuffer.Count > 0)
					{
						TreeUndoEntry mergeUndoEntry = new TreeUndoEntry(doc, UndoManager.UndoType.FORM_CONSTRUCTION, ResourceHelper.GetString("strTrimCut"));
						mergeUndoEntry.AddUndoElementList(trimCutResult.Objects);
						mergeUndoEntry.CloseEntry();

						for (int j = 0; j < trimCutResult.Objects.Count; j++)
						{
							IBarNcBaseElement element = (trimCutResult.Objects[j]) as IBarNcBaseElement;
							IBarNcBaseElement elementBuffer = (trimCutResult.ObjectsBuffer[j]) as IBarNcBaseElement;
							element.Document = doc;
							elementBuffer.Document = doc;

							NcTree treeOri = new NcTree();
							element.Bough = treeOri.Root.AddClient(elementBuffer.Bough);
							element.SetManuel(ComponentManuelFlags.manuel_vertical);
							element.CallUpdateModifiedObjectChanged();
						}

						DortaRo.RaiseEditNcElements(new DortaRoEventArgs(DortaRoEventDescription.finishedCutNcElements, theTool, trimCutResult.Objects));

					}
				}
			}
			catch (System.Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// Works on INcElement instead of IBarNcBaseElement, casts to BaseObject to assign the
		/// document, and uses the strUndoEditCut undo text.
		/// </summary>
		public static void CutObjectsFree(Tool theTool, TrimCutProperties properties)
		{
			try
			{
				Document doc = theTool.Document;
				TrimCutElement trimCutElement = new TrimCutElement(doc, properties);

				if (DialogResult.OK == trimCutElement.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window))// Obtain input
				{
					TrimCutProperties trimCutResult = trimCutElement.TrimProps;

					if (trimCutResult.ObjectsBuffer.Count > 0)
					{
						//creation undo entry before to changes elements
						TreeUndoEntry mergeUndoEntry = new TreeUndoEntry(doc, UndoManager.UndoType.FORM_CONSTRUCTION, ResourceHelper.GetString("strUndoEditCut"));
						mergeUndoEntry.AddUndoElementList(trimCutResult.Objects);
						mergeUndoEntry.CloseEntry();

						for (int j = 0; j < trimCutResult.Objects.Count; j++)
						{
							INcElement element = (trimCutResult.Objects[j]) as INcElement;
							INcElement elementBuffer = (trimCutResult.ObjectsBuffer[j]) as INcElement;
							
							((BaseObject)element).Document = doc;
							((BaseObject)elementBuffer).Document = doc;

							NcTree tree = new NcTree();
							element.Bough = tree.Root.AddClient(elementBuffer.Bough);
							element.SetManuel(ComponentManuelFlags.manuel_vertical);
							element.CallUpdateModifiedObjectChanged();

						}
						DortaRo.RaiseEditNcElements(new DortaRoEventArgs(DortaRoEventDescription.finishedCutNcElements, theTool, trimCutResult.Objects));
					}
				}
			}
			catch (System.Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

        #region Members
		/// <summary>
		/// Object properties (geometric props, ...)
		/// </summary>
		public TrimCutProperties TrimProps
		{
			// Looked up by type among the element's property objects; null if none was added.
			get { return this.objectProps.GetTypedObject(typeof(TrimCutProperties)) as TrimCutProperties; }
		}

		#endregion
	}
}
