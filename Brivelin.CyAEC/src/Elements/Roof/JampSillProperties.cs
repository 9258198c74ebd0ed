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

		#region Heights at the jamb wall (the jamb wall page)

		// The crease's height H is the eaves height on the section's base line; the roof's
		// underside rises by tan(pitch) inwards, its construction (rafters and cladding, k square
		// to the roof) lies on it. At the jamb wall (its outer face at JambWallDistance d):
		// jamb sill height ha = H + d tan(pitch), construction top there hs = ha + k / cos(pitch),
		// knee wall height hk = ha - the inferior purlin's height; on the base line the
		// cladding's top is ht = H + k / cos(pitch). Each Set returns the crease height H that
		// gives the value.

		private double Rise
		{
			get { return jambWallDistance * Math.Tan(parentCrease.Pitch); }
		}

		private double ConstructionRise
		{
			get { return parentCrease.ConstructionThickness / Math.Cos(parentCrease.Pitch); }
		}

		private double PurlinHeight
		{
			get { return parentCrease.ParentSection == null ? 0.0 : parentCrease.ParentSection.InferiorPurlinHeight; }
		}

		// The eaves height is that of the roof's eaves edge (the heights the page's transfer box
		// lists), at the outer end of the overhang; it is set from the page's eaves height on
		// the cladding.
		public double GetEavesHeight()
		{
			return parentCrease.GetEavesHeight(parentCrease.Height);
		}

		public double SetEavesHeight(double eavesHeight)
		{
			return SetEavesHeightTopCladding(eavesHeight);
		}

		public double GetEavesHeightTopCladding()
		{
			return parentCrease.Height + ConstructionRise;
		}

		public double SetEavesHeightTopCladding(double height)
		{
			return height - ConstructionRise;
		}

		public double GetJambSillHeight()
		{
			return parentCrease.Height + Rise;
		}

		public double SetJambSillHeight(double height)
		{
			return height - Rise;
		}

		public double GetJambSillHeightBE()
		{
			return parentCrease.Height + Rise + ConstructionRise;
		}

		public double SetJambSillHeightBE(double height)
		{
			return height - Rise - ConstructionRise;
		}

		public double GetParapetWallHeight()
		{
			return parentCrease.Height + Rise - PurlinHeight;
		}

		public double SetParapetWallHeight(double height)
		{
			return height - Rise + PurlinHeight;
		}

		#endregion
	}
}
