/*
 * A licensing dialog with three expandable group boxes: buying in an online shop, requesting a
 * license by e-mail, and an offline request. Exactly one of the three stays expanded. The
 * constructor reads the titles, texts, shop address and mail recipient from VersionResources. On
 * Load, the device serial from SevLockApi fills the serial box of each group, and the shop group
 * is opened. Every expand or collapse goes through ExpandedGroupBoxChanged, which sets the other
 * boxes and then calls Recalculate to stack the boxes and size the form. The mail path and the
 * offline path build the same XML request from their own text boxes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Infragistics.Win.Misc;
using System.Text;
using System.IO;
using System.Security;

namespace Brivelin.CyCore.Licensing
{
	/// <summary>
	/// Dialog offering the ways to buy a license: online shop, license request by e-mail or offline request
	/// </summary>
	public class UserInfoDialog : CyDialog
	{
		#region privates
		/// <summary>
		/// Gap in pixels that Recalculate puts above, between and below the three group boxes.
		/// </summary>
		private const int GROUP_SPACING = 12;
		/// <summary>
		/// App ID used when the dialog is built with the parameterless constructor.
		/// </summary>
		private const string ARCHITECTURE_CAD_BASIC_V_3 = "ArchitectureCADBasicV3";

		private readonly System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraExpandableGroupBox expGroupShop;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel expGroupShopPanel;
		private Infragistics.Win.Misc.UltraExpandableGroupBox expGroupMail;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel expGroupMailPanel;
		private Label lblMailDeviceSerial;
		private TextBox txtMailDeviceSerial;
		private TextBox txtMailUserCompany;
		private Label lblMailUserCompany;
		private Label lblMailInfo;
		private TextBox txtMailUserName;
		private Label lblMailUserName;
		private Label lblShopDeviceSerial;
		private TextBox txtShopDeviceSerial;
		private Infragistics.Win.Misc.UltraExpandableGroupBox expGroupOffline;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel expGroupOfflinePanel;
		private Button btnClipboard;
		private Label lblDeviceSerial;
		private TextBox txtDeviceSerial;
		private TextBox txtUserCompany;
		private Label lblUserCompany;
		private Label lblInfo;
		private TextBox txtUserName;
		private Label lblUserName;

		/// <summary>
		/// Written into the AppID element of the XML request and passed along to SendMailPopup.
		/// </summary>
		private readonly string appId;
		/// <summary>
		/// Resolved shop address, used as the process FileName in btnBuyShop_Click.
		/// </summary>
		private readonly string buyPage;
		/// <summary>
		/// Recipient that btnBuyMail_sendEMail_Click adds to the mail.
		/// </summary>
		private readonly string buyMail;

		/// <summary>
		/// Height of the title bar and borders, measured once in OnInitDialog; Recalculate adds it
		/// so the stacked boxes fit inside the client area.
		/// </summary>
		private int headerHeight;
		private Label lblShopDescription;
		private Button btnBuyShop;
		private Button btnShopClipboard;
		private Label lblMailDescription;
		private Label lblOfflineDescription;
		private Button btnBuyMail;
		#endregion privates


		/// <summary>
		/// Constructor
		/// </summary>
		public UserInfoDialog() : this(ARCHITECTURE_CAD_BASIC_V_3)
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="appID">ID of the calling application</param>
		public UserInfoDialog(string appID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//remember appID
			this.appId = appID;

			//where should the focus initially be set to (this part of code needs to come after InitializeComponent to be sure the btnBuyShop has already been created)
			this.initiallyFocusedControl = btnBuyShop;

			//init info
			VersionResources.ReadOpen();
			// Every ReadValue call below sits between ReadOpen and ReadClose, and each one falls
			// back to an empty string.
			expGroupShop.Text = VersionResources.ReadValue("strBuyShopTitle", string.Empty);
			lblShopDescription.Text = VersionResources.ReadValue("strBuyShopText", string.Empty);
			btnBuyShop.Text = VersionResources.ReadValue("strBuyShopButton", string.Empty);
			string pageAddress = VersionResources.ReadValue("strBuyShopURL", string.Empty);
			try
			{
				// The app ID is inserted only when the template holds the {0} placeholder; for
				// example, "shop/{0}" with the default ID becomes "shop/ArchitectureCADBasicV3".
				if (pageAddress.Contains("{0}"))
				{
					this.buyPage = string.Format(pageAddress, this.appId);
				}
				else
				{
					this.buyPage = pageAddress;
				}
			}
			catch (Exception e)
			{
				// If formatting throws, for example on other braces in the template, the error is
				// logged and the unformatted address is kept.
				Logging.Log(this, "Constructor", e, LoggingType.Error);
				this.buyPage = pageAddress;
			}

			expGroupMail.Text = VersionResources.ReadValue("strBuyMailTitle", string.Empty);
			lblMailDescription.Text = VersionResources.ReadValue("strBuyMailText", string.Empty);
			btnBuyMail.Text = VersionResources.ReadValue("strBuyMailButton", string.Empty);
			this.buyMail = VersionResources.ReadValue("strBuyMailAddress", string.Empty);

			expGroupOffline.Text = VersionResources.ReadValue("strBuyOfflineTitle", string.Empty);
			lblOfflineDescription.Text = VersionResources.ReadValue("strBuyOfflineText", string.Empty);

			this.Text = VersionResources.ReadValue("strBuyTitle", string.Empty);

			// Closes the resource read opened above; no ReadValue call comes after it.
			VersionResources.ReadClose();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Runs on the form's Load event, when the form and its controls already exist.
		/// </summary>
		private void OnInitDialog(object sender, System.EventArgs e)
		{
			// SevLockApi is initialised here, before the three GetSerial calls that follow.
			SevLockApi.Init(CryptoHelper.DecryptString(string.Empty), (CryptoHelper.DecryptString(string.Empty)), CryptoHelper.DecryptString(string.Empty));

			this.txtShopDeviceSerial.Text = SevLockApi.GetSerial();
			this.txtMailDeviceSerial.Text = SevLockApi.GetSerial();
			this.txtDeviceSerial.Text = SevLockApi.GetSerial();



			//determine and remember the space taken by title bar and borders
			headerHeight = this.Height - this.ClientSize.Height;


			// The flag makes UltraExpandableGroupBox_ExpandedStateChanged ignore the event raised
			// here. ExpandedGroupBoxChanged is then called once, directly, so the other boxes and
			// the layout are set even if the shop box was already expanded and no event fired.
			updatingDialogData = true;
			try
			{
				this.expGroupShop.Expanded = true;
				ExpandedGroupBoxChanged(this.expGroupShop);
			}
			finally
			{
				updatingDialogData = false;
			}
		}

		/// <summary>
		/// Copies only the bare serial from the shop group, not an XML request.
		/// </summary>
		private void btnClipBoard_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(this.txtShopDeviceSerial.Text);

		}


		/// <summary>
		/// Any failure to start the process is logged, and the dialog stays open.
		/// </summary>
		private void btnBuyShop_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process openBrowser = new System.Diagnostics.Process();
				openBrowser.StartInfo.FileName = this.buyPage;
				openBrowser.Start(); // start browser process     
			}
			catch (Exception ex)
			{
				Logging.Log(this, "btnBuyShop_Click", ex, LoggingType.Error);
			}
		}

		private void btnBuyMail_sendEMail_Click(object sender, EventArgs e)
		{
			// Builds the request from the mail group's fields.
			String xmlFile = GetAttachmentContent(false);

			string filename = Path.Combine(Path.GetTempPath(), "LicenseRequest.xml");
			// Writes LicenseRequest.xml to the temp folder, replacing any earlier file of that
			// name, before it is attached.
			File.WriteAllText(filename, xmlFile, Encoding.UTF8);

			MAPI objMail = new MAPI();
			objMail.AddAttachment(filename);
			objMail.AddRecipientTo(this.buyMail);

			// The mail subject comes from ResourceHelper, and appId goes in as the second
			// argument.
			objMail.SendMailPopup(ResourceHelper.GetString("strLicenseMailSubject"), appId);
		}


		private void btnSerialClipBoard_Click(object sender, EventArgs e)
		{
			// Offline variant: the request is built from the offline group's fields and put on the
			// clipboard instead of a file.
			String xmlFile = this.GetAttachmentContent(true);

			Clipboard.SetText(xmlFile);
		}

		#region

		/// <summary>
		/// Expands the UltraExpandableGroupBox that is double-clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Expand_DoubleClick(object sender, EventArgs e)
		{
			// Double-click only ever expands a box; the ExpandedStateChanged event that follows
			// sets the other boxes and the layout.
			UltraExpandableGroupBox beClicked = sender as UltraExpandableGroupBox;

			if (beClicked != null)
			{
				beClicked.Expanded = true;
			}
		}

		/// <summary>
		/// Updates the other group-boxes and the layout when a group-box is expanded or collapsed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UltraExpandableGroupBox_ExpandedStateChanged(object sender, EventArgs e)
		{
			// Re-entry guard: ExpandedGroupBoxChanged sets Expanded on the other boxes, which
			// raises this event again for each of them.
			if (updatingDialogData)
			{
				return;
			}

			updatingDialogData = true;
			try
			{
				ExpandedGroupBoxChanged(sender as UltraExpandableGroupBox);
			}
			finally
			{
				updatingDialogData = false;
			}
		}

		/// <summary>
		/// With offline true the offline group's fields are read, otherwise the mail group's. Name
		/// and company go through SecurityElement.Escape, so "A &amp; B" becomes "A &amp;amp; B";
		/// the app ID and the serial are inserted as they are.
		/// </summary>
		private string GetAttachmentContent(bool offline)
		{
			StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			xml.Append(Environment.NewLine);
			xml.AppendLine("<LicenseRequest>");
			xml.AppendFormat("  <AppID>{0}</AppID>{1}", appId, Environment.NewLine);
			xml.AppendFormat("  <UserName>{0}</UserName>{1}", SecurityElement.Escape(offline ? this.txtUserName.Text : this.txtMailUserName.Text), Environment.NewLine);
			xml.AppendFormat("  <UserCompany>{0}</UserCompany>{1}", SecurityElement.Escape(offline ? this.txtUserCompany.Text : this.txtMailUserCompany.Text), Environment.NewLine);
			xml.AppendFormat("  <DeviceSerial>{0}</DeviceSerial>{1}", offline ? this.txtDeviceSerial.Text : this.txtMailDeviceSerial.Text, Environment.NewLine);
			xml.AppendLine("</LicenseRequest>");

			return xml.ToString();
		}
		#endregion


		#region Private Methods
		/// <summary>
		/// Called when User switches expand/Collapse Groupbox
		/// </summary>
		/// <param name="changedBox">changed Item</param>
		private void ExpandedGroupBoxChanged(UltraExpandableGroupBox changedBox)
		{
			// Exactly one box ends up expanded. Expanding a box collapses the other two.
			// Collapsing the shop box expands the mail box, and collapsing the mail or offline box
			// expands the shop box. For example, collapsing the mail box gives shop expanded and
			// offline collapsed.
			bool expanded = changedBox.Expanded;

			if (object.ReferenceEquals(changedBox, expGroupShop))
			{
				this.expGroupMail.Expanded = !expanded;
				this.expGroupOffline.Expanded = false;
			}
			else if (object.ReferenceEquals(changedBox, expGroupMail))
			{
				this.expGroupShop.Expanded = !expanded;
				this.expGroupOffline.Expanded = false;
			}
			else if (object.ReferenceEquals(changedBox, expGroupOffline))
			{
				this.expGroupShop.Expanded = !expanded;
				this.expGroupMail.Expanded = false;
			}

			// The layout is redone after the toggles, so each box's current height reflects its
			// new state.
			Recalculate();
		}

		/// <summary>
		/// Recalculate the dialog's height
		/// </summary>
		private void Recalculate()
		{
			// Stacks the boxes in order shop, mail, offline. With heights 172, 20 and 20, the tops
			// are 12, 196 and 228, and the height becomes 260 plus headerHeight.
			int totalHeight = GROUP_SPACING;

			this.expGroupShop.Top = totalHeight;
			totalHeight += this.expGroupShop.Height;

			totalHeight += GROUP_SPACING; // space between group-boxes
			this.expGroupMail.Top = totalHeight;
			totalHeight += this.expGroupMail.Height;

			totalHeight += GROUP_SPACING; // space between group-boxes
			this.expGroupOffline.Top = totalHeight;
			totalHeight += this.expGroupOffline.Height;

			totalHeight += GROUP_SPACING;
			this.Height = totalHeight + headerHeight;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer code that creates the controls and wires the click, double-click,
		/// expanded-state and Load handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInfoDialog));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.expGroupShop = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.expGroupShopPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.btnShopClipboard = new System.Windows.Forms.Button();
			this.lblShopDescription = new System.Windows.Forms.Label();
			this.btnBuyShop = new System.Windows.Forms.Button();
			this.lblShopDeviceSerial = new System.Windows.Forms.Label();
			this.txtShopDeviceSerial = new System.Windows.Forms.TextBox();
			this.expGroupMail = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.expGroupMailPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.btnBuyMail = new System.Windows.Forms.Button();
			this.lblMailDescription = new System.Windows.Forms.Label();
			this.lblMailDeviceSerial = new System.Windows.Forms.Label();
			this.txtMailDeviceSerial = new System.Windows.Forms.TextBox();
			this.txtMailUserCompany = new System.Windows.Forms.TextBox();
			this.lblMailUserCompany = new System.Windows.Forms.Label();
			this.lblMailInfo = new System.Windows.Forms.Label();
			this.txtMailUserName = new System.Windows.Forms.TextBox();
			this.lblMailUserName = new System.Windows.Forms.Label();
			this.expGroupOffline = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.expGroupOfflinePanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.lblOfflineDescription = new System.Windows.Forms.Label();
			this.btnClipboard = new System.Windows.Forms.Button();
			this.lblDeviceSerial = new System.Windows.Forms.Label();
			this.txtDeviceSerial = new System.Windows.Forms.TextBox();
			this.txtUserCompany = new System.Windows.Forms.TextBox();
			this.lblUserCompany = new System.Windows.Forms.Label();
			this.lblInfo = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.expGroupShop)).BeginInit();
			this.expGroupShop.SuspendLayout();
			this.expGroupShopPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.expGroupMail)).BeginInit();
			this.expGroupMail.SuspendLayout();
			this.expGroupMailPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.expGroupOffline)).BeginInit();
			this.expGroupOffline.SuspendLayout();
			this.expGroupOfflinePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// expGroupShop
			// 
			resources.ApplyResources(this.expGroupShop, "expGroupShop");
			this.expGroupShop.Controls.Add(this.expGroupShopPanel);
			this.expGroupShop.ExpandedSize = new System.Drawing.Size(326, 172);
			this.expGroupShop.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
			appearance1.FontData.BoldAsString = resources.GetString("resource.BoldAsString");
			appearance1.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
			this.expGroupShop.HeaderAppearance = appearance1;
			this.expGroupShop.Name = "expGroupShop";
			this.expGroupShop.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			this.expGroupShop.ExpandedStateChanged += new System.EventHandler(this.UltraExpandableGroupBox_ExpandedStateChanged);
			this.expGroupShop.DoubleClick += new System.EventHandler(this.Expand_DoubleClick);
			// 
			// expGroupShopPanel
			// 
			this.expGroupShopPanel.Controls.Add(this.btnShopClipboard);
			this.expGroupShopPanel.Controls.Add(this.lblShopDescription);
			this.expGroupShopPanel.Controls.Add(this.btnBuyShop);
			this.expGroupShopPanel.Controls.Add(this.lblShopDeviceSerial);
			this.expGroupShopPanel.Controls.Add(this.txtShopDeviceSerial);
			resources.ApplyResources(this.expGroupShopPanel, "expGroupShopPanel");
			this.expGroupShopPanel.Name = "expGroupShopPanel";
			// 
			// btnShopClipboard
			// 
			resources.ApplyResources(this.btnShopClipboard, "btnShopClipboard");
			this.btnShopClipboard.Name = "btnShopClipboard";
			this.btnShopClipboard.UseVisualStyleBackColor = true;
			this.btnShopClipboard.Click += new System.EventHandler(this.btnClipBoard_Click);
			// 
			// lblShopDescription
			// 
			this.lblShopDescription.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblShopDescription, "lblShopDescription");
			this.lblShopDescription.Name = "lblShopDescription";
			// 
			// btnBuyShop
			// 
			resources.ApplyResources(this.btnBuyShop, "btnBuyShop");
			this.btnBuyShop.Name = "btnBuyShop";
			this.btnBuyShop.UseVisualStyleBackColor = true;
			this.btnBuyShop.Click += new System.EventHandler(this.btnBuyShop_Click);
			// 
			// lblShopDeviceSerial
			// 
			resources.ApplyResources(this.lblShopDeviceSerial, "lblShopDeviceSerial");
			this.lblShopDeviceSerial.BackColor = System.Drawing.Color.Transparent;
			this.lblShopDeviceSerial.Name = "lblShopDeviceSerial";
			// 
			// txtShopDeviceSerial
			// 
			resources.ApplyResources(this.txtShopDeviceSerial, "txtShopDeviceSerial");
			this.txtShopDeviceSerial.Name = "txtShopDeviceSerial";
			this.txtShopDeviceSerial.ReadOnly = true;
			// 
			// expGroupMail
			// 
			resources.ApplyResources(this.expGroupMail, "expGroupMail");
			this.expGroupMail.Controls.Add(this.expGroupMailPanel);
			this.expGroupMail.ExpandedSize = new System.Drawing.Size(326, 32);
			this.expGroupMail.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
			appearance2.FontData.BoldAsString = resources.GetString("resource.BoldAsString1");
			appearance2.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
			this.expGroupMail.HeaderAppearance = appearance2;
			this.expGroupMail.Name = "expGroupMail";
			this.expGroupMail.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			this.expGroupMail.ExpandedStateChanged += new System.EventHandler(this.UltraExpandableGroupBox_ExpandedStateChanged);
			this.expGroupMail.DoubleClick += new System.EventHandler(this.Expand_DoubleClick);
			// 
			// expGroupMailPanel
			// 
			this.expGroupMailPanel.Controls.Add(this.btnBuyMail);
			this.expGroupMailPanel.Controls.Add(this.lblMailDescription);
			this.expGroupMailPanel.Controls.Add(this.lblMailDeviceSerial);
			this.expGroupMailPanel.Controls.Add(this.txtMailDeviceSerial);
			this.expGroupMailPanel.Controls.Add(this.txtMailUserCompany);
			this.expGroupMailPanel.Controls.Add(this.lblMailUserCompany);
			this.expGroupMailPanel.Controls.Add(this.lblMailInfo);
			this.expGroupMailPanel.Controls.Add(this.txtMailUserName);
			this.expGroupMailPanel.Controls.Add(this.lblMailUserName);
			resources.ApplyResources(this.expGroupMailPanel, "expGroupMailPanel");
			this.expGroupMailPanel.Name = "expGroupMailPanel";
			// 
			// btnBuyMail
			// 
			resources.ApplyResources(this.btnBuyMail, "btnBuyMail");
			this.btnBuyMail.Name = "btnBuyMail";
			this.btnBuyMail.UseVisualStyleBackColor = true;
			this.btnBuyMail.Click += new System.EventHandler(this.btnBuyMail_sendEMail_Click);
			// 
			// lblMailDescription
			// 
			this.lblMailDescription.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblMailDescription, "lblMailDescription");
			this.lblMailDescription.Name = "lblMailDescription";
			// 
			// lblMailDeviceSerial
			// 
			resources.ApplyResources(this.lblMailDeviceSerial, "lblMailDeviceSerial");
			this.lblMailDeviceSerial.BackColor = System.Drawing.Color.Transparent;
			this.lblMailDeviceSerial.Name = "lblMailDeviceSerial";
			// 
			// txtMailDeviceSerial
			// 
			resources.ApplyResources(this.txtMailDeviceSerial, "txtMailDeviceSerial");
			this.txtMailDeviceSerial.Name = "txtMailDeviceSerial";
			this.txtMailDeviceSerial.ReadOnly = true;
			// 
			// txtMailUserCompany
			// 
			resources.ApplyResources(this.txtMailUserCompany, "txtMailUserCompany");
			this.txtMailUserCompany.Name = "txtMailUserCompany";
			// 
			// lblMailUserCompany
			// 
			resources.ApplyResources(this.lblMailUserCompany, "lblMailUserCompany");
			this.lblMailUserCompany.BackColor = System.Drawing.Color.Transparent;
			this.lblMailUserCompany.Name = "lblMailUserCompany";
			// 
			// lblMailInfo
			// 
			resources.ApplyResources(this.lblMailInfo, "lblMailInfo");
			this.lblMailInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblMailInfo.Name = "lblMailInfo";
			// 
			// txtMailUserName
			// 
			resources.ApplyResources(this.txtMailUserName, "txtMailUserName");
			this.txtMailUserName.Name = "txtMailUserName";
			// 
			// lblMailUserName
			// 
			resources.ApplyResources(this.lblMailUserName, "lblMailUserName");
			this.lblMailUserName.BackColor = System.Drawing.Color.Transparent;
			this.lblMailUserName.Name = "lblMailUserName";
			// 
			// expGroupOffline
			// 
			resources.ApplyResources(this.expGroupOffline, "expGroupOffline");
			this.expGroupOffline.Controls.Add(this.expGroupOfflinePanel);
			this.expGroupOffline.ExpandedSize = new System.Drawing.Size(326, 32);
			this.expGroupOffline.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
			appearance3.FontData.BoldAsString = resources.GetString("resource.BoldAsString2");
			appearance3.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints2")));
			this.expGroupOffline.HeaderAppearance = appearance3;
			this.expGroupOffline.Name = "expGroupOffline";
			this.expGroupOffline.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			this.expGroupOffline.ExpandedStateChanged += new System.EventHandler(this.UltraExpandableGroupBox_ExpandedStateChanged);
			this.expGroupOffline.DoubleClick += new System.EventHandler(this.Expand_DoubleClick);
			// 
			// expGroupOfflinePanel
			// 
			this.expGroupOfflinePanel.Controls.Add(this.lblOfflineDescription);
			this.expGroupOfflinePanel.Controls.Add(this.btnClipboard);
			this.expGroupOfflinePanel.Controls.Add(this.lblDeviceSerial);
			this.expGroupOfflinePanel.Controls.Add(this.txtDeviceSerial);
			this.expGroupOfflinePanel.Controls.Add(this.txtUserCompany);
			this.expGroupOfflinePanel.Controls.Add(this.lblUserCompany);
			this.expGroupOfflinePanel.Controls.Add(this.lblInfo);
			this.expGroupOfflinePanel.Controls.Add(this.txtUserName);
			this.expGroupOfflinePanel.Controls.Add(this.lblUserName);
			resources.ApplyResources(this.expGroupOfflinePanel, "expGroupOfflinePanel");
			this.expGroupOfflinePanel.Name = "expGroupOfflinePanel";
			// 
			// lblOfflineDescription
			// 
			this.lblOfflineDescription.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblOfflineDescription, "lblOfflineDescription");
			this.lblOfflineDescription.Name = "lblOfflineDescription";
			// 
			// btnClipboard
			// 
			resources.ApplyResources(this.btnClipboard, "btnClipboard");
			this.btnClipboard.Name = "btnClipboard";
			this.btnClipboard.UseVisualStyleBackColor = true;
			this.btnClipboard.Click += new System.EventHandler(this.btnSerialClipBoard_Click);
			// 
			// lblDeviceSerial
			// 
			resources.ApplyResources(this.lblDeviceSerial, "lblDeviceSerial");
			this.lblDeviceSerial.BackColor = System.Drawing.Color.Transparent;
			this.lblDeviceSerial.Name = "lblDeviceSerial";
			// 
			// txtDeviceSerial
			// 
			resources.ApplyResources(this.txtDeviceSerial, "txtDeviceSerial");
			this.txtDeviceSerial.Name = "txtDeviceSerial";
			this.txtDeviceSerial.ReadOnly = true;
			// 
			// txtUserCompany
			// 
			resources.ApplyResources(this.txtUserCompany, "txtUserCompany");
			this.txtUserCompany.Name = "txtUserCompany";
			// 
			// lblUserCompany
			// 
			resources.ApplyResources(this.lblUserCompany, "lblUserCompany");
			this.lblUserCompany.BackColor = System.Drawing.Color.Transparent;
			this.lblUserCompany.Name = "lblUserCompany";
			// 
			// lblInfo
			// 
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblInfo.Name = "lblInfo";
			// 
			// txtUserName
			// 
			resources.ApplyResources(this.txtUserName, "txtUserName");
			this.txtUserName.Name = "txtUserName";
			// 
			// lblUserName
			// 
			resources.ApplyResources(this.lblUserName, "lblUserName");
			this.lblUserName.BackColor = System.Drawing.Color.Transparent;
			this.lblUserName.Name = "lblUserName";
			// 
			// UserInfoDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.expGroupOffline);
			this.Controls.Add(this.expGroupMail);
			this.Controls.Add(this.expGroupShop);
			this.Name = "UserInfoDialog";
			this.ShowInTaskbar = true;
			this.Load += new System.EventHandler(this.OnInitDialog);
			this.Controls.SetChildIndex(this.expGroupShop, 0);
			this.Controls.SetChildIndex(this.expGroupMail, 0);
			this.Controls.SetChildIndex(this.expGroupOffline, 0);
			((System.ComponentModel.ISupportInitialize)(this.expGroupShop)).EndInit();
			this.expGroupShop.ResumeLayout(false);
			this.expGroupShopPanel.ResumeLayout(false);
			this.expGroupShopPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.expGroupMail)).EndInit();
			this.expGroupMail.ResumeLayout(false);
			this.expGroupMailPanel.ResumeLayout(false);
			this.expGroupMailPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.expGroupOffline)).EndInit();
			this.expGroupOffline.ResumeLayout(false);
			this.expGroupOfflinePanel.ResumeLayout(false);
			this.expGroupOfflinePanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
