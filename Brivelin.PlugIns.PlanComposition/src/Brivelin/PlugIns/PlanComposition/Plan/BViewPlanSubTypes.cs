namespace Brivelin.PlugIns.PlanComposition.Plan
{
	/// <summary>
	/// Subtypes of a plan sheet view (BaseProperties.BaseObjectSubType of its properties).
	/// </summary>
	public enum BViewPlanSubTypes
	{
		/// <summary>
		/// The plain plan sheet; its ViewPlanProperties have subtype 0.
		/// </summary>
		Normal = 0
	}
}
