namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Values the parameter tools are set up with.
	/// </summary>
	public static class ParameterValue
	{
		/// <summary>
		/// How a parameter tool picks its points: the parameter's sub type by number.
		/// </summary>
		public enum ParameterDesription
		{
			Raster = ParameterSubType.Raster,
			Centered = ParameterSubType.RasterRefined,
			Frame = ParameterSubType.Frame
		}
	}
}
