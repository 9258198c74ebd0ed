namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The eaves cornice: the rafter heads left visible, one board, or a front board with a soffit
	/// (with or without an angled cut).
	/// </summary>
	public enum ePrincipalCorniceType
	{
		NoDetail = 0,
		Simple = 1,
		DoubleWithoutAngle = 2,
		Double = 3
	}
}
