using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections;
using System.Security.Permissions;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Views;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore {
	/// <summary>
	/// Document object for a 2D drawing view (plan, section, graphics). The view settings live in a
	/// View2DProperties entry of objectProps, and most members here read or write through it.
	/// </summary>
	[Serializable]
	public class BView2D : BView {
		/// <summary>
		/// Set from the stream when the view is loaded and refreshed from the live ViewMap2D when
		/// saved; stays null for views created in the running session until they are first
		/// serialized.
		/// </summary>
		protected ViewMap2D.CoordTrans persistentCoordTrans = ViewMap2D.CoordTrans.Empty;

		/// <summary>
		/// Creates a new 2D view building object.
		/// </summary>
		public BView2D(IView view, Document doc, string name, WorkingPlane workingPlane, IList propsList) :
			base(view, doc, name, workingPlane) {
			// Only property sets registered for exactly this type with sub type 0 are taken;
			// entries of other types or sub types, and non-BaseProperties items, are skipped.
			Type tm = typeof(BView2D);

			foreach(Object o in propsList) {
				BaseProperties p = o as BaseProperties;
				if(p == null)
					continue;

				if(p.BaseObjectType == tm && p.BaseObjectSubType == 0) {
					// Each matching set is cloned, so later edits to this view never reach the
					// shared list passed in.
					this.objectProps.Add((BaseProperties)p.Clone());
				}
			}
		}

		public BView2D(IView view, Document doc, string name, WorkingPlane workingPlane) :
			base(view, doc, name, workingPlane) {
		}

		/// <summary>
		/// Copy-Constructor
		/// </summary>
		/// <param name="source"></param>
		public BView2D(BView2D source) :
			base((BView)source) {
		}

		protected BView2D(SerializationInfo info, StreamingContext context) :
			base(info, context) {
			// The "CoordTrans" entry is always read, so a stream written without it makes this
			// constructor throw.
			persistentCoordTrans = (ViewMap2D.CoordTrans)info.GetValue("CoordTrans", typeof(ViewMap2D.CoordTrans));
		}

		/// <summary>
		/// Persistent coordinate transformation for ViewPoint (Used after deserialization)
		/// </summary>
		public ViewMap2D.CoordTrans PersistentCoordTrans {
			get { return persistentCoordTrans; }
		}

		/// <summary>
		/// View Properties.
		/// </summary>
		public View2DProperties ViewProps {
			get { return objectProps.GetTypedObject(typeof(View2DProperties)) as View2DProperties; }
		}

		public bool IsSectionView {
			// True only when the view's manager is a section manager; any missing link in the
			// chain gives false instead of an exception.
			get { return view != null && view.ViewMap != null && view.ViewMap.ViewMan != null && view.ViewMap.ViewMan is ViewManSection; }
		}

		/// <summary>
		/// Name of 2D-View.
		/// </summary>
		public override string ViewName {
			// An empty name is returned when no View2DProperties entry exists; a null value on set
			// is ignored.
			get { View2DProperties p = ViewProps;  return p != null ? p.ObjectName : ""; }
			set { if(value != null) { View2DProperties p = ViewProps;  if(p != null) p.ObjectName = value; } }
		}

		/// <summary>
		/// Scale of 2D-View
		/// </summary>
		public virtual double Scale {
			// Unlike ViewName, a missing View2DProperties entry is an error here rather than a
			// default value.
			get {
				View2DProperties p = ViewProps;
				if(p != null)
					return p.Scale;
				else
					throw new BaseNullReferenceException("No View2DProperties-object found!");
			}
			set {
				View2DProperties p = ViewProps;
				if(p != null)
					p.Scale = value;
				else
					throw new BaseNullReferenceException("No View2DProperties-object found!");
			}
		}

		/// <summary>
		/// Create image for tree control node.
		/// </summary>
		public override Image CreateTreeImage() {
			if(view != null && view.ViewMap != null) {
				if(view.ViewMap.ViewMan is ViewManGraphics)
					return ResourceHelper.LoadBitmap("imgTreeGraphicsView");
				else if(view.ViewMap.ViewMan is ViewManPlan)
					return ResourceHelper.LoadBitmap("imgTreePlanView");
				else if(view.ViewMap.ViewMan is ViewManSection)
					return ResourceHelper.LoadBitmap("imgTreeSectionView");
			}
			// Fallback icon for views without a ViewMap or with a manager of another type.
			return ResourceHelper.LoadBitmap("imgTree2DView");
		}

		///<summary>
		/// Raises the FinalizeInsert event.
		/// </summary>
		/// <param name="sendEvents">Raise BaseObject events?</param>
		public override void FinalizeInsert(bool sendEvents) {
			// The base insert runs first so listeners of ActiveViewFoilChanged see the document already
			// modified.
			base.FinalizeInsert(sendEvents);

			// Raise view event after document has been modified.
			DocumentManager docMan = Application.DocManager as DocumentManager;
			if(docMan != null)
				docMan.OnActiveViewFoilChanged(new ViewEventArgs(this.View));
		}

		/// <summary>
		/// Raises the OnAppliedData event.
		/// </summary>
		/// <param name="eventArgs"></param>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs) {
			base.OnAppliedData(eventArgs);

			if(view == null || view.ViewMap == null)
				return;

			bool applyView = true;

			if(eventArgs != null && eventArgs.Data != null) {
				// With data attached, only a View2DProperties change is applied; null event args
				// or null data apply everything, as OnDeserializationFinished relies on.
				applyView = eventArgs.Data is View2DProperties;
			}

			View2DProperties viewProps = ViewProps;
			if(applyView && viewProps != null) {
				// Update form title
				Form viewForm = view.ViewMap.ViewForm;
				if(viewForm != null)
					viewForm.Text = Document.DocumentName + Document.docNameViewNameSeperator + viewProps.ObjectName;

				// The group name mirrors the view name so the tree and window title show the same
				// text.
				this.groupName = viewProps.ObjectName;

				ViewMan2D viewMan = view.ViewMap.ViewMan as ViewMan2D;
				if(viewMan != null) {
					bool changed = false;

					// Near-equality avoids a full re-insert for rounding noise in the scale.
					if(!Util.NearEqual(viewProps.Scale, viewMan.Scale)) {
						viewMan.Scale = viewProps.Scale;
						changed = true;
					}

					// The three mesh and section flags are rebuilt from the properties while all
					// other bits of the current flags are kept.
					ViewMan2D.Representation2D repr = viewMan.RepresentationFlags;

					if(viewProps.Exact3DObjects)
						repr = repr | ViewMan2D.Representation2D.MeshObjectsExact;
					else
						repr = repr & ~ViewMan2D.Representation2D.MeshObjectsExact;

					if(viewProps.Contour3DObjects)
						repr = repr | ViewMan2D.Representation2D.MeshObjectsContour;
					else
						repr = repr & ~ViewMan2D.Representation2D.MeshObjectsContour;

					if(viewProps.SectionHiddenLine)
						repr = repr | ViewMan2D.Representation2D.HiddenLineSection;
					else
						repr = repr & ~ViewMan2D.Representation2D.HiddenLineSection;

					// Update view clip props
					ViewManSection viewSect = viewMan as ViewManSection;
					if(viewSect != null) {
						// Differing instances get a value copy into the manager's own object; the
						// manager keeps its instance and never takes the properties object itself.
						if(viewSect.ClipLineProps != viewProps.ClipLineProps) {
							viewSect.ClipLineProps.CopyValuesFrom(viewProps.ClipLineProps);
							changed = true;
						}
						if(viewSect.ClipDefaultFillProps != viewProps.ClipFillProps) {
							viewSect.ClipDefaultFillProps.CopyValuesFrom(viewProps.ClipFillProps);
							changed = true;
						}
						if(viewSect.ApplyClipFillPropsGenerally != viewProps.ApplyClipFillPropsGenerally) {
							viewSect.ApplyClipFillPropsGenerally = viewProps.ApplyClipFillPropsGenerally;
							changed = true;
						}
					}

					if(repr != viewMan.RepresentationFlags) {
						viewMan.RepresentationFlags = repr;
						// A flag change forces a re-insert only while the manager is disabled;
						// this assignment also overrides an earlier true from a scale or clip
						// change.
						changed = !viewMan.ViewManagerEnabled;
					}

					// Re-inserting redraws all objects with the new scale, flags and clip
					// settings.
					if(changed)
						viewMan.ReInsertAllObjects();
				}

				// Raise view event after document has been modified.
				DocumentManager docMan = Application.DocManager as DocumentManager;
				if(docMan != null)
					docMan.OnActiveViewFoilChanged(new ViewEventArgs(View));
			}
		}

		/// <summary>
		/// Reinsert object with new properties after ObjectModified-Event.
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs) {
			// Events raised for other objects are ignored.
			if(!Object.ReferenceEquals(eventArgs.Sender, this))
				return;

			if(view == null || view.ViewMap == null)
				return;

			if(eventArgs.Description == BaseObjectEventDescription.ObjectUndoInserted) {
				BView2D src = eventArgs.Data as BView2D;
				if(src == null)
					return;

				// After an undo reinserts this object, the view map is pointed back at this
				// instance and title and group name are restored from its properties.
				view.ViewMap.ViewFoil = this;

				Form viewForm = view.ViewMap.ViewForm;
				if(viewForm != null)
					viewForm.Text = Document.DocumentName + Document.docNameViewNameSeperator + ViewProps.ObjectName;

				this.groupName = ViewProps.ObjectName;
			}
		}

		/// <summary>
		/// Return human readable string depening on name case.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase) {
			switch(nameCase) {
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strView2DSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strView2DPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strView2DGenitive");
			}
			return base.GetTypeName(nameCase);
		}

		/// <summary>
		/// Return clone (Deep copy) of this object for undo-/redo-handling.
		/// </summary>
		/// <remarks>The cloned object may not have same IDs as the original object.</remarks>
		/// <returns>Clone of this object.</returns>
		public override object CloneUndo() {
			// The undo copy keeps the same GUID so undo and redo can match it to this object;
			// temporary view properties are left out of it.
			BView2D nObject = new BView2D(this);
			nObject.RemoveTemporaryViewProperties();
			return nObject;
		}

		/// <summary>
		/// Return clone (Deep copy) of this object.
		/// </summary>
		/// <returns>Clone of this object.</returns>
		public override object Clone() {
			BView2D nObject = new BView2D(this);
			// A plain clone is a new object and so gets a new GUID.
			nObject.objectGuid = Guid.NewGuid();
			return nObject;
		}

		/// <summary>
		/// Called after deserialization has finished.
		/// </summary>
		public override void OnDeserializationFinished() {
			base.OnDeserializationFinished();

			// The view manager must already be deserialized and registered under viewManGuid;
			// without it the view cannot be rebuilt.
			ViewMan2D viewMan = objectDocument.ViewManContainer[viewManGuid] as ViewMan2D;
			if(viewMan == null)
				throw new SerializationException("No viewmanager deserialized!");

			View2DProperties viewProps = ViewProps;
			// Copy view properties
			if(viewProps != null) {

				ViewMan2D.Representation2D viewRepr = viewMan.RepresentationFlags;

				// After loading, the manager's state is the source: scale, representation flags
				// and section settings are copied into the properties, the opposite way to
				// OnAppliedData.
				viewProps.Scale = viewMan.Scale;
				// A flag counts as set only when its full mask is present in the manager's flags.
				viewProps.Exact3DObjects = (int)ViewMan2D.Representation2D.MeshObjectsExact == ((uint)viewRepr & (int)ViewMan2D.Representation2D.MeshObjectsExact);
				viewProps.Contour3DObjects = (int)ViewMan2D.Representation2D.MeshObjectsContour == ((uint)viewRepr & (int)ViewMan2D.Representation2D.MeshObjectsContour);
				viewProps.SectionHiddenLine = (int)ViewMan2D.Representation2D.HiddenLineSection == ((uint)viewRepr & (int)ViewMan2D.Representation2D.HiddenLineSection);

				// Get section viewman settings
				ViewManSection viewSect = viewMan as ViewManSection;
				if(viewSect != null) {
					viewProps.SectionView = true;
					viewProps.ClipLineProps.CopyValuesFrom(viewSect.ClipLineProps);
					viewProps.ClipFillProps.CopyValuesFrom(viewSect.ClipDefaultFillProps);
					viewProps.ApplyClipFillPropsGenerally = viewSect.ApplyClipFillPropsGenerally;
				} else {
					viewProps.SectionView = false;
				}

				// Recover original view freeze state
				if(!formProps.Visible)
					viewMan.Freeze(); 
			}

			// The view window is recreated only after the properties are synced, so the
			// OnAppliedData call that follows writes back the same values.
			view = Application.MDIParent.RecreateView(Document, viewMan, viewGuid, formProps, activeFoilGuid, this);

			// Apply view properties
			OnAppliedData(null);
		}

		/// <summary>
		/// Prepare properties page for graphic object dialog.
		/// </summary>
		/// <param name="args">Dialog page arguments.</param>
		/// <returns>Returns established object-dependent pages</returns>
		public override IList PreparePageDialog(CyDialogPageArgs args) {
			IList classPages = base.PreparePageDialog(args);

			if(args != null) {
				// 2D views should be modified immmediately...
				args.PageDialog.DataEventHandling = PageEventHandlingType.Immediately;
				args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Immediately;
			}

			return classPages;
		}

		/// <summary>
		/// Temporary properties are removed before the base writes objectProps, so they never reach
		/// the stream.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Remove temporary view props before serialization
			this.RemoveTemporaryViewProperties();

			base.GetObjectData(info, context);

			// Throws if view is null; a view map other than ViewMap2D keeps the last stored
			// transformation.
			ViewMap2D viewMap = view.ViewMap as ViewMap2D;
			// Serialize persistent ViewMap2D.CoordTrans
			if(viewMap != null)
				this.persistentCoordTrans = viewMap.ViewTrans;

			// Always written, even when null, so the deserialization constructor can read it
			// unconditionally.
			info.AddValue("CoordTrans", persistentCoordTrans);
		}
	}
}
