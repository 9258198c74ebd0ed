/*
 * Dialog page that shows a symbol file's path, its product and company names and links, and a PDF
 * button. The controls are built either in the constructor or, when the page is pre-initialized,
 * later in PostInitialize. OnInitDialogPage then copies values from the page's Data object into
 * those controls.
 */
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;


namespace Brivelin.CyCore.Graphics2D
{
	public class SymbolFileInfoPropertiesPage
		: CyUserDialogPage
    {
		#region member variables
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Brivelin.CyGUI.Controls.PathLabel lblPathValue;
		private Brivelin.CyGUI.Controls.PdfChunkButton btnPDF;
		private Brivelin.CyGUI.Controls.CyLinkLabel lnkCompanyLink;
		private Brivelin.CyGUI.Controls.CyLinkLabel lnkProductLink;
		private System.Windows.Forms.Label lblCompanyLink;
		private System.Windows.Forms.Label lblProductLink;
		private System.Windows.Forms.Label lblCompanyValue;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Label lblProductValue;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblFile;
		#endregion

		#region constructors
		public SymbolFileInfoPropertiesPage()
			: this(false)
		{}

		public SymbolFileInfoPropertiesPage(bool preInitialize)
		{
			if (preInitialize)
			{
				preInitialized = true;
				// With preInitialize set, only the page size and caption are read from the
				// resources, so they are known before any control exists; InitializeComponent runs
				// later through PostInitialize.
				ResourceManager resources = new ResourceManager(
					typeof(SymbolFileInfoPropertiesPage));
				preInitSize = (System.Drawing.Size)resources.GetObject(
					"$this.Size");
				preInitText = resources.GetString("$this.Text");
			}
			else
				InitializeComponent();
		}
		#endregion

		#region methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolFileInfoPropertiesPage));
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblPathValue = new Brivelin.CyGUI.Controls.PathLabel();
			this.btnPDF = new Brivelin.CyGUI.Controls.PdfChunkButton();
			this.lnkCompanyLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
			this.lnkProductLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
			this.lblCompanyLink = new System.Windows.Forms.Label();
			this.lblProductLink = new System.Windows.Forms.Label();
			this.lblCompanyValue = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lblProductValue = new System.Windows.Forms.Label();
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblFile = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.lblPathValue);
			this.ultraGroupBox1.Controls.Add(this.btnPDF);
			this.ultraGroupBox1.Controls.Add(this.lnkCompanyLink);
			this.ultraGroupBox1.Controls.Add(this.lnkProductLink);
			this.ultraGroupBox1.Controls.Add(this.lblCompanyLink);
			this.ultraGroupBox1.Controls.Add(this.lblProductLink);
			this.ultraGroupBox1.Controls.Add(this.lblCompanyValue);
			this.ultraGroupBox1.Controls.Add(this.lblCompany);
			this.ultraGroupBox1.Controls.Add(this.lblProductValue);
			this.ultraGroupBox1.Controls.Add(this.lblProduct);
			this.ultraGroupBox1.Controls.Add(this.lblFile);
			resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			// 
			// lblPathValue
			// 
			this.lblPathValue.BackColor = System.Drawing.Color.Transparent;
			this.lblPathValue.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.lblPathValue, "lblPathValue");
			this.lblPathValue.Name = "lblPathValue";
			// 
			// btnPDF
			// 
			resources.ApplyResources(this.btnPDF, "btnPDF");
			this.btnPDF.Name = "btnPDF";
			// 
			// lnkCompanyLink
			// 
			resources.ApplyResources(this.lnkCompanyLink, "lnkCompanyLink");
			this.lnkCompanyLink.Name = "lnkCompanyLink";
			// 
			// lnkProductLink
			// 
			resources.ApplyResources(this.lnkProductLink, "lnkProductLink");
			this.lnkProductLink.Name = "lnkProductLink";
			// 
			// lblCompanyLink
			// 
			resources.ApplyResources(this.lblCompanyLink, "lblCompanyLink");
			this.lblCompanyLink.BackColor = System.Drawing.Color.Transparent;
			this.lblCompanyLink.Name = "lblCompanyLink";
			// 
			// lblProductLink
			// 
			resources.ApplyResources(this.lblProductLink, "lblProductLink");
			this.lblProductLink.BackColor = System.Drawing.Color.Transparent;
			this.lblProductLink.Name = "lblProductLink";
			// 
			// lblCompanyValue
			// 
			this.lblCompanyValue.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblCompanyValue, "lblCompanyValue");
			this.lblCompanyValue.Name = "lblCompanyValue";
			// 
			// lblCompany
			// 
			resources.ApplyResources(this.lblCompany, "lblCompany");
			this.lblCompany.BackColor = System.Drawing.Color.Transparent;
			this.lblCompany.Name = "lblCompany";
			// 
			// lblProductValue
			// 
			this.lblProductValue.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblProductValue, "lblProductValue");
			this.lblProductValue.Name = "lblProductValue";
			// 
			// lblProduct
			// 
			resources.ApplyResources(this.lblProduct, "lblProduct");
			this.lblProduct.BackColor = System.Drawing.Color.Transparent;
			this.lblProduct.Name = "lblProduct";
			// 
			// lblFile
			// 
			resources.ApplyResources(this.lblFile, "lblFile");
			this.lblFile.Name = "lblFile";
			// 
			// SymbolFileInfoPropertiesPage
			// 
			this.Controls.Add(this.ultraGroupBox1);
			this.Name = "SymbolFileInfoPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region OnInitDialogPage(...)
		protected override void OnInitDialogPage(object sender,
			CyInitDialogEventArgs e)
		{
			SymbolFileInfoProperties data = Data as SymbolFileInfoProperties;

			// If Data is not a SymbolFileInfoProperties, the method returns before
			// base.OnInitDialogPage, so the base handler does not run either.
			if (data == null)
				return;

			if (data.SymbolInfo != null)
			{
				lnkProductLink.SetValues(data.SymbolInfo.ProductLink,
					data.SymbolInfo.ProductLinkText);
				lblCompanyValue.Text = data.SymbolInfo.Company;
				lnkCompanyLink.SetValues(data.SymbolInfo.CompanyLink,
					data.SymbolInfo.CompanyLinkText);
				lblProductValue.Text = data.SymbolInfo.Product;
			}

			// btnPDF keeps whatever chunk it already had when the data carries none, while the
			// path label is set whether or not SymbolInfo is present.
			if (data.PDFChunk != null)
			{
				btnPDF.PdfChunk = data.PDFChunk;
			}
			lblPathValue.Text = data.FileName;

			base.OnInitDialogPage(sender, e);
		}
		#endregion
		#endregion

		private void startInitialization()
		{
			this.InitializeComponent();

		}
		/// <summary>
		/// Builds the controls after the base step, completing a page that the preInitialize
		/// constructor left without them.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			this.startInitialization();
		}


	}
}
