namespace Brivelin.CyAEC.Elements.Stair
{
	/// <summary>
	/// How a stair is drawn in the plan: whole, half above and half below the cut, only the
	/// half below, or whole with a parting line.
	/// </summary>
	public enum eReplacementViewType
	{
		Default,
		HalfHalf,
		OnlyHalf,
		WithPartingLine
	}
}
