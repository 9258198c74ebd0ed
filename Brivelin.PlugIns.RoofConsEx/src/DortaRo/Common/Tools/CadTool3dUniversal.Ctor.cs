using CyCore = Brivelin.CyCore;
using CyCoreTools = Brivelin.CyCore.Tools;

namespace DortaRo.Common.Tools
{
	public partial class CadTool3dUniversal
	{
		/// <summary>
		/// A tool started on top of the running one (its result goes down to it) that picks the
		/// corners of a closed outline.
		/// </summary>
		public CadTool3dUniversal(CyCore.Document doc, CyCore.BFoil foil, string undoText, CyCore.Cursors.Cursor cursor)
			: this(doc, foil, undoText, cursor, CyCoreTools.Tool.ExclusiveMode.Nestable, CyCore.Tools.ToolPolygon.PolyType.Closed)
		{
		}
	}
}
