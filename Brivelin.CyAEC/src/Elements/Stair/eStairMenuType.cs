namespace Brivelin.CyAEC.Elements.Stair
{
	/// <summary>
	/// The stair tool the user started: by two points with landings (Absatz), stepwise (Schritt)
	/// or along a polygon.
	/// </summary>
	public enum eStairMenuType
	{
		Absatz,
		Schritt,
		Polygon
	}
}
