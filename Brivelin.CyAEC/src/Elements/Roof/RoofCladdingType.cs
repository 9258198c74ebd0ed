namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The cladding a roof is covered with: tiles (none of the sheets), corrugated, trapezoidal,
	/// standing seam, cassette or coffered sheets, or a centri cladding. The pages and the
	/// wizard give some of them more than one name.
	/// </summary>
	public enum RoofCladdingType
	{
		None = 0,
		CorrugatedSheet = 1,
		TrapezoideSheet = 2,
		StandingSeam = 3,
		eCassetteSheet = 4,
		eCofferedSheet = 5,
		CentriCladding = 6,

		eCorrugatedSheet = CorrugatedSheet,
		CorrugatedSheetCladding = CorrugatedSheet,
		Trapez = TrapezoideSheet,
		eStandingSeam = StandingSeam,
		StandingSeamCladding = StandingSeam
	}
}
