using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Collections
{
	/// <summary>
	/// A list of building elements, e.g. copies of a wall's openings kept while the wall is
	/// replaced.
	/// </summary>
	[Serializable]
	public class AECElementList : List<IAECElement>
	{
		public AECElementList()
		{
		}

		public AECElementList(int capacity)
			: base(capacity)
		{
		}
	}
}
