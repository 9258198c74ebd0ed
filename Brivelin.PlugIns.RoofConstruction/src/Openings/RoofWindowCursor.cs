/*
 * Shows a roof window preview as a cylinder-type cursor in 3D views while a roof element tool is
 * placing the window. Each draw resets the visual's transform and scales it from the model's
 * native size to the window's configured width and height. It then turns it to the roof normal,
 * moves it to the cursor point plus the tool's toggle offset, and adds it to the view. Nothing is
 * drawn in non-3D views or while the tool has no insertion roof crease.
 */
namespace Brivelin.PlugIns.RoofConstruction.Openings {
	using System.Windows.Forms;
	using Brivelin.CyCore.Collections;
	using Brivelin.CyCore.Cursors;
	using Brivelin.CyCore.Tools;
	using Brivelin.CyAEC.Elements;
	using Brivelin.CyAEC.Elements.Openings;
	using Brivelin.CyAEC.Elements.Roof;
	using Brivelin.CyMath;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyVisu.Public;
	using Brivelin.PrilaZo;
	using Brivelin.CyCore;

	public class RoofWindowCursor : CursorStandard {
		#region constructor
		public RoofWindowCursor(Tool Tool)
			: base(Tool, CursorStandard.CursorType.eCylinder) {
		}
		#endregion

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point) {
			if (this.visuObject == null) return;
			RoofElementTool mytool = this.tool as RoofElementTool;
			ViewMap3D viewMap3d = viewMap as ViewMap3D;
			BaseRoofWindow roofWindow = null;
			BaseRoofWindowProperties roofWindowProps = null;

			if((mytool.CursoringObject) != null) {
				roofWindow = mytool.CursoringObject as BaseRoofWindow;
				if(roofWindow!=null) roofWindowProps = roofWindow.RoofWindowProps;
			}
			if (viewMap3d != null) {
				if (mytool.InsertionRoofCrease != null) {
					#region add visu object
					// Resetting first keeps scale, rotation and move from earlier draw calls from
					// stacking up.
					this.visuObject.TransformControl.Reset();
					if (roofWindowProps != null) {
						if (roofWindow.ObjectSize != null) {
							// The X and Z factors are the wanted size over the model size, so a
							// Width of 1.14 on a model 0.57 wide gives an X factor of 2; Y keeps
							// factor 1.
							this.visuObject.TransformControl.ScaleBy(roofWindowProps.Width / roofWindow.ObjectSize.x, 1, roofWindowProps.Height / roofWindow.ObjectSize.z);
						}
					}
					if (roofWindow != null) {
						this.visuObject.TransformControl.RotateX(roofWindow.RefNormalRotationXY);
						this.visuObject.TransformControl.RotateZ(roofWindow.RefNormalRotationZ);
					}
					this.visuObject.TransformControl.MoveTo(point + tool.ToggleOffset);
					#endregion
					viewMap3d.AddVisuObject(this.visuObject);
				}
			}
		}
	}
}
