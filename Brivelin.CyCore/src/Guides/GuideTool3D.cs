/*
 * Lets the user place 3D guide lines in a 3D view by clicking, with the placement rule chosen by
 * an enter mode. Each accepted click reaches TransferPoint, which locks the tool to the first 3D
 * view map clicked and hands the point to one handler per mode. Each handler fills p1 and p2 and
 * calls insertGuide, which builds a BGuide3D and inserts it into the document under the undo text.
 * Plane-based modes need referencePlane, which arrives through OnDataReceived from a
 * ToolChoosePlane that DisableReferencePlaneConstraint pushes after each guide; some of these
 * modes also need an edge taken from the last snap info. GuideToolData holds the distance and
 * remember flag for the parallel-distance dialog, loads and saves them as configuration defaults,
 * and serializes them with version-dependent reading.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyCore.Guides {
	public class GuideTool3D : ToolNPoints {
		/// <summary>
		/// Guide endpoints passed to BGuide3D by insertGuide. Axis and two-point modes copy into
		/// the existing objects, while edge and plane modes assign other vectors and set both to
		/// null after inserting.
		/// </summary>
		private Vector3 p1 = new Vector3();
		private Vector3 p2 = new Vector3();
		/// <summary>
		/// Selects which handler TransferPoint calls and which prompt SetStatusbarText shows.
		/// </summary>
		private BGuide3D.EnterMode enterMode;
		private readonly ViewMan3D startViewMan;
		/// <summary>
		/// Plane chosen through ToolChoosePlane. It is null until OnDataReceived delivers one and
		/// is reset to null after each plane-mode guide, so plane modes ignore clicks in between.
		/// </summary>
		private Plane referencePlane;

		/// <summary>
		/// Edge taken from the snap info by SearchReferenceLine. Its direction orients parallel
		/// guides and its projection point anchors orthogonal and distance guides.
		/// </summary>
		private Line3 referenceLine;
		/// <summary>
		/// Dialog data for the parallel distance, loaded from configuration defaults in the
		/// constructor.
		/// </summary>
		private GuideToolData toolData;

		/// <summary>
		/// Starts with no reference plane or line. The guide type is made visible in the active
		/// view, and the cursor is created last, after the fields it is given access to are set.
		/// </summary>
		public GuideTool3D(Document doc, BFoil foil, string undoText, BGuide3D.EnterMode enterMode): base(doc, foil, undoText, null, ExclusiveMode.Exclusive, 3) {
			restrictToWorkingPlane = false;
			this.enterMode = enterMode;
			startViewMan = StartViewMap.ViewMan as ViewMan3D;
			referencePlane = null;
			referenceLine = null;
			EnsureVisibiliy(Application.ActiveView, typeof(BGuide3D));
			toolData = new GuideToolData();
			toolData.ReadDefaults(new CyDialogDefaultsEventArgs(toolData, false));
			CreateCursor();
		}

		/// <summary>
		/// Clears the cursor from all views, then inserts a guide through p1 and p2 on the start
		/// view map; isInfinte chooses an endless line over a segment between the points.
		/// </summary>
		private void insertGuide(bool isInfinte) {
			UpdateAllViews(ViewUpdateReason.ClearCursor);
			BGuide3D o = new BGuide3D(document, startViewMap as ViewMap3D, p1, p2, isInfinte, referencePlane);
			document.Insert(o, foil, undoText);
		}

		/// <summary>
		/// Pops this tool with Abort, so a pending first point never becomes a guide.
		/// </summary>
		public override void Menu_CancelClick(Object sender, System.EventArgs e) {
			UpdateAllViews(ViewUpdateReason.ClearCursor);
			document.ToolStack.Pop(Result.Abort);
		}

		/// <summary>
		/// Virtual so that a subclass can supply a different cursor; the constructor calls it.
		/// </summary>
		public virtual void CreateCursor() {
			cursor = new CursorGuide3D(this);
		}

		/// <summary>
		/// Takes the first Line snap whose endpoints are not near-equal and copies it into a new
		/// Line3. Count is reset on every search, so the click that picks the edge only chooses it,
		/// and the guide needs a later click. Once an edge is found, the method returns early and
		/// leaves Count alone.
		/// </summary>
		private void SearchReferenceLine(Vector3 wcPoint) {
			if (referenceLine != null) { //if already found, don't search again
				return;
			}
			SnapData snap;//search first line in the snap info
			SnapInfo snapInfo = lastSnapInfo;
			if (snapInfo != null && snapInfo.Count > 0) {
				for (int i = 0; i < snapInfo.Count; i++) {
					snap = snapInfo[i];
					if (snap.Type == SnapData.SnapType.Line && snap.SnapLineWC != null && !snap.SnapLineWC.p1.NearEqual(snap.SnapLineWC.p2)) {
						referenceLine = new Line3(snap.SnapLineWC.p1, snap.SnapLineWC.p2);
						break;
					}
				}
			}
			Count = 0;
		}

		/// <summary>
		/// Returns the point on referencePlane for a click, or null. When there is snap info, the
		/// snapped point is moved back along the normal by GetDistance. For example, with plane z =
		/// 0, normal (0,0,1) and a distance of 3 for (1,2,3), the result is (1,2,0).
		/// </summary>
		private Vector3 ProjectToReferencePlane(Vector3 wcPoint) {
			Vector3 wcPointCorrected = null;
			SnapInfo snapInfo = lastSnapInfo;
			if (snapInfo != null && snapInfo.Count > 0) {
				wcPointCorrected = new Vector3(wcPoint); //copy point
				double distance = referencePlane.GetDistance(wcPointCorrected);
				wcPointCorrected -= referencePlane.Normal * distance; //project to plane
			}
			// Without snap info, the point is turned into device coordinates and a view ray is
			// cast through it. The result sits 0.01 short of the ray's hit on the plane; a miss
			// leaves null, and callers then ignore the click.
			if (wcPointCorrected == null) {
				Point dcPoint = CurrentViewMap.WCtoDC(wcPoint);
				Ray viewRay = (CurrentViewMap as ViewMapGeo).GetViewRay(dcPoint);
				IntersectResult intersect = viewRay.IntersectsPlane(referencePlane);
				if (intersect.Hit) {
					wcPointCorrected = viewRay.origin + viewRay.direction*(intersect.Distance - 0.01);
				}
			}
			return wcPointCorrected;
		}

		/// <summary>
		/// Endless guide parallel to X through the click. For example, (3,4,5) gives p1 (0,4,5) and
		/// p2 (1,4,5).
		/// </summary>
		private void modeAxisX(Vector3 wcPoint) {
			p1.CopyValuesFrom(wcPoint);
			p1.x = 0;
			p2.CopyValuesFrom(wcPoint);
			p2.x = 1;
			insertGuide(true);
		}

		/// <summary>
		/// Same pattern along Y, varying only y between 0 and 1.
		/// </summary>
		private void modeAxisY(Vector3 wcPoint) {
			p1.CopyValuesFrom(wcPoint);
			p1.y = 0;
			p2.CopyValuesFrom(wcPoint);
			p2.y = 1;
			insertGuide(true);
		}

		/// <summary>
		/// Same pattern along Z, varying only z between 0 and 1.
		/// </summary>
		private void modeAxisZ(Vector3 wcPoint) {
			p1.CopyValuesFrom(wcPoint);
			p1.z = 0;
			p2.CopyValuesFrom(wcPoint);
			p2.z = 1;
			insertGuide(true);
		}

		/// <summary>
		/// On the first point, both ends store it. The next click updates p2, inserts an endless
		/// guide and clears Points and Count, so the following click starts a new pair.
		/// </summary>
		private void modeTwoPointsEndless(Vector3 wcPoint) {
			if (this.Count == 1) {//first click just copies point
				p1.CopyValuesFrom(wcPoint);
				p2.CopyValuesFrom(wcPoint);
			} else {//second click copies point and inserts new guide
				p2.CopyValuesFrom(wcPoint);
				insertGuide(true);
				this.Points.Clear();
				this.Count = 0;
			}
		}

		/// <summary>
		/// Same two-click flow as the endless variant, but the guide is a segment between the two
		/// points.
		/// </summary>
		private void modeTwoPoints(Vector3 wcPoint) {
			if (this.Count == 1) {//first click just copies point
				p1.CopyValuesFrom(wcPoint);
				p2.CopyValuesFrom(wcPoint);
				return;
			}
			//second click copies point and inserts new guide
			p2.CopyValuesFrom(wcPoint);
			insertGuide(false);
			this.Points.Clear();
			this.Count = 0;
		}

		/// <summary>
		/// p1 and p2 take the snap line's own vectors rather than copies and are set to null once
		/// the guide is inserted. If there is no Line snap, the click does nothing.
		/// </summary>
		private void modeAutoEdge(Vector3 wcPoint) {
			SnapData snap;//search first line in the snap info
			SnapInfo snapInfo = lastSnapInfo;
			if (snapInfo != null && snapInfo.Count > 0) {
				for (int i = 0; i < snapInfo.Count; i++) {
					snap = snapInfo[i];
					if (snap.Type == SnapData.SnapType.Line) {
						p1 = snap.SnapLineWC.p1;
						p2 = snap.SnapLineWC.p2;
						insertGuide(true);
						p1 = null;
						p2 = null;
						this.Count = 0;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Needs a plane and an edge. Once both exist, a click is projected onto the plane and an
		/// endless guide runs through it in the edge's direction. For example, edge (0,0,0)-(4,0,0)
		/// gives dir (1,0,0), and p (2,3,0) gives p1 (3,3,0) and p2 (1,3,0).
		/// </summary>
		private void modeParallelEdgePlane(Vector3 wcPoint) {
			if (referencePlane == null) {// need a reference plane
				return;
			}
			SearchReferenceLine(wcPoint);
			if (referenceLine == null) {// need a reference line
				return;
			}
			if (this.Count > 0) {
				Vector3 p = ProjectToReferencePlane(wcPoint); //p is first Point, project it to plane
				if (p == null) {
					return;
				}
				Vector3 dir = referenceLine.p2 - referenceLine.p1;
				dir.Normalize();
				p1 = p + dir;
				p2 = p - dir;
				insertGuide(true);

				// Start new guide session
				p1 = null;
				p2 = null;
				DisableReferencePlaneConstraint();
			}
		}

		/// <summary>
		/// Like the parallel mode, but the guide sits at a set distance from the edge, entered in a
		/// dialog or taken from the stored value.
		/// </summary>
		private void modeParallelEdgePlaneDistance(Vector3 wcPoint) {
			if (referencePlane == null) {// need a reference plane
				return;
			}
			SearchReferenceLine(wcPoint);
			if (referenceLine == null) {// need a reference line
				return;
			}
			if (this.Count > 0) {
				Vector3 p = ProjectToReferencePlane(wcPoint); //p is first Point, project it to plane
				if (p == null) {
					return;
				}
				Vector3 pLine = referenceLine.Project(p);

				// Without the remember flag, the dialog is pre-filled with the clicked distance;
				// with it, the last distance is kept.
				if (!toolData.RememberDistance) {
					toolData.ParallelDistance = p.GetDistanceTo(pLine);
				}
				// Captured before the dialog so that unchecking the flag inside the dialog can be
				// detected.
				bool remember = toolData.RememberDistance;
				DialogResult res = DialogResult.OK;
				// Holding exactly Ctrl alone skips the dialog; res stays OK, so the current
				// distance is used.
				if (Control.ModifierKeys != Keys.Control) {
					res = toolData.ShowDialog();
				}
				if (res == DialogResult.OK) {
					// If the user turned remembering off, no guide is placed and only Count
					// resets. Plane and edge are kept, so the next click measures its distance
					// afresh.
					if (remember && !toolData.RememberDistance) {
						//restart guidetool
						this.Count = 0;
						return; //<<<<<<<<<< quit, no further action required
					}
					// Moves p along the perpendicular from the edge to the chosen distance. For
					// example, pLine (2,0,0), p (2,3,0) and distance 5 give (2,5,0), and with an X
					// edge the guide passes through (3,5,0) and (1,5,0).
					Vector3 pDistance = (p - pLine);
					pDistance.Normalize();
					p = pLine + (pDistance * toolData.ParallelDistance);
					Vector3 dir = referenceLine.p2 - referenceLine.p1;
					dir.Normalize();
					p1 = p + dir;
					p2 = p - dir;
					insertGuide(true);
				}
				// Start new guide session
				if (Control.ModifierKeys != Keys.Control && res == DialogResult.OK) {
					toolData.WriteDefaults(new CyDialogDefaultsEventArgs(toolData, true));
				}
				p1 = null;
				p2 = null;
				DisableReferencePlaneConstraint();
			}
		}

		/// <summary>
		/// After projection onto the plane, the first point is stored as p1. A later click becomes
		/// p2 and inserts an endless guide.
		/// </summary>
		private void modeTwoPointsEndlessPlane(Vector3 wcPoint) {
			if (referencePlane == null) {// need a reference plane
				return;
			}
			if (this.Count > 0) {
				Vector3 p = ProjectToReferencePlane(wcPoint); //p is first Point, project it to plane
				if (p == null) {
					return;
				}
				if (this.Count == 1) {//first click just copies point
					p1 = p;
				} else {//second click copies point and inserts new guide
					p2 = p;
					insertGuide(true);
					// Start new guide session
					p1 = null;
					p2 = null;
					DisableReferencePlaneConstraint();
				}
			}
		}

		/// <summary>
		/// Ends a plane session by clearing Count, edge and plane, then pushes ToolChoosePlane. Its
		/// result comes back through OnDataReceived, and every plane mode calls this after
		/// inserting.
		/// </summary>
		private void DisableReferencePlaneConstraint() {
			this.Count = 0;
			referenceLine = null;
			referencePlane = null;
			Tool choosePlaneTool = new ToolChoosePlane(this.Document, Foil, ResourceHelper.GetString("strPolygon"));
			this.Document.ToolStack.Push(choosePlaneTool, true);
		}

		/// <summary>
		/// Guide from the projected click to its projection on the edge, so it crosses the edge at
		/// a right angle. It is skipped when the click lies on the edge, because both points would
		/// coincide.
		/// </summary>
		private void modeOrthogonalPlane(Vector3 wcPoint) {
			if (referencePlane == null) {// need a reference plane
				return;
			}
			SearchReferenceLine(wcPoint);
			if (referenceLine == null) {// need a reference line
				return;
			}
			if (this.Count > 0) {
				Vector3 p = ProjectToReferencePlane(wcPoint); //p is first Point, project it to plane
				if (p == null) {
					return;
				}
				Vector3 pLine = referenceLine.Project(p);
				if (!p.NearEqual(pLine)) {
					p1 = p;
					p2 = pLine;
					insertGuide(true);
					// Start new guide session
					p1 = null;
					p2 = null;
					DisableReferencePlaneConstraint();
				}
			}
		}

		/// <summary>
		/// Axis is normal × X, which lies in the plane. For example, normal (0,0,1) gives (0,1,0).
		/// If the normal is parallel to X, the product vanishes and Y is used; if both vanish, the
		/// click is ignored.
		/// </summary>
		private void modeVerticalPlane(Vector3 wcPoint) {
			if (referencePlane == null) { // need a reference plane
				return;
			}
			if (this.Count > 0) {
				Vector3 p = ProjectToReferencePlane(wcPoint); //p is first Point, project it to plane
				if (p == null) {
					return;
				}
				Vector3 axis = Vector3.CrossProduct(referencePlane.Normal, Vector3.unitX);
				if (axis.Normalize() < double.Epsilon) {
					axis = Vector3.CrossProduct(referencePlane.Normal, Vector3.unitY);
					if (axis.Normalize() < double.Epsilon) {
						return;
					}
				}
				p1 = p;
				p2 = (p + axis);
				insertGuide(true);
				// Start new guide session
				p1 = null;
				p2 = null;
				DisableReferencePlaneConstraint();
			}
		}

		/// <summary>
		/// Axis is normal × Z. For example, normal (0,1,0) gives (1,0,0). The fallback is X when
		/// the normal is parallel to Z.
		/// </summary>
		private void modeHorizontalPlane(Vector3 wcPoint) {
			if (referencePlane == null) { // need a reference plane
				return;
			}
			if (this.Count > 0) {
				Vector3 p = ProjectToReferencePlane(wcPoint); //p is first Point, project it to plane
				if (p == null) {
					return;
				}
				Vector3 axis = Vector3.CrossProduct(referencePlane.Normal, Vector3.unitZ);
				if (axis.Normalize() < double.Epsilon) {
					axis = Vector3.CrossProduct(referencePlane.Normal, Vector3.unitX);
					if (axis.Normalize() < double.Epsilon) {
						return;
					}
				}
				p1 = p;
				p2 = (p + axis);
				insertGuide(true);
				// Start new guide session
				p1 = null;
				p2 = null;
				DisableReferencePlaneConstraint();
			}
		}

		/// <summary>
		/// Clicks outside a 3D view, or in a 3D view other than the first one used, are ignored
		/// while the tool keeps running. The base call runs before dispatch so the point is
		/// recorded before handlers read Count. The method always returns GoOn; the tool ends
		/// through Escape or Cancel.
		/// </summary>
		protected override Result TransferPoint(Vector3 point) {
			//Exit conditions
			if (!(this.CurrentViewMap is ViewMap3D)) { //hit not in 3D view
				return Result.GoOn;
			}
			//get start plane
			if (this.startViewMap == null) {
				// The first clicked 3D view map becomes the start view map for every later click
				// and guide.
				startViewMap = this.CurrentViewMap as ViewMap3D;
			}
			if (startViewMap == null || this.startViewMap != this.CurrentViewMap) {//cross plane
				return Result.GoOn;
			}

			base.TransferPoint(point);

			//do action
			switch (enterMode) {
				case BGuide3D.EnterMode.AxisX:
					modeAxisX(point);
					break;
				case BGuide3D.EnterMode.AxisY:
					modeAxisY(point);
					break;
				case BGuide3D.EnterMode.AxisZ:
					modeAxisZ(point);
					break;
				case BGuide3D.EnterMode.TwoPoints:
					modeTwoPoints(point);
					break;
				case BGuide3D.EnterMode.TwoPointsEndless:
					modeTwoPointsEndless(point);
					break;
				case BGuide3D.EnterMode.AutoEdge:
					modeAutoEdge(point);
					break;
				case BGuide3D.EnterMode.ParallelEdgePlane:
					modeParallelEdgePlane(point);
					break;
				case BGuide3D.EnterMode.ParallelEdgePlaneDistance:
					modeParallelEdgePlaneDistance(point);
					break;
				case BGuide3D.EnterMode.TwoPointsEndlessPlane:
					modeTwoPointsEndlessPlane(point);
					break;
				case BGuide3D.EnterMode.OrthogonalPlane:
					modeOrthogonalPlane(point);
					break;
				case BGuide3D.EnterMode.VerticalPlane:
					modeVerticalPlane(point);
					break;
				case BGuide3D.EnterMode.HorizontalPlane:
					modeHorizontalPlane(point);
					break;
			}

			// Continue
			return Result.GoOn;
		}

		public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap) {
			Result result = base.OnKeyDown(sender, e, viewMap);

			// Exit
			if (e.KeyCode == Keys.Escape) {
				// Escape ends the tool with Done, whatever the base handler returned.
				return Result.Done;
			}
			return result;
		}

		/// <summary>
		/// The prompt follows what the mode's handler is waiting for: a plane first, then an edge,
		/// then a point.
		/// </summary>
		public override void SetStatusbarText() {
			switch (enterMode) {
				case BGuide3D.EnterMode.AxisX:
				case BGuide3D.EnterMode.AxisY:
				case BGuide3D.EnterMode.AxisZ:
					Application.StatusbarText = ResourceHelper.GetString("strGuidePlaceLine");
					break;
				case BGuide3D.EnterMode.TwoPoints:
				case BGuide3D.EnterMode.TwoPointsEndless:
					// A count of 1 means the first point is stored and the second is expected.
					if (this.Count == 1) {
						Application.StatusbarText = ResourceHelper.GetString("strGuideEnterPoint2");
					} else {
						Application.StatusbarText = ResourceHelper.GetString("strGuideEnterPoint1");
					}
					break;
				case BGuide3D.EnterMode.AutoEdge:
					Application.StatusbarText = ResourceHelper.GetString("strGuideEnterEdge");
					break;
				case BGuide3D.EnterMode.ParallelEdgePlane:
				case BGuide3D.EnterMode.ParallelEdgePlaneDistance:
					if (referencePlane == null) {
						Application.StatusbarText = ResourceHelper.GetString("strGuideEnterPlane");
					} else if (referenceLine == null) {
						Application.StatusbarText = ResourceHelper.GetString("strGuideEnterEdge");
					} else {
						Application.StatusbarText = ResourceHelper.GetString("strGuidePlaceLine");
					}
					break;
				case BGuide3D.EnterMode.TwoPointsEndlessPlane:
					if (referencePlane == null) {
						Application.StatusbarText = ResourceHelper.GetString("strGuideEnterPlane");
					} else if (this.Count == 1) {
						Application.StatusbarText = ResourceHelper.GetString("strGuideEnterPoint2");
					} else {
						Application.StatusbarText = ResourceHelper.GetString("strGuideEnterPoint1");
					}
					break;
				case BGuide3D.EnterMode.OrthogonalPlane:
				case BGuide3D.EnterMode.VerticalPlane:
				case BGuide3D.EnterMode.HorizontalPlane:
					if (referencePlane == null) {
						Application.StatusbarText = ResourceHelper.GetString("strGuideEnterPlane");
					} else {
						Application.StatusbarText = ResourceHelper.GetString("strGuidePlaceLine");
					}
					break;
			}
		}

		public Vector3 P1 {
			get {
				return p1;
			}
			set {
				p1 = value;
			}
		}

		public Vector3 P2 {
			get {
				return p2;
			}
			set {
				p2 = value;
			}
		}

		public BGuide3D.EnterMode EnterMode {
			get {
				return enterMode;
			}
			set {
				enterMode = value;
			}
		}

		public ViewMan3D StartViewMan {
			get {
				return startViewMan;
			}
		}

		public Plane ReferencePlane {
			get {
				return referencePlane;
			}
		}

		public Line3 ReferenceLine {
			get {
				return referenceLine;
			}
		}

		public GuideToolData ToolData {
			get {
				return toolData;
			}
		}

		/// <summary>
		/// Receives the plane from ToolChoosePlane; any other result keeps the current
		/// referencePlane. The constraint stack is then replaced by a single plane constraint on
		/// referencePlane.
		/// </summary>
		public override void OnDataReceived(Result result) {
			if (resultingObject is Plane) {
				referencePlane = resultingObject as Plane;
			}
			base.OnDataReceived(result);
			ToolConstraintStack.Clear();
			ToolConstraintStack.Push(new ToolConstraintPlane(referencePlane));
		}
	}

	/// <summary>
	/// DataVersion 3 is set in the constructor. The serialization constructor reads
	/// RememberDistance only when DataVersion is above 2.
	/// </summary>
	[Serializable, ClassVersion(3)]
	public class GuideToolData : CyDialogData, ICyDialogDefaultsProvider {
		private double parallelDistance;
		private bool rememberDistance;

		public GuideToolData() : base() {
			DataVersion = 3;
			parallelDistance = 1.0;
		}

		/// <summary>
		/// Copy constructor used by Clone.
		/// </summary>
		public GuideToolData(GuideToolData source) : base(source) {
			source.CopyValuesTo(this);
		}

		/// <summary>
		/// Data with DataVersion 2 or lower has no RememberDistance entry, so the flag stays false.
		/// </summary>
		public GuideToolData(SerializationInfo info, StreamingContext context) : base(info, context) {
			parallelDistance = (double)info.GetValue("ParallelDistance", typeof(double));
			if (DataVersion <= 2) {
				return;
			}

			rememberDistance = info.GetBoolean("RememberDistance");
		}

		private void CopyValuesTo(GuideToolData destination) {
			destination.parallelDistance = parallelDistance;
			destination.rememberDistance = rememberDistance;
		}

		public double ParallelDistance {
			get {
				return parallelDistance;
			}
			set {
				parallelDistance = value;
			}
		}

		public bool RememberDistance {
			get {
				return rememberDistance;
			}
			set {
				rememberDistance = value;
			}
		}

		public override Type DialogType {
			get {
				return typeof(GuideDistanceDialog);
			}
		}

		public override string DialogTitle {
			get {
				return ResourceHelper.GetString("strGuideLineParallel");
			}
		}

		/// <summary>
		/// Null throws, the same instance is a no-op, and another type throws. Otherwise the
		/// private overload copies both fields.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination) {
			//Sanity checks
			if (ReferenceEquals(destination, null)) {
				throw new BaseArgumentNullException("destination");
			}
			if (ReferenceEquals(destination, this)) {
				return;
			}
			GuideToolData destData = destination as GuideToolData;
			if (destData == null) {
				throw new BaseInvalidOperationException("Copy values to object with wrong type.");
			}
			CopyValuesTo(destData);
		}

		/// <summary>
		/// A missing ParallelDistance resets it to 1.0, while a missing RememberDistance keeps the
		/// current value. A null category changes nothing, and the method always returns false.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
			CyConfigCategory configCategory = eventArgs.ConfigCategory;
			if (configCategory != null) {
				CyConfigOption configOption = configCategory.Options["RememberDistance"];
				if (configOption != null && configOption.Value != null) {
					rememberDistance = (bool)configOption.Value;
				}
				configOption = configCategory.Options["ParallelDistance"];
				if (configOption != null && configOption.Value != null) {
					parallelDistance = (double)configOption.Value;
				} else {
					parallelDistance = 1.0;
				}
			}
			return false;
		}

		/// <summary>
		/// Stores both values and returns the result of PersistChanges. A null category writes
		/// nothing and returns false.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
			CyConfigCategory configCategory = eventArgs.ConfigCategory;
			if (configCategory == null) {
				//Nothing to do, because configuration category has not been specified
				return false;
			}
			CyConfigOption configOption = configCategory.Options["ParallelDistance", true];
			if (configOption != null) {
				configOption.Value = parallelDistance;
			}
			configOption = configCategory.Options["RememberDistance", true];
			if (configOption != null) {
				configOption.Value = rememberDistance;
			}
			return configCategory.Configuration.PersistChanges();
		}

		/// <summary>
		/// Both keys are always written, so saved data is read back through the version-3 path.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("ParallelDistance", parallelDistance);
			info.AddValue("RememberDistance", rememberDistance);
		}

		public override object Clone() {
			return new GuideToolData(this);
		}
	}
}
