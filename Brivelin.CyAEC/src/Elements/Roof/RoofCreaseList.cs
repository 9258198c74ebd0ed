using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The creases of a roof section, from the eaves (index 0) to the ridge.
	/// </summary>
	[Serializable]
	public class RoofCreaseList : List<RoofCrease>
	{
	}
}
