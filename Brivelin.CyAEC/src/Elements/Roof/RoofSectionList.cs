using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The sections of a roof, one on each edge of its outline, in outline order.
	/// </summary>
	[Serializable]
	public class RoofSectionList : List<RoofSection>
	{
		public RoofSectionList()
		{
		}

		public RoofSectionList(int capacity)
			: base(capacity)
		{
		}
	}
}
