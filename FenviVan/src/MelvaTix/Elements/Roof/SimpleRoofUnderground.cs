using System;
using Brivelin.CyAEC.Elements;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Marks a surface of a roof section under which a chimney stands: the cladding laid on the
	/// surface is cut by the chimney.
	/// </summary>
	public class SimpleRoofUnderground
	{
		public BaseChimney chimney;

		public SimpleRoofUnderground(BaseChimney chimney)
		{
			this.chimney = chimney;
		}
	}
}
