namespace Brivelin.CyAEC
{
	/// <summary>
	/// Categories of building elements and of their catalogue files. A file category is found
	/// in IOManager.IOCategories by its custom id, so the values start after the two built-in
	/// image categories (0 and 1), which the list matches first.
	/// </summary>
	public enum AECCategoryType
	{
		Construction = 2,
		Constructions = Construction,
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
