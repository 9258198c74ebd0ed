/*
 * Trial-license dialog that starts up the licensing API, shows how many trial days remain, rotates
 * a banner image and lets the user buy a license, load a key file, keep trying the application or
 * quit. The constructor loads every button and duration text from VersionResources between
 * ReadOpen and ReadClose. OnInitDialog must run StartUpArchitecture before it queries SevLockApi,
 * because that call is what initialises the API and may mark the trial expired. Reading a key file
 * starts the API up again, verifies the key, discards it on a mismatch and closes the dialog so
 * the caller can act on the new license state.
 */
#region Using directives

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;

#endregion

namespace Brivelin.CyCore.Licensing
{
public class TrialLicenseDialog : CyDialog
{
#region Construction and Destruction

	public TrialLicenseDialog() : base(DialogCreateFlags.AllowResizing)
	{
		InitializeComponent();

		// Read text from resource file
		VersionResources.ReadOpen();
		// Every ReadValue call sits between ReadOpen and ReadClose; a key that is not found leaves
		// the text as the empty-string argument.
		btnBuyLicense.Text = VersionResources.ReadValue("strTrialBuyLicense", string.Empty);
		btnReadLicense.Text = VersionResources.ReadValue("strTrialReadLicense", string.Empty);
		btnAppTry.Text = VersionResources.ReadValue("strTrialAppTry", string.Empty);
		btnAppQuit.Text = VersionResources.ReadValue("strTrialAppQuit", string.Empty);
		// The format string receives the remaining day count as its first argument and is used
		// only when more than one day is left.
		trialDurationFormat = VersionResources.ReadValue("strTrialDaysFormat", string.Empty);
		trialDurationOne = VersionResources.ReadValue("strTrialDaysOne", string.Empty);
		trialDurationZero = VersionResources.ReadValue("strTrialDaysZero", string.Empty);
		trialDurationExpired = VersionResources.ReadValue("strTrialExpired", string.Empty);
		VersionResources.ReadClose();
		// Use banner button as default. Otherwise the quit button will get all keystrokes (Enter)
		initiallyFocusedControl = btnBuyLicense;
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing)
			if(components != null)
				components.Dispose();
		base.Dispose(disposing);
	}

#endregion

#region Private Constants

	private const string BannerIndexKeyName = "BannerIndex";
	// These are the constant to start the program
	private const string CyArchitectureCADetector = "ArchitectureCADBasicV3";
	/// <summary>
	/// Trial length in days, used both when starting up the API and when computing the days left.
	/// </summary>
	private const int CyArchitectureTrialPeriod = 5;

	/// <summary>
	/// These constants are resource keys passed to ResourceHelper.GetString, not the message texts
	/// themselves.
	/// </summary>
	private const string licenseSuccessKey = "strLicenseSuccess";
	private const string licenseWrongSerialKey = "strLicenseWrongSerial";
	private const string licenseWrongAppIDKey = "strLicenseWrongAppID";
	private const string licenseFailureKey = "strLicenseFailure";
	private const string licenseFileFilter = "strLicenseFileFilter";

#endregion

#region Overridden Methods of CyDialog

	protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
	{
		// Update dialog title
		Text = $"{VersionResources.Caption} - {Text}";
		base.OnInitDialog(sender, e);

		// if a CADetector is available (coming from OnINitDialog this should go ok) then we need to set these buttons properly
		if(StartUpArchitecture(CyArchitectureCADetector, CyArchitectureTrialPeriod))
		{
			// Quit and Try are swapped only when StartUpArchitecture returned true; otherwise the
			// visibility set in the designer stays as it is.
			if(SevLockApi.TrialExpired(CyArchitectureTrialPeriod))
			{
				btnAppQuit.Visible = true;
				btnAppTry.Visible = false;
			}
			else
			{
				btnAppQuit.Visible = false;
				btnAppTry.Visible = true;
			}
		}

		// Update text showing the remaining number of trial period days
		if(!SevLockApi.TrialExpired(CyArchitectureTrialPeriod))
		{
			// Example with a 5-day trial: 3 days used gives 2 and the formatted text, 4 used gives
			// 1 and trialDurationOne, and 5 used gives 0 and trialDurationZero.
			int daysLeft = CyArchitectureTrialPeriod - SevLockApi.DaysUsed();
			if(daysLeft == 0)
				lblDesc.Text = trialDurationZero;
			else if(daysLeft == 1)
				lblDesc.Text = trialDurationOne;
			else
				lblDesc.Text = string.Format(trialDurationFormat, daysLeft);
		}
		else lblDesc.Text = trialDurationExpired;

		// Update banner
		string dir = Path.Combine(System.Windows.Forms.Application.StartupPath, "Banner");
		// The stored index picks Banner###.jpg from the Banner folder beside the executable, so 7
		// gives Banner007.jpg. A missing file wraps back to Banner001.jpg, and if that one is also
		// missing the logo is shown and the index is not advanced.
		int bannerIndex = RegistryAccess.GetIntRegistryValue(BannerIndexKeyName, 1);
		string file = Path.Combine(dir, $"Banner{bannerIndex:D3}.jpg");
		if(!File.Exists(file))
		{
			bannerIndex = 1;
			file = Path.Combine(dir, $"Banner{bannerIndex:D3}.jpg");
		}

		if(File.Exists(file))
		{
			// The next index is saved before loading, so the following opening shows the next
			// banner even if this image fails to load.
			++bannerIndex;
			RegistryAccess.SetIntRegistryValue(BannerIndexKeyName, bannerIndex);
			try
			{
				picBanner.Image = Image.FromFile(file);
			}
			catch(Exception ex)
			{
				Logging.Log(this, nameof(OnInitDialog), ex, LoggingType.Error);
				picBanner.Image = VersionResources.AboutPageLogo;
			}
		}
		else picBanner.Image = VersionResources.AboutPageLogo;
	}

#endregion

#region Button events

	private void OnBtnBuyLicenseClick(object sender, EventArgs args)
	{
		// Opens the user info dialog modally with this dialog as owner; the trial dialog stays
		// open underneath.
		UserInfoDialog info = new UserInfoDialog();
		info.ShowDialog(this);
	}

