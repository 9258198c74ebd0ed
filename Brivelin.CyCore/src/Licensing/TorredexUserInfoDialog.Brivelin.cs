/*
 * Holds the generated layout of a dialog that offers three ways to request a license: shop, mail
 * and offline. Each way is an expandable group box with its own panel of labels, text boxes and
 * buttons, laid out from the form's resources. The three groups share one ExpandedStateChanged
 * handler and one DoubleClick handler, so the paired partial class decides which groups fold.
 * Several fields declared here (appID, buyApplicationUrl, buyMailAddress, borderHeight) are filled
 * and read only by that partial class.
 */
using System;
using System.Windows.Forms;

namespace Brivelin.CyCore.Licensing
{
    /// <summary>
    /// LicenseInfoDialog with graded information about how to buy a new, non-
    /// expiring license.
    /// </summary>
    partial class TorredexUserInfoDialog
    {
        /// <summary>
        /// Creates every control, then suspends layout on the groups, their panels and the form so
        /// that all resource-applied sizes land before a single resume. The expanded heights 172,
        /// 272 and 32 are the sizes the groups take when opened.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TorredexUserInfoDialog));
            this.expGroupShop = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.expGroupShopPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();

            this.btnShopClipboard = new System.Windows.Forms.Button();
            this.lblShopDescription = new System.Windows.Forms.Label();
            this.btnBuyShop = new System.Windows.Forms.Button();
            this.lblShopDeviceSerial = new System.Windows.Forms.Label();
            this.txtShopDeviceSerial = new System.Windows.Forms.TextBox();
            this.expGroupMail = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.expGroupMailPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.txtMailUserNumber = new System.Windows.Forms.TextBox();
            this.lblMailUserNumber = new System.Windows.Forms.Label();
            this.txtMailUserEmail = new System.Windows.Forms.TextBox();
            this.lblMailUserEmail = new System.Windows.Forms.Label();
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
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            resources.ApplyResources(this.expGroupShop, "expGroupShop");
            this.expGroupShop.Controls.Add(this.expGroupShopPanel);
            this.expGroupShop.ExpandedSize = new System.Drawing.Size(326, 172);
            this.expGroupShop.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
            appearance4.FontData.BoldAsString = resources.GetString("resource.BoldAsString");
            appearance4.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
            this.expGroupShop.HeaderAppearance = appearance4;
            this.expGroupShop.Name = "expGroupShop";
            this.expGroupShop.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            this.expGroupShop.ExpandedStateChanged += new System.EventHandler(this.expGroup_ExpandedStateChanged);
            this.expGroupShop.DoubleClick += new System.EventHandler(this.expGroup_DoubleClick);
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
            this.btnShopClipboard.Click += new System.EventHandler(this.btnShopClipboard_Click);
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
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            resources.ApplyResources(this.expGroupMail, "expGroupMail");
            this.expGroupMail.Controls.Add(this.expGroupMailPanel);
            this.expGroupMail.ExpandedSize = new System.Drawing.Size(326, 272);
            this.expGroupMail.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
            appearance5.FontData.BoldAsString = resources.GetString("resource.BoldAsString1");
            appearance5.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
            this.expGroupMail.HeaderAppearance = appearance5;
            this.expGroupMail.Name = "expGroupMail";
            this.expGroupMail.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            this.expGroupMail.ExpandedStateChanged += new System.EventHandler(this.expGroup_ExpandedStateChanged);
            this.expGroupMail.DoubleClick += new System.EventHandler(this.expGroup_DoubleClick);
            // 
            // expGroupMailPanel
            // 
            this.expGroupMailPanel.Controls.Add(this.txtMailUserNumber);
            this.expGroupMailPanel.Controls.Add(this.lblMailUserNumber);
            this.expGroupMailPanel.Controls.Add(this.txtMailUserEmail);
            this.expGroupMailPanel.Controls.Add(this.lblMailUserEmail);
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
            // txtMailUserNumber
            // 
            resources.ApplyResources(this.txtMailUserNumber, "txtMailUserNumber");
            this.txtMailUserNumber.Name = "txtMailUserNumber";
            // 
            // lblMailUserNumber
            // 
            resources.ApplyResources(this.lblMailUserNumber, "lblMailUserNumber");
            this.lblMailUserNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblMailUserNumber.Name = "lblMailUserNumber";
            // 
            // txtMailUserEmail
            // 
            resources.ApplyResources(this.txtMailUserEmail, "txtMailUserEmail");
            this.txtMailUserEmail.Name = "txtMailUserEmail";
            // 
            // lblMailUserEmail
            // 
            resources.ApplyResources(this.lblMailUserEmail, "lblMailUserEmail");
            this.lblMailUserEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblMailUserEmail.Name = "lblMailUserEmail";
            // 
            // btnBuyMail
            // 
            resources.ApplyResources(this.btnBuyMail, "btnBuyMail");
            this.btnBuyMail.Name = "btnBuyMail";
            this.btnBuyMail.UseVisualStyleBackColor = true;
            this.btnBuyMail.Click += new System.EventHandler(this.btnBuyMail_Click);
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
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            resources.ApplyResources(this.expGroupOffline, "expGroupOffline");
            this.expGroupOffline.Controls.Add(this.expGroupOfflinePanel);
            this.expGroupOffline.ExpandedSize = new System.Drawing.Size(326, 32);
            this.expGroupOffline.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
            appearance6.FontData.BoldAsString = resources.GetString("resource.BoldAsString2");
            appearance6.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints2")));
            this.expGroupOffline.HeaderAppearance = appearance6;
            this.expGroupOffline.Name = "expGroupOffline";
            this.expGroupOffline.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            this.expGroupOffline.ExpandedStateChanged += new System.EventHandler(this.expGroup_ExpandedStateChanged);
            this.expGroupOffline.DoubleClick += new System.EventHandler(this.expGroup_DoubleClick);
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
            this.btnClipboard.Click += new System.EventHandler(this.btnClipboard_Click);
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
            // TorredexUserInfoDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.expGroupOffline);
            this.Controls.Add(this.expGroupMail);
            this.Controls.Add(this.expGroupShop);
            this.Name = "TorredexUserInfoDialog";
            this.ShowInTaskbar = true;
            this.Load += new System.EventHandler(this.TorredexUserInfoDialog_Load);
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

