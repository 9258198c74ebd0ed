namespace Brivelin.CyAEC.Elements.Roof
{
	public partial class RoofCrease
	{
		/// <summary>
		/// Sets the height where the crease starts (its eaves height for a section's first crease).
		/// </summary>
		public virtual void SetHeight(double newHeight)
		{
			Height = newHeight;
		}
	}
}
