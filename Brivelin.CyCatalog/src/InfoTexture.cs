using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTabControl;

using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.Serialization;
using Brivelin.PrilaZo.Globalization;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyVisu.Public;

namespace Brivelin.CyCatalog
{
	/// <summary>
	/// Provides a user interface for displaying image information for a given file.
	/// </summary>
	public class InfoTexture : CyDialog
	{
		// Fields;
		#region Fields

		private System.Windows.Forms.Panel tabPanel;
		/// <summary>
		/// The controls below are created in InitializeComponent and owned by the form.
		/// </summary>
		private UltraTabControl tabControl;
		private UltraTabPageControl pageView;
		private UltraTabPageControl pageDetails;
		private System.Windows.Forms.Panel pagePanel;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage;
		private System.Windows.Forms.Label lblPath;
		private PathLabel lblPathValue;
		/// <summary>
		/// The preview shows the Bitmap copy held in originalLoadedImage, or its default image when
		/// that is null.
		/// </summary>
		private PreviewPictureBox picPreview;
		private System.Windows.Forms.GroupBox grpData;
		private System.Windows.Forms.Label lblDetails;
		private System.Windows.Forms.Label lblDetailsValue;
		/// <summary>
		/// The product name is set from internalName, or from the IProductDetails instance given to
		/// the third constructor.
		/// </summary>
		private ProductDetailsControl productDetails;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.GroupBox grpImageSize;
		/// <summary>
		/// The width editor has the same 0.0001 to 10000 range as the height editor.
		/// </summary>
		private NumericEditor numWidth;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.Label lblWidth;
		private NumericEditor numHeight;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The name of the file the image data belongs to.
		/// </summary>
		private readonly string fileNameForImageData;

		/// <summary>
		/// The image loaded from the file.
		/// </summary>
		private readonly Image originalLoadedImage;

		/// <summary>
		/// The working copy of the image database object.
		/// </summary>
		private readonly ImageData imageDatabaseObject;

		/// <summary>
		/// The image database object originally passed to the dialog.
		/// </summary>
		private readonly ImageData cachedImageDatabaseObject;

		#endregion
		// Constructors;
		#region InfoTexture()

		/// <summary>
		/// Initializes a new instance of the <see cref="InfoTexture"/> class.
		/// </summary>
		public InfoTexture()
			: base(DialogCreateFlags.HelpButton | DialogCreateFlags.OkCancel)
		{
			// Initialize the form;
			this.InitializeComponent();

			// Set cyGETOS logo as the form icon;
			this.Icon = VersionResources.AppIcon;

			// Set the default conditions;
			this.fileNameForImageData = string.Empty;
		}

		#endregion
		#region InfoTexture(string fileName, string internalName, ImageData imageDatabaseObject)

