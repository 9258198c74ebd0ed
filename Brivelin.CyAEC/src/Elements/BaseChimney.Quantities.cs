using Brivelin.CyCore.Quantities;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The chimney's quantities: its cross section (less the flues), its outer surface and its
	/// volume.
	/// </summary>
	public partial class BaseChimney : IAreaProvider, IVolumeProvider
	{
		/// <summary>
		/// Which area of a chimney is asked for: the horizontal cross section it stands on, or the
		/// vertical faces around it.
		/// </summary>
		public enum AreaType
		{
			Contact,
			Surface,
			Horizontal = Contact,
			Cross = Contact,
			Vertical = Surface,
			Lateral = Surface
		}

		public double Height
		{
			get { return ChimneyProps.Height; }
		}

		/// <summary>
		/// The area of the AreaType given first in the options (the cross section without one).
		/// </summary>
		public AreaResult GetAreaResult(params object[] options)
		{
			double level = transformation.Matrix.Origin.z;
			if (options != null && options.Length > 0 && options[0] is AreaType && (AreaType)options[0] == AreaType.Surface)
				return PrismQuantities.GetSurfaceArea(Sections, level, Height);
			return PrismQuantities.GetContactArea(Sections, level);
		}

		public double GetArea(params object[] options)
		{
			AreaResult result = GetAreaResult(options);
			return result == null ? 0.0 : result.Area;
		}

		public VolumeResult GetVolumeResult(params object[] options)
		{
			return PrismQuantities.GetVolume(Sections, transformation.Matrix.Origin.z, Height);
		}

		public double GetVolume(params object[] options)
		{
			return GetArea(AreaType.Contact) * Height;
		}
	}
}
