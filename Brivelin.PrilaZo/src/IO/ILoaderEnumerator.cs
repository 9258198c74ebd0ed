/*
 * Typed enumerator contract over loaders: advance, restart, read the current loader.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface ILoaderEnumerator
	{
		bool MoveNext();
		void Reset();
		ILoader Current{ get;}
	}
}
