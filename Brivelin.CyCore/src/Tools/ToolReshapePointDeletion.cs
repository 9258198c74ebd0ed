/*
 * A click tool that deletes the polygon vertex under the cursor from a selected object and records
 * the deletion as a reshape in the document. Only clicks in the 2D view map where the tool started
 * are handled. Clicks that hit no hook return whatever the base transfer returned.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.CyCore.Tools {
	public class ToolReshapePointDeletion : Tool {
		#region Constructors

		public ToolReshapePointDeletion(Document doc, BFoil foil, String undoText)
			: base(doc, foil, undoText, null, ExclusiveMode.Exclusive) {
			this.restrictToWorkingPlane = false;
			this.restrictToStartViewMap = true;
		}

		#endregion

		#region Methods

		protected override Result TransferPoint(Brivelin.CyMath.Vector3 point) {
			Result baseResult = base.TransferPoint(point);

			ViewMap2D viewMap = this.startViewMap as ViewMap2D;
			if (viewMap != null) {
				Brivelin.CyMath.Vector2 vdFromCursor = viewMap.VD(point);
				ViewMap2D.HookInformation hookInformation;
				Int32 hookIndex;
				// Aborts when the hit object is not selected, its geometry is not a polygon, or
				// the hook index lies outside the vertex list.
				if (viewMap.HookHitTest(vdFromCursor, out hookInformation, out hookIndex) && (hookInformation != null)) {
					// check line/polygon condition
					if (!this.document.SelectedObjects.Contains(hookInformation.baseObject))
						return Result.Abort;
					Poly3 poly = hookInformation.geometry as Poly3;
					if (poly == null)
						return Result.Abort;

					// freak out if vertex indices are invalid
					if ((hookIndex < 0) || (hookIndex >= poly.PointCount))
						return Result.Abort;

					// fail condition: not enough points left to define a line/polygon
					if (((poly.Closed) && (poly.PointCount < 4)) || ((!poly.Closed) && (poly.PointCount < 3))) {
						// A closed polygon with 3 points would drop to 2, and an open line with 2
						// points would drop to 1, so both cases stop here with a beep.
						User32Api.MessageBeep(0x30); // MB_ICONWARNING
						return Result.Abort;
					}

					// all tests passed, now delete point
					Poly3 newPoly = new Poly3(poly);
					// The vertex is removed from a copy, so the reshape event receives both the
					// old and the new geometry.
					newPoly.Points.RemoveAt(hookIndex);

					// perform reshape,
					BaseObjectEventDataReshaped eventData = new BaseObjectEventDataReshaped(poly, newPoly);
					this.document.ReshapeObject(hookInformation.baseObject, eventData, true);

					return Result.Done;
				}
			}

			// Nothing was hit, so the tool continues with the base result.
			return baseResult;
		}

		public override void SetStatusbarText() {
			Application.StatusbarText = ResourceHelper.GetString("strStatusReshapeSelectPoint");
		}

		#endregion
	}
}
