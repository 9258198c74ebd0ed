namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The areas of a wall that the quantities list: the area the wall stands on, and its two long
	/// faces. As for supports, the quantities pane's inside area is the one the wall stands on, its
	/// outside area the faces.
	/// </summary>
	public enum WallAreaType
	{
		ContactArea,
		SurfaceArea,
		InsideArea = ContactArea,
		OutsideArea = SurfaceArea
	}
}
