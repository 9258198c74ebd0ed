using System;
using System.Collections.Generic;
using Brivelin.CyMath.Collections;

namespace Brivelin.PlugIns.Quantities
{
	/// <summary>
	/// The visibilities of the quantities visualizer, in the order of the tree.
	/// </summary>
	[Serializable]
	public class QuantitiesVisibilityCollList : TypedList<QuantitiesVisibility>, IQuantitiesVisibilityList
	{
		public QuantitiesVisibilityCollList()
		{
		}

		public QuantitiesVisibilityCollList(int capacity)
			: base(capacity)
		{
		}

		/// <summary>
		/// A list of copies of the visibilities, so that changing one leaves this list as it is.
		/// </summary>
		public QuantitiesVisibilityCollList Copy()
		{
			QuantitiesVisibilityCollList copy = new QuantitiesVisibilityCollList(Count);
			foreach (QuantitiesVisibility visibility in items)
				copy.Add((QuantitiesVisibility)visibility.Clone());
			return copy;
		}

		/// <summary>
		/// Takes the Visible flag of each visibility from the one of the same element type, sub
		/// type and kind of quantity in the source (a ceiling's or floor's area and volume share
		/// their sub type index).
		/// </summary>
		public void CopyVisibleFlagsFrom(QuantitiesVisibilityCollList source)
		{
			foreach (QuantitiesVisibility visibility in items)
				foreach (QuantitiesVisibility other in source.items)
					if (other.VisibilityID == visibility.VisibilityID && other.QuantitiesType == visibility.QuantitiesType)
					{
						visibility.Visible = other.Visible;
						break;
					}
		}

		/// <summary>
		/// True when at least one visibility is switched on.
		/// </summary>
		public bool AnyItemVisible()
		{
			foreach (QuantitiesVisibility visibility in items)
				if (visibility.Visible)
					return true;
			return false;
		}

		public new IQuantitiesVisibilityEnumerator GetEnumerator()
		{
			return new Enumerator(items);
		}

		private sealed class Enumerator : IQuantitiesVisibilityEnumerator
		{
			private readonly List<QuantitiesVisibility> visibilities;
			private int index = -1;

			public Enumerator(List<QuantitiesVisibility> visibilities)
			{
				this.visibilities = visibilities;
			}

			public QuantitiesVisibility Current
			{
				get { return visibilities[index]; }
			}

			public bool MoveNext()
			{
				return ++index < visibilities.Count;
			}

			public void Reset()
			{
				index = -1;
			}
		}
	}
}
