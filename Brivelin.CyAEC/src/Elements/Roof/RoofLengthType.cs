namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The edges of a roof whose length the quantities list (BaseRoof.GetLengthResult): every edge,
	/// the eaves, ridges, verges (Gable and Verge alike), hips and valleys, the outline (the edges
	/// of one surface only) and the creases where the pitch of a face changes.
	/// </summary>
	public enum RoofLengthType
	{
		DEFAULT,
		Eave,
		Ridge,
		Gable,
		Hip,
		Valley,
		Outline,
		Verge,
		Face
	}
}
