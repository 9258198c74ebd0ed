using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.Serialization;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCatalog
{
	/// <summary>
	/// Provides a user interface for displaying image information for a given file.
	/// </summary>
	public class InfoSymbol : CyDialog
	{
		// Constants;
		#region Constants

		/// <summary>
		/// The padding between the details page border and its group box.
		/// </summary>
		private const int PAGE_DETAILS_BORDER_PADDING = 8;

		#endregion
		// Fields;
		#region Fields

		private System.Windows.Forms.Panel tabPanel;
		/// <summary>
		/// The controls below are created and laid out in InitializeComponent and owned by the
		/// form.
		/// </summary>
		private UltraTabControl tabControl;
		private UltraTabPageControl pageView;
		private UltraTabPageControl pageDetails;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.Label lblPath;
		private PathLabel lblPathValue;
		private UltraGroupBox grpData;
		/// <summary>
		/// This control holds the symbol's objects once Load has read them successfully.
		/// </summary>
		private View2DControl view2DControl;
		/// <summary>
		/// Read-only editor filled from the symbol's bounding box in InfoSymbol_Load.
		/// </summary>
		private NumericEditor numHeight;
		private NumericEditor numWidth;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The name of the symbol file being displayed.
		/// </summary>
		private readonly string fileName = string.Empty;

		#endregion
		// Methods;
		#region InfoSymbol()

		/// <summary>
		/// Initializes a new instance of the <see cref="InfoSymbol"/> class.
		/// </summary>
		public InfoSymbol()
			: base(DialogCreateFlags.HelpButton | DialogCreateFlags.OkCancel)
		{
			// Initialize the form;
			this.InitializeComponent();

			// Set cyGETOS logo as the form icon;
			this.Icon = VersionResources.AppIcon;
		}

		#endregion
		#region InfoSymbol(string fileName, string internalName)

		/// <summary>
		/// Initializes a new instance of the <see cref="InfoSymbol"/> class.
		/// </summary>
		/// <param name="fileName">The name of the file that is to be inserted.</param>
		/// <param name="internalName">The internal name of the image that is to be inserted.</param>
		public InfoSymbol(string fileName, string internalName)
			: base(DialogCreateFlags.HelpButton | DialogCreateFlags.OkCancel)
		{
			// Initialize the form;
			this.InitializeComponent();

			// Set cyGETOS logo as the form icon;
			this.Icon = VersionResources.AppIcon;

			// Set the initial conditions;
			this.fileName = fileName;

			// Set the label details;
			this.lblPathValue.Text = fileName;
			// The path label may be too narrow for a long path, so the full text is also shown as
			// a tooltip.
			this.ToolTips.SetToolTip(this.lblPathValue, this.lblPathValue.Text);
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
			if (disposing)
			{
				// Check that we have our components;
				if (this.components != null)
				{
					// Dispose of the specified component;
					this.components.Dispose();
				}
			}

			// Dispose of the base class as well;
			base.Dispose(disposing);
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
			// Unused... just here for conformance and cleanliness;
			DialogResult dialogResult = e.Result;
		}

		#endregion
		// Events;
		#region PagePanel_Layout(object sender, LayoutEventArgs e)

		/// <summary>
		/// Handles the Layout event of the pageDetails control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.LayoutEventArgs"/> instance containing the event data.</param>
		private void PagePanel_Layout(object sender, LayoutEventArgs e)
		{
			// Maintain our layout;
			this.AdjustLayout();
		}

		#endregion

		#region InfoSymbol_Load(object sender, System.EventArgs e)

		/// <summary>
		/// Handles the Load event of the InfoSymbol control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void InfoSymbol_Load(object sender, System.EventArgs e)
		{
			// Make sure we have the file name we need;
			if ((this.view2DControl != null) && (this.fileName != null) && (this.fileName.Length > 0))
			{
				// Load the symbol for preview;
				try
				{
					// Make sure we actually have a file to load;
					PersistentSymbol persistentSymbol = null;
					// The symbol loader is chosen by the file's extension among those registered
					// for the Symbol file type. If none matches, or it is not a SymbolLoader,
					// nothing is loaded and the page keeps its designer defaults.
					IORegister symbolIORegister = IOManager.IORegistry[CyFileType.Symbol];
					// The 'as' cast yields null rather than throwing when the registered loader is
					// some other type.
					SymbolLoader symbolLoader = symbolIORegister.FindLoaderByExtension(this.fileName) as SymbolLoader;
					// If the loader is missing, persistentSymbol stays null and the validity check
					// below skips every update.
					if (symbolLoader != null)
					{
						// Load the symbol for preview;
						persistentSymbol = symbolLoader.LoadSymbol(this.fileName);
					}

					// Make sure that our symbol object is valid;
					if ((persistentSymbol != null) && (persistentSymbol.V2DObjects != null)
						&& (persistentSymbol.V2DObjects.Count > 0))
					{
						// Determine the overall bounding box for this symbol...;
						V2DBoundingBox symbolBoundingBox = persistentSymbol.V2DObjects.GetBoundingBox();

						// Update the form based on the symbol;
						this.numWidth.Value = symbolBoundingBox.Width;
						// Width and height come from the bounding box of all the symbol's objects
						// together, not from any single object. Both editors are read-only, so
						// these values are for display only.
						this.numHeight.Value = symbolBoundingBox.Height;

						// Update the preview control;
						this.view2DControl.Add(persistentSymbol.V2DObjects, true);
					}
				}
				// Handle any exceptions we marked as potentials;
				catch (Exception ex)
				{
					// Log the failure;
					Logging.Log(this, "InfoSymbol_Load", ex, LoggingType.Error);
				}
			}
		}

		#endregion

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
			if (updatingDialogData == true)
			{
				// A nested call made while a transfer is already running is refused, not run
				// twice.
				return UpdateDialogDataResult.FailUnspecified;
			}

			// Cache the "updating" state;
			updatingDialogData = true;

			// This dialog has no data objects to transfer, so only the result code depends on the
			// direction.
			UpdateDialogDataResult result;
			// A value of true means the dialog values are transferred out.
			if (updateDialogData == true)
			{
				// The dialog-to-data direction reports UpdatedDialogData.
				result = UpdateDialogDataResult.UpdatedDialogData;
			}
			else
			{
				// The data-to-dialog direction reports UpdatedModelData.
				result = UpdateDialogDataResult.UpdatedModelData;
			}

			// Restore the "updating" state;
			updatingDialogData = false;

			// Return the transfer result;
			return result;
		}

		#endregion
		#region AdjustLayout()

		/// <summary>
		/// Adjust the dialog layout.
		/// </summary>
		private void AdjustLayout()
		{
			// Suspend any dependant controls layouts from updating their layout;
			this.pageDetails.SuspendLayout();

			// Obtain the client rectangle of the page;
			Rectangle clientRetangle = this.pageDetails.ClientRectangle;

			// Change the client rectangle back to the actual window coordinates...;
			clientRetangle.Inflate(-PAGE_DETAILS_BORDER_PADDING, -PAGE_DETAILS_BORDER_PADDING);

			// Set the x,y positions for the group box;
			this.grpData.SetBounds(clientRetangle.Location.X, clientRetangle.Location.Y, clientRetangle.Size.Width, this.grpData.Size.Height);

			// reset updating for layout;
			this.pageDetails.ResumeLayout();
		}

		#endregion
		// Designer;
		#region InitializeComponent()

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoSymbol));
			UltraTab ultraTab1 = new UltraTab();
			UltraTab ultraTab2 = new UltraTab();
			this.pageView = new UltraTabPageControl();
			this.view2DControl = new View2DControl();
			this.pageDetails = new UltraTabPageControl();
			this.grpData = new UltraGroupBox();
			this.numHeight = new NumericEditor();
			this.numWidth = new NumericEditor();
			this.lblPathValue = new PathLabel();
			this.lblPath = new System.Windows.Forms.Label();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.tabPanel = new System.Windows.Forms.Panel();
			this.tabControl = new UltraTabControl();
			this.ultraTabSharedControlsPage = new UltraTabSharedControlsPage();
			this.pageView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.view2DControl)).BeginInit();
			this.pageDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpData)).BeginInit();
			this.grpData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			this.tabPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// pageView
			// 
			this.pageView.Controls.Add(this.view2DControl);
			resources.ApplyResources(this.pageView, "pageView");
			this.pageView.Name = "pageView";
			// 
			// view2DControl
			// 
			resources.ApplyResources(this.view2DControl, "view2DControl");
			this.view2DControl.BackColor = System.Drawing.Color.White;
			this.view2DControl.Name = "view2DControl";
			// 
			// pageDetails
			// 
			this.pageDetails.Controls.Add(this.grpData);
			resources.ApplyResources(this.pageDetails, "pageDetails");
			this.pageDetails.Name = "pageDetails";
			this.pageDetails.Layout += new System.Windows.Forms.LayoutEventHandler(this.PagePanel_Layout);
			// 
			// grpData
			// 
			resources.ApplyResources(this.grpData, "grpData");
			this.grpData.BackColorInternal = System.Drawing.Color.Transparent;
			this.grpData.Controls.Add(this.numHeight);
			this.grpData.Controls.Add(this.numWidth);
			this.grpData.Controls.Add(this.lblPathValue);
			this.grpData.Controls.Add(this.lblPath);
			this.grpData.Controls.Add(this.lblHeight);
			this.grpData.Controls.Add(this.lblWidth);
			this.grpData.Name = "grpData";
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			this.numHeight.Editable = false;
			this.numHeight.LabelWidth = 24;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.Name = "numHeight";
			this.numHeight.Value = 1D;
			this.numHeight.ValueType = NumericValueType.Length;
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			this.numWidth.Editable = false;
			this.numWidth.LabelWidth = 24;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.Name = "numWidth";
			this.numWidth.Value = 1D;
			this.numWidth.ValueType = NumericValueType.Length;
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
			// InfoSymbol
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tabPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "InfoSymbol";
			this.Load += new System.EventHandler(this.InfoSymbol_Load);
			this.Controls.SetChildIndex(this.tabPanel, 0);
			this.pageView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.view2DControl)).EndInit();
			this.pageDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpData)).EndInit();
			this.grpData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			this.tabPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
