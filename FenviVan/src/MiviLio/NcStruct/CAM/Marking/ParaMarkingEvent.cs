/*
 * Holds the two elements and the placement kind that describe where a marking is placed. The first
 * constructor fixes the kind to purlin on tie piece; the second takes any pair and kind.
 */
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MiviLio.NcStruct.CAM.Marking
{
	public class ParaMarkingEvent : MelvaTix.CncParaEvents
	{
		public eMarkingPlaceType placeType;
		public MelvaTix.Elements.Beams.AECNcNodeElement element1;
		public MelvaTix.Elements.Beams.AECNcNodeElement element2;

		public ParaMarkingEvent(BeamPurlin purlin, BeamTiePiece tie)
		{
			placeType = eMarkingPlaceType.ePurlinOnTiepiece;
			element1 = purlin;
			element2 = tie;
		}

		public ParaMarkingEvent(AECNcNodeElement e1, AECNcNodeElement e2, eMarkingPlaceType t)
		{
			element1 = e1;
			element2 = e2;
			placeType = t;
		}
	}
}
