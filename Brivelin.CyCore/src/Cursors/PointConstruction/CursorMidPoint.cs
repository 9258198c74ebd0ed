/*
 * Cursor for the midpoint tool: once the tool holds a start point, it shows the parent tool's
 * cursor at the midpoint between that start point and the pointer, in both 2D and 3D views.
 */
using System.Drawing;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.PointConstruction;
using Brivelin.CyMath;
using Brivelin.CyVisu;

namespace Brivelin.CyCore.Cursors.PointConstruction
{
	public class CursorMidPoint : CursorStandard
	{
		public CursorMidPoint (Tool tool, CursorStandard.CursorType cursorType) : base(tool, cursorType)
		{
			cursorCrossWireAlways = true;
		}

		public override void Draw (Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw (graphics, viewMap, point);

			ToolMidPoint tool = this.tool as  ToolMidPoint;
			// Only the base cursor is drawn until the tool holds at least one point, because
			// StartPoint is read below.
			if (tool != null && tool.Count > 0) {
				Vector3 location = tool.StartPoint.MidPoint (point);
				tool.ParentTool.Cursor.Draw (graphics, viewMap, location);
			}
		}

		public override void Draw3D (IViewMapGeo viewMap, Vector3 point)
		{
			// Unlike Draw, the base 3D cursor is not drawn; only the parent cursor appears, at the
			// midpoint.
			ToolMidPoint tool = this.tool as ToolMidPoint;
			if (tool != null && tool.Count > 0) {
				Vector3 location = tool.StartPoint.MidPoint (point);
				tool.ParentTool.Cursor.Draw3D (viewMap, location);
			}
		}

		public override void Clear3D (IViewMapGeo viewMap)
		{
			ToolMidPoint tool = this.tool as  ToolMidPoint;
			if (tool != null && tool.Count > 0) {
				tool.ParentTool.Cursor.Clear3D (viewMap);
			}
		}
	}
}
