using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The cursor of the dormer tools: the outline of the dormer being placed (the tool's
	/// CursorFaces) drawn in the 3D views.
	/// </summary>
	public class CursorDormer : CursorStandard
	{
		public CursorDormer(Tool tool)
			: base(tool, CursorType.CrossWire)
		{
		}

		/// <summary>
		/// Takes the tool's current dormer outline.
		/// </summary>
		public void UpdateCursor()
		{
			Lines3DClear();
			DormerToolBase dormerTool = tool as DormerToolBase;
			if (dormerTool != null && dormerTool.CursorFaces != null)
				Lines3DAddPolys(dormerTool.CursorFaces);
		}
	}
}
