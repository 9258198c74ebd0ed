/*
 * Ways a casement opens; each member's name also forms the resource key Casement.GetTypeName looks
 * up.
 */
namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// How a casement opens.
	/// </summary>
	public enum CasementType
	{
		Fixed,
		Turning,
		TurningTilting,
		Tilting,
		Sliding,
		LiftSliding,
		Pivoting,
		CenterRotating,
		Folding,
		LiftSlidingAndFolding,
		Awning,
		LiftSlidingAndTitling,
		PendularTilting
	}
}