		/// <summary>
		/// Initializes a new instance of the <see cref="InfoTexture"/> class.
		/// </summary>
		/// <param name="fileName">The name of the file that is to be inserted.</param>
		/// <param name="internalName">The internal name of the image that is to be inserted.</param>
		/// <param name="imageDatabaseObject">Contains some information for the file.</param>
		public InfoTexture(string fileName, string internalName, ImageData imageDatabaseObject)
			: base(DialogCreateFlags.HelpButton | DialogCreateFlags.OkCancel)
		{
			// Initialize the form;
			this.InitializeComponent();

			// Set cyGETOS logo as the form icon;
			this.Icon = VersionResources.AppIcon;

			// Set the initial conditions;
			this.fileNameForImageData = fileName;

			// Set the product name...,
			this.productDetails.Product = internalName;

			// If the specified file exists, we should load it into the pictureboxes...;
			this.originalLoadedImage = IconUtils.ReadImageFromFile(fileName);
			// ReadImageFromFile may return null, for example when the file cannot be read; the
			// preview then gets a null image.
			if (this.originalLoadedImage != null)
			{
				// A reference to the loaded image is kept so it can be disposed once the copy has
				// been made.
				Image originalImage = this.originalLoadedImage;
				// The preview gets a new Bitmap copy, so it does not depend on the image object
				// that is disposed on the next line.
				this.originalLoadedImage = new Bitmap(this.originalLoadedImage);
				// Disposed only after the copy exists, because the Bitmap constructor reads from
				// it.
				originalImage.Dispose();
			}

			// Set the preview image and title;
			this.picPreview.PreviewImage = this.originalLoadedImage;
			// The texture loader is looked up by file extension. A loader that does not implement
			// ITextureLoader yields null, and the preview keeps its empty name and description.
			ITextureLoader textureLoader = IOManager.FindLoaderByExtension(fileName) as ITextureLoader;
			if (textureLoader != null)
			{
				// Get the preview information from the texture file loader;
				PreviewInfo previewInfo = textureLoader.CreatePreviewInfo(fileName);

				// CreatePreviewInfo may return null; the designer's empty title and description
				// are then kept.
				if (previewInfo != null)
				{
					// Set the title and information;
					this.picPreview.PreviewName = previewInfo.Name;
					this.picPreview.PreviewDescription = previewInfo.Description;
				}
			}
			// This must run after the preview info is applied. Otherwise the details label would
			// always show the designer's empty description.
			this.lblDetailsValue.Text = this.picPreview.PreviewDescription;

			// Set the label details;
			this.lblPathValue.Text = fileName;
			// The full path also goes into a tooltip because the path label may truncate it.
			this.ToolTips.SetToolTip(this.lblPathValue, this.lblPathValue.Text);

			// Set the initial configuration of the database object information...;
			if (imageDatabaseObject != null)
			{
				// The dialog edits a clone, so the caller's object stays unchanged until it
				// handles ImageDataChanged.
				this.imageDatabaseObject = (ImageData)imageDatabaseObject.Clone();
				// The clone gets a fresh NameGuid so its dictionary entry is separate from the
				// caller's entry and can be removed on its own later.
				this.imageDatabaseObject.NameGuid = System.Guid.NewGuid();
				// The entry is keyed by the clone's new guid and starts with the original object's
				// name.
				Brivelin.PrilaZo.Globalization.Dictionary.AddEntry(this.imageDatabaseObject.NameGuid, imageDatabaseObject.Name);
			}
			else
			{
				// With no object passed in, a new one is edited. Its dictionary entry starts with
				// the internal name, which is empty when the IProductDetails constructor is used.
				this.imageDatabaseObject = new ImageData();
				Brivelin.PrilaZo.Globalization.Dictionary.AddEntry(this.imageDatabaseObject.NameGuid, internalName);
			}
			// This holds the caller's own instance, or null when none was given. It is only
			// compared by reference in OnFinishingDialog.
			this.cachedImageDatabaseObject = imageDatabaseObject;
		}

		#endregion
		#region InfoTexture(string fileName, IProductDetails details, ImageData imageDatabaseObject)

		/// <summary>
		/// Initializes a new instance of the <see cref="InfoTexture"/> class.
		/// </summary>
		/// <param name="fileName">The name of the file that is to be inserted.</param>
		/// <param name="details">An interface that returns all the information contained within the file on the product.</param>
		/// <param name="imageDatabaseObject">Contains some information for the file.</param>
		public InfoTexture(string fileName, IProductDetails details, ImageData imageDatabaseObject)
			: this(fileName, string.Empty, imageDatabaseObject)
		{
			// Set the product details;
			this.productDetails.SetProductDetails(details);
		}

		#endregion
		// Destructor;
		#region Dispose(bool disposing)

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Check that we are disposing and not just finailizing;
			if (disposing == true)
			{
				// Check that we have our components;
				if (this.components != null)
				{
					// Dispose of the specified component;
					this.components.Dispose();
				}

				// Dispose of the bitmap copy shown in the preview;
				if (this.originalLoadedImage != null)
				{
					this.originalLoadedImage.Dispose();
				}
			}