        /// <summary>
        /// Pixel gap placed above, between and below the three stacked groups when the dialog is
        /// laid out.
        /// </summary>
        private const int indentSpace = 12;
        private const string defAppID = "ArchitectureCADBasicV3";

        private readonly System.ComponentModel.IContainer components;

        #region expandable groups
        private Infragistics.Win.Misc.UltraExpandableGroupBox expGroupShop;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel expGroupShopPanel;
        private Infragistics.Win.Misc.UltraExpandableGroupBox expGroupMail;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel expGroupMailPanel;

        private System.Windows.Forms.Label lblShopDescription;
        private System.Windows.Forms.Label lblShopDeviceSerial;
        private System.Windows.Forms.TextBox txtShopDeviceSerial;
        private System.Windows.Forms.TextBox txtMailUserEmail;
        private System.Windows.Forms.Label lblMailUserCompany;
        private System.Windows.Forms.Label lblMailDeviceSerial;
        private System.Windows.Forms.TextBox txtMailUserCompany;
        private Infragistics.Win.Misc.UltraExpandableGroupBox expGroupOffline;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel expGroupOfflinePanel;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblDeviceSerial;
        private System.Windows.Forms.TextBox txtDeviceSerial;
        private System.Windows.Forms.TextBox txtUserCompany;
        private System.Windows.Forms.Label lblUserCompany;
        private System.Windows.Forms.Button btnClipboard;
        #endregion expandable groups
        
        private readonly string appID;
        /// <summary>
        /// Shop address after its optional {0} placeholder has been replaced with appID.
        /// </summary>
        private readonly string buyApplicationUrl;
        private readonly string buyMailAddress;
        /// <summary>
        /// Difference between the window height and the client height, captured on load so that the
        /// height computed for the groups can be turned into a full window height.
        /// </summary>
        private int borderHeight;
        private System.Windows.Forms.Label lblMailInfo;
        private System.Windows.Forms.Button btnShopClipboard;
        private System.Windows.Forms.Button btnBuyShop;
        private System.Windows.Forms.Label lblMailDescription;
        private System.Windows.Forms.Button btnBuyMail;
        private System.Windows.Forms.Label lblOfflineDescription;
        private System.Windows.Forms.Label lblMailUserEmail;
        private System.Windows.Forms.TextBox txtMailUserName;
        private System.Windows.Forms.Label lblMailUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtMailUserNumber;
        private System.Windows.Forms.Label lblMailUserNumber;
        private System.Windows.Forms.TextBox txtMailDeviceSerial;
    }
}
