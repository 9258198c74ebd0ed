using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Views;
using Brivelin.CyMath;
using System.Security.Permissions;

namespace Brivelin.CyCore {
	/// <summary>
	/// View for containing 3D graphics.
	/// </summary>
	[Serializable]
	public class BView3D : BView {
		/// <summary>
		/// Camera state read from the stream; applied once in OnDeserializationFinished after the
		/// view window exists.
		/// </summary>
		private readonly Vector3 viewPosition;
		private readonly Vector3 viewTarget;
		private readonly Vector3 viewUp;
		private readonly bool viewOrtho;
		private readonly double viewFieldOfView;
		/// <summary>
		/// True only when all five camera values were read without error; cleared once the camera
		/// has been applied.
		/// </summary>
		private bool deserializedViewPoint = false;

		/// <summary>
		/// Creates a new 3D view building object.
		/// </summary>
		public BView3D(IView view, Document doc, string name, WorkingPlane workingPlane, IList propsList) :
			base(view, doc, name, workingPlane) {
			Type tm = typeof(BView3D);

			foreach(Object o in propsList) {
				BaseProperties p = o as BaseProperties;
				if(p == null)
					continue;

				if(p.BaseObjectType == tm && p.BaseObjectSubType == 0) {
					this.objectProps.Add((BaseProperties)p.Clone());
				}
			}
		}

		/// <summary>
		/// Copy-Constructor
		/// </summary>
		/// <param name="source"></param>
		public BView3D(BView3D source) :
			base((BView)source) {
		}

		/// <summary>
		/// Streams whose file version fails the 0.5 check, or that lack any camera entry, load
		/// without a camera; the view then keeps the camera it is created with.
		/// </summary>
		protected BView3D(SerializationInfo info, StreamingContext context) : 
			base(info, context) {
			deserializedViewPoint = false;
			
			try {
				// Deserialize viepoint information
				if(DocumentLoader.CheckFileVersion(context, 0, 5)) {
					viewFieldOfView = (double)info.GetValue("FieldOfView", typeof(double));
					viewOrtho = (bool)info.GetValue("Ortho", typeof(bool));
					viewPosition = (Vector3)info.GetValue("Position", typeof(Vector3));
					viewTarget = (Vector3)info.GetValue("Target", typeof(Vector3));
					viewUp = (Vector3)info.GetValue("Up", typeof(Vector3));
					deserializedViewPoint = true;
				}
			} catch {
				deserializedViewPoint = false;
			}
		}

		/// <summary>
		/// View Properties.
		/// </summary>
		public View3DProperties ViewProps {
			get { return objectProps.GetTypedObject(typeof(View3DProperties)) as View3DProperties; }
		}

		/// <summary>
		/// View Properties.
		/// </summary>
		public ViewSettings VisuProps {
			get { return objectProps.GetTypedObject(typeof(ViewSettings)) as ViewSettings; }
		}

		/// <summary>
		/// View Sun and moon Properties.
		/// </summary>
		public SunAndMoonData SunAndMoonProps {
			get { return objectProps.GetTypedObject(typeof(SunAndMoonData)) as SunAndMoonData; }
		}
		
		/// <summary>
		/// View Snap Properties.
		/// </summary>
		public Snap3dSettings SnapProps {
			get { return objectProps.GetTypedObject(typeof(Snap3dSettings)) as Snap3dSettings; }
		}

		/// <summary>
		/// View Raytrace Properties.
		/// </summary>
		public RaytraceSettings RaytraceProps {
			// Created on first access and stored, so reading this property can add an entry to
			// objectProps.
			get { 
				RaytraceSettings raySet = objectProps.GetTypedObject(typeof(RaytraceSettings)) as RaytraceSettings;
				if(raySet == null) {
					raySet = new RaytraceSettings();
					objectProps.Add(raySet);
				}
				return raySet;
			}
		}

		/// <summary>
		/// View Walkthrough Properties.
		/// </summary>
		public WalkthroughSettings WalkthroughProps {
			// Same lazy creation as RaytraceProps.
			get { 
				WalkthroughSettings walkSet = objectProps.GetTypedObject(typeof(WalkthroughSettings)) as WalkthroughSettings;
				if(walkSet == null) {
					walkSet = new WalkthroughSettings();
					objectProps.Add(walkSet);
				}
				return walkSet;
			}
		}

		/// <summary>
		/// Name of 3D-View.
		/// </summary>
		public override string ViewName {
			// An empty name is returned when no View3DProperties entry exists; a null value on set
			// is ignored.
			get { View3DProperties p = ViewProps;  return p != null ? p.ObjectName : ""; }
			set { if(value != null) { View3DProperties p = ViewProps;  if(p != null) p.ObjectName = value; } }
		}

		/// <summary>
		/// Create image for tree control node.
		/// </summary>
		public override Image CreateTreeImage() {
			return ResourceHelper.LoadBitmap("imgTree3DView");
		}

