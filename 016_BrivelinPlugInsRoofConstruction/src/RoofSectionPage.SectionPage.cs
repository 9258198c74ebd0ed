namespace Brivelin.PlugIns.RoofConstruction
{
	public partial class RoofSectionPage
	{
		/// <summary>
		/// Builds the controls and fills the section type box: with the types the page was made
		/// for (a dormer's sides), or with all kinds of section.
		/// </summary>
		private void InitializeSectionPage()
		{
			InitializeComponent();
			if (initRSectionTypes != null)
				cboSectionType.InitializeContent(initRSectionTypes);
			else
				cboSectionType.InitializeContent();
		}
	}
}
