namespace Brivelin.CyCore.Sections
{
	/// <summary>
	/// Drawing priorities (0..20, objects 10 by default) of objects that belong to a view foil,
	/// so they are drawn above the model they annotate.
	/// </summary>
	public enum DefaultViewFoilDrawPriority
	{
		/// <summary>Section marks, above the model (10) and measures (12).</summary>
		Section = 15
	}
}
