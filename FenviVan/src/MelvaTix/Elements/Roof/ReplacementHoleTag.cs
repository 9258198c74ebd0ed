using Brivelin.CyAEC.Elements;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Tag of a hole that a chimney cuts into a roof surface: the chimney and the crease of the
	/// surface. It marks the hole as a replacement hole, so the trimmers and tie pieces around it
	/// find the chimney and its timber replacement settings.
	/// </summary>
	public class ReplacementHoleTag
	{
		public BaseChimney chimney;
		public BaseRoofCrease crease;

		public ReplacementHoleTag( BaseChimney chimney, BaseRoofCrease crease )
		{
			this.chimney = chimney;
			this.crease = crease;
		}
	}
}
