namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// Selects the arch shape; Segmental is the default value 0.
	/// </summary>
	public enum ArchType
	{
		Segmental,
		ThreeCentered,
		Pointed,
		/// <summary>Round arch, as the opening constructions name it.</summary>
		Thick = Segmental,
		/// <summary>Pointed arch, as the opening constructions name it.</summary>
		Thin = Pointed,
		/// <summary>Arch with a rise (AFM files).</summary>
		LowerParabola = Segmental,
		/// <summary>Basket arch (AFM files).</summary>
		Corbel = ThreeCentered,
		/// <summary>Pointed arch (AFM files).</summary>
		UpperParabola = Pointed
	}
}
