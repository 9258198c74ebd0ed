/*
 * A drag tool that moves one hook of an object's geometry and applies the outcome as a reshape of
 * that object in the document. The hook information and index, given by the caller, fix which
 * point moves: a bare point, endpoint p1 or p2 of a line, a rectangle hook, or a polygon vertex.
 * On transfer, a copy of the geometry gets the hook shifted by the cursor's offset. Both positions
 * are first projected onto the object's reshape plane or flattened to z = 0 in top view, and
 * optionally constrained to keep the aspect ratio. The status bar shows the same offset, computed
 * by a parallel method that builds no geometry.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools {
	public class ToolReshapeObject : Tool {
		#region Fields

		private readonly ViewMap2D.HookInformation mHookInformation;
		private readonly Int32 mHookIndex = -1;

		#endregion

		#region Constructors

		/// <summary>
		/// Throws on null hook information or a negative index. The index must also fit the
		/// geometry, since polygon vertices and rectangle hooks are looked up with it directly.
		/// Points stay bound to the view map in which the drag began.
		/// </summary>
		public ToolReshapeObject(Document doc, BFoil foil, ViewMap2D.HookInformation hookInformation, Int32 index, String undoText)
			: base(doc, foil, undoText, null, ExclusiveMode.Exclusive) {
			if (hookInformation == null)
				throw new BaseArgumentNullException("hookInformation");
			if (index < 0)
				throw new BaseIndexOutOfRangeException("index");

			this.restrictToWorkingPlane = false;
			this.restrictToStartViewMap = true;

			this.mHookInformation = hookInformation;
			this.mHookIndex = index;

			this.cursor = new CursorReshapeObject(this, hookInformation, this.mHookIndex);
		}

		#endregion

		#region Methods

		public override Tool.Result Finish(Boolean aborted) {
			return base.Finish(aborted);
		}

		/// <summary>
		/// A null geometry or an exception aborts the tool. Otherwise the document reshapes the
		/// object from its old geometry to the new one, and the tool is done after this single
		/// point.
		/// </summary>
		protected override Result TransferPoint(Vector3 point) {
			base.TransferPoint(point);

			try {
				// replace point at point index
				IGeo3D newGeometry = ComputeGeometryFromPoint(point);
				if (newGeometry == null)
					return Result.Abort;

				// create event and reshape object
				BaseObjectEventDataReshaped eventData = new BaseObjectEventDataReshaped(this.mHookInformation.geometry, newGeometry);
				this.document.ReshapeObject(this.mHookInformation.baseObject, eventData, true);
			}
			catch (Exception e) {
				Logging.Log(this, "TransferPoint", e, LoggingType.Error);
				return Result.Abort;
			}

			return Result.Done;
		}

		/// <summary>
		/// Shows dx, dy, dz and the length of the hook's offset in the default length unit. The
		/// text is empty while no offset can be computed.
		/// </summary>
		public override void SetStatusbarText() {
			Vector3 diff = ComputeNextHookPointDifference(this.currentPoint);
			if (diff == null) {
				Application.StatusbarText = String.Empty;
				return;
			}

			Unit unit = Application.DefaultLengthUnit;
			Application.StatusbarText = String.Format("{0}: dx: {1}, dy: {2}, dz: {3};  {4}: {5})",
				ResourceHelper.GetString("strStatusReshapeObject"),
				unit.FormatValue(diff.x, false), unit.FormatValue(diff.y, false), unit.FormatValue(diff.z, false),
				ResourceHelper.GetString("strStatusToolDistance"),
				unit.FormatValue(diff.Length, false)
				);
		}

		#endregion

		#region Properties

		public ViewMap2D.HookInformation HookInformation {
			get { return this.mHookInformation; }
		}

		public Int32 HookIndex {
			get { return this.mHookIndex; }
		}

		/// <summary>
		/// Read from the live keyboard state on each access, so the result follows the Shift key as
		/// it is at that moment.
		/// </summary>
		public Boolean KeepAspectRatio {
			get {
				// generally: when shift is held down, move both points with the same amount
				Boolean keepAspect = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

				// circles: always keep aspect ratio
				if (this.mHookInformation.baseObject is BaseCircle)
					keepAspect = true;

				return keepAspect;
			}
		}

		#endregion

		#region Non-Public Methods

		/// <summary>
		/// Works on a copy (basis) of the hook geometry. newHookPoint refers to the moving point
		/// inside that copy, so translating it changes the copy, while the original stays unchanged
		/// as the old geometry for the reshape event.
		/// </summary>
		private IGeo3D ComputeGeometryFromPoint(Vector3 point) {
			if ((point == null) || (this.mHookInformation == null))
				return null;

			ViewMan2D viewMan2D = this.startViewMap.ViewMan as ViewMan2D;
			if (viewMan2D == null)
				return null;

			IReshapeable reshapeable = this.mHookInformation.baseObject as IReshapeable;
			Plane reshapePlane = null;
			if (reshapeable != null)
				reshapePlane = reshapeable.ReshapePlane;

			Vector3 pointWhereHookWas;
			Vector3 newHookPoint;
			IGeo3D basis;

			// A bare point is its own hook, and the index plays no part here.
			if (this.mHookInformation.geometry is Vector3) {
				Vector3 hookInformationPoint = this.mHookInformation.geometry as Vector3;
				Vector3 newHookInformationPoint = new Vector3(hookInformationPoint);
				pointWhereHookWas = hookInformationPoint;
				newHookPoint = newHookInformationPoint;
				basis = newHookInformationPoint;
			}
			else if (this.mHookInformation.geometry is Line3) {
				Line3 line = this.mHookInformation.geometry as Line3;
				Line3 newLine = new Line3(line);
				// Index 0 picks p1, and any other index picks p2.
				pointWhereHookWas = this.mHookIndex == 0 ? line.p1 : line.p2;
				newHookPoint = this.mHookIndex == 0 ? newLine.p1 : newLine.p2;
				basis = newLine;
			}
			else if (this.mHookInformation.geometry is Rect3) {
				Rect3 rect = this.mHookInformation.geometry as Rect3;
				Rect3 newRect = new Rect3(rect);
				pointWhereHookWas = rect.GetHookPoint(this.mHookIndex);
				newHookPoint = newRect.GetHookPoint(this.mHookIndex);
				basis = newRect;
			}
			else if (this.mHookInformation.geometry is Poly3) {
				Poly3 poly = this.mHookInformation.geometry as Poly3;
				Poly3 newPoly = new Poly3(poly);
				pointWhereHookWas = poly.Points[this.mHookIndex];
				newHookPoint = newPoly.Points[this.mHookIndex];
				basis = newPoly;
			}
			else
				return null; // invalid type

			Vector3 wpPointWhereHookWas;
			Vector3 actualHookPoint;
			// A plane-compatible object in a view whose normal is near +Z is moved in x/y at z = 0
			// instead of on its reshape plane.
			if (reshapePlane != null) {
				if (reshapeable.IsModifiableBy(ReshapeModifications.CompatiblePlane) && viewMan2D.ViewPlane.Normal.NearEqual(Vector3.unitZ)) {
					wpPointWhereHookWas = new Vector3(pointWhereHookWas);
					wpPointWhereHookWas.z = 0;
					actualHookPoint = new Vector3(point);
					actualHookPoint.z = 0;
				}
				else {
					// project hooks onto the reshape plane
					wpPointWhereHookWas = reshapePlane.Project(pointWhereHookWas);
					actualHookPoint = reshapePlane.Project(point);
				}
			}
			else {
				// Without a reshape plane, top view flattens both points to z = 0, and other views
				// use them as they are.
				if (viewMan2D.ViewPlane.Normal.NearEqual(Vector3.unitZ)) {
					wpPointWhereHookWas = new Vector3(pointWhereHookWas.x, pointWhereHookWas.y, 0);
					actualHookPoint = new Vector3(point.x, point.y, 0);
				}
				else {
					wpPointWhereHookWas = pointWhereHookWas;
					actualHookPoint = point;
				}
			}

			// With aspect kept, a line's hook is moved to the line's perpendicular point, and a
			// rectangle's hook is pushed onto the rectangle's diagonal.
			if (this.KeepAspectRatio) {
				Line3 line = this.mHookInformation.geometry as Line3;
				if (line != null)
					actualHookPoint = line.PerpendicularPoint(actualHookPoint);

				Rect3 rect = this.mHookInformation.geometry as Rect3;
				if (rect != null)
					rect.ProjectHookToDiagonal(this.mHookIndex, ref actualHookPoint);
			}

			// Only the offset is applied. For example, a hook at (2, 3, 5) and a cursor at (4, 7,
			// 0) in top view flatten to a diff of (2, 4, 0), so the hook moves to (4, 7, 5) and
			// keeps its height.
			Vector3 diff = actualHookPoint - wpPointWhereHookWas;
			newHookPoint.Translate(diff);

			Poly3 poly2 = basis as Poly3;
			// A polygon that fails the user validation checks yields null, which aborts the
			// transfer.
			if ((poly2 != null) && !poly2.UserValidation(Poly3.UserValidationFlags.Checks, false))
				return null;

			Rect3 rect2 = basis as Rect3;
			// Rectangles are then stretched at the hook toward the moved point, with the aspect
			// flag passed along.
			if (rect2 != null)
				rect2.StretchAtHook(this.mHookIndex, newHookPoint, this.KeepAspectRatio);

			return basis;
		}

		/// <summary>
		/// Same projection steps as ComputeGeometryFromPoint, but no geometry is built. With a
		/// reshape plane it projects onto that plane, except for a plane-compatible object in top view.
		/// </summary>
		private Vector3 ComputeNextHookPointDifference(Vector3 point) {
			if ((point == null) || (this.mHookInformation == null))
				return null;

			ViewMan2D viewMan2D = this.startViewMap.ViewMan as ViewMan2D;
			if (viewMan2D == null)
				return null;

			IReshapeable reshapeable = this.mHookInformation.baseObject as IReshapeable;
			Plane reshapePlane = null;
			if (reshapeable != null)
				reshapePlane = reshapeable.ReshapePlane;

			Vector3 pointWhereHookWas;
			if (this.mHookInformation.geometry is Vector3) {
				Vector3 hookInformationPoint = this.mHookInformation.geometry as Vector3;
				pointWhereHookWas = hookInformationPoint;
			}
			else if (this.mHookInformation.geometry is Line3) {
				Line3 line = this.mHookInformation.geometry as Line3;
				pointWhereHookWas = this.mHookIndex == 0 ? line.p1 : line.p2;
			}
			else if (this.mHookInformation.geometry is Rect3) {
				Rect3 rect = this.mHookInformation.geometry as Rect3;
				pointWhereHookWas = rect.GetHookPoint(this.mHookIndex);
			}
			else if (this.mHookInformation.geometry is Poly3) {
				Poly3 newPoly = this.mHookInformation.geometry as Poly3;
				pointWhereHookWas = newPoly.Points[this.mHookIndex];
			}
			else
				return null; // invalid type

			Vector3 wpPointWhereHookWas;
			Vector3 actualHookPoint;
			if (reshapePlane != null) {
				if (reshapeable.IsModifiableBy(ReshapeModifications.CompatiblePlane) && viewMan2D.ViewPlane.Normal.NearEqual(Vector3.unitZ)) {
					wpPointWhereHookWas = new Vector3(pointWhereHookWas.x, pointWhereHookWas.y, 0);
					actualHookPoint = new Vector3(point.x, point.y, 0);
				}
				else {
					// project hooks onto the reshape plane
					wpPointWhereHookWas = reshapePlane.Project(pointWhereHookWas);
					actualHookPoint = reshapePlane.Project(point);
				}
			}
			else {
				if (viewMan2D.ViewPlane.Normal.NearEqual(Vector3.unitZ)) {
					wpPointWhereHookWas = new Vector3(pointWhereHookWas.x, pointWhereHookWas.y, 0);
					actualHookPoint = new Vector3(point.x, point.y, 0);
				}
				else {
					wpPointWhereHookWas = pointWhereHookWas;
					actualHookPoint = point;
				}
			}

			if (this.KeepAspectRatio) {
				Line3 line = this.mHookInformation.geometry as Line3;
				if (line != null)
					actualHookPoint = line.PerpendicularPoint(actualHookPoint);

				Rect3 rect = this.mHookInformation.geometry as Rect3;
				if (rect != null)
					rect.ProjectHookToDiagonal(this.mHookIndex, ref actualHookPoint);
			}

			// Moves nothing. For example, a hook at (2, 3, 5) and a cursor at (4, 7, 0) in top
			// view give (2, 4, 0), whose length of about 4.47 is what the status bar shows.
			return actualHookPoint - wpPointWhereHookWas;
		}

		#endregion
	}
}
