/*
 * Extends the typed entry collection with indexed, mutable list operations shaped like
 * System.Collections.IList, taking Export3DMenuEntry values instead of object.
 */
namespace Brivelin.Plugins.Export3D.Collections
{
	public interface IExport3DMenuEntryList : IExport3DMenuEntryCollection
	{
		bool IsFixedSize
		{
			get;
		}

		bool IsReadOnly
		{
			get;
		}

		Export3DMenuEntry this[int index]
		{
			get;
			set;
		}

		int Add(Export3DMenuEntry value);

		void Clear();

		bool Contains(Export3DMenuEntry value);

		int IndexOf(Export3DMenuEntry value);

		void Insert(int index, Export3DMenuEntry value);

		void Remove(Export3DMenuEntry value);

		void RemoveAt(int index);
	}
}
