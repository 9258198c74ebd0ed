using Brivelin.CyCore.Quantities;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The support's quantities: the area it stands on, its outer surface and its volume.
	/// </summary>
	public partial class BaseSupport : IAreaProvider, IVolumeProvider
	{
		/// <summary>
		/// Which area of a support is asked for; the inside area of a support is the one it stands
		/// on, its outside area and its faces its surface.
		/// </summary>
		public enum SupportAreaType
		{
			ContactArea,
			SurfaceArea,
			InsideArea = ContactArea,
			OutsideArea = SurfaceArea,
			Face1 = SurfaceArea
		}

		public double Width
		{
			get { return SupportProps.Width; }
		}

		public double Depth
		{
			get { return SupportProps.Depth; }
		}

		public double Height
		{
			get { return SupportProps.Height; }
		}

		/// <summary>
		/// A support's length is its height.
		/// </summary>
		public double GetLength()
		{
			return Height;
		}

		private Poly2List Sections
		{
			get
			{
				Poly2List sections = new Poly2List();
				sections.Add(Section);
				return sections;
			}
		}

		/// <summary>
		/// The area of the SupportAreaType given first in the options (the contact area without one).
		/// </summary>
		public AreaResult GetAreaResult(params object[] options)
		{
			double level = transformation.Matrix.Origin.z;
			if (options != null && options.Length > 0 && options[0] is SupportAreaType && (SupportAreaType)options[0] == SupportAreaType.SurfaceArea)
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
			return System.Math.Abs(Section.Area) * Height;
		}
	}
}
