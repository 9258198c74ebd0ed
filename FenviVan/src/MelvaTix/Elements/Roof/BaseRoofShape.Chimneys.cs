using System.Collections.Generic;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Collections;
using Brivelin.CySolid;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseRoofShape
	{
		/// <summary>
		/// The elements of the story's root that stand inside the roof: the chimneys under it (as
		/// GetAssignedChimneys finds them), for the trimmer joints that frame them; an empty list
		/// when there are none.
		/// </summary>
		internal void FindRootElementsInside(ref BaseObjectCollList elements)
		{
			elements = new BaseObjectCollList();
			List<BaseChimney> chimneys;
			List<Solid> solids;
			if (!GetAssignedChimneys(false, out chimneys, out solids) || chimneys == null)
				return;
			foreach (BaseChimney chimney in chimneys)
				elements.Add(chimney);
		}

		/// <summary>
		/// The roof windows of the roof (its own children), in which the trimmer joints look up the
		/// window they frame by its Guid.
		/// </summary>
		internal BaseObjectCollList nearByRW
		{
			get { return FindChildren(typeof(BaseRoofWindow), false); }
		}
	}
}
