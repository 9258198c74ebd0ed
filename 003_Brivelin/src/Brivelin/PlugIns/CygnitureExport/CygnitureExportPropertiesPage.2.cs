using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.CygnitureExport
{
	public partial class CygnitureExportPropertiesPage
	{
		/// <summary>
		/// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializePage()
		{
			InitializeComponent();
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