			// Dispose of the base class as well;
			base.Dispose(disposing);
		}
		#endregion
		// Methods;
		#region UpdateDialogData(bool updateDialogData)

		/// <summary>
		/// Transfers data from the dialog values or to the dialog values based on the parameter.
		/// </summary>
		/// <param name="updateDialogData">If <c>true</c> the dialog values will be transfered to the relevant data objects; 
		/// otherwise the data objects will be transfered into the dialog values.</param>
		/// <returns>The <see cref="UpdateDialogDataResult"/> result code that indicates the result of the method call.</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Check that we are not already updating;
			if (this.updatingDialogData == true)
			{
				// A re-entrant call made during a transfer is refused with FailUnspecified.
				return UpdateDialogDataResult.FailUnspecified;
			}

			// Cache the "updating" state;
			this.updatingDialogData = true;

			UpdateDialogDataResult result;
			// A value of true copies the dialog values into the working object; false copies the
			// working object back into the controls.
			if (updateDialogData == true)
			{
				// Update the database item...;
				if (this.imageDatabaseObject != null)
				{
					// The name is taken as typed, with no trimming, and may be empty.
					this.imageDatabaseObject.Name = this.txtName.Text;
					// The editors are limited to the range 0.0001 to 10000, so the stored sizes
					// stay within that range.
					this.imageDatabaseObject.Height = this.numHeight.Value;
					this.imageDatabaseObject.Width = this.numWidth.Value;
				}


				result = UpdateDialogDataResult.UpdatedDialogData;
			}
			else
			{
				// Update the database item...;
				if (this.imageDatabaseObject != null)
				{
					// Filling the controls in this direction overwrites any edits the user has not
					// yet saved.
					this.txtName.Text = this.imageDatabaseObject.Name;
					this.numHeight.Value = this.imageDatabaseObject.Height;
					this.numWidth.Value = this.imageDatabaseObject.Width;
				}

				result = UpdateDialogDataResult.UpdatedModelData;
			}

			// Restore the "updating" state;
			this.updatingDialogData = false;

