using System;
using System.Collections.Generic;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// A layer a merge group computed for its roofs: one merged layer per roof, in the order of
	/// the group's roofs.
	/// </summary>
	public class LayerMergeData
	{
		public List<CyRoofStyle> rstyles;

		public LayerMergeData(List<CyRoofStyle> rstyles)
		{
			this.rstyles = rstyles;
		}
	}
}
