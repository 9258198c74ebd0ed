using System;
using Brivelin.CyNcStruct.Lib3D;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseRoofCrease
	{
		[NonSerialized]
		private RayXYZArray rafterTie;

		/// <summary>
		/// The axes of the tie pieces the automatic roof structure laid on the surfaces of this
		/// crease (null when it laid none).
		/// </summary>
		internal RayXYZArray RafterTie
		{
			get { return rafterTie; }
			set { rafterTie = value; }
		}

		/// <summary>
		/// Forgets the tie axes of the crease: a verge gets no tie pieces, and the tie areas
		/// changed by hand are kept as they are.
		/// </summary>
		internal void ClearRafterTie()
		{
			rafterTie = null;
		}
	}
}
