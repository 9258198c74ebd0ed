namespace Brivelin.CyAEC
{
	/// <summary>
	/// Sub types of the elements that a roof part makes for itself, so their defaults are kept
	/// apart from those of the story's own walls (<see cref="Brivelin.CyAEC.Elements.WallType"/>):
	/// the front, left and right walls of a dormer and of a flat roof dormer.
	/// </summary>
	public enum AECObjectSubType
	{
		Wall_Front = 100,
		Wall_Left = 101,
		Wall_Right = 102,
		FlatRoof_Wall_Front = 110,
		FlatRoof_Wall_Left = 111,
		FlatRoof_Wall_Right = 112
	}
}
