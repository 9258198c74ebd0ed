using Brivelin.CyCore.Text;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public partial class BeamRafter
	{
		/// <summary>
		/// The text the rafter is listed and labelled with: its name.
		/// </summary>
		public string ItemText
		{
			get { return this.BeamProperties.Name; }
			set { this.BeamProperties.Name = value; }
		}
	}
}
