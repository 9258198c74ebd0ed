/*
 * Fills a list with the plug-ins that implement ILicenseComponent each time the dialog
 * initializes, then lets the user act on the selected one. Selection changes enable the two
 * buttons only for an unlicensed component, and each button handler repeats that check before
 * acting. One button opens a user-info dialog keyed by the component's application ID. The other
 * opens a file picker, passes the chosen key file to ReadLicenseFile, and picks a message box from
 * the outcome before the list is redrawn.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyCore.PlugIn;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.CyCore.Licensing
{
	/// <summary>
	/// Lists the licensable plug-in components and lets the user request or read a license key file.
	/// </summary>
	public partial class LicensingDialog : CyDialog
	{
		#region construction
		public LicensingDialog() : base(DialogCreateFlags.CloseButton)
		{
			InitializeComponent();
			// Lets the list box take keyboard focus when the dialog opens, instead of the first
			// button.
			initiallyFocusedControl = licenseComponentListBox;
		}
		#endregion construction

		#region overrides
		protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
			base.OnInitDialog(sender, e);

			// Clearing first means a repeated init rebuilds the list rather than adding duplicate
			// entries.
			licenseComponentListBox.Items.Clear();
			foreach (PlugInData plugInData in CyPlugInHost.PlugIns)
			{
				// Plug-ins that do not implement ILicenseComponent never appear in the list.
				if (plugInData.PlugIn is ILicenseComponent)
					licenseComponentListBox.Items.Add(new LicenseComponentListBoxItem(plugInData));
			}
		}
		#endregion overrides

		#region event handlers
		private void btnRequestKeyFile_Click(object sender, EventArgs e)
		{
			LicenseComponentListBoxItem item = licenseComponentListBox.SelectedItem as LicenseComponentListBoxItem;
			// Same guard as OnSelectedIndexChanged: nothing happens without a selection, without a
			// component, or if the component is already licensed.
			if (item == null || item.LicenseComponent == null || item.LicenseComponent.IsLicensed)
				return;

			UserInfoDialog dialog = new UserInfoDialog(item.LicenseComponent.ApplicationID);
			dialog.ShowDialog(this);
		}

		private void btnReadKeyFile_Click(object sender, EventArgs e)
		{
			LicenseComponentListBoxItem item = licenseComponentListBox.SelectedItem as LicenseComponentListBoxItem;
			if (item == null || item.LicenseComponent == null || item.LicenseComponent.IsLicensed)
				return;

			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = ResourceHelper.GetString("strLicenseFileFilter");
			dialog.Title = btnReadKeyFile.Text;
			// Cancelling the picker returns before any license call, so the list is not refreshed.
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;

			int result = item.LicenseComponent.ReadLicenseFile(dialog.FileName);
			// A nonzero result goes on to check IsLicensed; zero shows the generic failure
			// message.
			if (result != 0)
			{
				if (item.LicenseComponent.IsLicensed)
				{
					ShowLicenseSuccess(dialog.Title);
				}
				else
				{
					// Result was nonzero but the component is still unlicensed: comparing the
					// stored serial with the current serial decides between the wrong-serial and
					// wrong-application-ID messages.
					if (SevLockApi.GetUserData(SevLockApi.UserData.SerialNumber) != SevLockApi.GetSerial())
						MessageBox.Show(ResourceHelper.GetString("strLicenseWrongSerial"), dialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					else
						MessageBox.Show(ResourceHelper.GetString("strLicenseWrongAppID"), dialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					// Runs after either error message, so both unlicensed outcomes end with this
					// call.
					SevLockApi.RemoveData(0);
				}
			}
			else
			{
				MessageBox.Show(ResourceHelper.GetString("strLicenseFailure"), dialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// Redraws the owner-drawn items so their display can reflect a changed license state.
			licenseComponentListBox.Refresh();
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			LicenseComponentListBoxItem item = licenseComponentListBox.SelectedItem as LicenseComponentListBoxItem;
			if (item == null || item.LicenseComponent == null || item.LicenseComponent.IsLicensed)
			{
				btnRequestKeyFile.Enabled = false;
				btnReadKeyFile.Enabled = false;
				return;
			}
			btnRequestKeyFile.Enabled = true;
			btnReadKeyFile.Enabled = true;
		}
		#endregion event handlers

		#region helpers
		/// <summary>
		/// Two specific application IDs get a message formatted with the licensed user's name and
		/// company; any other ID gets the generic success text.
		/// </summary>
		private static void ShowLicenseSuccess(string caption)
		{
			if (SevLockApi.AppID() == "AmadeoCADXL")
			{
				string message = string.Format(ResourceHelper.GetString("strLicenseSuccessAmadeoCADXL"),
					SevLockApi.GetUserData(SevLockApi.UserData.Name),
					SevLockApi.GetUserData(SevLockApi.UserData.Company));
				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (SevLockApi.AppID() == "ArchitekturCAD")
			{
				string message = string.Format(ResourceHelper.GetString("strLicenseSuccessArchitekturCAD"),
					SevLockApi.GetUserData(SevLockApi.UserData.Name),
					SevLockApi.GetUserData(SevLockApi.UserData.Company));
				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			MessageBox.Show(ResourceHelper.GetString("strLicenseSuccess"), caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		#endregion helpers
	}
}
