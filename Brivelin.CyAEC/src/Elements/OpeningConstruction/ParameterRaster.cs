/*
 * A dimension whose ends are both raster nodes; all its behaviour comes from Parameter, and it
 * adds only its own type.
 */
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A dimension between raster nodes.
	/// </summary>
	[Serializable]
	public class ParameterRaster : Parameter
	{
		public ParameterRaster(Construction construction, string name, int x1, int y1, int x2, int y2, int fixedLength, int fixedWide, double length, double distance)
			: base(construction, name, x1, y1, x2, y2, fixedLength, fixedWide, length, distance)
		{
		}

		public ParameterRaster(ParameterRaster source)
			: base(source)
		{
		}

		/// <summary>
		/// The copy constructor hands all copying of nodes and values to Parameter.
		/// </summary>
		public override object Clone()
		{
			return new ParameterRaster(this);
		}
	}
}