	/// <summary>
	/// Cancelling the file dialog leaves this dialog open; any file the user picks ends with the
	/// dialog closing, whatever the outcome.
	/// </summary>
	private void OnBtnReadLickcenseClick(object sender, EventArgs args)
	{
		using OpenFileDialog dialog = new OpenFileDialog { Filter = ResourceHelper.GetString(licenseFileFilter), Title = btnReadLicense.Text };
		if(dialog.ShowDialog(this) == DialogResult.OK)
		{
			// Re-initialises the API before the key file is read; the startup result is not used
			// here.
			StartUpArchitecture(CyArchitectureCADetector, CyArchitectureTrialPeriod);

			// A non-zero result means the key file was accepted, after which the serial is
			// checked; zero shows the generic failure message.
			int correct = SevLockApi.ReadKeyFile(dialog.FileName, 0);
			if(correct != 0)
			{
				bool wrongSerial = false;
				// Check if license is for the right program
				if(SevLockApi.IsRegisteredWithSerial(ref wrongSerial))
					MessageBox.Show(ResourceHelper.GetString(licenseSuccessKey), dialog.Title,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				else // Remove to avoid the program accidentally starts up
				{
					if(wrongSerial)
						MessageBox.Show(ResourceHelper.GetString(licenseWrongSerialKey), dialog.Title,
							MessageBoxButtons.OK, MessageBoxIcon.Stop);
					else
						MessageBox.Show(ResourceHelper.GetString(licenseWrongAppIDKey), dialog.Title,
							MessageBoxButtons.OK, MessageBoxIcon.Stop);
					// A key that was read but belongs to a wrong serial or application is removed
					// so it does not count as a license afterwards.
					SevLockApi.RemoveData(0);
				}
			}
			else MessageBox.Show(ResourceHelper.GetString(licenseFailureKey), dialog.Title,
				MessageBoxButtons.OK, MessageBoxIcon.Stop);

			// Close the dialog to process the new license
			Close();
		}
	}

	private void OnBtnQuitClick(object sender, EventArgs args)
	{
		Close();
	}

	/// <summary>
	/// Closes the dialog; btnAppTry also has DialogResult.Ignore set in the designer.
	/// </summary>
	private void OnBtnRunAppClick(object sender, EventArgs args)
	{
		Close();
	}

#endregion

#region Local Utility Methods

	/// <summary>
	/// Initialises SevLockApi with three decrypted values, then starts it up for appID. Either
	/// result code 7 or a used-day count above days marks the trial expired; for example, days 5
	/// with 6 days used gives -1. Returns true only when the startup result is 1.
	/// </summary>
	private static bool StartUpArchitecture(string appID, int days)
	{
		// Reregister to overwrite previous serial
		SevLockApi.Init(CryptoHelper.DecryptString("<encrypted-license-part-1>"),
			CryptoHelper.DecryptString("<encrypted-license-part-2>"),
			CryptoHelper.DecryptString("<encrypted-license-part-3>"));

		int result = SevLockApi.StartUp(appID);
		// check if trial period is expired
		if(result == 7)
			SevLockApi.SetExpired(1);
		if(days - SevLockApi.DaysUsed() < 0)
			SevLockApi.SetExpired(1);

		return result == 1;
	}

#endregion

#region Windows Forms Designer

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialLicenseDialog));
		this.lblDesc = new System.Windows.Forms.Label();
		this.btnReadLicense = new System.Windows.Forms.Button();
		this.picBanner = new System.Windows.Forms.PictureBox();
		this.btnAppQuit = new System.Windows.Forms.Button();
		this.btnAppTry = new System.Windows.Forms.Button();
		this.btnBuyLicense = new System.Windows.Forms.Button();
		((System.ComponentModel.ISupportInitialize)(this.picBanner)).BeginInit();
		this.SuspendLayout();
		// 
		// lblDesc
		// 
		resources.ApplyResources(this.lblDesc, "lblDesc");
		this.lblDesc.Name = "lblDesc";
		// 
		// btnReadLicense
		// 
		resources.ApplyResources(this.btnReadLicense, "btnReadLicense");
		this.btnReadLicense.Name = "btnReadLicense";
		this.btnReadLicense.UseVisualStyleBackColor = true;
		this.btnReadLicense.Click += new System.EventHandler(this.OnBtnReadLickcenseClick);
		// 
		// picBanner
		// 
		resources.ApplyResources(this.picBanner, "picBanner");
		this.picBanner.Name = "picBanner";
		this.picBanner.TabStop = false;
		// 
		// btnAppQuit
		// 
		resources.ApplyResources(this.btnAppQuit, "btnAppQuit");
		this.btnAppQuit.Name = "btnAppQuit";
		this.btnAppQuit.UseVisualStyleBackColor = true;
		this.btnAppQuit.Click += new System.EventHandler(this.OnBtnQuitClick);
		// 
		// btnAppTry
		// 
		this.btnAppTry.DialogResult = System.Windows.Forms.DialogResult.Ignore;
		resources.ApplyResources(this.btnAppTry, "btnAppTry");
		this.btnAppTry.Name = "btnAppTry";
		this.btnAppTry.UseVisualStyleBackColor = true;
		this.btnAppTry.Click += new System.EventHandler(this.OnBtnRunAppClick);
		// 
		// btnBuyLicense
		// 
		resources.ApplyResources(this.btnBuyLicense, "btnBuyLicense");
		this.btnBuyLicense.Name = "btnBuyLicense";
		this.btnBuyLicense.UseVisualStyleBackColor = true;
		this.btnBuyLicense.Click += new System.EventHandler(this.OnBtnBuyLicenseClick);
		// 
		// TrialLicenseDialog
		// 
		resources.ApplyResources(this, "$this");
		this.Controls.Add(this.btnBuyLicense);
		this.Controls.Add(this.btnAppTry);
		this.Controls.Add(this.btnAppQuit);
		this.Controls.Add(this.picBanner);
		this.Controls.Add(this.btnReadLicense);
		this.Controls.Add(this.lblDesc);
		this.Name = "TrialLicenseDialog";
		this.ShowInTaskbar = true;
		this.Controls.SetChildIndex(this.lblDesc, 0);
		this.Controls.SetChildIndex(this.btnReadLicense, 0);
		this.Controls.SetChildIndex(this.picBanner, 0);
		this.Controls.SetChildIndex(this.btnAppQuit, 0);
		this.Controls.SetChildIndex(this.btnAppTry, 0);
		this.Controls.SetChildIndex(this.btnBuyLicense, 0);
		((System.ComponentModel.ISupportInitialize)(this.picBanner)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private Label lblDesc;
	private PictureBox picBanner;
	private Button btnReadLicense;
	private Button btnBuyLicense;
	private Button btnAppQuit;
	private Button btnAppTry;

#endregion

#region Member Variables

	private readonly System.ComponentModel.Container components = null;
	/// <summary>
	/// Filled once in the constructor from resources and read by OnInitDialog for the days-left
	/// label.
	/// </summary>
	private readonly string trialDurationFormat;
	private readonly string trialDurationOne;
	private readonly string trialDurationZero;
	private readonly string trialDurationExpired;

#endregion

}
}
