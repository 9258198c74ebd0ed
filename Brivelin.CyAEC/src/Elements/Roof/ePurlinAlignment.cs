namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Where a plumb purlin at the end of a crease (the ridge purlin) sits.
	/// </summary>
	public enum ePurlinAlignment
	{
		/// <summary>The purlin fits under the rafters of both slopes.</summary>
		eStandard = 0,
		/// <summary>The purlin's middle lies under the end of the crease.</summary>
		eCenter = 1,
		/// <summary>Name of the statics for the centred purlin.</summary>
		CENTER = eCenter,
	}
}
