/*
 * A dialog page that shows two previews for a MeasureProperties object held in Data: the section
 * guide line properties and the height fill properties. OnInitDialogPage hands these objects to
 * the previews, and each preview's PropertiesChanged event is passed on to
 * OnNonVisualParamChanged. UpdateDialogData copies nothing back from the page; it only reports a
 * result code.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

#endregion

namespace Brivelin.CyCore.Measurement
{
	public class MeasureHeightPage : CyUserDialogPage
	{
		private System.Windows.Forms.GroupBox grpMeasureHeight;
		private System.Windows.Forms.Label lblSectionGuideLine;
		private System.Windows.Forms.Label lblFilling;
		private Brivelin.CyGUI.Drawing.FillPropertiesPreview prvFilling;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvHeightGuideLineProps;

		public MeasureHeightPage()
		{
			InitializeComponent();
		}

		#region Overrides

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			MeasureProperties props = Data as MeasureProperties;
			if (props == null)
			{
				// When Data is not a MeasureProperties, the base initialisation is skipped as
				// well.
				return;
			}

			this.prvHeightGuideLineProps.LineProperties = props.SectionGuideLineProps;
			this.prvFilling.FillProperties = props.HeightFillProps;

			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// Checks the page's data when the dialog data is to be updated.
		/// </summary>
		/// <returns>the result of the update.</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// The results are checked in order: unchanged while an update is already running,
			// invalidData when Data is not a MeasureProperties, NoOperation when updateDialogData
			// is false, and ok otherwise.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.unchanged;
			}

			MeasureProperties props = Data as MeasureProperties;
			if (props == null)
			{
				return UpdateDialogDataResult.invalidData;
			}
			updatingDialogData = true;
			try
			{
				if (!updateDialogData)
				{
					return UpdateDialogDataResult.NoOperation;
				}
			}
			finally
			{
				updatingDialogData = false;
			}

			return UpdateDialogDataResult.ok;
		}

		#endregion


		/// <summary>
		/// Both preview handlers only forward the event to OnNonVisualParamChanged.
		/// </summary>
		private void heightSection_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}


		private void heightSection_FillPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}


		#region Initializing
		/// <summary>
		/// Designer code that creates the group, labels and previews and wires each
		/// PropertiesChanged event.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureHeightPage));
			this.grpMeasureHeight = new System.Windows.Forms.GroupBox();
			this.prvFilling = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			this.prvHeightGuideLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.lblFilling = new System.Windows.Forms.Label();
			this.lblSectionGuideLine = new System.Windows.Forms.Label();
			this.grpMeasureHeight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpMeasureHeight
			// 
			this.grpMeasureHeight.Controls.Add(this.prvFilling);
			this.grpMeasureHeight.Controls.Add(this.prvHeightGuideLineProps);
			this.grpMeasureHeight.Controls.Add(this.lblFilling);
			this.grpMeasureHeight.Controls.Add(this.lblSectionGuideLine);
			resources.ApplyResources(this.grpMeasureHeight, "grpMeasureHeight");
			this.grpMeasureHeight.Name = "grpMeasureHeight";
			this.grpMeasureHeight.TabStop = false;
			// 
			// prvFilling
			// 
			this.prvFilling.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvFilling.FillProperties = null;
			resources.ApplyResources(this.prvFilling, "prvFilling");
			this.prvFilling.Name = "prvFilling";
			this.prvFilling.TabStop = false;
			this.prvFilling.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.heightSection_FillPropertiesChanged);
			// 
			// prvHeightGuideLineProps
			// 
			this.prvHeightGuideLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvHeightGuideLineProps, "prvHeightGuideLineProps");
			this.prvHeightGuideLineProps.Name = "prvHeightGuideLineProps";
			this.prvHeightGuideLineProps.TabStop = false;
			this.prvHeightGuideLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.heightSection_PropertiesChanged);
			// 
			// lblFilling
			// 
			resources.ApplyResources(this.lblFilling, "lblFilling");
			this.lblFilling.Name = "lblFilling";
			// 
			// lblSectionGuideLine
			// 
			resources.ApplyResources(this.lblSectionGuideLine, "lblSectionGuideLine");
			this.lblSectionGuideLine.Name = "lblSectionGuideLine";
			// 
			// MeasureHeightPage
			// 
			this.Controls.Add(this.grpMeasureHeight);
			this.Name = "MeasureHeightPage";
			resources.ApplyResources(this, "$this");
			this.grpMeasureHeight.ResumeLayout(false);
			this.grpMeasureHeight.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
