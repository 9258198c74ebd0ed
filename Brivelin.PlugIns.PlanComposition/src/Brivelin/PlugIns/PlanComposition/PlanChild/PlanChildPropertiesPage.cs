/*
 * Dialog page for a plan child's general settings: its name, whether a frame is drawn, and the
 * frame's line style, shown in a LinePropertiesPreview. UpdateDialogData either loads a
 * PlanChildProperties object from Data into the controls or stores the name and frame flag back
 * into it. Edits to the name and the checkbox are reported through OnDialogPageChanged, while
 * changes from the line preview go through OnNonVisualParamChanged instead. The page can also be
 * created pre-initialized, which reads only its size and title from resources and builds no
 * controls.
 */
using System;
using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>
	/// CyUserDialogPage derivate.
	/// </summary>
	public class PlanChildPropertiesPage : CyUserDialogPage
	{
		#region  Constructors/Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public PlanChildPropertiesPage() : this(false) { }

		/// <summary>
		/// Constructor.
		/// </summary>
		public PlanChildPropertiesPage(bool preInitialize)
		{
			// Pre-initialization skips InitializeComponent, so no child control exists afterwards;
			// only preInitSize and preInitText are filled, from the $this.Size and $this.Text
			// resources.
			if (preInitialize)
			{
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlanChildPropertiesPage));
				preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				preInitText = resources.GetString("$this.Text");
			}
			else
			{
				InitializeComponent();
			}
		}
		#endregion Constructors/Destructor

		#region  Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			InitializeControls();
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// The flag stays raised while the controls are set, so a call arriving during that
			// time is refused rather than copying half-loaded values back.
			if (updatingDialogData)
			{
				//  update dialog data not allowed now!
				return UpdateDialogDataResult.UpdateDialogDataNotAllowed;
			}

			PlanChildProperties properties = (this.Data as PlanChildProperties);
			// Any Data that is not a PlanChildProperties, including null, is reported as invalid
			// before the flag is touched.
			if (properties == null)
				return UpdateDialogDataResult.DialogDataInValid;

			updatingDialogData = true;
			UpdateDialogDataResult result;
			if (updateDialogData)
			{
				// Fetch dialog data and store in data.
				properties.ShowFrame = chkShowFrame.Checked;
				// An empty text box stores an empty name; only null would be ignored by the
				// setter.
				properties.PlanChildName = edtName.Text;

				result = UpdateDialogDataResult.DataUpdated;
			}
			else
			{
				// Set dialog data
				edtName.Text = properties.PlanChildName;

				// The preview is handed the LineProps object itself, and the fetch branch above
				// has no step that reads line properties back.
				linePropertiesPreview1.LineProperties = properties.LineProps;

				chkShowFrame.Checked = properties.ShowFrame;

				result = UpdateDialogDataResult.DataSet;
			}

			// The flag is cleared only after every control is set, so it covers the change events
			// those controls raise while loading.
			updatingDialogData = false;
			return result;
		}

		#endregion Methods

		#region Initialize Component

		private void InitializeControls()
		{
			// Resources supply the layout and text of each control by name, so the control names
			// here must match the resource keys.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanChildPropertiesPage));
			this.grpFrame = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkShowFrame = new System.Windows.Forms.CheckBox();
			this.lblLineStyle = new System.Windows.Forms.Label();
			this.linePropertiesPreview1 = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.edtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grpFrame)).BeginInit();
			this.grpFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpFrame
			// 
			this.grpFrame.Controls.Add(this.chkShowFrame);
			this.grpFrame.Controls.Add(this.lblLineStyle);
			this.grpFrame.Controls.Add(this.linePropertiesPreview1);
			resources.ApplyResources(this.grpFrame, "grpFrame");
			this.grpFrame.Name = "grpFrame";
			// 
			// chkShowFrame
			// 
			resources.ApplyResources(this.chkShowFrame, "chkShowFrame");
			this.chkShowFrame.Name = "chkShowFrame";
			this.chkShowFrame.UseVisualStyleBackColor = true;
			// Toggling the frame and editing the name both mark the page as changed; line edits
			// use PropertiesChanged below.
			this.chkShowFrame.CheckedChanged += new System.EventHandler(this.chkShowFrame_CheckedChanged);
			// 
			// lblLineStyle
			// 
			resources.ApplyResources(this.lblLineStyle, "lblLineStyle");
			this.lblLineStyle.Name = "lblLineStyle";
			// 
			// linePropertiesPreview1
			// 
			this.linePropertiesPreview1.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.linePropertiesPreview1, "linePropertiesPreview1");
			this.linePropertiesPreview1.Name = "linePropertiesPreview1";
			this.linePropertiesPreview1.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.linePropertiesPreview1_PropertiesChanged);
			// 
			// edtName
			// 
			resources.ApplyResources(this.edtName, "edtName");
			this.edtName.Name = "edtName";
			this.edtName.ValueChanged += new System.EventHandler(this.edtName_ValueChanged);
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// PlanChildPropertiesPage
			// 
			this.Controls.Add(this.edtName);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.grpFrame);
			this.Name = "PlanChildPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpFrame)).EndInit();
			this.grpFrame.ResumeLayout(false);
			this.grpFrame.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Initialize Component

		#region Declarations

		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.Misc.UltraGroupBox grpFrame;
		private System.Windows.Forms.CheckBox chkShowFrame;
		private System.Windows.Forms.Label lblLineStyle;
		private UltraTextEditor edtName;
		private System.Windows.Forms.Label lblName;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview linePropertiesPreview1;
		#endregion

		private void chkShowFrame_CheckedChanged(object sender, EventArgs e)
		{
			this.OnDialogPageChanged(sender, e);
		}

		private void edtName_ValueChanged(object sender, EventArgs e)
		{
			OnDialogPageChanged(sender, e);
		}

		/// <summary>
		/// Sends preview edits to OnNonVisualParamChanged rather than OnDialogPageChanged, which
		/// keeps them apart from edits to the other controls.
		/// </summary>
		private void linePropertiesPreview1_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}
	}
}
