namespace Brivelin.PlugIns.RoofConstruction
{
	public partial class RoofSectionPage
	{
		/// <summary>
		/// Builds the controls and fills the section type box: with the types the page was made
		/// for (a dormer's sides), or with all kinds of section. A typed pitch marks the page
		/// changed and, once entered, is written to the section as the height is (another page
		/// shown reloads this one from the data), a projection goes through its handler.
		/// </summary>
		private void InitializeSectionPage()
		{
			InitializeComponent();
			numPitch.ValueChanging += OnDialogPageChanging;
			numPitch.ValueChanged += OnDialogPageChanged;
			numProjection.ValueChanged += numProjection_ValueChanged;
			if (initRSectionTypes != null)
				cboSectionType.InitializeContent(initRSectionTypes);
			else
				cboSectionType.InitializeContent();
		}
	}
}
