namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The timber or sheet a crease's cladding is fastened to (see RoofCrease.GetFasteningLines):
	/// the ledges (battens), the rafters, the ridge, the valleys, or the sheets of a trapezoidal or
	/// standing seam cladding.
	/// </summary>
	public enum eRoofCreaseAxisType
	{
		eLedge = 0,
		eRafter = 1,
		eRidge = 2,
		eValley = 3,
		eSheet = 4
	}
}
