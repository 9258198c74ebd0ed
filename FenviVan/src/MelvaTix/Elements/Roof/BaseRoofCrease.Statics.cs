using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseRoofCrease
	{
		/// <summary>
		/// The roof surfaces of the crease in the roof's frame, as CollectSurfaces gathers them.
		/// </summary>
		internal Poly3List RoofSurfaces
		{
			get { return localSurfaces; }
		}

		/// <summary>
		/// The roof surfaces of the crease in the crease's own frame (its cross section), as
		/// CollectSurfaces gathers them: the rafter axes are clipped against these.
		/// </summary>
		internal Poly3List CrossSurfaces
		{
			get { return globalSurfaces; }
		}

		/// <summary>
		/// The frame the beam areas of the crease are laid in: the crease's world matrix.
		/// </summary>
		internal Matrix34 BeamAreaReference
		{
			get { return GetGlobalMatrix(); }
		}
	}
}
