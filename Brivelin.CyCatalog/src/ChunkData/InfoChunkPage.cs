/*
 * Edits a file's info chunk through a form of text boxes, an object-type combo and a tooltip
 * preview. ReadChunk decodes a chunk into the shared _info object, Initialize copies it into the
 * controls, and WriteChunk copies the controls back and encodes a new chunk; InitControls does
 * both directions. ReadChunk must run before Initialize for the stored values to appear, otherwise
 * the page shows defaults. Picking an image or editing the tooltip title or text refreshes a
 * preview tooltip on a test label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI;
using Brivelin.CyVisu.Files;
using Brivelin.PrilaZo;

namespace Brivelin.CyCatalog.ChunkData
{
	/// <summary>
	/// Represents an information chunk page
	/// </summary>
	public class InfoChunkPage : ChunkDataPage
	{
		#region Fields

		private System.Windows.Forms.GroupBox	grpProduct;
		private System.Windows.Forms.TextBox	edtProductLink;
		private System.Windows.Forms.TextBox	edtProduct;
		private System.Windows.Forms.Label		lblProductLink;
		private System.Windows.Forms.Label		lblProduct;
		private System.Windows.Forms.GroupBox	grpCommon;
		private System.Windows.Forms.TextBox	edtComment;
		private System.Windows.Forms.TextBox	edtAdditionalInfo;
		private System.Windows.Forms.Label		lblComment;
		private System.Windows.Forms.Label		lblAdditionalInfo;
		private System.Windows.Forms.ComboBox	cboObjectType;
		private System.Windows.Forms.Label		lblObjectType;
		private System.Windows.Forms.GroupBox	grpCompany;
		private System.Windows.Forms.TextBox	edtCompanyLinkText;
		private System.Windows.Forms.Label		lblCompanyLinkText;
		private System.Windows.Forms.TextBox	edtCompanyLink;
		private System.Windows.Forms.TextBox	edtCompany;
		private System.Windows.Forms.Label		lblCompanyLink;
		private System.Windows.Forms.Label		lblCompany;
		private System.Windows.Forms.GroupBox	grpToolTipInfos;
		private System.Windows.Forms.TextBox	edtProductLinkText;
		private System.Windows.Forms.Label		lblProductLinkText;
		private System.Windows.Forms.Button		btnToolTipImage;
		private System.Windows.Forms.Label		lblToolTipImageInfo;
		private System.Windows.Forms.TextBox	edtToolTipText;
		private System.Windows.Forms.TextBox	edtToolTipTitle;
		private System.Windows.Forms.Label		lblToolTipText;
		private System.Windows.Forms.Label		lblToolTipTitle;
		private System.Windows.Forms.Label		lblToolTipImage;
		private System.Windows.Forms.Label		lblToolTipTest;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Null until a chunk is read, a tooltip image is picked or a chunk is written; every
		/// method reads or fills this one object.
		/// </summary>
		private CygFileInfo						_info;
		/// <summary>
		/// Set once by InitGraphics2D and never cleared, so from then on every write stores Unknown
		/// as the object type.
		/// </summary>
		private bool							_g2dInitialized;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public InfoChunkPage() : base(BrivelinChunkIDs.CYG_CHUNK_ID_INFO, ResourceHelper.GetString("strChunkInfoDescription"))
		{
			this.InitializeComponent();
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Initializes the page
		/// </summary>
		public override void Initialize()
		{
			// Copies _info into the controls; with no chunk read, only the combo is set and the
			// text boxes keep their contents.
			this.InitControls(false);
		}

		/// <summary>
		/// Reads a chunk
		/// </summary>
		/// <param name="fileChunk">chunk</param>
		public override void ReadChunk(FileChunk fileChunk)
		{
			// Only stores the decoded info; the controls are filled when Initialize is called.
			this._info = CygFile.DecodeInfoChunk(fileChunk);
		}
		/// <summary>
		/// Writes a chunk
		/// </summary>
		/// <returns>FileChunk</returns>
		public override FileChunk WriteChunk()
		{
			// Copies the control contents into the info object before encoding, creating one if no
			// chunk was read.
			this.InitControls(true);

			// InitControls(true) has just created _info if it was null, so a non-null object is
			// always encoded here.
			return CygFile.CreateInfoChunk(this._info);
		}
		/// <summary>
		/// Initializes the object type for a 2D graphics
		/// </summary>
		public void InitGraphics2D()
		{
			// After this call the combo holds one entry that does not map to the object type
			// enumeration, so writing stores Unknown instead.
			this._g2dInitialized = true;

			this.cboObjectType.Items.Clear();
			this.cboObjectType.Items.Add(ResourceHelper.GetString("strGraphics2D"));
			// Disabled so the user cannot change the single entry.
			this.cboObjectType.Enabled = false;
		}
		#endregion

		#region Event handlers

		private void btnToolTipImage_Click(object sender, System.EventArgs e)
		{
			// The dialog lists the loaders registered for the image file type.
			CyOpenFileDialog ofd = new CyOpenFileDialog(CyFileType.Image, IOManager.IORegistry[CyFileType.Image].Loaders);

			if (ofd.ShowDialog(this) == DialogResult.OK)
			{
				// Creating the object here gives the image a home before any chunk is read; a
				// later write keeps it because InitControls only creates _info when it is null.
				if (this._info == null)
					this._info = new CygFileInfo();
				// An unreadable image is reported and the current image is kept.
				System.Drawing.Image image;
				try
				{
					image = System.Drawing.Image.FromFile(ofd.ChosenFile);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message);
					return;
				}
				// The old image is disposed only after the new one is stored and shown in the
				// label and the preview, and never when the same object was picked again.
				System.Drawing.Image oldImage = this._info.ToolTipImage;
				this._info.ToolTipImage = image;
				this.UpdateToolTipImageInfo();
				this.UpdateToolTipTest();
				if (oldImage != null && oldImage != image)
					oldImage.Dispose();
			}
		}

		/// <summary>
		/// The preview follows each edit of the title box.
		/// </summary>
		private void edtToolTipTitle_TextChanged(object sender, System.EventArgs e)
		{
			this.UpdateToolTipTest();
		}

		/// <summary>
		/// The preview follows each edit of the text box.
		/// </summary>
		private void edtToolTipText_TextChanged(object sender, System.EventArgs e)
		{
			this.UpdateToolTipTest();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// With write set, the controls are copied into the info object; otherwise the info object
		/// is copied into the controls.
		/// </summary>
		private void InitControls(bool write)
		{
			// With no info object, writing creates an empty one to fill, while reading only resets
			// the combo and stops.
			if (this._info == null)
			{
				if (write)
				{
					this._info = new CygFileInfo();
				}
				else
				{
					// The combo index is assumed to equal the enumeration value, which holds while
					// the designer items keep the enumeration order.
					this.cboObjectType.SelectedIndex = (int) CygObjectType.Unknown;
					return;
				}
			}

			// Write
			if (write)
			{
				// SelectedIndex is -1 when nothing is selected, which is written as Unknown.
				if (this.cboObjectType.SelectedIndex >= 0 && !this._g2dInitialized)
					this._info.ObjectType				= (CygObjectType)this.cboObjectType.SelectedIndex;
				else
					this._info.ObjectType				= CygObjectType.Unknown;
				// ToolTipImage is not written here; it changes only through the image button, so
				// it survives writes unchanged.
				this._info.AdditionalInfo			= this.edtAdditionalInfo.Text;
				this._info.Comment					= this.edtComment.Text;
				this._info.Product					= this.edtProduct.Text;
				this._info.ProductLink				= this.edtProductLink.Text;
				this._info.ProductLinkText			= this.edtProductLinkText.Text;
				this._info.Company					= this.edtCompany.Text;
				this._info.CompanyLink				= this.edtCompanyLink.Text;
				this._info.CompanyLinkText			= this.edtCompanyLinkText.Text;
				this._info.ToolTipTitle				= this.edtToolTipTitle.Text;
				this._info.ToolTipText				= this.edtToolTipText.Text;
			}
			// Read
			else
			{
				// The stored enumeration value picks the combo entry by index.
				this.cboObjectType.SelectedIndex		= (int)this._info.ObjectType;
				this.edtAdditionalInfo.Text				= this._info.AdditionalInfo;
				this.edtComment.Text					= this._info.Comment;
				this.edtProduct.Text					= this._info.Product;
				this.edtProductLink.Text				= this._info.ProductLink;
				this.edtProductLinkText.Text			= this._info.ProductLinkText;
				this.edtCompany.Text					= this._info.Company;
				this.edtCompanyLink.Text				= this._info.CompanyLink;
				this.edtCompanyLinkText.Text			= this._info.CompanyLinkText;
				this.edtToolTipTitle.Text				= this._info.ToolTipTitle;
				this.edtToolTipText.Text				= this._info.ToolTipText;
				
				// Explicit refreshes are needed because TextChanged fires only when a text
				// actually changes, and the preview image is set only in UpdateToolTipTest.
				this.UpdateToolTipImageInfo();
				this.UpdateToolTipTest();
			}
		}

		private void UpdateToolTipImageInfo()
		{
			// With no info object the label keeps its current text.
			if (this._info != null)
			{
				if (this._info.ToolTipImage == null)
					this.lblToolTipImageInfo.Text = ResourceHelper.GetString("strNoImageAssigned");
				else
					this.lblToolTipImageInfo.Text = string.Format("{0} x {1} ({2})", this._info.ToolTipImage.Width, this._info.ToolTipImage.Height, this._info.ToolTipImage.PixelFormat);
			}
		}

		private void UpdateToolTipTest()
		{
			// Gets the tooltip settings held by the manager for the test label, so the preview
			// shows the current box contents.
			Infragistics.Win.UltraWinToolTip.UltraToolTipInfo info = this.ultraToolTipManager1.GetUltraToolTip(this.lblToolTipTest);
			info.ToolTipTitle = this.edtToolTipTitle.Text;
			info.ToolTipText = this.edtToolTipText.Text;
			// The same text goes into the plain and the formatted tooltip properties.
			info.ToolTipTextFormatted = this.edtToolTipText.Text;
			
			// The image is set on the manager's shared appearance, so it applies to every tooltip
			// this manager shows.
			if(this._info != null)
				this.ultraToolTipManager1.Appearance.Image = this._info.ToolTipImage;
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoChunkPage));
			this.grpProduct = new System.Windows.Forms.GroupBox();
			this.edtProductLinkText = new System.Windows.Forms.TextBox();
			this.lblProductLinkText = new System.Windows.Forms.Label();
			this.edtProductLink = new System.Windows.Forms.TextBox();
			this.edtProduct = new System.Windows.Forms.TextBox();
			this.lblProductLink = new System.Windows.Forms.Label();
			this.lblProduct = new System.Windows.Forms.Label();
			this.grpCommon = new System.Windows.Forms.GroupBox();
			this.edtComment = new System.Windows.Forms.TextBox();
			this.edtAdditionalInfo = new System.Windows.Forms.TextBox();
			this.lblComment = new System.Windows.Forms.Label();
			this.lblAdditionalInfo = new System.Windows.Forms.Label();
			this.cboObjectType = new System.Windows.Forms.ComboBox();
			this.lblObjectType = new System.Windows.Forms.Label();
			this.grpCompany = new System.Windows.Forms.GroupBox();
			this.edtCompanyLinkText = new System.Windows.Forms.TextBox();
			this.lblCompanyLinkText = new System.Windows.Forms.Label();
			this.edtCompanyLink = new System.Windows.Forms.TextBox();
			this.edtCompany = new System.Windows.Forms.TextBox();
			this.lblCompanyLink = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.grpToolTipInfos = new System.Windows.Forms.GroupBox();
			this.lblToolTipTest = new System.Windows.Forms.Label();
			this.btnToolTipImage = new System.Windows.Forms.Button();
			this.lblToolTipImageInfo = new System.Windows.Forms.Label();
			this.lblToolTipImage = new System.Windows.Forms.Label();
			this.edtToolTipText = new System.Windows.Forms.TextBox();
			this.edtToolTipTitle = new System.Windows.Forms.TextBox();
			this.lblToolTipText = new System.Windows.Forms.Label();
			this.lblToolTipTitle = new System.Windows.Forms.Label();
			this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
			this.grpProduct.SuspendLayout();
			this.grpCommon.SuspendLayout();
			this.grpCompany.SuspendLayout();
			this.grpToolTipInfos.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpProduct
			// 
			this.grpProduct.BackColor = System.Drawing.Color.Transparent;
			this.grpProduct.Controls.Add(this.edtProductLinkText);
			this.grpProduct.Controls.Add(this.lblProductLinkText);
			this.grpProduct.Controls.Add(this.edtProductLink);
			this.grpProduct.Controls.Add(this.edtProduct);
			this.grpProduct.Controls.Add(this.lblProductLink);
			this.grpProduct.Controls.Add(this.lblProduct);
			resources.ApplyResources(this.grpProduct, "grpProduct");
			this.grpProduct.Name = "grpProduct";
			this.grpProduct.TabStop = false;
			// 
			// edtProductLinkText
			// 
			resources.ApplyResources(this.edtProductLinkText, "edtProductLinkText");
			this.edtProductLinkText.Name = "edtProductLinkText";
			// 
			// lblProductLinkText
			// 
			resources.ApplyResources(this.lblProductLinkText, "lblProductLinkText");
			this.lblProductLinkText.Name = "lblProductLinkText";
			// 
			// edtProductLink
			// 
			resources.ApplyResources(this.edtProductLink, "edtProductLink");
			this.edtProductLink.Name = "edtProductLink";
			// 
			// edtProduct
			// 
			resources.ApplyResources(this.edtProduct, "edtProduct");
			this.edtProduct.Name = "edtProduct";
			// 
			// lblProductLink
			// 
			resources.ApplyResources(this.lblProductLink, "lblProductLink");
			this.lblProductLink.Name = "lblProductLink";
			// 
			// lblProduct
			// 
			resources.ApplyResources(this.lblProduct, "lblProduct");
			this.lblProduct.Name = "lblProduct";
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.edtComment);
			this.grpCommon.Controls.Add(this.edtAdditionalInfo);
			this.grpCommon.Controls.Add(this.lblComment);
			this.grpCommon.Controls.Add(this.lblAdditionalInfo);
			this.grpCommon.Controls.Add(this.cboObjectType);
			this.grpCommon.Controls.Add(this.lblObjectType);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			this.grpCommon.TabStop = false;
			// 
			// edtComment
			// 
			resources.ApplyResources(this.edtComment, "edtComment");
			this.edtComment.Name = "edtComment";
			// 
			// edtAdditionalInfo
			// 
			resources.ApplyResources(this.edtAdditionalInfo, "edtAdditionalInfo");
			this.edtAdditionalInfo.Name = "edtAdditionalInfo";
			// 
			// lblComment
			// 
			resources.ApplyResources(this.lblComment, "lblComment");
			this.lblComment.Name = "lblComment";
			// 
			// lblAdditionalInfo
			// 
			resources.ApplyResources(this.lblAdditionalInfo, "lblAdditionalInfo");
			this.lblAdditionalInfo.Name = "lblAdditionalInfo";
			// 
			// cboObjectType
			// 
			this.cboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboObjectType, "cboObjectType");
			this.cboObjectType.Items.AddRange(new object[] {
            resources.GetString("cboObjectType.Items"),
            resources.GetString("cboObjectType.Items1"),
            resources.GetString("cboObjectType.Items2"),
            resources.GetString("cboObjectType.Items3"),
            resources.GetString("cboObjectType.Items4")});
			this.cboObjectType.Name = "cboObjectType";
			// 
			// lblObjectType
			// 
			resources.ApplyResources(this.lblObjectType, "lblObjectType");
			this.lblObjectType.Name = "lblObjectType";
			// 
			// grpCompany
			// 
			this.grpCompany.BackColor = System.Drawing.Color.Transparent;
			this.grpCompany.Controls.Add(this.edtCompanyLinkText);
			this.grpCompany.Controls.Add(this.lblCompanyLinkText);
			this.grpCompany.Controls.Add(this.edtCompanyLink);
			this.grpCompany.Controls.Add(this.edtCompany);
			this.grpCompany.Controls.Add(this.lblCompanyLink);
			this.grpCompany.Controls.Add(this.lblCompany);
			resources.ApplyResources(this.grpCompany, "grpCompany");
			this.grpCompany.Name = "grpCompany";
			this.grpCompany.TabStop = false;
			// 
			// edtCompanyLinkText
			// 
			resources.ApplyResources(this.edtCompanyLinkText, "edtCompanyLinkText");
			this.edtCompanyLinkText.Name = "edtCompanyLinkText";
			// 
			// lblCompanyLinkText
			// 
			resources.ApplyResources(this.lblCompanyLinkText, "lblCompanyLinkText");
			this.lblCompanyLinkText.Name = "lblCompanyLinkText";
			// 
			// edtCompanyLink
			// 
			resources.ApplyResources(this.edtCompanyLink, "edtCompanyLink");
			this.edtCompanyLink.Name = "edtCompanyLink";
			// 
			// edtCompany
			// 
			resources.ApplyResources(this.edtCompany, "edtCompany");
			this.edtCompany.Name = "edtCompany";
			// 
			// lblCompanyLink
			// 
			resources.ApplyResources(this.lblCompanyLink, "lblCompanyLink");
			this.lblCompanyLink.Name = "lblCompanyLink";
			// 
			// lblCompany
			// 
			resources.ApplyResources(this.lblCompany, "lblCompany");
			this.lblCompany.Name = "lblCompany";
			// 
			// grpToolTipInfos
			// 
			this.grpToolTipInfos.Controls.Add(this.lblToolTipTest);
			this.grpToolTipInfos.Controls.Add(this.btnToolTipImage);
			this.grpToolTipInfos.Controls.Add(this.lblToolTipImageInfo);
			this.grpToolTipInfos.Controls.Add(this.lblToolTipImage);
			this.grpToolTipInfos.Controls.Add(this.edtToolTipText);
			this.grpToolTipInfos.Controls.Add(this.edtToolTipTitle);
			this.grpToolTipInfos.Controls.Add(this.lblToolTipText);
			this.grpToolTipInfos.Controls.Add(this.lblToolTipTitle);
			resources.ApplyResources(this.grpToolTipInfos, "grpToolTipInfos");
			this.grpToolTipInfos.Name = "grpToolTipInfos";
			this.grpToolTipInfos.TabStop = false;
			// 
			// lblToolTipTest
			// 
			this.lblToolTipTest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.lblToolTipTest, "lblToolTipTest");
			this.lblToolTipTest.Name = "lblToolTipTest";
			// 
			// btnToolTipImage
			// 
			resources.ApplyResources(this.btnToolTipImage, "btnToolTipImage");
			this.btnToolTipImage.Name = "btnToolTipImage";
			this.btnToolTipImage.UseVisualStyleBackColor = true;
			this.btnToolTipImage.Click += new System.EventHandler(this.btnToolTipImage_Click);
			// 
			// lblToolTipImageInfo
			// 
			resources.ApplyResources(this.lblToolTipImageInfo, "lblToolTipImageInfo");
			this.lblToolTipImageInfo.Name = "lblToolTipImageInfo";
			// 
			// lblToolTipImage
			// 
			resources.ApplyResources(this.lblToolTipImage, "lblToolTipImage");
			this.lblToolTipImage.Name = "lblToolTipImage";
			// 
			// edtToolTipText
			// 
			resources.ApplyResources(this.edtToolTipText, "txtToolTipText");
			this.edtToolTipText.Name = "txtToolTipText";
			this.edtToolTipText.TextChanged += new System.EventHandler(this.edtToolTipText_TextChanged);
			// 
			// edtToolTipTitle
			// 
			resources.ApplyResources(this.edtToolTipTitle, "txtToolTipTitle");
			this.edtToolTipTitle.Name = "txtToolTipTitle";
			this.edtToolTipTitle.TextChanged += new System.EventHandler(this.edtToolTipTitle_TextChanged);
			// 
			// lblToolTipText
			// 
			resources.ApplyResources(this.lblToolTipText, "lblToolTipText");
			this.lblToolTipText.Name = "lblToolTipText";
			// 
			// lblToolTipTitle
			// 
			resources.ApplyResources(this.lblToolTipTitle, "lblToolTipTitle");
			this.lblToolTipTitle.Name = "lblToolTipTitle";
			// 
			// ultraToolTipManager1
			// 
			this.ultraToolTipManager1.ContainingControl = this;
			this.ultraToolTipManager1.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
			// 
			// InfoChunkPage
			// 
			this.Controls.Add(this.grpToolTipInfos);
			this.Controls.Add(this.grpCompany);
			this.Controls.Add(this.grpCommon);
			this.Controls.Add(this.grpProduct);
			this.Name = "InfoChunkPage";
			resources.ApplyResources(this, "$this");
			this.grpProduct.ResumeLayout(false);
			this.grpProduct.PerformLayout();
			this.grpCommon.ResumeLayout(false);
			this.grpCommon.PerformLayout();
			this.grpCompany.ResumeLayout(false);
			this.grpCompany.PerformLayout();
			this.grpToolTipInfos.ResumeLayout(false);
			this.grpToolTipInfos.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
