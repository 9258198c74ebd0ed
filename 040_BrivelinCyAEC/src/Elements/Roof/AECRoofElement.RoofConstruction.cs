namespace Brivelin.CyAEC.Elements.Roof
{
	public abstract partial class AECRoofElement
	{
		private bool withCladdingDetails = true;

		/// <summary>
		/// True when the roof's cladding is built with its details (the roof side copy dialog's
		/// sketch builds a roof without them).
		/// </summary>
		public bool WithCladdingDetails
		{
			get { return withCladdingDetails; }
			set { withCladdingDetails = value; }
		}
	}
}
