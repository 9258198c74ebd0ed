using System;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The template of a collar beam (tie) laid between the rafters of a crease: its height above
	/// the crease's base and its cross-section.
	/// </summary>
	[Serializable]
	public class TemplateCollarBeam
	{
		private double upHeight;
		private double height = 0.16;
		private double width = 0.08;

		/// <summary>
		/// The height of the collar beam above the crease's base.
		/// </summary>
		public double UpHeight
		{
			get { return upHeight; }
			set { upHeight = value; }
		}

		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		public double Width
		{
			get { return width; }
			set { width = value; }
		}
	}
}
