namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// On which side of the rafters a purlin lies in the section view of a roof side pair: that
	/// decides whether the rafters or the purlin are drawn on top.
	/// </summary>
	public enum ePurlinBurrType
	{
		/// <summary>The purlin lies in front of the rafters.</summary>
		eRight = 0,
		/// <summary>The purlin lies behind the rafters.</summary>
		eLeft = 1,
		/// <summary>The (ridge) purlin lies behind the rafters of both sides.</summary>
		eBoth = 2,
		// Names of the RoofConsEx profile preview (007): purlins in front of the rafters, behind them, a ridge purlin behind the rafters of both sides.
		None = eRight, BattenSeam = eLeft, Valley = eBoth
	}
}
