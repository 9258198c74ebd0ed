using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The purlins of a crease, from the eaves side up.
	/// </summary>
	[Serializable]
	public class TemplatePurlinCollection : List<TemplatePurlin>
	{
	}
}
