using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ContextMenu = System.Windows.Forms.ContextMenu;
using StringBuilder = System.Text.StringBuilder;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Controls;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.PlugIns.OpeningConstruction;
using Brivelin.PlugIns.OpeningConstruction.Objects;

#pragma warning disable CA1416

namespace Brivelin.PlugIns.OpeningConstruction
{
	/// <summary>
	/// <c>BaseView</c> of the <c>OpeningConstruction</c> plug-in.
	/// </summary>
	[Serializable]
	public partial class BViewConstruction : BView2D, ICustomTaskProvider
	{
		/// <summary>Drawing priority of <see cref='RasterObject'/>.</summary>
		public static readonly int rasterDrawingPriority = 5;

		/// <summary>Drawing priority of <see cref='FrameObject'/>.</summary>
		public static readonly int frameDrawingPriority = 7;

		/// <summary>Drawing priority of <see cref='CasementObject'/>.</summary>
		public static readonly int casementDrawingPriority = 9;

		/// <summary>Construction is intended as a door.</summary>
		bool isDoor;

		/// <summary>The construction to use for this view.</summary>
		Construction construction;
		
		/// <summary>The path of the loaded/saved file.</summary>
		string path;

		/// <summary>True during creation of construction objects.</summary>
		bool creatingConstructionObjects = false;



		/// <summary>Constructor.</summary>
		/// <param name="view">See <c>BaseView</c>.</param>
		/// <param name="doc">See <c>BaseView</c>.</param>
		/// <param name="name">See <c>BaseView</c>.</param>
		/// <param name="workingPlane">See <c>BaseView</c>.</param>
		/// <param name="construction">
		/// The <c>Construction</c> assigned to the view.
		/// </param>
		public BViewConstruction(IView view,
								 Document doc, string name,
								 WorkingPlane workingPlane,
								 Construction construction)
			: base(view, doc, name, workingPlane)
		{
			this.construction = construction;
			isDoor = construction.IsDoor;
		}


		/// <summary>Specialized copy constructor.</summary>
		/// <remarks>Any reference objects (<c>FoilWorking...</c>) are left untouched.</remarks>
		/// <param name="source">See <c>BaseView</c>.</param>
		public BViewConstruction(BViewConstruction source) : base(source)
		{
			// Reference object - safe to copy reference.
			this.construction = source.construction;
			// The door flag is copied separately so that CreateConstructionFromViewProps can
			// rebuild the construction with the same kind even after Clear.
			isDoor = source.isDoor;
		}


		/// <summary>The serialization constructor.</summary>
		/// <param name="e"><c>SerializationInfo</c> to retrieve values from.</param>
		/// <param name="x">Destination - <c>StreamingContext</c>.</param>
		protected BViewConstruction(SerializationInfo e, StreamingContext x) : base(e, x)
		{
			// The construction cannot be rebuilt yet because the view's objects are not linked up;
			// OnReconstructReferences creates it from them, using the isDoor value read below.
			construction = null; // Will be created in 'OnReconstructReferences'.

			// The door flag is the only construction state this view serializes itself; everything
			// else is rebuilt from the view's objects.
			isDoor = e.GetBoolean("isDoor");
		}

		#region Custom Task interface.

		/// <summary>
		/// Prepare tasks related to custom buttons and menu items.
		/// </summary>
		/// <param name="customTasks">List where tasks may be added.</param>
		/// <returns>'true' if something has been added.</returns>
		public bool AddCustomTasks(CustomTaskList customTasks)
		{
			if (customTasks == null)
				throw new BaseArgumentNullException("customTasks");

			customTasks.Add(new CustomTask(
				ResourceHelper.GetString("mnuEditConstruction"),
				new EventHandler(OnEditConstructionClick),
				Shortcut.None
				));

			return true;
		}

		#endregion Custom Task interface.

		#region Public Properties

