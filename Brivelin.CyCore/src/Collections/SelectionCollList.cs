namespace Brivelin.CyCore.Collections
{
	/// <summary>Objects found by a selection, each with its distance from the picked point.</summary>
	public class SelectionCollList : UniqueList<Selection> { }
}
