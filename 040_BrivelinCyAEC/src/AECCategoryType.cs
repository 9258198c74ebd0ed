namespace Brivelin.CyAEC
{
	/// <summary>
	/// Categories of building elements and of their catalogue files.
	/// </summary>
	public enum AECCategoryType
	{
		Construction,
		Constructions,
		Opening,
		Windows,
		Doors,
		RoofWindow,
		ROOF,
		RoofPanel,
		Bulkheads,
		CutForClosure,
		FasteningMethods,
		Helpers,
		KindOfProfile,
		BasicObjectFileDescriptionElement,
		Construction3D,
		// Name of the roof window page.
		ROOF_WINDOW = RoofWindow
	}
}
