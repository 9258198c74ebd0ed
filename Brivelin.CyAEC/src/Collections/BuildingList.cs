/*
 * Hides List's GetEnumerator with one that returns an IBuildingEnumerator, so a foreach over a
 * variable typed BuildingList steps through the nested Enumerator. Through an
 * IEnumerable<BBuilding> reference, List's own enumerator is still used.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Collections
{
	/// <summary>
	/// Enumerates the buildings of an environment.
	/// </summary>
	public interface IBuildingEnumerator : IDisposable
	{
		BBuilding Current { get; }

		bool MoveNext();

		void Reset();
	}

	/// <summary>
	/// The buildings of an environment.
	/// </summary>
	public class BuildingList : List<BBuilding>
	{
		public BuildingList()
		{
		}

		public BuildingList(IEnumerable<BBuilding> buildings)
			: base(buildings)
		{
		}

		public new IBuildingEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		private sealed class Enumerator : IBuildingEnumerator
		{
			private readonly List<BBuilding> buildings;
			/// <summary>
			/// Starts at -1, so Current is valid only after MoveNext has returned true. The list is
			/// read live by index: nothing checks for changes between steps.
			/// </summary>
			private int index = -1;

			public Enumerator(List<BBuilding> buildings)
			{
				this.buildings = buildings;
			}

			public BBuilding Current
			{
				get { return buildings[index]; }
			}

			public bool MoveNext()
			{
				return ++index < buildings.Count;
			}

			public void Reset()
			{
				index = -1;
			}

			public void Dispose()
			{
			}
		}
	}
}
