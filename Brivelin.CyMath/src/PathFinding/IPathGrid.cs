/*
 * Read-only two-dimensional byte grid, sized per dimension through GetUpperBound.
 */
namespace Brivelin.CyMath.PathFinding
{
	public interface IPathGrid
	{
		byte this [int index0, int index1] { get; }
		int GetUpperBound (int dimension);
	}
}
