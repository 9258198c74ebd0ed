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
		/// </summary>
		public RoofSectionType Type
		{
			get { return sectionType; }
			set { sectionType = value; }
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
