/*
 * Typed enumerator contract over Export3DMenuEntry items, following the MoveNext, Current and
 * Reset pattern.
 */
namespace Brivelin.Plugins.Export3D.Collections
{
	public interface IExport3DMenuEntryEnumerator
	{
		Export3DMenuEntry Current
		{
			get;
		}

		bool MoveNext();

		void Reset();
	}
}
