namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// What the roof construction's pages edit of a section: its kind, the cross section of its
	/// inferior purlin, and the page that shows it.
	/// </summary>
	public partial class RoofSection
	{
		private RoofSectionType sectionType;
		[System.NonSerialized]
		private Brivelin.CyGUI.Base.CyDialogPage dialogPage;

		/// <summary>
		/// The kind of the section (a plain section, one with a main rafter, a dormer's side...).
		/// Setting one of the kinds the section page offers lays the section's creases out as that
		/// kind begins (see creasesOfType), at the eaves height it had.
		/// </summary>
		public RoofSectionType Type
		{
			get { return sectionType; }
			set
			{
				sectionType = value;
				if (value <= RoofSectionType.FLAT30DEG)
					SetCreasesOfType(creasesOfType[(int)value]);
			}
		}

		// The creases each kind starts with, from the eaves up: pitch in degrees (90 a gable) and
		// run in plan, or for a gable under a hip its rise; the last runs up to the ridge. A roof
		// side, a mansard in two and in three creases, a gable, a half-hip with a steep and with a
		// flat hip (the kinds the start wizard's roof types give by their order).
		private static readonly double[][] creasesOfType = {
			new double[] { 45 }, new double[] { 70, 1.0, 30 }, new double[] { 75, 0.5, 50, 1.0, 20 },
			new double[] { 90 }, new double[] { 90, 1.5, 60 }, new double[] { 90, 1.5, 30 } };

		private void SetCreasesOfType(double[] kind)
		{
			RoofCrease first = roofCreases.Count > 0 ? roofCreases[0] : NewCrease();
			double eaves = first.EavesHeight;
			// a plain side stays at its pitch
			bool keepPitch = kind.Length == 1 && kind[0] < 90 && roofCreases.Count == 1 && !first.IsVerge;
			roofCreases.Clear();
			for (int k = 0; k < kind.Length; k += 2)
			{
				RoofCrease crease = k == 0 ? first : (RoofCrease)first.Clone();
				RoofCrease below = k == 0 ? null : roofCreases[roofCreases.Count - 1];
				crease.Pitch = keepPitch ? first.Pitch : Brivelin.CyMath.Util.DegreesToRadians(kind[k]);
				crease.Projection = k + 1 < kind.Length && !crease.IsVerge ? kind[k + 1] : 0.0;
				if (below == null)
					crease.Height = crease.IsVerge ? eaves : eaves + Brivelin.CyMath.Util.Tan(crease.Pitch) * crease.Overhang;
				else
				{
					crease.Overhang = 0.0;
					crease.Height = below.IsVerge ? below.EavesHeight + kind[k - 1]
						: below.Height + Brivelin.CyMath.Util.Tan(below.Pitch) * below.Projection;
				}
				roofCreases.Add(crease);
			}
		}

		/// <summary>
		/// The dialog page that shows the section, while the roof's dialog is open.
		/// </summary>
		public Brivelin.CyGUI.Base.CyDialogPage DialogPage
		{
			get { return dialogPage; }
			set { dialogPage = value; }
		}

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

	/// <summary>
	/// The kinds of roof section the section page offers (the first the plain section), and the
	/// sides of a dormer a section stands for.
	/// </summary>
	public enum RoofSectionType
	{
		eNormal,
		MAINRAFTER,
		CLIMBINGMAINRAFTER,
		INTERIOR,
		FLAT60DEG,
		FLAT30DEG,
		eFront,
		eBottom,
		eTop,
		eLeft,
		// the kinds the start wizard's roof page gives its sections; its plain pitched section is
		// the plain section
		Hipped,
		Gable,
		EQ,
		Pitch = eNormal
	}
}
