using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
	public partial class TransparentBeam
	{
		/// <summary>
		/// A see-through beam of the beam's own document (the transparent selection tool hands in the
		/// beam alone).
		/// </summary>
		public TransparentBeam(AECNcNodeElement beamOfTranspBeam) : this(beamOfTranspBeam.Document, beamOfTranspBeam)
		{
		}
	}
}
