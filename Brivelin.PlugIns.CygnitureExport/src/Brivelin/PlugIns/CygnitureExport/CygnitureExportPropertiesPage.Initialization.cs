using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.CygnitureExport
{
	public partial class CygnitureExportPropertiesPage
	{
		/// <summary>
		/// Builds the controls and hooks their edits; the pre-initializing constructor leaves this
		/// to PostInitialize.
		/// </summary>
		private void InitializePage()
		{
			InitializeComponent();
			// An edit marks the data changed, so OK takes the page's values (see OnFinishingDialogPage).
			edtFileName.TextChanged += OnDialogPageChanging;
			edtsubDirectoryName.TextChanged += OnDialogPageChanging;
			chkCreateOwnDirectory.CheckedChanged += OnDialogPageChanging;
			listViewStories.ItemChecked += OnDialogPageChanging;
		}

		/// <summary>
		/// Hooked by the designer code; the checks run in OnFinishedDialogPage and the dialog
		/// stores the settings itself (ExportData is its defaults provider).
		/// </summary>
		private void CygnitureExportPropertiesPage_FinishedDialogPage(object sender, CyFinishDialogEventArgs e)
		{
		}
	}
}
