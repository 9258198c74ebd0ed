namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>
	/// Drawing priorities (0 to 20) of the objects of a plan sheet.
	/// </summary>
	public enum DrawingPriority
	{
		/// <summary>
		/// A plan child's area is drawn first, below everything else on the sheet.
		/// </summary>
		PlanChildArea = 0
	}
}
