/*
 * Lists the plug-ins whose license components are unlicensed and have an expired trial, and lets
 * the user either open the purchase page or mark checked plug-ins for removal.
 * ReportPlugInsExpired is the entry point: it scans CyPlugInHost.PlugIns and shows the dialog
 * modally only if at least one such component exists. OnInitDialog then applies the same test to
 * fill the list. The remove button saves the checked plug-ins' assembly paths as a single string
 * under RemoveExpiredPlugInsKey, or deletes that value when nothing is checked.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;

#endregion

namespace Brivelin.CyCore.Licensing
{
public class LicenseExpiredDialog : CyDialog
{
#region Construction and Destruction

	public LicenseExpiredDialog() : base(DialogCreateFlags.AllowResizing)
	{
		InitializeComponent();
		// Set texts
		btnBuyOnline.Text = VersionResources.LicenseBuyOnlineText;
		// Use banner button as default. Otherwise the quit button will get all keystrokes (Enter)
		initiallyFocusedControl = btnBuyOnline;
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing)
			if(components != null)
				components.Dispose();
		base.Dispose(disposing);
	}

#endregion

#region Overridden Methods of CyDialog

	/// <summary>
	/// The list is cleared before refilling, so a repeated init does not duplicate entries; the
	/// filter must stay in step with ReportPlugInsExpired, or the dialog could open with an empty
	/// list.
	/// </summary>
	protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
	{
		base.OnInitDialog(sender, e);
		// Populate list
		licenseComponentListBox.Items.Clear();
		ILicenseComponent licenseComponent;
		foreach(PlugInData plugInData in CyPlugInHost.PlugIns)
		{
			licenseComponent = plugInData.PlugIn as ILicenseComponent;
			// Plug-ins that do not implement ILicenseComponent are skipped, and a licensed
			// component is skipped even if its trial has expired.
			if(licenseComponent != null && !licenseComponent.IsLicensed && licenseComponent.TrialExpired)
				licenseComponentListBox.Items.Add(new LicenseComponentListBoxItem(plugInData));
		}
	}

#endregion

#region Event handlers

	private void OnBtnBuyOnlineClick(object sender, EventArgs args)
	{
		// A failure to launch the purchase URL is only logged, and the dialog closes in either
		// case.
		try
		{
			Process p = new Process();
			p.StartInfo.FileName = VersionResources.LicenseBuyOnlineURL;
			p.Start();
		}
		catch(Exception ex)
		{
			Logging.Log(this, "btnBuyOnline_Click", ex, LoggingType.Error);
		}
		// Close dialog
		Close();
	}

	/// <summary>
	/// Joins the assembly locations of the checked items with ';' placed only between entries, so
	/// checked items from a.dll and b.dll give "a.dll;b.dll". Items that are not
	/// LicenseComponentListBoxItem or cannot resolve an assembly are left out without notice.
	/// </summary>
	private void OnBtnRemoveLicensesClick(object sender, EventArgs args)
	{
		// Build list
		StringBuilder builder = new StringBuilder();
		LicenseComponentListBoxItem item;
		Assembly assembly;
		foreach(object obj in licenseComponentListBox.Items)
		{
			item = obj as LicenseComponentListBoxItem;
			if(item != null && item.ItemChecked)
			{
				assembly = Assembly.GetAssembly(item.LicenseComponent.GetType());
				if(assembly != null)
				{
					if(builder.Length > 0)
						builder.Append(';');
					builder.Append(assembly.Location);
				}
			}
		}
		// Write to registry
		if(builder.Length > 0)
			RegistryAccess.SetStringRegistryValue(LicenseExpiredDialog.RemoveExpiredPlugInsKey, builder.ToString());
		else RegistryAccess.RemoveRegistryKey(LicenseExpiredDialog.RemoveExpiredPlugInsKey);
		// Close dialog
		Close();
	}

#endregion

#region Public Methods

	/// <summary>
	/// The loop stops at the first unlicensed, expired component; when none is found no dialog is
	/// created at all.
	/// </summary>
	public static void ReportPlugInsExpired()
	{
		// Check if any of the license components expired
		bool expired = false;
		ILicenseComponent licenseComponent;
		foreach(PlugInData plugInData in CyPlugInHost.PlugIns)
		{
			licenseComponent = plugInData.PlugIn as ILicenseComponent;
			if(licenseComponent != null && !licenseComponent.IsLicensed && licenseComponent.TrialExpired)
			{
				expired = true;
				break;
			}
		}

		// Report expiration
		if(expired)
		{
			LicenseExpiredDialog dialog = new LicenseExpiredDialog();
			dialog.ShowDialog(Application.MDIWindow);
		}
	}

#endregion

#region Windows Forms Designer

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseExpiredDialog));
		this.licenseComponentListBox = new LicenseComponentListBox();
		this.btnBuyOnline = new System.Windows.Forms.Button();
		this.lblDesc = new System.Windows.Forms.Label();
		this.btnRemoveLicenses = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// licenseComponentListBox
		// 
		this.licenseComponentListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.licenseComponentListBox.FormattingEnabled = true;
		resources.ApplyResources(this.licenseComponentListBox, "licenseComponentListBox");
		this.licenseComponentListBox.Name = "licenseComponentListBox";
		this.licenseComponentListBox.ShowCheckBoxes = true;
		// 
		// btnBuyOnline
		// 
		resources.ApplyResources(this.btnBuyOnline, "btnBuyOnline");
		this.btnBuyOnline.Name = "btnBuyOnline";
		this.btnBuyOnline.UseVisualStyleBackColor = true;
		this.btnBuyOnline.Click += new System.EventHandler(this.OnBtnBuyOnlineClick);
		// 
		// lblDesc
		// 
		resources.ApplyResources(this.lblDesc, "lblDesc");
		this.lblDesc.Name = "lblDesc";
		// 
		// btnRemoveLicenses
		// 
		resources.ApplyResources(this.btnRemoveLicenses, "btnRemoveLicenses");
		this.btnRemoveLicenses.Name = "btnRemoveLicenses";
		this.btnRemoveLicenses.UseVisualStyleBackColor = true;
		this.btnRemoveLicenses.Click += new System.EventHandler(this.OnBtnRemoveLicensesClick);
		// 
		// LicenseExpiredDialog
		// 
		resources.ApplyResources(this, "$this");
		this.Controls.Add(this.btnRemoveLicenses);
		this.Controls.Add(this.lblDesc);
		this.Controls.Add(this.btnBuyOnline);
		this.Controls.Add(this.licenseComponentListBox);
		this.Name = "LicenseExpiredDialog";
		this.ShowInTaskbar = true;
		this.Controls.SetChildIndex(this.licenseComponentListBox, 0);
		this.Controls.SetChildIndex(this.btnBuyOnline, 0);
		this.Controls.SetChildIndex(this.lblDesc, 0);
		this.Controls.SetChildIndex(this.btnRemoveLicenses, 0);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private LicenseComponentListBox licenseComponentListBox;
	private Button btnBuyOnline;
	private Label lblDesc;
	private Button btnRemoveLicenses;

#endregion

#region Public Constants

	/// <summary>
	/// Name of the registry value written or removed by the remove button.
	/// </summary>
	public const string RemoveExpiredPlugInsKey = "RemoveExpiredPlugIns";

#endregion

#region Member Variables

	private readonly System.ComponentModel.Container components = null;

#endregion
}
}
