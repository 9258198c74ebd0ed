namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// How the rafters of a crease end at the top: cut plumb (back from the ridge by the ridge cut
	/// projection, the standard end), cut at the crease above, prolonged to the opposite crease, or
	/// run up to the ridge against the opposite rafters.
	/// </summary>
	public enum eRafterRidgeType
	{
		Standard = 0,
		eCut = 1,
		eProlong = 2,
		Ridge = 3,

		Plumb = Standard,
		Cut = eCut,
		eRidgeCut_straight = Plumb,
		// the roof statics (026): a simple ridge is cut plumb, a double one joins the rafter pairs
		// at the ridge with a lap
		eSimple = Plumb,
		eDouble = Ridge,
		// the start wizard (039): the rafters of a hall meet at the ridge as usual
		Normal = Standard
	}
}
