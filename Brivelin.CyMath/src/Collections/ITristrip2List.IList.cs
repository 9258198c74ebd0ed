/*
 * Tristrip2 collection extended with fixed-size and read-only flags, membership tests, positional
 * insertion and removal.
 */
namespace Brivelin.CyMath.Collections
{
	public partial interface ITristrip2List : ITristrip2Collection
	{
		bool IsFixedSize { get; }
		bool IsReadOnly { get; }
		bool Contains (Brivelin.CyMath.Geo2D.Tristrip2 value);
		void Insert (int index, Brivelin.CyMath.Geo2D.Tristrip2 value);
		void Remove (Brivelin.CyMath.Geo2D.Tristrip2 value);
		void RemoveAt (int index);
	}
}
