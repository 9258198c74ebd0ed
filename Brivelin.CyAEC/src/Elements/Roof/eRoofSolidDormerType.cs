namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Which surfaces an inverse roof solid is made of: all of them, or only those of the
	/// dormers' sections.
	/// </summary>
	public enum eRoofSolidDormerType
	{
		All = 0,
		OnlyDormerElements = 1,
		WithoutDormerElements = 2
	}
}
