namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The plane a construction part gives its outlines in: the construction's own plane (x
	/// across, y up), laid flat.
	/// </summary>
	public enum PlaneType
	{
		XY,
		Horz
	}
}