		/// <summary>Gets the assigned <c>Construction</c> object.</summary>
		public Construction Construction
		{
			get { return construction; }
		}


		/// <summary>
		/// <see cref="Construction.Path"/> of the currently loaded construction.
		/// </summary>
		public string Path
		{
			get { return path; }
			set { path = value; }
		}


		/// <summary> Gets true if construction objects are being created/replaced.</summary>
		public bool CreatingConstructionObjects
		{
			get { return creatingConstructionObjects; }
		}

		#endregion Public Properties

		#region ICloneable Members

		/// <summary>Creates an appropriate copy of the element for undo.</summary>
		/// <returns>The new copy object.</returns>
		public override object CloneUndo()
		{
			return new BViewConstruction(this);
		}


		/// <summary>Specialized clone function.</summary>
		/// <returns>The new clone object.</returns>
		public override object Clone()
		{
			BViewConstruction c = new BViewConstruction(this);
			// Unlike CloneUndo, a real clone gets its own identity, so objects looking up their
			// view by guid do not find the copy.
			c.objectGuid = Guid.NewGuid(); //create a new guid
			return c;
		}

		#endregion ICloneable Members

		#region ISerializable Members

		/// <summary>
		/// Specialized object serializer.
		/// </summary>
		/// <param name="info">Destination - <c>SerializationInfo</c>.</param>
		/// <param name="context">Destination - <c>StreamingContext</c>.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// Add serialized objects (see serialization constructor).
			info.AddValue("isDoor", construction.IsDoor);
		}


		/// <summary>
		/// Recreates references to other referenced objects.
		/// Attention!!! See remarks.
		/// </summary>
		/// <remarks>
		/// This base method does nothing!
		/// The document cannot determine side effects on other referenced objects,
		/// so this method has to handle this.
		/// </remarks>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();

