namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The kinds of parameter the construction editor creates.
	/// </summary>
	public enum ParameterSubType
	{
		/// <summary>A dimension between two raster nodes.</summary>
		Raster = 0,
		/// <summary>A dimension between two raster nodes through a third one.</summary>
		RasterRefined = 1,
		/// <summary>A dimension from a raster node to a point of the frame.</summary>
		Frame = 2
	}
}
