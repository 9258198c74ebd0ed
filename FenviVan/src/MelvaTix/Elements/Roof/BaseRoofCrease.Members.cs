using System;
using Brivelin.CyMath.Collections;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseRoofCrease
	{
		[NonSerialized]
		internal Poly3List tempLocalTopCladdingSurfaces = new Poly3List();

		/// <summary>
		/// The surfaces of the top cladding layer that belong to this crease, as the roof shape
		/// sorts them to its creases (in the roof's frame).
		/// </summary>
		public Poly3List TempLocalTopCladdingSurfaceList
		{
			get
			{
				if (tempLocalTopCladdingSurfaces == null)
					tempLocalTopCladdingSurfaces = new Poly3List();
				return tempLocalTopCladdingSurfaces;
			}
		}
	}
}
