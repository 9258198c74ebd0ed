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
			get { return Purlin == null ? distance_a : Purlin.GroundDist; }
			set { distance_a = value; if (Purlin != null) Purlin.GroundDist = value; }
		}

		/// <summary>
		/// The rafters' wood above the purlin, square to the rafters.
		/// </summary>
		public double DistKerf_r
		{
			get { return Purlin == null ? distKerf_r : Purlin.PlumbDis; }
			set { distKerf_r = value; if (Purlin != null) Purlin.PlumbDis = value; }
		}

		/// <summary>
		/// The height the purlin is supported at (the jamb wall's top).
		/// </summary>
		public double SupportHeight_h
		{
			get { return Purlin == null ? supportHeight_h : Purlin.SuppHeight; }
			set { supportHeight_h = value; if (Purlin != null) Purlin.SuppHeight = value; }
		}

		/// <summary>
		/// The value that follows from the others.
		/// </summary>
		public JampSillVariable VariableValue
		{
			get { return variableValue; }
			set { variableValue = value; }
		}

		// The purlin is the section's inferior purlin, which the roof is laid on (its distance,
		// wood and support height give the crease's height); a and r and h are kept apart only
		// while the purlin has no crease.
		private TemplatePurlin Purlin
		{
			get { return parentCrease == null || parentCrease.ParentSection == null ? null : parentCrease.ParentSection.InferiorPurlin; }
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
			return SupportHeight_h + Thickness + DistKerf_r / Math.Cos(pitch) - Distance_a * Math.Tan(pitch);
		}

		/// <summary>
		/// The purlin's distance that the other three values give (unchanged on a flat crease).
		/// </summary>
		public double GetDistance()
		{
			double pitch = parentCrease.Pitch;
			if (Util.NearZero(Math.Tan(pitch)))
				return Distance_a;
			return (SupportHeight_h + Thickness + DistKerf_r / Math.Cos(pitch) - parentCrease.Height) / Math.Tan(pitch);
		}

		/// <summary>
		/// The support height that the other three values give.
		/// </summary>
		public double GetSupportheight()
		{
			double pitch = parentCrease.Pitch;
			return parentCrease.Height + Distance_a * Math.Tan(pitch) - Thickness - DistKerf_r / Math.Cos(pitch);
		}

		/// <summary>
		/// The wood above the purlin that the other three values give.
		/// </summary>
		public double GetWood()
		{
			double pitch = parentCrease.Pitch;
			return (parentCrease.Height + Distance_a * Math.Tan(pitch) - SupportHeight_h - Thickness) * Math.Cos(pitch);
		}
	}
}