			// Runs after the base has restored references, so baseObjectList is complete when the
			// construction is rebuilt from it.
			CreateConstructionFromViewProps();
		}


		/// <summary>
		/// Gets called when the document has been serialized completely.
		/// All objects may access each other.
		/// </summary>
		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();

			try
			{
				// Icon (not serialized).
				System.Drawing.Icon dlgIcon =
					ResourceHelper.LoadIcon(
						"icoConstructionTools", 16, 16);

				Form viewForm = view.ViewMap.ViewForm;
				if ((viewForm != null) && (dlgIcon != null))
					viewForm.Icon = dlgIcon;

				// Stays null only if OnReconstructReferences did not run; then there is nothing to
				// compute and no objects are updated.
				if (construction != null)
				{
					// Initialize width and height of the construction.
					construction.Width = construction.Raster.Width;
					// Width and height come from the raster because the raster is the only sizing
					// data restored from the objects.
					construction.Height = construction.Raster.Height;

					construction.ComputeGeometry();
					// True re-links each object's own copy to the freshly rebuilt construction
					// before copying computed values into it.
					CreateObjectsFromConstruction(true);
				}
			}
			catch (Exception e)
			{
				// Errors are only logged so that one broken view does not stop the rest of the
				// document from loading.
				Logging.Log(this, "OnDeserializationFinished", e, LoggingType.Error);
			}
		}

		#endregion ISerializable Members

		#region CyUI specific

		/// <summary>Gets the specific type name.</summary>
		/// <param name="nameCase"> Lower or upper case.</param>
		/// <returns> Returns the type name.</returns>
		/// <remarks>
		/// Example: A member function may be called by the base class:
		/// <example><code>string name = GetTypeName(Init.Lower)</code></example>
		/// </remarks>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			if (nameCase == TypeNameCase.Lower)
				return ResourceHelper.GetString("strConstruction");

			return base.GetTypeName(nameCase);
		}

		#endregion CyUI specific.

		#region CyGUI specific.
		
		/// <summary>
		/// Change <c>BView</c> properties for the 'Properties' dialog.
		/// </summary>
		/// <param name="args">See <c>CreatePageDialogArgs</c>.</param>
		/// <returns>
		/// List of specific pages the dialog can display
		/// or 'null' if only the common page should be displayed.
		/// </returns>
		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			IList list = base.PreparePageDialog(args);

			if ((list != null) && (args.PageDialog != null))
				((Control)args.PageDialog).Text = ResourceHelper.GetString("strPlugInName");

			return list;
		}


		/// <summary>Create an image to be used as the tree node icon.</summary>
		/// <returns>
		/// The image or 'null' if no image is available.</returns>
		/// <remarks>
		/// The image is supposed to be used in an ImageList connected
		/// with the project tree control.
		/// </remarks>
		public override System.Drawing.Image CreateTreeImage()
		{
			return ResourceHelper.LoadBitmap("btnConstructionTools");
		}
		

		/// <summary>
		/// Will be called after modified properties have been applied
		/// to the view.
		/// </summary>
		/// <param name="eventArgs">
		/// The description what have happened.
		/// </param>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);

			View2DProperties vp = ViewProps;
			if (vp != null)
			{
				// Name is scalar property.
				construction.Name = vp.ObjectName;
			}
		}
		#endregion CyGUI specific

		#region Internals

		/// <summary>
		/// Create construction <c>BaseObject</c>s from the view
		/// construction and add them to this view.
		/// </summary>
		internal void CreateObjectsFromViewProps()
		{
			// Any missing piece makes this a silent no-op, for instance while the view is not yet
			// attached to a view map.
			if (objectDocument == null || view == null
			 || view.ViewMap == null || construction == null)
				return;

			// Disable all views to prevent unnecessary recreations.
			bool viewManStates = objectDocument.DisableAllViewMans(
				ViewManEnableToggleFlags.DrawingOnly);

			// Set before inserting objects so that UpdateModified on a ConstructionObject returns
			// at once instead of rebuilding the construction mid-insert.
			creatingConstructionObjects = true;
			try
			{
				// Objects are built from computed shapes, so geometry must exist before the first
				// object is created.
				if (construction.IsComputed == false)
					construction.ComputeGeometry();

				// Raster-Object.
				RasterObject rasterObj = new RasterObject(
					objectDocument, construction.Raster);

				// Silent undo mode keeps this bulk insert out of the undo history.
				objectDocument.InsertExclusively(rasterObj, view.ViewMap, Document.UndoMode.Silent);

				// Frame-Object.
				FrameObject frameObj = new FrameObject(
					objectDocument, construction.Frame);

				objectDocument.InsertExclusively(frameObj, view.ViewMap, Document.UndoMode.Silent);

				// Element-Objects.
				foreach (ElementBase element in construction.Frame.Elements)
				{
					ElementObject elementObj = new ElementObject(
						objectDocument, element);

					objectDocument.InsertExclusively(elementObj, view.ViewMap, Document.UndoMode.Silent);
				}

				// Casement-Objects.
				foreach (Casement casement in construction.Casements)
				{
					CasementObject casementObj = new CasementObject(
						objectDocument, casement);

					objectDocument.InsertExclusively(casementObj, view.ViewMap, Document.UndoMode.Silent);

					// Element-Objects.
					foreach (ElementBase element in casement.Elements)
					{
						ElementObject elementObj = new ElementObject(
							objectDocument, element);

						objectDocument.InsertExclusively(elementObj, view.ViewMap, Document.UndoMode.Silent);
					}
				}

				// Parameter-Objects.
				foreach (Parameter parameter in construction.Parameters)
				{
					ParameterObject parameterObj = new ParameterObject(
						objectDocument, parameter);

					objectDocument.InsertExclusively(parameterObj, view.ViewMap, Document.UndoMode.Silent);
				}
			}
			finally
			{
				creatingConstructionObjects = false;

				// View managers are only re-enabled if this call disabled them, so a caller that
				// had already disabled them keeps them disabled.
				if (viewManStates == true)
					objectDocument.EnableAllViewMans(true);
			}
		}


		/// <summary>
		/// Create view construction data from view <c>BaseObject</c>s.
		/// </summary>
		internal void CreateConstructionFromViewProps()
		{
			if (construction == null)
			{
				// Nothing to clear after deserialization; the construction is created fresh with
				// the restored door flag.
				construction = new Construction(isDoor);
			}
			else
			{
				construction.Clear(isDoor);
				construction.Name = ViewProps.ObjectName;
			}

			// First: Assign references.
			foreach (IBaseObject obj in baseObjectList)
			{
				// Casement.
				CasementObject casementObj = obj as CasementObject;
				if (casementObj != null)
				{
					// The construction gets a clone while the object keeps its own copy, so later
					// edits of the object are copied back explicitly rather than shared.
					Casement casement = (Casement)casementObj.Casement.Clone();
					casementObj.CasementReference = casement; // Recreate references.
					construction.Casements.Add(casement); // Add to list.

					continue;
				}

				// Element.
				ElementObject elementObj = obj as ElementObject;
				if (elementObj != null)
				{
					// Only frame mullions and transoms belong to the frame list; other elements
					// belong to casements and come in with the casement clones.
					if (elementObj.Element is ElementFrameMullion
					 || elementObj.Element is ElementFrameTransom)
					{
						ElementFrame element = (ElementFrame)elementObj.Element.Clone();
						elementObj.ElementReference = element; // Recreate references.
						construction.Frame.Elements.Add(element); // Add to list.
					}

					continue;
				}

				// Frame.
				FrameObject frameObj = obj as FrameObject;
				if (frameObj != null)
				{
					// The object's frame keeps no elements during the rebuild; they are added back
					// in the third pass from the rebuilt frame.
					frameObj.Frame.Elements.Clear();
					frameObj.FrameReference = construction.Frame; // Recreate references.

					// Copy values of frame (not in list context!).
					construction.Frame.CopyValuesFrom(frameObj.Frame);

					continue;
				}

				// Parameter.
				ParameterObject parameterObj = obj as ParameterObject;
				if (parameterObj != null)
				{
					Parameter parameter = (Parameter)parameterObj.Parameter.Clone();
					parameterObj.ParameterReference = parameter; // Recreate references.
					construction.Parameters.Add(parameter); // Add to list.

					continue;
				}

				// Raster.
				RasterObject rasterObj = obj as RasterObject;
				if (rasterObj != null)
				{
					rasterObj.RasterReference = construction.Raster; // Recreate references.

					// Copy values of raster (not in list context!).
					construction.Raster.CopyValuesFrom(rasterObj.Raster);

					continue;
				}
			}

			// Second: Reconstruct references.
			construction.ReconstructReferences();

			construction.ValidateElementNames();

			// Third: Finalize construction creation.
			foreach (IBaseObject obj in baseObjectList)
			{
				FrameObject frameObj = obj as FrameObject;
				if (frameObj != null)
				{
					// Take over the elements of the referenced frame.
					frameObj.Frame.Elements.AddRange(frameObj.FrameReference.Elements);

					// Only the first frame object is filled; a construction has one frame.
					break;
				}
			}
		}


		/// <summary>
		/// Update the construction <c>BaseObject</c>s of this view with
		/// the values of the construction data.
		/// </summary>
		/// <param name="recreateReferences">
		/// If 'true' references will be reconstructed.
		/// </param>
		internal void CreateObjectsFromConstruction(bool recreateReferences)
		{
			// Guards against UpdateModified re-entering while the object copies are overwritten
			// below.
			creatingConstructionObjects = true;
			try
			{
				foreach (IBaseObject obj in baseObjectList)
				{
					// Casement.
					CasementObject casementObj = obj as CasementObject;
					if (casementObj != null)
					{
						if (recreateReferences)
							casementObj.Casement.ReconstructReferences(construction);

						// A name set on the object copy wins; the construction's name is used only
						// when the copy has none.
						if (String.IsNullOrEmpty(casementObj.Casement.Name))
							casementObj.Casement.Name = casementObj.CasementReference.Name;

						casementObj.Casement.Shape.CopyValuesFrom(casementObj.CasementReference.Shape);
						// Filling data is copied only when both copy and reference have a filling;
						// otherwise the copy keeps its current filling state.
						if ((casementObj.Casement.Filling != null)
						 && (casementObj.CasementReference.Filling != null))
						{
							casementObj.Casement.Filling.Shape.CopyValuesFrom(casementObj.CasementReference.Filling.Shape);
							casementObj.Casement.Filling.BarArrangement.CopyResultsFrom(casementObj.CasementReference.Filling.BarArrangement);
						}

						continue;
					}

					// Element.
					ElementObject elementObj = obj as ElementObject;
					if (elementObj != null)
					{
						if (recreateReferences)
							elementObj.Element.ReconstructReferences(construction.Frame);

						elementObj.Element.Edge1.CopyValuesFrom(elementObj.ElementReference.Edge1);
						elementObj.Element.Edge2.CopyValuesFrom(elementObj.ElementReference.Edge2);

						continue;
					}

					// Frame.
					FrameObject frameObj = obj as FrameObject;
					if (frameObj != null)
					{
						if (recreateReferences)
							frameObj.Frame.ReconstructReferences(construction);

						frameObj.Frame.Shape.CopyValuesFrom(frameObj.FrameReference.Shape);

						continue;
					}

					// Raster.
					RasterObject rasterObj = obj as RasterObject;
					if (rasterObj != null)
					{
						if (recreateReferences)
							rasterObj.Raster.ReconstructReferences(construction);

						rasterObj.Raster.CopyValuesFrom(rasterObj.RasterReference);

						continue;
					}

					// Parameter.
					ParameterObject parameterObj = obj as ParameterObject;
					if (parameterObj != null)
					{
						if (recreateReferences)
							parameterObj.Parameter.ReconstructReferences(construction);

						continue;
					}
				}
			}
			finally
			{
				creatingConstructionObjects = false;
			}
		}


		/// <summary>
		/// Updates the construction objects with recent data from construction.
		/// </summary>
		/// <param name="eventArgs">The object that causes the update.</param>
		internal void UpdateViewPropsFromConstruction(BaseObject eventArgs)
		{
			// Remove all construction objects.
			bool viewManStates = objectDocument.DisableAllViewMans(
				ViewManEnableToggleFlags.DrawingOnly);

			try
			{
				// Objects are taken out of the view managers while their geometry changes and put
				// back afterwards, so the managers index the new shapes.
				foreach (IBaseObject obj in baseObjectList)
				{
					// Remove construction objects from document view manager.
					if ((obj is CasementObject)
					 || (obj is ElementObject)
					 || (obj is FrameObject)
					 || (obj is ParameterObject)
					 || (obj is RasterObject))
					{
						objectDocument.ViewManRemove(obj as BaseObject, false);
					}
				}

				// Recalculate parameter lengths.
				if (eventArgs is RasterObject)
					UpdateLengthFromParameters();
				else if (eventArgs is ParameterObject)
					UpdateParameterFromLength();

				// Recalculate construction.
				construction.Width = construction.Raster.Width;
				construction.Height = construction.Raster.Height;

				construction.ComputeGeometry();
				// False because references were already set by CreateConstructionFromViewProps or
				// the edit dialog.
				CreateObjectsFromConstruction(false);

				// Insert new construction objects into document view manager.
				foreach (IBaseObject obj in baseObjectList)
				{
					// Insert construction objects into document view manager.
					if ((obj is CasementObject)
					 || (obj is ElementObject)
					 || (obj is FrameObject)
					 || (obj is ParameterObject)
					 || (obj is RasterObject))
					{
						objectDocument.ViewManInsert(obj as BaseObject, false);
					}
				}
			}
			finally
			{
				if (viewManStates == true)
					objectDocument.EnableAllViewMans(true);
			}
		}
		#endregion Internals

		#region Private.

		/// <summary>
		/// The user wants to edit the construction of the current view.
		/// </summary>
		/// <param name="sender">Sender of event.</param>
		/// <param name="e">Event args (not used).</param>
		private void OnEditConstructionClick(object sender, EventArgs e)
		{
			using (ConstructionProperties dlg = new ConstructionProperties(construction))
			if (dlg.ShowDialog(CyCore.Application.MDIWindow) == DialogResult.OK)
			{
				// InitializeUpdate and FinalizeUpdate bracket the whole edit; FinalizeUpdate
				// receives the state returned here.
				bool viewManStates = InitializeUpdate();

				construction.IsDoor = dlg.Construction.IsDoor;
				construction.Name = dlg.Construction.Name;
				construction.Profiles.CopyValuesFrom(dlg.Construction.Profiles);

				// Profiles were replaced by value, so references into them are rebuilt before
				// geometry is recomputed.
				construction.ReconstructReferences();
				isDoor = construction.IsDoor;

				// Name is a scalar property.
				View2DProperties vp = ViewProps;
				if (vp != null)
				{
					vp.ObjectName = construction.Name;
					// Called with null so the name is also written to the construction; the base
					// override must accept null arguments.
					OnAppliedData(null);
				}




				UpdateViewPropsFromConstruction(this);

				FinalizeUpdate(viewManStates);
			}
		}


		/// <summary>
		/// Update parameter lengths from the lengths of the raster elements.
		/// </summary>
		private void UpdateLengthFromParameters()
		{
			BaseObjectCollList deleteList = null;

			// Update parameter lengths from raster elements.
			foreach (IBaseObject obj in baseObjectList)
			{
				ParameterObject parameterObj = obj as ParameterObject;
				if (parameterObj != null)
				{
					if (parameterObj.IsRasterParameter)
					{
						if (parameterObj.ParameterReference != null)
						{
							if (parameterObj.ParameterReference.HasValidRasterNodes == false)
							{
								// A list is used because removing objects while iterating
								// baseObjectList would change the collection being enumerated.
								if (deleteList == null)
									deleteList = new BaseObjectCollList(1);

								// Remove all parameters with invalid raster nodes.
								deleteList.Add(parameterObj);
							}
							else
							{
								// Set length from a (possibly corrected)
								// parameter polyline.
								Line2 l = parameterObj.ParameterReference.CreateBaseLine();
								// Length is recomputed from the base line because the raster nodes
								// may have moved.
								parameterObj.ParameterReference.Length = l.Length;

								// Copy parameter.
								parameterObj.Parameter.CopyValuesFrom(parameterObj.ParameterReference);
							}
						}
					}
				}
			}

			// Remove parameters with invalid raster nodes.
			if (deleteList != null)
				foreach (IBaseObject obj in deleteList)
					objectDocument.Remove(obj as BaseObject, Document.UndoMode.SilentForced);
		}


		/// <summary>
		/// Update raster objects from the construction parameters.
		/// </summary>
		private void UpdateParameterFromLength()
		{
			// Update raster element lengths from parameter lengths.
			foreach (IBaseObject obj in baseObjectList)
			{
				RasterObject rasterObj = obj as RasterObject;
				if (rasterObj != null)
				{
					// Parameters are applied to the construction's raster first and then copied to
					// the object, so both agree.
					rasterObj.RasterReference.ApplyParameters(
						construction.Parameters);
					rasterObj.Raster.CopyValuesFrom(rasterObj.RasterReference);
				}
			}
		}
		#endregion Private.
	}
}
