namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// How a solid of a roof layer is made: a box over or under the layer's surfaces.
	/// </summary>
	public enum eRoofSolidTyp
	{
		SOLID_TYP_BOX = 0
	}
}
