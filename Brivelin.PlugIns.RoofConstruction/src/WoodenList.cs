/*
 * Data tree for the timber list: stories hold parts, parts hold materials, and materials hold
 * beams. The writer fills the public fields directly. Sorting orders each material's beams by
 * name, ignoring case.
 */
using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.RoofConstruction
{
	public class WoodenListStory
	{
		public string name = "";
		public List<WoodenListPart> parts = new List<WoodenListPart>();

		public WoodenListStory(string name)
		{
			this.name = name;
		}
	}

	public class WoodenListPart
	{
		public string name = "";
		public string story = "";
		public List<WoodenListMaterial> materials = new List<WoodenListMaterial>();

		public WoodenListPart(string name, string story)
		{
			this.name = name;
			this.story = story;
		}

		public void SortWooden()
		{
			foreach (WoodenListMaterial material in materials)
			{
				material.SortWooden();
			}
		}
	}

	public class WoodenListMaterial
	{
		/// <summary>
		/// Totals of the beams' totalLen, surface and volume, filled in by the report writer after
		/// all beams are added.
		/// </summary>
		public double sumLen;
		public double sumSur;
		public double sumVol;
		public string name = "";
		public List<WoodenListBeam> beams = new List<WoodenListBeam>();

		public WoodenListMaterial(string name)
		{
			this.name = name;
		}

		public void SortWooden()
		{
			WoodenListBeamComparer comparer = new WoodenListBeamComparer();
			beams.Sort(comparer);
		}
	}

	public class WoodenListBeam
	{
		/// <summary>
		/// 1-based position within the material after sorting.
		/// </summary>
		public int position;
		public int count;
		public double width;
		public double thickness;
		public double length;
		public double totalLen;
		public double surface;
		public double volume;
		public string name = "";

		public WoodenListBeam(string name)
		{
			this.name = name;
		}
	}

	internal class WoodenListBeamComparer : IComparer<WoodenListBeam>
	{
		/// <summary>
		/// Orders by name ignoring case; beams with equal names keep no guaranteed order.
		/// </summary>
		public int Compare(WoodenListBeam first, WoodenListBeam second)
		{
			return string.Compare(first.name, second.name, true);
		}
	}
}
