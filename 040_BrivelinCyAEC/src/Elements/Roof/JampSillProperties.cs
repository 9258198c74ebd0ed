using System;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The jamb wall (knee wall) under the eaves of a roof section: how far it stands inside the
	/// section's base line; its crease is the section's first.
	/// </summary>
	[Serializable]
	public class JampSillProperties
	{
		private double jambWallDistance;
		[NonSerialized]
		private RoofCrease parentCrease;

		public JampSillProperties()
		{
		}

		public JampSillProperties(JampSillProperties source)
		{
			if (source != null)
				jambWallDistance = source.jambWallDistance;
		}

		/// <summary>
		/// The distance of the jamb wall's outer face from the section's base line.
		/// </summary>
		public double JambWallDistance
		{
			get { return jambWallDistance; }
			set { jambWallDistance = value; }
		}

		public RoofCrease ParentCrease
		{
			get { return parentCrease; }
			set { parentCrease = value; }
		}
	}
}
