namespace Brivelin.CyMath.Interpolation
{
	/// <summary>
	/// Describes the quality of the calcualtions
	/// </summary>
	public enum InterpolationQuality
	{
		/// <summary>
		/// Accurate is value 0, so it is the default for an unset field.
		/// </summary>
		Accurate,
		Fast
	};
	
	/// <summary>
	/// Describes the type of interpolation used
	/// </summary>
	public enum InterpolationType
	{
		/// <summary>
		/// Linear is value 0, so it is the default for an unset field.
		/// </summary>
		Linear,
		Cosine,
		Bezier,
		CatmullRom
	};
}
