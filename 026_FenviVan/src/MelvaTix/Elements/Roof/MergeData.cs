using System;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CySolid.Collections;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// What a merge group keeps of one crease (or one surface) of its roofs while it merges
	/// them: the section and crease, or the surface, the holes the other roofs cut into it and
	/// the solids to take off it.
	/// </summary>
	public class MergeData
	{
		public CyRoofSection section;
		public CyRoofCreaseBase crease;
		public CyRoofSurface surface;
		public Poly3List holes;
		public SolidCollList diffSolids;

		public MergeData(CyRoofSection section, CyRoofCreaseBase crease, CyRoofSurface surface)
		{
			this.section = section;
			this.crease = crease;
			this.surface = surface;
		}
	}
}
