/*
 * Typed enumerator contract over path list items: advance, restart, read current.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IPathEnumerator
	{
		bool MoveNext();
		void Reset();
		PathListItem Current{ get;}
	}
}
