/*
 * Carries the inputs for placing a birdmouth: the element to be cut, what supports it, and whether
 * the support gets a marking. Each constructor sets placeType from what it receives. One
 * supporting element gives automatic placement, two give a hip or valley rafter on a purlin, and
 * three planes give explicit supporting planes. Fields a constructor does not set keep their
 * defaults.
 */
using Brivelin.CyMath;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
	public class ParaBirdmouthEvent : CncParaEvents
	{
		/// <summary>
		/// Tells readers which of the element or plane fields were filled.
		/// </summary>
		public eBirdmouthPlaceType placeType;

		public FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement birdMouthElement;
		public FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement supportingElement1;
		public FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement supportingElement2;

		public Brivelin.CyMath.PlanePN suppPlane1;
		public Brivelin.CyMath.PlanePN suppPlane2;
		public Brivelin.CyMath.PlanePN suppPlane3;

		public bool withMarkingOnSupportingElement;

		public ParaBirdmouthEvent
		(
			FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement birdEle,
			FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement suppEle,
			bool withMarking
		)
		{
			placeType = eBirdmouthPlaceType.eAutomatic;

			birdMouthElement = birdEle;
			supportingElement1 = suppEle;
			withMarkingOnSupportingElement = withMarking;
		}

		public ParaBirdmouthEvent
		(
			FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement birdEle,
			FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement suppEle1,
			FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement suppEle2,
			bool withMarking
		)
		{
			placeType = eBirdmouthPlaceType.eHipValleyRafterToPurlin;

			birdMouthElement   = birdEle;
			supportingElement1 = suppEle1;
			supportingElement2 = suppEle2;
			withMarkingOnSupportingElement = withMarking;
		}

		public ParaBirdmouthEvent
		(
			FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement birdEle,
			Brivelin.CyMath.PlanePN suppPlane1,
			Brivelin.CyMath.PlanePN suppPlane2,
			Brivelin.CyMath.PlanePN suppPlane3,
			bool withMarking
		)
		{
			placeType = eBirdmouthPlaceType.eSupportingPlanes;

			birdMouthElement   = birdEle;
			this.suppPlane1	   = suppPlane1;
			this.suppPlane2    = suppPlane2;
			this.suppPlane3    = suppPlane3;
			withMarkingOnSupportingElement = withMarking;
		}
	}
}
