/*
 * Base class for stacked tools that reports its life cycle to subscribers: a non-aborted finish,
 * activation, deactivation and the return of a sub-tool each raise an event, and a missing handler
 * is logged as an error instead. It also turns the current snap state into picked elements, planes
 * and points for derived tools, filtered by an optional list of allowed types. Selection settings
 * live here for derived tools: SelectionCount and the Shift flag. LeaveObject is how a tool hands
 * itself back to the tool that started it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.PrilaZo;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;

using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Beams;


namespace FenviVan.MelvaTix.Tools {
	
	public partial class ToolNestable : Tool {

		/// <summary>
		/// Raised by Finish only when the tool was not aborted; its args carry no object.
		/// </summary>
		public event OnFinishEventHandler      onFinish;
		public event OnActivateEventHandler    onActivate;
		public event OnDeactivateEventHandler  onDeactivate;
		public event OnDataReceivedEventHandler onDataReceived;
		/// <summary>
		/// Raised by derived tools through FireOnSelectedObject. Unlike the other four events, no
		/// error is logged when it has no subscriber.
		/// </summary>
		public event OnSelectedObjectEventHandler OnSelectedObject;

		ToolNestable parent=null;
		int			step;
		bool		shiftSelectionActive;
		/// <summary>
		/// 0 means unlimited and 1 means single pick; any other value is used as the maximum by
		/// derived selection tools.
		/// </summary>
		int			selectionCount;
		/// <summary>
		/// When null, SnapBeamComponents accepts any AECNcNodeElement; otherwise it accepts only
		/// the listed types.
		/// </summary>
		TypeList	selObjTypeList=null;
		bool		isCursor = true;


		public ToolNestable(Document doc, BFoil foil, string undoText, 
			Brivelin.CyCore.Cursors.Cursor cursor, TypeList SelObjTypeList) : base(doc, foil, undoText, cursor, Tool.ExclusiveMode.Exclusive)
		{
			// The types are copied into a new list, so later changes to the caller's list do not
			// change what this tool accepts. The other constructor leaves this field null.
			if( SelObjTypeList != null ) {
				selObjTypeList = new TypeList();
				foreach(Type o in SelObjTypeList) {
					selObjTypeList.Add(o);
				}
			}
			// default Flags for all Tools:
			base.flags = ToolFlags.inputMask | ToolFlags.selectable;
			
			base.restrictToWorkingPlane = false;
		}

		/// <summary>
		/// different cursors for different Tools can be used. see GetXYCursor(...)
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="foil"></param>
		/// <param name="undoText"></param>
		public ToolNestable(Document doc, BFoil foil, string undoText, 
			Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode)
		{
		}

		public bool IsCursor {
			get {
				return isCursor;
			}
			set {
				isCursor = value;
			}
		}

		public void FireOnSelectedObject(object sender, ToolEventSenderArgs args) {
			if( OnSelectedObject != null ) {
				OnSelectedObject(sender, args);
			}
		}

		/// <summary>
		/// With no subscriber, an error is logged and the call returns. The activate, deactivate
		/// and data-received raisers behave the same way.
		/// </summary>
		private void FireOnFinishEvent(object sender, ToolEventSenderArgs args) {
			if (onFinish == null) {
				Brivelin.PrilaZo.Logging.Log(this, ResourceHelper.GetString("TODO: howErrorNoPluginFunction"), LoggingType.Error);
				return;
			}

			onFinish(sender, args);
		}

		private void fireOnActivateEvent(object sender, ToolEventSenderArgs args) {
			if (onActivate == null) {
				Brivelin.PrilaZo.Logging.Log(this, ResourceHelper.GetString("TODO: howErrorNoPluginFunction"), LoggingType.Error);
				return;
			}

			onActivate(sender, args);
		}

		private void fireOnDeactivateEvent(object sender, ToolEventSenderArgs args) {
			if (onDeactivate == null) {
				Brivelin.PrilaZo.Logging.Log(this, ResourceHelper.GetString("TODO: howErrorNoPluginFunction"), LoggingType.Error);
				return;
			}

			onDeactivate(sender, args);
		}

		private void fireOnDataReceivedEvent(object sender, ToolEventSenderArgs args) {
			if (onDataReceived == null) {
				Brivelin.PrilaZo.Logging.Log(this, ResourceHelper.GetString("TODO: howErrorNoPluginFunction"), LoggingType.Error);
				return;
			}

			onDataReceived(sender, args);
		}

		/// <summary>
		/// In a 3D view with snap data, each snapped 3D object is resolved through its root's GUID,
		/// and the first allowed element is returned; if none qualifies, the result is null and no
		/// 2D lookup follows. Otherwise the active view map, not CurrentViewMap, must be 2D, and
		/// the first object under the point among the allowed types is returned. Any exception is
		/// logged at debug level and yields null.
		/// </summary>
		public AECNcNodeElement SnapBeamComponents(Vector3 point) {

			try {
				SnapInfo mySnapInfo=snapInfo;

				if( mySnapInfo != null && mySnapInfo.Count>0 && CurrentViewMap is ViewMap3D  ) {
					foreach(SnapData snapData in mySnapInfo) {
						if( snapData.SnapObject3D !=null ) {
							AECNcNodeElement bti = this.Document.FindBaseObjectByGuid(snapData.SnapObject3D.Root.GUID) as AECNcNodeElement;

							if( bti != null){
								if( selObjTypeList != null ) {
									int i = selObjTypeList.IndexOf(bti.GetType());
									if( i<0 ) continue;
								}
								return bti;
							}
						}
					}
					return null;
				}

				ViewMap2D vm2d = Brivelin.CyCore.Application.ActiveViewMap as ViewMap2D;
                if (vm2d == null) return null;
				ObjectDetectionArgs qualenix = new ObjectDetectionArgs();
				if( selObjTypeList == null ) {
					qualenix.IncludeTypes.Add(typeof(AECNcNodeElement));
				}else {
					foreach(Type t in selObjTypeList) qualenix.IncludeTypes.Add(t);
				}
				BaseObjectCollList objs = vm2d.ObjectsUnderCursor(point, qualenix);
				if( objs != null ) {
					return objs[0] as AECNcNodeElement;
				}
				return null;
			}catch(Exception aEx) {
				Brivelin.PrilaZo.Logging.Log(this, aEx.StackTrace, LoggingType.Debug);
				return null;
			}
		}

		/// <summary>
		/// returns the noraml-vector from the plane on which the object is snapping
		/// </summary>
		/// <returns></returns>
		public PlanePN SnapPlanePN(out object parentObj) {
			// Set first, so that every return before a match leaves it null.
			parentObj = null;
			try {
				SnapInfo mySnapInfo=snapInfo;

				if( mySnapInfo == null ) return null;

				// 2D case: the first snapped line is mapped from view into world coordinates. The
				// plane through that line and the viewing ray is returned, with the world line as
				// parentObj.
				if( mySnapInfo.ViewMap is ViewMap2D ) {
					foreach(SnapData snapData in mySnapInfo) {
						if( snapData.SnapLine != null) {

							Point pt=CurrentViewMap.WCtoDC(currentPoint);
							Ray r=(CurrentViewMap as ViewMapGeo).GetViewRay(pt);

							ViewMan2D vm2=mySnapInfo.ViewMap.ViewMan as ViewMan2D;
							if( vm2 == null ) return null;

							Line3 l3=new Line3( new Vector3(snapData.SnapLine.p1),
								new Vector3(snapData.SnapLine.p2));

							Line3 cl=vm2.ViewManCtoWC(l3);

							Vector3 normal=null;

							Vector3 n=Vector3.Normalize(cl.p2-cl.p1);

							if( normal == null )  { 
								// Perpendicular to both the line direction and the view direction,
								// so the plane contains both; the result is not normalized here.
								normal=Vector3.CrossProduct(n, r.direction);
							}

							parentObj = cl;
							return new PlanePN(cl.p1, normal);
						}
					}
					return null;
				}else {
					// 3D case: entries are scanned in order. A snapped plane returns at once, with
					// its normal and the snap point cloned and the snapped object's root element
					// as parentObj.
					foreach(SnapData snapData in mySnapInfo) {

						if( snapData.SnapPlane !=null ) {
							Plane p=snapData.SnapPlane;
							Vector3 norm=p.Normal.Clone() as Vector3;
							Vector3 ptc=snapData.SnapPointWC.Clone() as Vector3;
							
							if( snapData.SnapObject3D !=null ) {
								parentObj = Document.FindBaseObjectByGuid(snapData.SnapObject3D.Root.GUID) as BaseObject;
							}

							return new PlanePN(ptc, norm);
						}

						// DIRECT on a guide
						if( snapData.SnapObject3D !=null ) {
							Brivelin.CyCore.Guides.BGuide3D g =Document.FindBaseObjectByGuid(snapData.SnapObject3D.GUID) 
								as Brivelin.CyCore.Guides.BGuide3D;
							if( g != null ) {
								Vector3 nv=Vector3.Normalize(g.P2-g.P1);
								Vector3 normal=null;
								// With a reference plane, the normal is the guide direction
								// crossed with that plane's normal. Without one, it is the
								// direction turned 90 degrees in XY, so (1,0,0) gives (0,1,0). A
								// guide along Z gives a length of at most 1e-05, and the method
								// returns null.
								if( g.ReferencePlane != null ) {
									normal=Vector3.CrossProduct(nv, g.ReferencePlane.Normal);
								}else {
									normal = new Vector3(-nv.y, nv.x, 0);
									if( normal.Length>1e-05) normal.Normalize(); else normal = null;
								}
								if( normal == null ) return null;
								parentObj = g;
								return new PlanePN(g.P1, normal);
							}

						}
					}
					return null;
				}
			}catch(Exception aEx) {
				Brivelin.PrilaZo.Logging.Log(this, aEx.StackTrace, LoggingType.Debug);
				return null;
			}
		}
	
		public virtual void SubToolCanceled() { }

		public virtual bool IsPlaneExsisting(Vector3 point){
			return false;
		}

		/// <summary>
		/// origin is the foot of the perpendicular from point onto the line. The frame is built
		/// from the line direction, that direction crossed with the plane normal, and the plane
		/// normal, then combined with RotationX(0, 1). The triangles lie in local y = 0, with x
		/// from -2 to 2 and z from -0.25 to 0.25. t1 and t2 split this rectangle along one diagonal
		/// and t3 and t4 along the other, so it is covered twice.
		/// </summary>
		protected Triangle3List CreateTrianglesFromLine(Line3 l3, PlanePN plane, Vector3 point) {
			Triangle3List l=new Triangle3List();
			
			Vector3 origin=l3.PerpendicularPoint(point);

			Vector3 n=Vector3.Normalize(l3.p2-l3.p1); // normal vector
			Vector3 w=Vector3.CrossProduct(n, plane.Normal); // width

			Matrix4 m=new Matrix4();
			m.SetCoordinateSystem(origin,n, w,plane.Normal);

			m=Matrix4.RotationX(0, 1)*m;

			Triangle3 t1 = new Triangle3(
				new Vector3(-2, 0, -0.25),
				new Vector3(2, 0, -0.25),
				new Vector3(2, 0, 0.25)
				);

			Triangle3 t2 = new Triangle3(
				new Vector3(2, 0, 0.25),
				new Vector3(-2, 0, 0.25),
				new Vector3(-2, 0, -0.25)
				);

			Triangle3 t3 = new Triangle3(
				new Vector3(2, 0, -0.25),
				new Vector3(2, 0, 0.25),
				new Vector3(-2, 0, 0.25)
				);

			Triangle3 t4 = new Triangle3(
				new Vector3(-2, 0, 0.25),
				new Vector3(2, 0, -0.25),
				new Vector3(-2, 0, -0.25)
				);

			t1.Transform(m);
			t2.Transform(m);
			t3.Transform(m);
			t4.Transform(m);

			l.Add(t1);
			l.Add(t2);
			l.Add(t3);
			l.Add(t4);

			return l;
		}


		/// <summary>
		/// the currentpoint depends on a object. if we are moving from one object to another,
		/// the new currentpoint should be the old one (moved 'a' -wards)
		/// otherwise the tool will be stuck. always check snapinfo if its a 3D object. if no return
		/// just the currentpoint
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
		internal Vector3 SnapOnCurrentView(double a) {

			SnapInfo mySnapInfo=snapInfo;

			// pretty shure that viewmap is a viewmap3d if somethings snapped ...
			if( mySnapInfo != null && mySnapInfo.ViewMap is ViewMap3D  ) {

				// Only the first entry with a plane counts. The view ray through currentPoint's
				// screen position is intersected with that plane, and the hit is moved a units
				// along the normalized view direction: with a = 0.5 and direction (0,0,-2), a hit
				// at (0,0,0) becomes (0,0,-0.5). A parallel ray, a non-3D view or no snapped plane
				// gives a copy of currentPoint.
				for(int i=0; i<mySnapInfo.Count; i++) {
					if( mySnapInfo[i].SnapPlane != null ) {
						Plane p=mySnapInfo[i].SnapPlane;
						Vector3 norm=p.Normal.Clone() as Vector3;
						Vector3 ptc=mySnapInfo[i].SnapPointWC.Clone() as Vector3;
				
						// this one is here only on ptc
						PlanePN pn=new PlanePN(ptc, norm);

						Point pt=CurrentViewMap.WCtoDC(currentPoint);
						Ray r=(CurrentViewMap as ViewMapGeo).GetViewRay(pt);

						Vector3 p1=pn.Intersection(r.origin, r.origin+r.direction);
						if( p1 != null ) {
							return p1+Vector3.Normalize(r.direction)*a;
						}else {
							// if rayViewDirection and plane are parallel,
							// we just can take the one we have .... (isnt it nice?)
							return new Vector3(currentPoint);
						}
					}
				}
			}

			return new Vector3(currentPoint);
		}
	
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap) {
			base.ModifyCursorOnReplace (viewMap);
			Trace.WriteLine("ToolNestable.ModifyCursorOnReplace");
		}

		public override Tool.Result Finish(bool aborted) {
			// The base result is passed through unchanged.
			Result aResult = base.Finish(aborted);			// atResult.OK or Cancel
			if( !aborted ) {									// if not aborted...
				ToolEventSenderArgs tesa = new ToolEventSenderArgs(null);			// empty selection
				FireOnFinishEvent(this, tesa);	// raise the call OnFinish(tool)
			}
			return aResult;						// result
		}

		/// <summary>
		/// Raises this, when this tool comes to be activated
		/// </summary>
		public override void OnActivate() {
			base.OnActivate ();
			ToolEventSenderArgs tesa = new ToolEventSenderArgs(null);
			fireOnActivateEvent(this, tesa);
		}

		public override void OnDeactivate(Result result) {
			base.OnDeactivate (result);

			ToolEventSenderArgs tesa = new ToolEventSenderArgs(null);
			fireOnDeactivateEvent(this, tesa);
		}

		/// <summary>
		/// Runs when a sub-tool returns. Derived tools such as ToolBeamSelect call this first and
		/// then read resultingObject.
		/// </summary>
		public override void OnDataReceived(Result result) {
			base.OnDataReceived (result);
			ToolEventSenderArgs tesa = new ToolEventSenderArgs(null);
			fireOnDataReceivedEvent(this, tesa);
		}

		/// <summary>
		/// Leaving the view is ignored and the tool keeps running.
		/// </summary>
		public override Result OnMouseLeave(object sender, EventArgs e, IViewMapGeo viewMap) {
			return Result.Continue;
		}

		public override Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu) {
			// All views are redrawn before the base handling of the release.
			this.UpdateAllViews(ViewUpdateReason.ToolAction);
			return base.OnMouseUp (sender, e, viewMap, contextMenu);
		}

		/// <summary>
		/// The tool that started this one reads it back as resultingObject in OnDataReceived.
		/// ToolBeamSelect passes the returned Result.Return to ToolStack.Pop or returns it from its
		/// key handler.
		/// </summary>
		protected Result LeaveObject() {
			ResultingObject = this;
			return Result.Return;
		}

		public int SelectionCount {
			get {
				return selectionCount;
			}
			set {
				selectionCount = value;
			}
		}

		public bool ShiftSelectionActive {
			get {
				return shiftSelectionActive;
			}
			set {
				shiftSelectionActive = value;
			}
		}

		/// <summary>
		/// True for every count except 1, so unlimited (0) also counts as multi-selection.
		/// </summary>
		internal bool IsMultiSelection {
			get {
				if( SelectionCount == 1 ) {
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Only a count of 0 means no limit.
		/// </summary>
		internal bool IsUnlimitedSelection {
			get {
				if( SelectionCount == 0 ) {
					return true;
				}
				return false;
			}
		}

		public int Step {
			get {
				return step;
			}
			set {
				step = value;
			}
		}

		public ToolNestable Parent {
			get {
				return parent;
			}
			set {
				parent = value;
			}
		}

		public delegate void OnFinishEventHandler(object sender, ToolEventSenderArgs args);
		public delegate void OnActivateEventHandler (object sender, ToolEventSenderArgs args);
		public delegate void OnDeactivateEventHandler (object sender, ToolEventSenderArgs args);
		public delegate void OnDataReceivedEventHandler (object sender,  ToolEventSenderArgs args);
		public delegate void OnSelectedObjectEventHandler(object sender, ToolEventSenderArgs args);
	}
}
