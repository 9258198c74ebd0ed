/*
 * A single-point tool that turns one click into a plane and hands it out as ResultingObject and
 * ChosenPlane. A plane carried by snap information takes priority. Otherwise a 2D view gives its
 * view plane, which in top view is moved to the foil's drop level under the click, and a 3D view
 * gives the active foil's working plane. In the snap and 2D cases, the plane's Tag holds the
 * current point projected onto it.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools {
	public class ToolChoosePlane : ToolOnePoint {
		#region Fields

		private Plane chosenPlane;

		#endregion

		#region Constructors

		public ToolChoosePlane(Document doc, BFoil foil, String undoText)
			: base(doc, foil, undoText, null, ExclusiveMode.Nestable) {
			// Points are not forced onto the working plane, because the plane being chosen may
			// differ from it.
			this.restrictToWorkingPlane = false;
			this.chosenPlane = null;

			this.cursor = new CursorChoosePlane(this);
		}

		#endregion

		#region Methods

		public override void SetStatusbarText() {
			Application.StatusbarText = ResourceHelper.GetString("strStatusToolChoosePlane");
		}

		protected override Result TransferPoint(Vector3 point) {
			base.TransferPoint(point);

			// first, we check if cursor is on a previously chosen plane to snap it
			SnapInfo snapInfo = this.SnapInfo;
			if ((snapInfo != null) && (snapInfo.Count > 0)) {
				// The first snap entry that carries a plane is used, and any later entries are
				// ignored.
				for (int i = 0; i < snapInfo.Count; i++) {
					if (snapInfo[i].SnapPlane != null) {
						this.chosenPlane = new Plane(snapInfo[i].SnapPlane);
						this.chosenPlane.Tag = this.chosenPlane.Project(this.currentPoint);
						this.ResultingObject = this.chosenPlane;

						return Result.Object;
					}
				}
			}

			ViewMap2D viewMap2D = this.currentViewMap as ViewMap2D;
			if (viewMap2D != null) {
				if (viewMap2D.ViewMan is ViewManTopView) {
					// Top view keeps the view normal but places the plane at the foil's drop level
					// below the clicked x/y.
					Double z = this.currentViewMap.ActiveFoil.GetDropLevel(point.x, point.y);
					this.chosenPlane = new Plane(viewMap2D.ViewMan2D.ViewPlane.Normal, new Vector3(point.x, point.y, z));
				}
				else {
					this.chosenPlane = new Plane(viewMap2D.ViewMan2D.ViewPlane);
				}
				this.chosenPlane.Tag = this.chosenPlane.Project(this.currentPoint);
				this.ResultingObject = this.chosenPlane;

				return Result.Object;
			}

			ViewMap3D viewMap3D = this.currentViewMap as ViewMap3D;
			if (viewMap3D != null) {
				// Only this branch leaves Tag unset.
				this.chosenPlane = new Plane(
					this.currentViewMap.ActiveFoil.WorkingPlane.Normal, this.currentViewMap.ActiveFoil.WorkingPlane.PlanePoint);
				this.ResultingObject = this.chosenPlane;

				return Result.Object;
			}

			// Any other view type keeps the tool running and waiting for another point.
			return Result.GoOn;
		}

		#endregion

		#region Properties

		public Plane ChosenPlane {
			get { return this.chosenPlane; }
		}

		#endregion
	}
}
