/*
 * Edits the producer data held by one catalogue tree node: name, postal address, country, phone,
 * fax, web and mail address, and two pictures. The constructor copies the node's values into the
 * controls and fills the country list with region names built from every culture the runtime
 * reports. The two browse handlers load chosen image files into the picture boxes through
 * LoadImage. Nothing reaches the node until the dialog finishes with OK, when MyFinished, hooked
 * to FinishedDialog in InitializeComponent, copies each control back into the same node object it
 * was given.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.CatalogTreeView;
using Brivelin.CyCatalog;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Infragistics.Win.Misc;
using System.Globalization;

#endregion

namespace Brivelin.CyCatalog.ProducerCatalog
{
	public class ProducerDataDlg : CyDialog
	{
		#region Constructor
	/// <summary>
	/// Fills the controls from the node; the node is written back only when the dialog finishes
	/// with OK.
	/// </summary>
	public ProducerDataDlg(CatalogTreeNodeProducer info)
	{
		// The controls must exist before the node's values are copied into them, so this call
		// comes first.
		InitializeComponent();
		this.catalogTreeNodeProducer = info;
		this.txtName.Text = info.Name;
		this.txtAddress1.Text = info.Address1;
		this.txtAddress2.Text = info.Address2;
		this.txtPostalCode.Text = info.PostalCode;
		this.txtTown.Text = info.Town;
		this.txtUrl.Text = info.Url;
		this.txtMail.Text = info.MailAddress;
		// The node's own Image objects are put in the picture boxes without a copy, so an
		// untouched picture goes back to the node as the same object on OK.
		this.picSmallIcon.Image = info.SmallIcon;
		this.picLogo.Image = info.Logo;
		this.txtPhone.Text = info.Phone;
    this.txtFax.Text = info.Fax;

	  // This early selection has no effect, since the list is still empty; the real selection is
	  // made after it is filled.
	  cboCountry.SelectedItem = info.Country;
    ArrayList sortArray = new ArrayList();
        
    CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures); 
    for (int i = 0; i < cultures.Length; i ++) 
    { 
      // Neutral and invariant cultures have no region, and RegionInfo would throw for them, so
      // they are skipped.
      if (!cultures[i].IsNeutralCulture && cultures[i].Name != string.Empty)
      {
        RegionInfo ri = new RegionInfo(cultures[i].Name);
        // Example: "en-US" and "es-US" both give the region "US", so its display name is added
        // twice here and once to the list below.
        sortArray.Add(ri.DisplayName);
      }
    }
    // ArrayList.Sort compares the strings with the current culture, and that order is what the
    // combo box shows, since items are added in sequence.
    sortArray.Sort();
    foreach (string country in sortArray)
    {
      // Many cultures share one region, so duplicate display names are dropped; the list stays
      // sorted because it was sorted first.
      if (!cboCountry.Items.Contains(country))
        cboCountry.Items.Add(country);
    }
    // With no stored country, the region of the application's current culture is preselected.
    if (info.Country != null && info.Country != string.Empty)
      cboCountry.SelectedItem = info.Country;
    else
	    cboCountry.SelectedItem =
        new RegionInfo(System.Windows.Forms.Application.CurrentCulture.Name).DisplayName;    
	} 
		#endregion

    #region MyFinished

    /// <summary>
    /// Copies every field back into the node on OK; with no country selected, the stored one is kept.
    /// </summary>
    private void MyFinished(object sender, CyFinishDialogEventArgs e)
    {
      // Any other result, such as Cancel, leaves the node exactly as it was, even if pictures were
      // browsed in the meantime.
      if (e.Result == DialogResult.OK)
      {
        this.catalogTreeNodeProducer.Name = this.txtName.Text;
        this.catalogTreeNodeProducer.Address1 = this.txtAddress1.Text;
        this.catalogTreeNodeProducer.Address2 = this.txtAddress2.Text;
        this.catalogTreeNodeProducer.PostalCode = this.txtPostalCode.Text;
        this.catalogTreeNodeProducer.Town = this.txtTown.Text;
        if (cboCountry.SelectedItem != null)
          this.catalogTreeNodeProducer.Country = cboCountry.SelectedItem.ToString();
        this.catalogTreeNodeProducer.Url = this.txtUrl.Text;
        this.catalogTreeNodeProducer.MailAddress = this.txtMail.Text;
        this.catalogTreeNodeProducer.Phone = this.txtPhone.Text;
        this.catalogTreeNodeProducer.SmallIcon = this.picSmallIcon.Image;
        this.catalogTreeNodeProducer.Logo = this.picLogo.Image;
        this.catalogTreeNodeProducer.Fax = this.txtFax.Text;
      }
    }

    #endregion

    #region Event Handler
    /// <summary>
    /// browse logo click for getting the firmenlogo
    /// </summary>
	private void btnBrowseLogo_Click(object sender, System.EventArgs e)
	{
      // The file dialog offers only image files with the loaders registered for them and opens in
      // the database folder.
      CyOpenFileDialog cyOpenFileDialog = new CyOpenFileDialog(CyFileType.ImageFile, IOManager.IORegistry[CyFileType.ImageFile].Loaders);
      cyOpenFileDialog.InitialFolder = new Brivelin.PrilaZo.IO.FileSystemFolder(GlobalConfig.DatabasePath);
      // Only an OK from the file dialog replaces the shown logo; cancelling keeps the current
      // picture.
      if (cyOpenFileDialog.ShowDialog(this)== DialogResult.OK)
      {
        // The chosen logo is only shown here; it is written to the node when the dialog ends
        // with OK.
        this.picLogo.Image = LoadImage(cyOpenFileDialog.ChosenFile);
      }
    }

    private void btnBrowseSmallIcon_Click(object sender, System.EventArgs e)
    {
      CyOpenFileDialog cyOpenFileDialog = new CyOpenFileDialog(CyFileType.ImageFile, IOManager.IORegistry[CyFileType.ImageFile].Loaders);
      cyOpenFileDialog.InitialFolder = new Brivelin.PrilaZo.IO.FileSystemFolder(GlobalConfig.DatabasePath);
      // A file chosen here is not resized; the 16 by 16 picture box stretches it for display.
      if (cyOpenFileDialog.ShowDialog(this)== DialogResult.OK)
      {
        // Like the logo, the small icon is only shown here and written to the node on OK.
        this.picSmallIcon.Image = LoadImage(cyOpenFileDialog.ChosenFile);
      }
    }

    /// <summary>
    /// Image.FromFile holds the file open for as long as the image lives; copying into a new Bitmap
    /// and disposing the original frees the file while keeping the pixels. The path must name a
    /// readable image, or FromFile throws out of the click handler.
    /// </summary>
    private static Image LoadImage(string path)
    {
      using (Image fileImage = Image.FromFile(path))
      {
        return new Bitmap(fileImage);
      }
    }

		#endregion

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
    
		/// <summary>
		/// Besides layout, this wires both browse buttons and hooks MyFinished to FinishedDialog,
		/// which is the only place the node is written.
		/// </summary>
		private void InitializeComponent()
		{
      this.txtName = new System.Windows.Forms.TextBox();
      this.txtAddress1 = new System.Windows.Forms.TextBox();
      this.txtAddress2 = new System.Windows.Forms.TextBox();
      this.txtPostalCode = new System.Windows.Forms.TextBox();
      this.lblName = new System.Windows.Forms.Label();
      this.lblAddress1 = new System.Windows.Forms.Label();
      this.lblAddress2 = new System.Windows.Forms.Label();
      this.lblPostalCode = new System.Windows.Forms.Label();
      this.lblTown = new System.Windows.Forms.Label();
      this.txtTown = new System.Windows.Forms.TextBox();
      this.txtUrl = new System.Windows.Forms.TextBox();
      this.txtPhone = new System.Windows.Forms.TextBox();
      this.lblUrl = new System.Windows.Forms.Label();
      this.lblPhone = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.grpAddressData = new Infragistics.Win.Misc.UltraGroupBox();
      this.cboCountry = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.lblFax = new System.Windows.Forms.Label();
      this.txtFax = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.txtMail = new System.Windows.Forms.TextBox();
      this.grpIcons = new Infragistics.Win.Misc.UltraGroupBox();
      this.picLogo = new System.Windows.Forms.PictureBox();
      this.btnBrowseSmallIcon = new Infragistics.Win.Misc.UltraButton();
      this.btnBrowseLogo = new Infragistics.Win.Misc.UltraButton();
      this.picSmallIcon = new System.Windows.Forms.PictureBox();
      this.label9 = new System.Windows.Forms.Label();
      this.picLargeIcon = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.grpAddressData)).BeginInit();
      this.grpAddressData.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grpIcons)).BeginInit();
      this.grpIcons.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picSmallIcon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picLargeIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // txtName
      // 
      this.txtName.Location = new System.Drawing.Point(107, 22);
      this.txtName.Name = "txtName";
      this.txtName.Size = new System.Drawing.Size(218, 20);
      this.txtName.TabIndex = 4;
      // 
      // txtAddress1
      // 
      this.txtAddress1.Location = new System.Drawing.Point(107, 48);
      this.txtAddress1.Name = "txtAddress1";
      this.txtAddress1.Size = new System.Drawing.Size(218, 20);
      this.txtAddress1.TabIndex = 5;
      // 
      // txtAddress2
      // 
      this.txtAddress2.Location = new System.Drawing.Point(107, 74);
      this.txtAddress2.Name = "txtAddress2";
      this.txtAddress2.Size = new System.Drawing.Size(218, 20);
      this.txtAddress2.TabIndex = 6;
      // 
      // txtPostalCode
      // 
      this.txtPostalCode.Location = new System.Drawing.Point(107, 100);
      this.txtPostalCode.Name = "txtPostalCode";
      this.txtPostalCode.Size = new System.Drawing.Size(218, 20);
      this.txtPostalCode.TabIndex = 7;
      // 
      // lblName
      // 
      this.lblName.AutoSize = true;
      this.lblName.Location = new System.Drawing.Point(6, 25);
      this.lblName.Name = "lblName";
      this.lblName.Size = new System.Drawing.Size(35, 13);
      this.lblName.TabIndex = 5;
      this.lblName.Text = "Name";
      // 
      // lblAddress1
      // 
      this.lblAddress1.AutoSize = true;
      this.lblAddress1.Location = new System.Drawing.Point(6, 51);
      this.lblAddress1.Name = "lblAddress1";
      this.lblAddress1.Size = new System.Drawing.Size(54, 13);
      this.lblAddress1.TabIndex = 6;
      this.lblAddress1.Text = "Adresse 1";
      // 
      // lblAddress2
      // 
      this.lblAddress2.AutoSize = true;
      this.lblAddress2.Location = new System.Drawing.Point(6, 77);
      this.lblAddress2.Name = "lblAddress2";
      this.lblAddress2.Size = new System.Drawing.Size(54, 13);
      this.lblAddress2.TabIndex = 7;
      this.lblAddress2.Text = "Adresse 2";
      // 
      // lblPostalCode
      // 
      this.lblPostalCode.AutoSize = true;
      this.lblPostalCode.Location = new System.Drawing.Point(6, 103);
      this.lblPostalCode.Name = "lblPostalCode";
      this.lblPostalCode.Size = new System.Drawing.Size(60, 13);
      this.lblPostalCode.TabIndex = 8;
      this.lblPostalCode.Text = "Postleitzahl";
      // 
      // lblTown
      // 
      this.lblTown.AutoSize = true;
      this.lblTown.Location = new System.Drawing.Point(6, 129);
      this.lblTown.Name = "lblTown";
      this.lblTown.Size = new System.Drawing.Size(21, 13);
      this.lblTown.TabIndex = 10;
      this.lblTown.Text = "Ort";
      // 
      // txtTown
      // 
      this.txtTown.Location = new System.Drawing.Point(107, 126);
      this.txtTown.Name = "txtTown";
      this.txtTown.Size = new System.Drawing.Size(218, 20);
      this.txtTown.TabIndex = 8;
      // 
      // txtUrl
      // 
      this.txtUrl.Location = new System.Drawing.Point(107, 232);
      this.txtUrl.Name = "txtUrl";
      this.txtUrl.Size = new System.Drawing.Size(218, 20);
      this.txtUrl.TabIndex = 12;
      // 
      // txtPhone
      // 
      this.txtPhone.Location = new System.Drawing.Point(107, 180);
      this.txtPhone.Name = "txtPhone";
      this.txtPhone.Size = new System.Drawing.Size(218, 20);
      this.txtPhone.TabIndex = 10;
      // 
      // lblUrl
      // 
      this.lblUrl.AutoSize = true;
      this.lblUrl.Location = new System.Drawing.Point(6, 235);
      this.lblUrl.Name = "lblUrl";
      this.lblUrl.Size = new System.Drawing.Size(43, 13);
      this.lblUrl.TabIndex = 13;
      this.lblUrl.Text = "Internet";
      // 
      // lblPhone
      // 
      this.lblPhone.AutoSize = true;
      this.lblPhone.Location = new System.Drawing.Point(6, 183);
      this.lblPhone.Name = "lblPhone";
      this.lblPhone.Size = new System.Drawing.Size(43, 13);
      this.lblPhone.TabIndex = 14;
      this.lblPhone.Text = "Telefon";
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(16, 184);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(194, 13);
      this.label8.TabIndex = 15;
      this.label8.Text = "Bild für große Darstellung (48 x 48 Pixel)";
      // 
      // grpAddressData
      // 
      this.grpAddressData.Controls.Add(this.cboCountry);
      this.grpAddressData.Controls.Add(this.label2);
      this.grpAddressData.Controls.Add(this.lblFax);
      this.grpAddressData.Controls.Add(this.txtFax);
      this.grpAddressData.Controls.Add(this.label1);
      this.grpAddressData.Controls.Add(this.txtMail);
      this.grpAddressData.Controls.Add(this.lblName);
      this.grpAddressData.Controls.Add(this.txtName);
      this.grpAddressData.Controls.Add(this.lblPhone);
      this.grpAddressData.Controls.Add(this.txtAddress1);
      this.grpAddressData.Controls.Add(this.lblUrl);
      this.grpAddressData.Controls.Add(this.txtAddress2);
      this.grpAddressData.Controls.Add(this.txtPhone);
      this.grpAddressData.Controls.Add(this.txtPostalCode);
      this.grpAddressData.Controls.Add(this.txtUrl);
      this.grpAddressData.Controls.Add(this.lblAddress1);
      this.grpAddressData.Controls.Add(this.lblTown);
      this.grpAddressData.Controls.Add(this.lblAddress2);
      this.grpAddressData.Controls.Add(this.txtTown);
      this.grpAddressData.Controls.Add(this.lblPostalCode);
      this.grpAddressData.Location = new System.Drawing.Point(12, 12);
      this.grpAddressData.Name = "grpAddressData";
      this.grpAddressData.Size = new System.Drawing.Size(340, 287);
      this.grpAddressData.TabIndex = 16;
      this.grpAddressData.Text = "Adressdaten";
      // 
      // cboCountry
      // 
      this.cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboCountry.FormattingEnabled = true;
      this.cboCountry.Location = new System.Drawing.Point(107, 153);
      this.cboCountry.Name = "cboCountry";
      this.cboCountry.Size = new System.Drawing.Size(218, 21);
      this.cboCountry.TabIndex = 9;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(8, 155);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(31, 13);
      this.label2.TabIndex = 19;
      this.label2.Text = "Land";
      // 
      // lblFax
      // 
      this.lblFax.AutoSize = true;
      this.lblFax.Location = new System.Drawing.Point(6, 209);
      this.lblFax.Name = "lblFax";
      this.lblFax.Size = new System.Drawing.Size(24, 13);
      this.lblFax.TabIndex = 18;
      this.lblFax.Text = "Fax";
      // 
      // txtFax
      // 
      this.txtFax.Location = new System.Drawing.Point(107, 206);
      this.txtFax.Name = "txtFax";
      this.txtFax.Size = new System.Drawing.Size(218, 20);
      this.txtFax.TabIndex = 11;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(6, 259);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(36, 13);
      this.label1.TabIndex = 16;
      this.label1.Text = "E-Mail";
      // 
      // txtMail
      // 
      this.txtMail.Location = new System.Drawing.Point(107, 256);
      this.txtMail.Name = "txtMail";
      this.txtMail.Size = new System.Drawing.Size(218, 20);
      this.txtMail.TabIndex = 13;
      // 
      // grpIcons
      // 
      this.grpIcons.Controls.Add(this.picLogo);
      this.grpIcons.Controls.Add(this.btnBrowseSmallIcon);
      this.grpIcons.Controls.Add(this.btnBrowseLogo);
      this.grpIcons.Controls.Add(this.picSmallIcon);
      this.grpIcons.Controls.Add(this.label9);
      this.grpIcons.Controls.Add(this.picLargeIcon);
      this.grpIcons.Controls.Add(this.label8);
      this.grpIcons.Location = new System.Drawing.Point(12, 305);
      this.grpIcons.Name = "grpIcons";
      this.grpIcons.Size = new System.Drawing.Size(340, 148);
      this.grpIcons.TabIndex = 17;
      this.grpIcons.Text = "Firmenlogo";
      // 
      // picLogo
      // 
      this.picLogo.Location = new System.Drawing.Point(9, 19);
      this.picLogo.Name = "picLogo";
      this.picLogo.Size = new System.Drawing.Size(316, 92);
      this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.picLogo.TabIndex = 21;
      this.picLogo.TabStop = false;
      // 
      // btnBrowseSmallIcon
      // 
      this.btnBrowseSmallIcon.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)14;
      this.btnBrowseSmallIcon.Location = new System.Drawing.Point(302, 207);
      this.btnBrowseSmallIcon.Name = "btnBrowseSmallIcon";
      this.btnBrowseSmallIcon.Size = new System.Drawing.Size(32, 26);
      this.btnBrowseSmallIcon.TabIndex = 20;
      this.btnBrowseSmallIcon.Text = "...";
      this.btnBrowseSmallIcon.Click += new System.EventHandler(this.btnBrowseSmallIcon_Click);
      // 
      // btnBrowseLogo
      // 
      this.btnBrowseLogo.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)14;
      this.btnBrowseLogo.Location = new System.Drawing.Point(230, 117);
      this.btnBrowseLogo.Name = "btnBrowseLogo";
      this.btnBrowseLogo.Size = new System.Drawing.Size(95, 21);
      this.btnBrowseLogo.TabIndex = 0;
      this.btnBrowseLogo.Text = "Bild wählen";
      this.btnBrowseLogo.Click += new System.EventHandler(this.btnBrowseLogo_Click);
      // 
      // picSmallIcon
      // 
      this.picSmallIcon.Location = new System.Drawing.Point(262, 217);
      this.picSmallIcon.Name = "picSmallIcon";
      this.picSmallIcon.Size = new System.Drawing.Size(16, 16);
      this.picSmallIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.picSmallIcon.TabIndex = 18;
      this.picSmallIcon.TabStop = false;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(16, 213);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(195, 13);
      this.label9.TabIndex = 17;
      this.label9.Text = "Bild für kleine Darstellung (16 x 16 Pixel)";
      // 
      // picLargeIcon
      // 
      this.picLargeIcon.Location = new System.Drawing.Point(230, 156);
      this.picLargeIcon.Name = "picLargeIcon";
      this.picLargeIcon.Size = new System.Drawing.Size(48, 48);
      this.picLargeIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.picLargeIcon.TabIndex = 16;
      this.picLargeIcon.TabStop = false;
      // 
      // ProducerDataDlg
      // 
      this.ClientSize = new System.Drawing.Size(394, 465);
      this.Controls.Add(this.grpIcons);
      this.Controls.Add(this.grpAddressData);
      this.Name = "ProducerDataDlg";
      this.Text = "Firmendaten eingeben";
      this.FinishedDialog += new Brivelin.CyGUI.Base.CyFinishDialogEventHandler(this.MyFinished);
      this.Controls.SetChildIndex(this.grpAddressData, 0);
      this.Controls.SetChildIndex(this.grpIcons, 0);
      ((System.ComponentModel.ISupportInitialize)(this.grpAddressData)).EndInit();
      this.grpAddressData.ResumeLayout(false);
      this.grpAddressData.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grpIcons)).EndInit();
      this.grpIcons.ResumeLayout(false);
      this.grpIcons.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picSmallIcon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picLargeIcon)).EndInit();
      this.ResumeLayout(false);

		}
    #endregion

    #region Data
    /// <summary>
    /// node for the producer informations
    /// </summary>
    private CatalogTreeNodeProducer catalogTreeNodeProducer;
    private IContainer components;
    private TextBox txtName;
    private TextBox txtAddress1;
    private TextBox txtAddress2;
    private TextBox txtPostalCode;
    private Label lblName;
    private Label lblAddress1;
    private Label lblAddress2;
    private Label lblPostalCode;
    private Label lblTown;
    private TextBox txtTown;
    private TextBox txtUrl;
    private TextBox txtPhone;
    private Label lblUrl;
    private Label lblPhone;
    private Label label8;
    private UltraGroupBox grpAddressData;
    private UltraGroupBox grpIcons;
    private PictureBox picLogo;
    private UltraButton btnBrowseSmallIcon;
    private UltraButton btnBrowseLogo;
    private PictureBox picSmallIcon;
    private Label label9;
    private PictureBox picLargeIcon;
    private Label lblFax;
    private TextBox txtFax;
    private Label label1;
    private TextBox txtMail;
    private ComboBox cboCountry;
    private Label label2;
    #endregion
  }
}
