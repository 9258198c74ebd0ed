using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseRoofSurface
	{
		/// <summary>
		/// Takes the surface anew from the surfaces its crease computed (the one at the index of
		/// this surface among the crease's surfaces; none on a verge), so that windows, panels and
		/// chimney holes are placed on the new roof.
		/// </summary>
		internal void UpdateRoofSurface()
		{
			BaseRoofCrease crease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
			if (crease == null)
			{
				return;
			}
			IxreTia.Crease creaseData = crease.CreaseProperties.Data;
			if (creaseData.IsVerge)
			{
				RoofSurface = null;
				return;
			}
			Poly3List surfaces = creaseData.GetSurfaces();
			int index = crease.FindChildren(typeof(BaseRoofSurface), false).IndexOf(this);
			if (index >= 0 && index < surfaces.Count)
			{
				RoofSurface = surfaces[index] as CyRoofSurface;
			}
		}
	}
}
