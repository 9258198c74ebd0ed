/*
 * Defines a typed read-only collection contract for Export3DMenuEntry items, shaped like
 * ICollection.
 */
namespace Brivelin.Plugins.Export3D.Collections
{
	public interface IExport3DMenuEntryCollection
	{
		int Count
		{
			get;
		}

		bool IsSynchronized
		{
			get;
		}

		object SyncRoot
		{
			get;
		}

		void CopyTo(Export3DMenuEntry[] array, int arrayIndex);

		IExport3DMenuEntryEnumerator GetEnumerator();
	}
}
