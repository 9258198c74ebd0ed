namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The areas of a wall that the quantities list: the face turned to the inside of the
	/// building, the face turned away from it, both, and the area the wall stands on.
	/// </summary>
	public enum WallAreaType
	{
		InsideArea,
		OutsideArea,
		SurfaceArea,
		ContactArea
	}
}
