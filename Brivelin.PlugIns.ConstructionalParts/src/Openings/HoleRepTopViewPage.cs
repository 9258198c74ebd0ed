/*
 * Dialog page for a hole's top-view representation: it binds four preview controls to the line and
 * fill property objects of the hole representation data and enables only those that apply to the
 * parent hole's type. UpdateDialogData moves no values itself; it reports the update kind and
 * refreshes the enabled states. Edits made in a preview reach the dialog through PropertiesChanged
 * as non-visual changes.
 */
using System.ComponentModel;
using System;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class HoleRepTopViewPage : CyUserDialogPage
	{
		private LinePropertiesPreview prvOuterEdgeLineProps;
		private LinePropertiesPreview prvInnerEdgeLineProps;
		private Label lblInnerEdgeLineProps;
		private Label lblOuterEdgeLineProps;
		private FillPropertiesPreview prvTopViewFillProps;
		private Label lblTopViewFillProps;
		private LinePropertiesPreview prvTopViewLineProps;
		private Label lblTopViewLineProps;
		private System.ComponentModel.IContainer components = null;
 
		public HoleRepTopViewPage()
		{
			InitializeComponent();
		}
 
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
 
		protected override void OnInitDialogPage(Object sender, CyInitDialogEventArgs e)
		{
			HoleRepresentationProperties holeRepProps = this.Data as HoleRepresentationProperties;
			if (holeRepProps != null)
			{
				// The previews are handed the property objects held by the data, before the base
				// init runs.
				prvTopViewLineProps.LineProperties = holeRepProps.TopViewLineProps;
				prvTopViewFillProps.FillProperties = holeRepProps.TopViewFillProps;
				prvInnerEdgeLineProps.LineProperties = holeRepProps.InnerEdgeLineProps;
				prvOuterEdgeLineProps.LineProperties = holeRepProps.OuterEdgeLineProps;
			}
			base.OnInitDialogPage (sender, e);
		}
  
		protected override UpdateDialogDataResult UpdateDialogData(Boolean updateDialogData)
		{
			if (updatingDialogData)
				return UpdateDialogDataResult.NoUpdate;

			HoleRepresentationProperties holeRepProps = this.Data as HoleRepresentationProperties;
			if ( holeRepProps == null )
				return UpdateDialogDataResult.NothingToUpdate;  // no error
  
			// The flag blocks re-entry; the finally block clears it even if refreshing the enabled
			// states throws.
			updatingDialogData = true;
			UpdateDialogDataResult result;
			try
			{
				if (updateDialogData)
				{
					result = UpdateDialogDataResult.DataUpdateNeeded;
				}
				else
				{
					result = UpdateDialogDataResult.VisualUpdateNeeded;
				}
				UpdateDialogDataFromParent(holeRepProps);
			}
			finally
			{
				updatingDialogData = false;
			}
			return result;
		}

		private void UpdateDialogDataFromParent(HoleRepresentationProperties holeRepProps)
		{
			if (holeRepProps == null)
				return;

			// Needs a BaseHole as parent; otherwise the controls keep their current enabled state.
			BaseHole hole = holeRepProps.Parent as BaseHole;
			if (hole == null)
				return;

			// Everything is enabled first so no control stays disabled from an earlier call.
			// Windows then lose the top-view line, doors lose both edge lines, and other types
			// keep all four.
			lblTopViewLineProps.Enabled = true;
			prvTopViewLineProps.Enabled = true;
			lblTopViewFillProps.Enabled = true;
			prvTopViewFillProps.Enabled = true;
			lblInnerEdgeLineProps.Enabled = true;
			prvInnerEdgeLineProps.Enabled = true;
			lblOuterEdgeLineProps.Enabled = true;
			prvOuterEdgeLineProps.Enabled = true;

			switch (hole.HoleProps.HoleType)
			{
				case HoleType.Window:
				{
					lblTopViewLineProps.Enabled = false;
					prvTopViewLineProps.Enabled = false;
					break;
				}
				case HoleType.Door:
				{
					lblInnerEdgeLineProps.Enabled = false;
					prvInnerEdgeLineProps.Enabled = false;
					lblOuterEdgeLineProps.Enabled = false;
					prvOuterEdgeLineProps.Enabled = false;
					break;
				}
			}
		}
  
		/// <summary>
		/// Shared handler for the four previews' PropertiesChanged events, wired in
		/// InitializeComponent.
		/// </summary>
		private void PropertiesChanged(Object sender, PropertiesPreviewEventArgs e)
		{
			base.OnNonVisualParamChanged(sender, e);
		}

		#region Visual studio generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HoleRepTopViewPage));
			this.prvOuterEdgeLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.prvInnerEdgeLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.lblInnerEdgeLineProps = new System.Windows.Forms.Label();
			this.lblOuterEdgeLineProps = new System.Windows.Forms.Label();
			this.prvTopViewFillProps = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			this.lblTopViewFillProps = new System.Windows.Forms.Label();
			this.prvTopViewLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.lblTopViewLineProps = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// prvOuterEdgeLineProps
			// 
			this.prvOuterEdgeLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvOuterEdgeLineProps, "prvOuterEdgeLineProps");
			this.prvOuterEdgeLineProps.Name = "prvOuterEdgeLineProps";
			this.prvOuterEdgeLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.PropertiesChanged);
			// 
			// prvInnerEdgeLineProps
			// 
			this.prvInnerEdgeLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvInnerEdgeLineProps, "prvInnerEdgeLineProps");
			this.prvInnerEdgeLineProps.Name = "prvInnerEdgeLineProps";
			this.prvInnerEdgeLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.PropertiesChanged);
			// 
			// lblInnerEdgeLineProps
			// 
			resources.ApplyResources(this.lblInnerEdgeLineProps, "lblInnerEdgeLineProps");
			this.lblInnerEdgeLineProps.Name = "lblInnerEdgeLineProps";
			// 
			// lblOuterEdgeLineProps
			// 
			resources.ApplyResources(this.lblOuterEdgeLineProps, "lblOuterEdgeLineProps");
			this.lblOuterEdgeLineProps.Name = "lblOuterEdgeLineProps";
			// 
			// prvTopViewFillProps
			// 
			this.prvTopViewFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvTopViewFillProps.FillProperties = null;
			resources.ApplyResources(this.prvTopViewFillProps, "prvTopViewFillProps");
			this.prvTopViewFillProps.Name = "prvTopViewFillProps";
			this.prvTopViewFillProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.PropertiesChanged);
			// 
			// lblTopViewFillProps
			// 
			resources.ApplyResources(this.lblTopViewFillProps, "lblTopViewFillProps");
			this.lblTopViewFillProps.Name = "lblTopViewFillProps";
			// 
			// prvTopViewLineProps
			// 
			this.prvTopViewLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvTopViewLineProps, "prvTopViewLineProps");
			this.prvTopViewLineProps.Name = "prvTopViewLineProps";
			this.prvTopViewLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.PropertiesChanged);
			// 
			// lblTopViewLineProps
			// 
			resources.ApplyResources(this.lblTopViewLineProps, "lblTopViewLineProps");
			this.lblTopViewLineProps.Name = "lblTopViewLineProps";
			// 
			// HoleRepTopViewPage
			// 
			this.Controls.Add(this.lblTopViewLineProps);
			this.Controls.Add(this.prvTopViewLineProps);
			this.Controls.Add(this.lblTopViewFillProps);
			this.Controls.Add(this.prvTopViewFillProps);
			this.Controls.Add(this.prvOuterEdgeLineProps);
			this.Controls.Add(this.prvInnerEdgeLineProps);
			this.Controls.Add(this.lblInnerEdgeLineProps);
			this.Controls.Add(this.lblOuterEdgeLineProps);
			this.Name = "HoleRepTopViewPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
