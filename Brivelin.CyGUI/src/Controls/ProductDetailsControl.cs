using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Files;


namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Displays product and vendor details including links and an attached PDF document.
	/// </summary>
	public class ProductDetailsControl : System.Windows.Forms.UserControl
	{
        #region members
        
        private System.Windows.Forms.GroupBox grpInfo;
		private PdfChunkButton btnPdf;
		private CyLinkLabel lnkCompanyLink;
		private CyLinkLabel lnkProductLink;

        private System.Windows.Forms.Label lblCompanyLink;
        private System.Windows.Forms.Label lblProductLink;
        private System.Windows.Forms.Label lblCompanyValue;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.Label lblProductValue;
        private System.Windows.Forms.Label lblProduct;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// These backing fields are only partly wired to the UI: the link texts
        /// are stored without updating any control.
        /// </summary>
        private string product;
        private string productLink;
        private string productLinkText;
        private string company;
        private string companyLink;
        private string companyLinkText;
        private byte[] pdfData;
        
        
        #endregion

        ///<summary>
        ///Constructs a new instance of the class.
        ///</summary>
		public ProductDetailsControl()
		{
			InitializeComponent();
		}

        ///<summary>
        ///Sets the product information from a given product information chunk.
        ///</summary>
        ///<param name="objectInfo">The <see cref="Brivelin.CyUtil.IO.IFileChunkList"/> which holds the product information chunk. It is exptected that the chunk id will be <see cref="Brivelin.CyUtil.IO.BrivelinChunkIDs.CYG_CHUNK_ID_INFO"/>.</param>
        public void SetChunkInfo(IFileChunkList objectInfo)
        {
            if (objectInfo != null)
            {
                CygFileInfo info;
                // Every chunk is visited; if several chunks share an ID, the last one decides what
                // is shown.
                foreach (FileChunk c in objectInfo)
            	{
				    if(c.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PDF)
				    {
					    btnPdf.PdfChunk = c;
				    }
                    if(c.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                    {
                        info = CygFile.DecodeInfoChunk(c);
                        // A chunk that fails to decode leaves the current texts unchanged.
                        if (info != null)
                        {
                            this.lblProductValue.Text = info.Product;
                            this.lnkProductLink.SetValues(info.ProductLink, info.ProductLinkText);
                            
                            this.lblCompanyValue.Text = info.Company;
                            this.lnkCompanyLink.SetValues(info.CompanyLink, info.CompanyLinkText);
                        }
                    }
			    }
            }
        }

        ///<summary>
        ///Sets the product information from a given IProductDetails instance.
        ///</summary>
        ///<param name="productDetails">The IProductDetails instance containing the product information.</param>
        public void SetProductDetails(IProductDetails productDetails)
        {
            // Without PDF data the button is cleared.
            if (productDetails.PdfData != null)
            {
				btnPdf.PdfChunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PDF, productDetails.PdfData);
            }
            else
            {
                btnPdf.PdfChunk = null;
            }

            this.lblProductValue.Text = productDetails.Product;
            this.lnkProductLink.SetValues(productDetails.ProductLink, productDetails.ProductLinkText);
                            
            this.lblCompanyValue.Text = productDetails.Company;
            this.lnkCompanyLink.SetValues(productDetails.CompanyLink, productDetails.CompanyLinkText);
        }

        #region Properties
        ///<summary>
        ///Gets or sets the product name.
        ///</summary>
        public string Product
        {
            get { return this.product; }
            set { this.product = value; this.lblProductValue.Text = value; }
        }
        
        ///<summary>
        ///Gets or sets the product link.
        ///</summary>
        public string ProductLink
        {
            get { return this.productLink; }
            set 
            {
                string previousLink = this.productLink;
                this.productLink = value;
                // A link text that is null, empty or still the previous link is filled from the link.
                if (this.productLinkText == null || this.productLinkText == string.Empty || this.productLinkText == previousLink)
                {
                    this.productLinkText = this.productLink;
                }

                // ProductLinkText itself does not refresh the label, so set the text before the
                // link.
                this.lnkProductLink.SetValues(this.productLink, this.productLinkText);
            }
        }

        ///<summary>
        ///Gets or sets the product link text.
        ///</summary>
        ///<remarks>
        ///This text is displayed in the UI instead of the link, if it is not empty.
        ///</remarks>
        public string ProductLinkText
        {
            get { return this.productLinkText; }
            set { this.productLinkText = value; }
        }

        ///<summary>
        ///Gets or sets the product vender name.
        ///</summary>
        public string Company
        {
            get { return this.company; }
            set { this.company = value; this.lblCompanyValue.Text = value; }
        }

        ///<summary>
        ///Gets or sets the company link.
        ///</summary>
        public string CompanyLink
        {
            get { return this.companyLink; }
            set 
            {
                this.companyLink = value;
                // Unlike ProductLink, no fallback text is taken from the link here.
                this.lnkCompanyLink.SetValues(this.companyLink, this.companyLinkText);
            }
        }

        ///<summary>
        ///Gets or sets the company link text.
        ///</summary>
        ///<remarks>
        ///This text is displayed in the UI instead of the link, if it is not empty.
        ///</remarks>
        public string CompanyLinkText
        {
            get { return this.companyLinkText; }
            set { this.companyLinkText = value; }
        }

        ///<summary>
        ///Gets or sets the product's PDF data.
        ///</summary>
        public byte[] PdfData
        {
            get { return this.pdfData; }
            set
            {
                this.pdfData = value;
                btnPdf.PdfChunk = value != null ? new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PDF, value) : null;
            }
        }

		#endregion
		#region GUI Elements Handling

        private void ControlResized(object sender, System.EventArgs e)
        {
            // The group box is sized in code to fill the control on every resize.
            grpInfo.Size = this.Size;
        }


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductDetailsControl));
            this.grpInfo = new System.Windows.Forms.GroupBox();
            this.btnPdf = new Brivelin.CyGUI.Controls.PdfChunkButton();
            this.lnkCompanyLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
            this.lnkProductLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
            this.lblCompanyLink = new System.Windows.Forms.Label();
            this.lblProductLink = new System.Windows.Forms.Label();
            this.lblCompanyValue = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblProductValue = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.grpInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpInfo
            // 
            this.grpInfo.Controls.Add(this.btnPdf);
            this.grpInfo.Controls.Add(this.lnkCompanyLink);
            this.grpInfo.Controls.Add(this.lnkProductLink);
            this.grpInfo.Controls.Add(this.lblCompanyLink);
            this.grpInfo.Controls.Add(this.lblProductLink);
            this.grpInfo.Controls.Add(this.lblCompanyValue);
            this.grpInfo.Controls.Add(this.lblCompany);
            this.grpInfo.Controls.Add(this.lblProductValue);
            this.grpInfo.Controls.Add(this.lblProduct);
            resources.ApplyResources(this.grpInfo, "grpInfo");
            this.grpInfo.Name = "grpInfo";
            // 
            // btnPdf
            // 
            resources.ApplyResources(this.btnPdf, "btnPDF");
            this.btnPdf.Name = "btnPDF";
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
            resources.ApplyResources(this.lblCompanyValue, "lblCompanyValue");
            this.lblCompanyValue.BackColor = System.Drawing.Color.Transparent;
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
            resources.ApplyResources(this.lblProductValue, "lblProductValue");
            this.lblProductValue.BackColor = System.Drawing.Color.Transparent;
            this.lblProductValue.Name = "lblProductValue";
            // 
            // lblProduct
            // 
            resources.ApplyResources(this.lblProduct, "lblProduct");
            this.lblProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblProduct.Name = "lblProduct";
            // 
            // ProductDetailsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpInfo);
            this.Name = "ProductDetailsControl";
            this.SizeChanged += new System.EventHandler(this.ControlResized);
            this.grpInfo.ResumeLayout(false);
            this.grpInfo.PerformLayout();
            this.ResumeLayout(false);
		}
		#endregion
		#endregion

    }
}