			// Return the transfer result;
			return result;
		}

		#endregion
		// EventHandlers;
		#region OnFinishingDialog(object sender, Brivelin.CyGUI.Base.CyFinishDialogEventArgs e)

		///<summary>
		///	Handles the End of the Dialog Action.
		///</summary>.
		protected override void OnFinishingDialog(object sender,
			Brivelin.CyGUI.Base.CyFinishDialogEventArgs e)
		{
			// Call the base class implementation of the "OnFinishingDialog" method;
			base.OnFinishingDialog(sender, e);

			// Check Ok pressed, and the Cancel flag is not set;
			if (e.Result != DialogResult.OK || e.Cancel)
			{
				// In every other case the working object is neither updated nor reported.
				return;
			}

			// Update the dialog data...;
			this.UpdateDialogData(true);

			// If we have a image database object, and if the dialog values 
			// are different to the original values, update the values...
			if (this.imageDatabaseObject != null)
			{
				// This comparison is by reference. Because the constructor replaces any passed
				// object with a clone, the event fires whenever an object was passed in, and also
				// when none was.
				if ((this.cachedImageDatabaseObject == null) || (this.imageDatabaseObject != this.cachedImageDatabaseObject))
				{
					// The working object has already been updated even when no handler is
					// attached.
					if (this.ImageDataChanged != null)
					{
						// The working object itself is passed to handlers, not a copy. Changes
						// that handlers make to it are shared with this dialog.
						this.ImageDataChanged(this, new ImageDataEventArgs(this.fileNameForImageData, this.imageDatabaseObject));
					}
				}
			}

		}

		#endregion
		#region OnFinishedDialog(object sender, Brivelin.CyGUI.Base.CyFinishDialogEventArgs e)

		///<summary>
		///	Handles the End of the Dialog Action.
		///</summary>.
		protected override void OnFinishedDialog(object sender,
			Brivelin.CyGUI.Base.CyFinishDialogEventArgs e)
		{
			// Call the base class implementation of the "OnFinishedDialog" method;
			base.OnFinishedDialog(sender, e);

			// Remove the database dictionary entry...;
			if (this.imageDatabaseObject != null)
			{
				// This removes the entry added in the constructor under the clone's NameGuid. It
				// runs after every dialog finish, including a cancel.
				Brivelin.PrilaZo.Globalization.Dictionary.RemoveEntry(this.imageDatabaseObject.NameGuid);
			}
		}

		#endregion
		// Designer;
		#region InitializeComponent()

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoTexture));
			UltraTab ultraTab1 = new UltraTab();
			UltraTab ultraTab2 = new UltraTab();
			this.pageView = new UltraTabPageControl();
			this.pagePanel = new System.Windows.Forms.Panel();
			this.picPreview = new PreviewPictureBox();
			this.pageDetails = new UltraTabPageControl();
			this.grpImageSize = new System.Windows.Forms.GroupBox();
			this.numHeight = new NumericEditor();
			this.numWidth = new NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.productDetails = new ProductDetailsControl();
			this.grpData = new System.Windows.Forms.GroupBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.lblDetailsValue = new System.Windows.Forms.Label();
			this.lblPathValue = new PathLabel();
			this.lblPath = new System.Windows.Forms.Label();
			this.lblDetails = new System.Windows.Forms.Label();
			this.tabPanel = new System.Windows.Forms.Panel();
			this.tabControl = new UltraTabControl();
			this.ultraTabSharedControlsPage = new UltraTabSharedControlsPage();
			this.pageView.SuspendLayout();
			this.pagePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
			this.pageDetails.SuspendLayout();
			this.grpImageSize.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			this.grpData.SuspendLayout();
			this.tabPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// pageView
			// 
			this.pageView.Controls.Add(this.pagePanel);
			resources.ApplyResources(this.pageView, "pageView");
			this.pageView.Name = "pageView";
			// 
			// pagePanel
			// 
			this.pagePanel.BackColor = System.Drawing.Color.Transparent;
			this.pagePanel.Controls.Add(this.picPreview);
			resources.ApplyResources(this.pagePanel, "pagePanel");
			this.pagePanel.Name = "pagePanel";
			// 
			// picPreview
			// 
			this.picPreview.BorderShadowColor = System.Drawing.Color.Empty;
			this.picPreview.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.picPreview.DefaultImage = ((System.Drawing.Image)(resources.GetObject("picPreview.DefaultImage")));
			resources.ApplyResources(this.picPreview, "picPreview");
			this.picPreview.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.picPreview.Name = "picPreview";
			this.picPreview.PreviewDescription = "";
			this.picPreview.PreviewImage = null;
			this.picPreview.PreviewName = "";
			this.picPreview.ShowPreview = true;
			// 
			// pageDetails
			// 
			this.pageDetails.Controls.Add(this.grpImageSize);
			this.pageDetails.Controls.Add(this.productDetails);
			this.pageDetails.Controls.Add(this.grpData);
			resources.ApplyResources(this.pageDetails, "pageDetails");
			this.pageDetails.Name = "pageDetails";
			// 
			// grpImageSize
			// 
			resources.ApplyResources(this.grpImageSize, "grpImageSize");
			this.grpImageSize.BackColor = System.Drawing.Color.Transparent;
			this.grpImageSize.Controls.Add(this.numHeight);
			this.grpImageSize.Controls.Add(this.numWidth);
			this.grpImageSize.Controls.Add(this.lblHeight);
			this.grpImageSize.Controls.Add(this.lblWidth);
			this.grpImageSize.Name = "grpImageSize";
			this.grpImageSize.TabStop = false;
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MaxValue = 10000D;
			this.numHeight.MinValue = 0.0001D;
			this.numHeight.Name = "numHeight";
			this.numHeight.Value = 1D;
			this.numHeight.ValueType = NumericValueType.Length;
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.MaxValue = 10000D;
			this.numWidth.MinValue = 0.0001D;
			this.numWidth.Name = "numWidth";
			this.numWidth.Value = 1D;
			this.numWidth.ValueType = NumericValueType.Length;
			// 
			// lblHeight
			// 
			this.lblHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblWidth
			// 
			this.lblWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// productDetails
			// 
			resources.ApplyResources(this.productDetails, "productDetails");
			this.productDetails.BackColor = System.Drawing.Color.Transparent;
			this.productDetails.Company = null;
			this.productDetails.CompanyLink = null;
			this.productDetails.CompanyLinkText = null;
			this.productDetails.Name = "productDetails";
			this.productDetails.PdfData = null;
			this.productDetails.Product = null;
			this.productDetails.ProductLink = null;
			this.productDetails.ProductLinkText = null;
			// 
			// grpData
			// 
			resources.ApplyResources(this.grpData, "grpData");
			this.grpData.BackColor = System.Drawing.Color.Transparent;
			this.grpData.Controls.Add(this.txtName);
			this.grpData.Controls.Add(this.lblName);
			this.grpData.Controls.Add(this.lblDetailsValue);
			this.grpData.Controls.Add(this.lblPathValue);
			this.grpData.Controls.Add(this.lblPath);
			this.grpData.Controls.Add(this.lblDetails);
			this.grpData.Name = "grpData";
			this.grpData.TabStop = false;
			// 
			// txtName
			// 
			resources.ApplyResources(this.txtName, "txtName");
			this.txtName.Name = "txtName";
			// 
			// lblName
			// 
			this.lblName.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// lblDetailsValue
			// 
			resources.ApplyResources(this.lblDetailsValue, "lblDetailsValue");
			this.lblDetailsValue.BackColor = System.Drawing.Color.Transparent;
			this.lblDetailsValue.Name = "lblDetailsValue";
			// 
			// lblPathValue
			// 
			resources.ApplyResources(this.lblPathValue, "lblPathValue");
			this.lblPathValue.BackColor = System.Drawing.Color.Transparent;
			this.lblPathValue.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPathValue.Name = "lblPathValue";
			// 
			// lblPath
			// 
			this.lblPath.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			// 
			// lblDetails
			// 
			this.lblDetails.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblDetails, "lblDetails");
			this.lblDetails.Name = "lblDetails";
			// 
			// tabPanel
			// 
			this.tabPanel.Controls.Add(this.tabControl);
			resources.ApplyResources(this.tabPanel, "tabPanel");
			this.tabPanel.Name = "tabPanel";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.ultraTabSharedControlsPage);
			this.tabControl.Controls.Add(this.pageView);
			this.tabControl.Controls.Add(this.pageDetails);
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Name = "tabControl";
			this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage;
			ultraTab1.TabPage = this.pageView;
			resources.ApplyResources(ultraTab1, "ultraTab1");
			ultraTab2.TabPage = this.pageDetails;
			resources.ApplyResources(ultraTab2, "ultraTab2");
			this.tabControl.Tabs.AddRange(new UltraTab[] {
				ultraTab1,
				ultraTab2});
			// 
			// ultraTabSharedControlsPage
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage, "ultraTabSharedControlsPage");
			this.ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
			// 
			// InfoTexture
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tabPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "InfoTexture";
			this.Controls.SetChildIndex(this.tabPanel, 0);
			this.pageView.ResumeLayout(false);
			this.pagePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
			this.pageDetails.ResumeLayout(false);
			this.grpImageSize.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			this.grpData.ResumeLayout(false);
			this.grpData.PerformLayout();
			this.tabPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Occurs when the associated 'ImageData' object has been modified.
		/// </summary>
		[Description("Occurs when the associated 'ImageData' object has been modified.")]
		public event ImageDataEventHandler ImageDataChanged;
	}
}
