/*
 * Heuristic choices numbered from one, so the default value zero matches none.
 */
namespace Brivelin.CyMath.PathFinding
{
	public enum HeuristicFormula
	{
		Manhattan = 1,
		MaxDXDY = 2,
		DiagonalShortCut = 3,
		Euclidean = 4,
		EuclideanNoSqr = 5,
		Custom1 = 6
	}
}
