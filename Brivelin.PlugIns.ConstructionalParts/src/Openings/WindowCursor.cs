/*
 * Positions the 3D preview of a window while a WallElementTool places it. The preview's first
 * child is taken as the gap and the second as the frame. When the tool has an insertion wall and
 * the view map is a ViewMap3D, all transforms are reset, the gap is scaled to the window's size,
 * the whole is rotated by the window's normal rotation, moved to the cursor point plus the tool's
 * toggle offset, and added to the view.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class WindowCursor : CursorStandard
	{
		#region Life Cycle
		public WindowCursor( Tool Tool )
			: base( Tool, CursorType.Object )
		{
		}
		#endregion

		#region ICursorDraw Members

		public override void Draw3D( IViewMapGeo viewMap, Vector3 point )
		{
			if ( this.visuObject == null )
			{
				return;
			}

			// Read the sub objects from the copied opening.
			ISceneNode visuGap = null;
			ISceneNode visuFrame = null;

			if ( this.visuObject.ChildCount > 0 )
			{
				visuGap = this.visuObject.GetChild( 0 );
			}

			if ( this.visuObject.ChildCount > 1 )
			{
				visuFrame = this.visuObject.GetChild( 1 );
			}

			WallElementTool weTool = this.tool as WallElementTool;
			ViewMap3D pViewMap = viewMap as ViewMap3D;
			BaseWindow bw = null;
			BaseWindowProperties bwProp = null;

			//read m_CursoringObject from the target tool if possible
			if ( weTool != null && weTool.CursoringObject != null )
			{
				// Window and properties stay null when the tool is not cursoring a BaseWindow,
				// which skips scaling and rotation.
				bw = weTool.CursoringObject as BaseWindow;
				if ( bw != null )
				{
					bwProp = bw.WindowProps;
				}
			}

			if ( pViewMap != null && weTool != null && weTool.InsertionWall != null )
			{
				// Transforms are reset on each draw so scaling and rotation don't compound across
				// repeated calls.
				visuObject.TransformControl.Reset();

				if ( visuGap != null )
					visuGap.TransformControl.Reset();

				if ( visuFrame != null )
					visuFrame.TransformControl.Reset();

				// Scale the gap to the size of the window.
				if ( visuGap != null && bwProp != null && bw.ObjectSize != null )
				{
					// Gap scales by window size over object size; e.g. Width 1.2 over ObjectSize.x
					// 1.0 gives 1.2 on x, while y stays 1.
					visuGap.TransformControl.ScaleBy( bwProp.Width / bw.ObjectSize.x, 1, bwProp.Height / bw.ObjectSize.z );
				}

				// Apply the window's normal rotation.
				if ( bw != null )
				{
					visuObject.TransformControl.RotateZ( bw.RefNormalRotationZ );
				}

				visuObject.TransformControl.MoveTo( point + tool.ToggleOffset );
				// Nothing is added to the view unless an insertion wall exists.
				pViewMap.AddVisuObject( visuObject );
			}
		}
		#endregion
	}
}
