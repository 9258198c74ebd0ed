namespace Brivelin.PlugIns.RoofConstruction
{
	using Brivelin.CyAEC.Elements.Roof;
	using Brivelin.CyCore;
	using Brivelin.CyCore.Tools;

	/// <summary>
	/// Inserts a dormer by two points on a roof section: the first click places the dormer's
	/// side on the section, the second gives its width along the section's reference edge.
	/// </summary>
	public class DormerToolTwoPoints : ToolDormerShapeOnePoint
	{
		public DormerToolTwoPoints(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode, eDormerTypes dormerType)
			: base(doc, foil, undoText, cursor, exclusiveMode, dormerType)
		{
		}
	}
}
