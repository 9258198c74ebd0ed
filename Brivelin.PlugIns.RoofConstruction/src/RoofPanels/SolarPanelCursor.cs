/*
 * 3D cursor for placing a single solar panel. Each draw resets the visual object's transform,
 * scales the mesh from its stored size to the panel's width, height and depth, tilts and turns it
 * to the panel's reference normal, and moves it to the point plus the tool's toggle offset. It
 * then shifts it along the normal by its depth offsets and adds it to the view. Nothing is drawn
 * outside a 3D view or without a crease.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	public class SolarPanelCursor : CursorStandard
	{
		public SolarPanelCursor(Tool tool)
			: base(tool, CursorType.Colored)
		{
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			if (this.visuObject == null)
				return;
			RoofElementTool rTool = this.tool as RoofElementTool;
			ViewMap3D view3d = viewMap as ViewMap3D;
			BaseSolarPanel bsp = null;
			Brivelin.CyAEC.Elements.RoofPanels.BaseSolarPanelProperties props = null;
			if (rTool != null && rTool.CursoringObject != null)
			{
				bsp = rTool.CursoringObject as BaseSolarPanel;
				if (bsp != null)
					props = bsp.SolarPanelProps;
			}
			if (view3d != null && rTool != null && rTool.InsertionRoofCrease != null)
			{
				visuObject.TransformControl.Reset();
				// Scale is target size over mesh size per axis; for example a width of 2.0 on a
				// mesh 1.0 wide doubles x.
				if (props != null && bsp.ObjectSize != null)
					visuObject.TransformControl.ScaleBy(props.Width / bsp.ObjectSize.x, props.Height / bsp.ObjectSize.y, props.Depth / bsp.ObjectSize.z);
				if (bsp != null)
				{
					visuObject.TransformControl.RotateX(bsp.RefNormalRotationXY);
					visuObject.TransformControl.RotateZ(bsp.RefNormalRotationZ);
				}
				visuObject.TransformControl.MoveTo(point + tool.ToggleOffset);
				// move corrections for depthOffsets
				if (props != null)
				{
					// Shift along the negative normal is half the depth, plus the parent offset
					// only for Surface position, plus the panel's own offset; for example depth
					// 0.04 with own offset 0.01 and no Surface position gives 0.03.
					double depthOffset = 0.5 * props.Depth; // Solarpanels don't have a bottomDepth, thus move up by half of its depth
					if (props.PositionType == Brivelin.CyAEC.Elements.RoofPanels.BaseSolarPanelProperties.RoofPanelPositionType.Surface)
						depthOffset += bsp.ParentDepthOffset;
					depthOffset += props.DepthOffset;
					Vector3 offsetMove = bsp.RefNormal * -depthOffset;
					visuObject.TransformControl.MoveBy(offsetMove);
				}
				view3d.AddVisuObject(this.visuObject);
			}
		}
	}
}
