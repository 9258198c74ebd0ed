namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>
	/// Subtypes of a 2D plan child (BaseProperties.BaseObjectSubType of its properties).
	/// </summary>
	public enum BPlan2DSubTypes
	{
		/// <summary>
		/// The plain 2D viewport on a plan sheet.
		/// </summary>
		Default = 0
	}
}
