namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The cross section of the section's inferior purlin as the jamb wall page edits it.
	/// </summary>
	public partial class RoofSection
	{
		/// <summary>
		/// The inferior purlin's height (its thickness under the rafters).
		/// </summary>
		public double InferiorPurlinHeight
		{
			get { return InferiorPurlin.Size.y; }
			set { InferiorPurlin.Size.y = value; }
		}

		/// <summary>
		/// The inferior purlin's width.
		/// </summary>
		public double InferiorPurlinWidth
		{
			get { return InferiorPurlin.Size.x; }
			set { InferiorPurlin.Size.x = value; }
		}
	}
}
