/*
 * Fills the dialog's texts and purchase targets from VersionResources, then on load shows the
 * device serial in all three groups and opens the shop group. Each group sends the request its own
 * way: the shop group opens a configured address, the mail group writes a request XML file and
 * attaches it to a MAPI mail, and the offline group copies the same XML to the clipboard.
 * Expanding or collapsing one group folds the others through foldGroup, and layoutGroups then
 * restacks the groups and resizes the window. The updatingDialogData flag is set around every
 * programmatic change of Expanded so that those changes do not re-run the folding logic.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.CyCore.Licensing
{
    /// <summary>
    /// LicenseInfoDialog with graded information about how to buy a new, non-
    /// expiring license.
    /// </summary>
    public partial class TorredexUserInfoDialog : CyDialog
    {
        /// <summary>
        /// Uses the class's default application ID when none is given.
        /// </summary>
        public TorredexUserInfoDialog(): this(defAppID)
        {
        }

        /// <summary>
        /// InitializeComponent must run first because every text assignment below targets controls
        /// it creates.
        /// </summary>
        public TorredexUserInfoDialog(string appID)
        {
            InitializeComponent();

            initiallyFocusedControl = btnBuyShop;

            this.appID = appID;
            
            // All resource reads sit between ReadOpen and ReadClose; a missing key yields an empty
            // string.
            VersionResources.ReadOpen();
            this.expGroupShop.Text = VersionResources.ReadValue("strBuyShopTitle", String.Empty);
            this.lblShopDescription.Text = VersionResources.ReadValue("strBuyShopText", String.Empty);
            this.btnBuyShop.Text = VersionResources.ReadValue("strBuyShopButton", String.Empty);
            string savedBuyApplicationUrl = VersionResources.ReadValue("strBuyShopURL", String.Empty);
            try
            {
                // If the stored address is "shop?app={0}", the result is "shop?app=" followed by
                // appID; an address without a placeholder is used unchanged.
                if (savedBuyApplicationUrl.Contains("{0}"))
                    this.buyApplicationUrl = String.Format(savedBuyApplicationUrl, appID);
                else
                    this.buyApplicationUrl = savedBuyApplicationUrl;
            }
            catch (Exception _ex)
            {
                // String.Format throws on malformed braces, for example a lone "{"; the raw stored
                // address is then kept so the button still has a target.
                Logging.Log(this, "Constructor", _ex, LoggingType.Error);
                this.buyApplicationUrl = savedBuyApplicationUrl;
            }

            this.expGroupMail.Text = VersionResources.ReadValue("strBuyMailTitle", String.Empty);
            this.lblMailDescription.Text = VersionResources.ReadValue("strBuyMailText", String.Empty);
            this.btnBuyMail.Text = VersionResources.ReadValue("strBuyMailButton", String.Empty);
            this.buyMailAddress = VersionResources.ReadValue("strBuyMailAddress", String.Empty);

            this.expGroupOffline.Text = VersionResources.ReadValue("strBuyOfflineTitle", String.Empty);
            this.lblOfflineDescription.Text = VersionResources.ReadValue("strBuyOfflineText", String.Empty);

            this.Text = VersionResources.ReadValue("strBuyTitle", String.Empty);

            VersionResources.ReadClose();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void TorredexUserInfoDialog_Load(object sender, EventArgs e)
        {
            // SevLockApi is initialized here, on every load, before GetSerial is read for the
            // three read-only serial boxes.
            SevLockApi.Init(CryptoHelper.DecryptString(""), CryptoHelper.DecryptString(""), CryptoHelper.DecryptString(""));
            txtShopDeviceSerial.Text = SevLockApi.GetSerial();
            txtMailDeviceSerial.Text = SevLockApi.GetSerial();
            txtDeviceSerial.Text = SevLockApi.GetSerial();

            // Measured before foldGroup, because layoutGroups adds borderHeight to the stacked
            // height.
            borderHeight = Height - ClientSize.Height;

            // Setting Expanded here raises ExpandedStateChanged; the flag makes that handler
            // return, so the explicit foldGroup call below does the folding exactly once.
            updatingDialogData = true;
            try
            {
                expGroupShop.Expanded = true;
                foldGroup(expGroupShop);
            }
            finally { updatingDialogData = false; }
        }

        private void btnShopClipboard_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.txtShopDeviceSerial.Text);
        }

        /// <summary>
        /// Start receives the address as its FileName; any exception is logged and swallowed, so
        /// the dialog stays open.
        /// </summary>
        private void btnBuyShop_Click(object sender, EventArgs e)
        {
            try
            {
                Process userProcess = new Process();
                userProcess.StartInfo.FileName = this.buyApplicationUrl;
                userProcess.Start();
            }
            catch (Exception _ex)
            {
                Logging.Log(this, "btnBuyShop_Click", _ex, LoggingType.Error);
            }
        }

        private void btnBuyMail_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txtMailUserEmail.Text,
                @"[a-zäöüß0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-zäöüß0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-zäöüß0-9](?:[a-zäöüß0-9-]*[a-zäöüß0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?"))
            {
                System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("strInvalidMail"), ResourceHelper.GetString("msgInvalidMail"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The mail variant takes name, company and serial from the mail group; the file in the
            // temp folder is overwritten on each send.
            string xmlString = GetLicenseRequestXmlString(false);
            string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LicenseRequest.xml");
            System.IO.File.WriteAllText(filePath, xmlString, Encoding.UTF8);

            MAPI mail = new MAPI();
            mail.AddAttachment(filePath);
            mail.AddRecipientTo(buyMailAddress);
            // The mail body carries appID, the entered email and the entered user number, each
            // labelled with a resource string and separated by newlines.
            mail.SendMailPopup(ResourceHelper.GetString("strLicenseMailSubject"), this.appID + "\n" + ResourceHelper.GetString("strMailUserEmail") + this.txtMailUserEmail.Text + "\n" + ResourceHelper.GetString("strMailUserNumber") + this.txtMailUserNumber.Text);
        }

        /// <summary>
        /// Offline variant: the XML is built from the offline group's fields and copied to the
        /// clipboard.
        /// </summary>
        private void btnClipboard_Click(object sender, EventArgs e)
        {
            string xmlString = GetLicenseRequestXmlString(true);
            Clipboard.SetText(xmlString);
        }

        /// <summary>
        /// A double click only ever expands the group; collapsing is left to its check box
        /// indicator.
        /// </summary>
        private void expGroup_DoubleClick(object sender, EventArgs e)
        {
            Infragistics.Win.Misc.UltraExpandableGroupBox g = sender as Infragistics.Win.Misc.UltraExpandableGroupBox;
            if (g != null)
                g.Expanded = true;
        }

        private void expGroup_ExpandedStateChanged(object sender,
                                                   EventArgs e)
        {
            // Returns while foldGroup is already changing other groups, so their own state changes
            // do not trigger a second fold.
            if (updatingDialogData) return;

            updatingDialogData = true;
            try { foldGroup(sender as Infragistics.Win.Misc.UltraExpandableGroupBox); }
            finally { updatingDialogData = false; }
        }

        /// <summary>
        /// Returns an XML-String with all relevant data for a license request.
        /// </summary>
        /// <param name="isOffline">true if the record is meant to be saved offline</param>
        /// <returns>an XML string containing all license details</returns>
        private string GetLicenseRequestXmlString(bool isOffline)
        {
            // build the xml-string to send via email
            StringBuilder xmlString = new StringBuilder(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            // Each element is written on its own line, indented by two spaces, under a single
            // LicenseRequest root.
            xmlString.Append(Environment.NewLine);
            xmlString.AppendLine("<LicenseRequest>");
            xmlString.AppendFormat("  <AppID>{0}</AppID>{1}", this.appID, Environment.NewLine);
            // The typed name and company are escaped with SecurityElement.Escape so characters
            // such as & and < stay valid XML.
            xmlString.AppendFormat("  <UserName>{0}</UserName>{1}", SecurityElement.Escape(isOffline ? this.txtUserName.Text : this.txtMailUserName.Text), Environment.NewLine);
            xmlString.AppendFormat("  <UserCompany>{0}</UserCompany>{1}", SecurityElement.Escape(isOffline ? this.txtUserCompany.Text : this.txtMailUserCompany.Text), Environment.NewLine);
            if (isOffline) xmlString.AppendFormat("  <DeviceSerial>{0}</DeviceSerial>{1}", this.txtDeviceSerial.Text, Environment.NewLine);
            else
            xmlString.AppendFormat("  <DeviceSerial>{0}</DeviceSerial>{1}", this.txtMailDeviceSerial.Text, Environment.NewLine);
            xmlString.AppendLine("</LicenseRequest>");
            return xmlString.ToString();
        }

        /// <summary>
        /// Folds or unfolds the three expandable groups depending on the
        /// dialogData. If one group is expanded, the other ones are folded.
        /// </summary>
        /// <param name="dialogData">the expandable group</param>
        private void foldGroup(Infragistics.Win.Misc.UltraExpandableGroupBox dialogData)
        {
            // The new state of the clicked group decides the others. Shop opened closes mail and
            // offline, while shop closed opens mail. Mail opened closes shop and offline, while
            // mail closed opens shop. Offline opened closes shop and mail, while offline closed
            // opens shop. An unknown sender changes nothing but is still laid out.
            bool expanded = dialogData.Expanded;
            if (ReferenceEquals(dialogData, expGroupShop))
            {
                this.expGroupMail.Expanded = !expanded;
                this.expGroupOffline.Expanded = false;
            }
            else if (ReferenceEquals(dialogData, expGroupMail))
            {
                this.expGroupShop.Expanded = !expanded;
                this.expGroupOffline.Expanded = false;
            }
            else if (ReferenceEquals(dialogData, expGroupOffline))
            {
                this.expGroupShop.Expanded = !expanded;
                this.expGroupMail.Expanded = false;
            }

            // layouting:
            layoutGroups();
        }

        /// <summary>
        /// Lays out the three expandable groups vertically and resizes the
        /// whole dialog.
        /// </summary>
        private void layoutGroups()
        {
            // Each group's current Height already reflects its expanded state. With shop open at
            // 172 it sits at top 12, and mail sits at 12 + 172 + 12 = 196, with offline below it.
            int currenttop = TorredexUserInfoDialog.indentSpace;
            this.expGroupShop.Top = currenttop;
            currenttop += this.expGroupShop.Height;

            currenttop += TorredexUserInfoDialog.indentSpace;
            this.expGroupMail.Top = currenttop;
            currenttop += this.expGroupMail.Height;

            currenttop += TorredexUserInfoDialog.indentSpace;
            this.expGroupOffline.Top = currenttop;
            currenttop += this.expGroupOffline.Height;

            currenttop += TorredexUserInfoDialog.indentSpace;
            // The total includes the gap below the last group, and borderHeight turns this client
            // height into a window height.
            this.Height = currenttop + borderHeight;
        }
    }
}
