using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Which of the four values of an inferior purlin on a jamb wall follows from the others.
	/// </summary>
	public enum JampSillVariable
	{
		EavesHeight,
		Distance,
		SupportHeight,
		Wood
	}

	/// <summary>
	/// The inferior purlin on the jamb wall of a roof section; its crease is the section's first.
	/// Its values hang together over the crease's slope: the roof plane above the purlin, at the
	/// horizontal distance a inside the crease's start (at its eaves height), lies the purlin's
	/// thickness and the wood square to the rafters (r) above the purlin's support height h:
	/// eaves height + a * tan(pitch) = h + thickness + r / cos(pitch). One of the four
	/// (VariableValue) is computed from the others.
	/// </summary>
	[Serializable]
	public class JampSillInfPurlinProperties
	{
		[NonSerialized]
		private RoofCrease parentCrease;
		private double distance_a = 0.3;
		private double distKerf_r = 0.04;
		private double supportHeight_h;
		private JampSillVariable variableValue = JampSillVariable.EavesHeight;

		public JampSillInfPurlinProperties()
		{
		}

		public JampSillInfPurlinProperties(JampSillInfPurlinProperties source)
		{
			distance_a = source.distance_a;
			distKerf_r = source.distKerf_r;
			supportHeight_h = source.supportHeight_h;
			variableValue = source.variableValue;
		}

		public RoofCrease ParentCrease
		{
			get { return parentCrease; }
			set { parentCrease = value; }
		}

		/// <summary>
		/// Horizontal distance of the purlin inside the crease's start.
		/// </summary>
		public double Distance_a
		{
			get { return distance_a; }
			set { distance_a = value; }
		}

		/// <summary>
		/// The rafters' wood above the purlin, square to the rafters.
		/// </summary>
		public double DistKerf_r
		{
			get { return distKerf_r; }
			set { distKerf_r = value; }
		}

		/// <summary>
		/// The height the purlin is supported at (the jamb wall's top).
		/// </summary>
		public double SupportHeight_h
		{
			get { return supportHeight_h; }
			set { supportHeight_h = value; }
		}

		/// <summary>
		/// The value that follows from the others.
		/// </summary>
		public JampSillVariable VariableValue
		{
			get { return variableValue; }
			set { variableValue = value; }
		}

		private double Thickness
		{
			get { return parentCrease.ParentSection.InferiorPurlinHeight; }
		}

		/// <summary>
		/// The eaves height of the crease that the other three values give.
		/// </summary>
		public double GetEavesHeight()
		{
			double pitch = parentCrease.Pitch;
			return supportHeight_h + Thickness + distKerf_r / Math.Cos(pitch) - distance_a * Math.Tan(pitch);
		}

		/// <summary>
		/// The purlin's distance that the other three values give (unchanged on a flat crease).
		/// </summary>
		public double GetDistance()
		{
			double pitch = parentCrease.Pitch;
			if (Util.NearZero(Math.Tan(pitch)))
				return distance_a;
			return (supportHeight_h + Thickness + distKerf_r / Math.Cos(pitch) - parentCrease.Height) / Math.Tan(pitch);
		}

		/// <summary>
		/// The support height that the other three values give.
		/// </summary>
		public double GetSupportheight()
		{
			double pitch = parentCrease.Pitch;
			return parentCrease.Height + distance_a * Math.Tan(pitch) - Thickness - distKerf_r / Math.Cos(pitch);
		}

		/// <summary>
		/// The wood above the purlin that the other three values give.
		/// </summary>
		public double GetWood()
		{
			double pitch = parentCrease.Pitch;
			return (parentCrease.Height + distance_a * Math.Tan(pitch) - supportHeight_h - Thickness) * Math.Cos(pitch);
		}
	}
}
