using System;
using Brivelin.CyAEC.Elements;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Marks a hole of a roof surface as the replacement of an element that pierces the roof
	/// (a chimney): the element and the crease whose surface holds the hole.
	/// </summary>
	public class ReplacementHoleTag
	{
		public BaseChimney chimney;
		public AECElement creaseElement;

		public ReplacementHoleTag(BaseChimney chimney, AECElement creaseElement)
		{
			this.chimney = chimney;
			this.creaseElement = creaseElement;
		}
	}
}
