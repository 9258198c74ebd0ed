using System;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The inferior purlin on the jamb wall of a roof section; its crease is the section's first.
	/// </summary>
	[Serializable]
	public class JampSillInfPurlinProperties
	{
		[NonSerialized]
		private RoofCrease parentCrease;

		public JampSillInfPurlinProperties()
		{
		}

		public JampSillInfPurlinProperties(JampSillInfPurlinProperties source)
		{
		}

		public RoofCrease ParentCrease
		{
			get { return parentCrease; }
			set { parentCrease = value; }
		}
	}
}
