namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The places of the parts' materials in a roof's material list (the purlins' as the creases
	/// read them: the purlin at 0, the inferior purlin at 4, the ridge purlin at 8).
	/// </summary>
	public enum VisualMaterialIndex
	{
		Undefined = -1,
		Purlin = 0,
		Rafter = 1,
		CollarBeam = 2,
		Batten = 3,
		InferiorPurlin = 4,
		Cladding = 5,
		Roofstringer = 6,
		Infilling = 7,
		RidgePurlin = 8,
		WorkSupport = 9
	}
}
