namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// Selects the arch shape; Segmental is the default value 0.
	/// </summary>
	public enum ArchType
	{
		Segmental,
		ThreeCentered,
		Pointed
	}
}
