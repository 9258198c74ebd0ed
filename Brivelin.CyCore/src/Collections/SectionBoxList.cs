/*
 * Typed list of section boxes; Copy builds a new list sized to Count and adds a clone of each box,
 * keeping their order.
 */
using System;
using Brivelin.CyCore.Sections;

namespace Brivelin.CyCore.Collections
{
	[Serializable]
	public class SectionBoxList : UniqueList<SectionBox>
	{
		public SectionBoxList() { }
		public SectionBoxList(int capacity) : base(capacity) { }

		/// <summary>A list of copies of the section boxes.</summary>
		public SectionBoxList Copy()
		{
			SectionBoxList copy = new SectionBoxList(Count);
			foreach (SectionBox box in items) copy.Add((SectionBox)box.Clone());
			return copy;
		}
	}
}
