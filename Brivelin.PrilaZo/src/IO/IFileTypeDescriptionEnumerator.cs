/*
 * Typed enumerator contract over file type descriptions: advance, restart, read current.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IFileTypeDescriptionEnumerator
	{
		bool MoveNext();
		void Reset();
		IFileTypeDescription Current{ get;}
	}
}
