/*
 * Typed enumerator contract over writers: advance, restart, read the current writer.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IWriterEnumerator
	{
		bool MoveNext();
		void Reset();
		IWriter Current{ get;}
	}
}
