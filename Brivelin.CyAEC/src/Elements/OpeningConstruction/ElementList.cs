using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The bars of a frame or casement.
	/// </summary>
	[Serializable]
	public class ElementList : List<ElementBase>
	{
	}
}