		///<summary>
		/// Raises the FinalizeInsert event.
		/// </summary>
		/// <param name="sendEvents">Raise BaseObject events?</param>
		public override void FinalizeInsert(bool sendEvents) {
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
			bool applyVisu = true;
			bool applySnap = true;
			bool applySuMo = true;

			// With data attached, only the matching settings group is applied; null args or null
			// data apply every group.
			if(eventArgs != null && eventArgs.Data != null) {
				applyView = eventArgs.Data is View3DProperties;
				applyVisu = eventArgs.Data is ViewSettings;
				applySnap = eventArgs.Data is Snap3dSettings;
				applySuMo = eventArgs.Data is SunAndMoonData;
			}

			View3DProperties viewProps = ViewProps;
			if(applyView && viewProps != null) {
				// Update form title
				Form viewForm = view.ViewMap.ViewForm;
				if(viewForm != null)
					viewForm.Text = Document.DocumentName + Document.docNameViewNameSeperator + viewProps.ObjectName;
					
				this.groupName = viewProps.ObjectName;

				// Raise view event after document has been modified.
				DocumentManager docMan = Application.DocManager as DocumentManager;
				if(docMan != null)
					docMan.OnActiveViewFoilChanged(new ViewEventArgs(this.View));
			}

			// Visual, snap and sun/moon settings are each applied only to a ViewMap3D; other map
			// types skip them.
			ViewSettings visuProps = VisuProps;
			if(applyVisu && visuProps != null) {
				ViewMap3D viewMap3D = view.ViewMap as ViewMap3D;
				if(viewMap3D != null)
					visuProps.ApplyToViewMap(viewMap3D);
			}

			Snap3dSettings snapProps = SnapProps;
			if(applySnap && snapProps != null) {
				ViewMap3D viewMap3D = view.ViewMap as ViewMap3D;
				if(viewMap3D != null)
					snapProps.ApplyToViewMap(viewMap3D);
			}			

			SunAndMoonData suMoProps = SunAndMoonProps;
			if(applySuMo && suMoProps != null) {
				ViewMap3D viewMap3D = view.ViewMap as ViewMap3D;
				if(viewMap3D != null)
					suMoProps.ApplyToViewMap(viewMap3D);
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
				BView3D src = eventArgs.Data as BView3D;
				if(src == null)
					return;

				// After an undo reinserts this object, the view map is pointed back at this
				// instance and title and group name are restored.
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
					return ResourceHelper.GetString("strView3DSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strView3DPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strView3DGenitive");
			}
			return base.GetTypeName(nameCase);
		}

		/// <summary>
		/// Return clone (Deep copy) of this object for undo-/redo-handling.
		/// </summary>
		/// <remarks>The cloned object may not have same IDs as the original object.</remarks>
		/// <returns>Clone of this object.</returns>
		public override object CloneUndo() {
			// The undo copy keeps the same GUID; temporary view properties are left out of it.
			BView3D nObject = new BView3D(this);
			nObject.RemoveTemporaryViewProperties();
			return nObject;
		}

		/// <summary>
		/// Return clone (Deep copy) of this object.
		/// </summary>
		/// <returns>Clone of this object.</returns>
		public override object Clone() {
			BView3D nObject = new BView3D(this);
			nObject.objectGuid = Guid.NewGuid();
			return nObject;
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

			// Throws if view is null. Without a ViewMap3D no camera entries are written, and
			// loading then falls back to the default camera.
			ViewMap3D viewMap = view.ViewMap as ViewMap3D;
			if(viewMap != null) {
				// Serialize BViewPoint
				BViewPoint viewPoint = viewMap.ExtractViewPoint();

				info.AddValue("Position", viewPoint.Position);
				info.AddValue("Target", viewPoint.Target);
				info.AddValue("Up", viewPoint.Up);
				info.AddValue("Ortho", viewPoint.Ortho);
				info.AddValue("FieldOfView", viewPoint.FieldOfView);
			}
		}

		/// <summary>
		/// Called after deserialization has finished.
		/// </summary>
		public override void OnDeserializationFinished() {
			base.OnDeserializationFinished();

			ViewMan3D viewMan = objectDocument.ViewManContainer[viewManGuid] as ViewMan3D;
			if(viewMan == null)
				throw new SerializationException("No viewmanager deserialized!");

			// The window must exist before settings and camera can be applied to its view map.
			view = Application.MDIParent.RecreateView(Document, viewMan, viewGuid, formProps, activeFoilGuid, this);

			// Apply view properties
			OnAppliedData(null);

			// Apply viewpoint information
			if(deserializedViewPoint) {
				ViewMap3D viewMap3D = view.ViewMap as ViewMap3D;
				if(viewMap3D != null) {
					BViewPoint viewPoint = new BViewPoint(this.objectDocument);
					viewPoint.FieldOfView = viewFieldOfView;
					viewPoint.Ortho = viewOrtho;
					viewPoint.Position = viewPosition;
					viewPoint.Target = viewTarget;
					viewPoint.Up = viewUp;

					viewMap3D.SetViewpoint(viewPoint);
					// Cleared only after a successful apply, so a later call can still apply it if
					// no ViewMap3D was present yet.
					deserializedViewPoint = false;
				}
			}
		}

		/// <summary>
		/// Prepare properties page for graphic object dialog.
		/// </summary>
		/// <param name="args">Dialog page arguments.</param>
		/// <returns>Returns established object-dependent pages</returns>
		public override IList PreparePageDialog(CyDialogPageArgs args) {
			IList classPages = base.PreparePageDialog(args);

			if(args != null) {
				// 3D views should be modified immmediately...
				args.PageDialog.DataEventHandling = PageEventHandlingType.Immediately;
				args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Immediately;
			}

			return classPages;
		}
	}
}
