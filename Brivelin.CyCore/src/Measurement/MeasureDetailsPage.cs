/*
 * Edits how measurement lines look, for a MeasureProperties object held in the page's Data.
 * OnInitDialogPage gives the three line-property objects to the preview controls, then runs the
 * base initialization. UpdateDialogData moves the lengths and the offset flag between the controls
 * and that object, in whichever direction it is asked. Every editor, checkbox and preview reports
 * its edits through OnNonVisualParamChanged, so the page has a single change path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Measurement
{
	/// <summary>
	/// Settings page for dimension line appearance. Line styles are edited through preview controls
	/// bound directly to the MeasureProperties objects; lengths and the guide offset flag are
	/// copied in and out by UpdateDialogData.
	/// </summary>
	public class MeasureDetailsPage : Brivelin.CyGUI.Base.CyUserDialogPage
	{
		public MeasureDetailsPage()
		{
			// This must run first, because the handlers below attach to editor fields that it
			// creates; before it, those fields are null.
			InitializeComponent();

			// The lengths and the offset hand their edits on as the line previews do.
			System.EventHandler changed = new System.EventHandler(OnNonVisualParamChanged);
			this.edtExtension.ValueChanged += changed;
			this.edtGuideLength.ValueChanged += changed;
			this.edtGuideOffset.ValueChanged += changed;
			this.edtMarginLength.ValueChanged += changed;
			this.chkUseGuideOffset.CheckedChanged += changed;
		}

		private System.Windows.Forms.GroupBox			grpLineRepresentation;
		private System.Windows.Forms.GroupBox			grpLineProps;
		private System.Windows.Forms.Label				lblExtension;
		private System.Windows.Forms.Label				lblLineProps;
		private System.Windows.Forms.GroupBox			grpGuideLine;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvGuideLineProps;
		private System.Windows.Forms.Label				lblGuideLineProps;
		private System.Windows.Forms.Label				lblGuideLength;
		private System.Windows.Forms.GroupBox			grpMarginLine;
		private System.Windows.Forms.Label				lblMarginLineProps;
		private System.Windows.Forms.Label				lblMarginLength;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProps;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvMarginLineProps;
		private Brivelin.CyGUI.Controls.NumericEditor	edtGuideLength;
		private Brivelin.CyGUI.Controls.NumericEditor	edtExtension;
		private System.Windows.Forms.Label				lblGuideOffset;
		private Brivelin.CyGUI.Controls.NumericEditor	edtGuideOffset;
		private System.Windows.Forms.CheckBox			chkUseGuideOffset;
		private Brivelin.CyGUI.Controls.NumericEditor	edtMarginLength;


		/// <summary>
		/// Position, size and text come from resources keyed by each control's name through
		/// ApplyResources, so renaming a control also needs its resource keys renamed.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureDetailsPage));
			this.grpLineRepresentation = new System.Windows.Forms.GroupBox();
			this.grpGuideLine = new System.Windows.Forms.GroupBox();
			this.prvGuideLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.edtGuideLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblGuideLineProps = new System.Windows.Forms.Label();
			this.lblGuideLength = new System.Windows.Forms.Label();
			this.grpLineProps = new System.Windows.Forms.GroupBox();
			this.prvLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.lblLineProps = new System.Windows.Forms.Label();
			this.edtExtension = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblExtension = new System.Windows.Forms.Label();
			this.grpMarginLine = new System.Windows.Forms.GroupBox();
			this.edtMarginLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.prvMarginLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.lblMarginLineProps = new System.Windows.Forms.Label();
			this.lblMarginLength = new System.Windows.Forms.Label();
			this.edtGuideOffset = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblGuideOffset = new System.Windows.Forms.Label();
			this.chkUseGuideOffset = new System.Windows.Forms.CheckBox();
			this.grpLineRepresentation.SuspendLayout();
			this.grpGuideLine.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtGuideLength)).BeginInit();
			this.grpLineProps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtExtension)).BeginInit();
			this.grpMarginLine.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtMarginLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtGuideOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpLineRepresentation
			// 
			this.grpLineRepresentation.Controls.Add(this.grpGuideLine);
			this.grpLineRepresentation.Controls.Add(this.grpLineProps);
			this.grpLineRepresentation.Controls.Add(this.grpMarginLine);
			resources.ApplyResources(this.grpLineRepresentation, "grpLineRepresentation");
			this.grpLineRepresentation.Name = "grpLineRepresentation";
			this.grpLineRepresentation.TabStop = false;
			// 
			// grpGuideLine
			// 
			this.grpGuideLine.Controls.Add(this.chkUseGuideOffset);
			this.grpGuideLine.Controls.Add(this.lblGuideOffset);
			this.grpGuideLine.Controls.Add(this.edtGuideOffset);
			this.grpGuideLine.Controls.Add(this.prvGuideLineProps);
			this.grpGuideLine.Controls.Add(this.edtGuideLength);
			this.grpGuideLine.Controls.Add(this.lblGuideLineProps);
			this.grpGuideLine.Controls.Add(this.lblGuideLength);
			resources.ApplyResources(this.grpGuideLine, "grpGuideLine");
			this.grpGuideLine.Name = "grpGuideLine";
			this.grpGuideLine.TabStop = false;
			// 
			// prvGuideLineProps
			// 
			this.prvGuideLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvGuideLineProps, "prvGuideLineProps");
			this.prvGuideLineProps.Name = "prvGuideLineProps";
			this.prvGuideLineProps.TabStop = false;
			this.prvGuideLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.prvGuideLineProps_PropertiesChanged);
			// 
			// edtGuideLength
			// 
			this.edtGuideLength.BackColor = System.Drawing.Color.Transparent;
			this.edtGuideLength.LabelWidth = 24;
			resources.ApplyResources(this.edtGuideLength, "edtGuideLength");
			this.edtGuideLength.Name = "edtGuideLength";
			this.edtGuideLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblGuideLineProps
			// 
			resources.ApplyResources(this.lblGuideLineProps, "lblGuideLineProps");
			this.lblGuideLineProps.Name = "lblGuideLineProps";
			// 
			// lblGuideLength
			// 
			resources.ApplyResources(this.lblGuideLength, "lblGuideLength");
			this.lblGuideLength.Name = "lblGuideLength";
			// 
			// grpLineProps
			// 
			this.grpLineProps.Controls.Add(this.prvLineProps);
			this.grpLineProps.Controls.Add(this.lblLineProps);
			this.grpLineProps.Controls.Add(this.edtExtension);
			this.grpLineProps.Controls.Add(this.lblExtension);
			resources.ApplyResources(this.grpLineProps, "grpLineProps");
			this.grpLineProps.Name = "grpLineProps";
			this.grpLineProps.TabStop = false;
			// 
			// prvLineProps
			// 
			this.prvLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvLineProps, "prvLineProps");
			this.prvLineProps.Name = "prvLineProps";
			this.prvLineProps.TabStop = false;
			this.prvLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.prvLineProps_PropertiesChanged);
			// 
			// lblLineProps
			// 
			resources.ApplyResources(this.lblLineProps, "lblLineProps");
			this.lblLineProps.Name = "lblLineProps";
			// 
			// edtExtension
			// 
			this.edtExtension.BackColor = System.Drawing.Color.Transparent;
			this.edtExtension.LabelWidth = 24;
			resources.ApplyResources(this.edtExtension, "edtExtension");
			this.edtExtension.Name = "edtExtension";
			this.edtExtension.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblExtension
			// 
			resources.ApplyResources(this.lblExtension, "lblExtension");
			this.lblExtension.Name = "lblExtension";
			// 
			// grpMarginLine
			// 
			this.grpMarginLine.Controls.Add(this.edtMarginLength);
			this.grpMarginLine.Controls.Add(this.prvMarginLineProps);
			this.grpMarginLine.Controls.Add(this.lblMarginLineProps);
			this.grpMarginLine.Controls.Add(this.lblMarginLength);
			resources.ApplyResources(this.grpMarginLine, "grpMarginLine");
			this.grpMarginLine.Name = "grpMarginLine";
			this.grpMarginLine.TabStop = false;
			// 
			// edtMarginLength
			// 
			this.edtMarginLength.BackColor = System.Drawing.Color.Transparent;
			this.edtMarginLength.LabelWidth = 24;
			resources.ApplyResources(this.edtMarginLength, "edtMarginLength");
			this.edtMarginLength.Name = "edtMarginLength";
			this.edtMarginLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// prvMarginLineProps
			// 
			this.prvMarginLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvMarginLineProps, "prvMarginLineProps");
			this.prvMarginLineProps.Name = "prvMarginLineProps";
			this.prvMarginLineProps.TabStop = false;
			this.prvMarginLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.prvMarginLineProps_PropertiesChanged);
			// 
			// lblMarginLineProps
			// 
			resources.ApplyResources(this.lblMarginLineProps, "lblMarginLineProps");
			this.lblMarginLineProps.Name = "lblMarginLineProps";
			// 
			// lblMarginLength
			// 
			resources.ApplyResources(this.lblMarginLength, "lblMarginLength");
			this.lblMarginLength.Name = "lblMarginLength";
			// 
			// edtGuideOffset
			// 
			this.edtGuideOffset.BackColor = System.Drawing.Color.Transparent;
			this.edtGuideOffset.LabelWidth = 24;
			resources.ApplyResources(this.edtGuideOffset, "edtGuideOffset");
			this.edtGuideOffset.Name = "edtGuideOffset";
			this.edtGuideOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblGuideOffset
			// 
			resources.ApplyResources(this.lblGuideOffset, "lblGuideOffset");
			this.lblGuideOffset.Name = "lblGuideOffset";
			// 
			// chkUseGuideOffset
			// 
			resources.ApplyResources(this.chkUseGuideOffset, "chkUseGuideOffset");
			this.chkUseGuideOffset.Name = "chkUseGuideOffset";
			this.chkUseGuideOffset.UseVisualStyleBackColor = true;
			// 
			// MeasureDetailsPage
			// 
			this.Controls.Add(this.grpLineRepresentation);
			this.Name = "MeasureDetailsPage";
			resources.ApplyResources(this, "$this");
			this.grpLineRepresentation.ResumeLayout(false);
			this.grpGuideLine.ResumeLayout(false);
			this.grpGuideLine.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtGuideLength)).EndInit();
			this.grpLineProps.ResumeLayout(false);
			this.grpLineProps.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtExtension)).EndInit();
			this.grpMarginLine.ResumeLayout(false);
			this.grpMarginLine.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtMarginLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtGuideOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}


		#region dialog data methods

		/// <summary>
		/// Line property objects are handed to the previews before the base call, so they are in
		/// place when the base page loads its data.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			MeasureProperties measureProps = this.Data as MeasureProperties;
			// Without MeasureProperties data, the previews get no objects and the base
			// initialization is skipped as well.
			if(measureProps == null)
				return;

			prvLineProps.LineProperties   = measureProps.LineProps;
			prvGuideLineProps.LineProperties  = measureProps.GuideLineProps;
			prvMarginLineProps.LineProperties = measureProps.MarginLineProps;

			base.OnInitDialogPage (sender, e);
		}


		/// <summary>
		/// It returns Loaded or Saved on success, Error for unusable data, and Ok for a nested call
		/// made during an update.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Reentry guard: setting control values below can raise change events that call back
			// here; those nested calls return Ok without touching data.
			if(updatingDialogData)
				return UpdateDialogDataResult.Ok;

			MeasureProperties measureProps = this.Data as MeasureProperties;
			// Data of any other type, or null, is reported as Error and nothing is loaded or
			// saved.
			if(measureProps == null)
				return UpdateDialogDataResult.Error;

			// The flag is set only after the type check, so the Error return above never leaves it
			// set.
			updatingDialogData = true;

			UpdateDialogDataResult result;
			try
			{
				// false loads controls from the properties, true stores control values back into
				// them.
				if(!updateDialogData)
				{
					edtExtension.Value = measureProps.ExtensionLength;
					edtGuideLength.Value = measureProps.GuideLength;
					chkUseGuideOffset.Checked = measureProps.UseGuideOffset;
					// The offset is loaded and saved whether or not the checkbox is ticked, so a
					// typed value is kept while the offset is switched off.
					edtGuideOffset.Value = measureProps.GuideOffset;
					edtMarginLength.Value = measureProps.MarginLength;

					result = UpdateDialogDataResult.Loaded;
				}
				else
				{
					measureProps.ExtensionLength = edtExtension.Value;
					measureProps.GuideLength = edtGuideLength.Value;
					measureProps.UseGuideOffset = chkUseGuideOffset.Checked;
					measureProps.GuideOffset = edtGuideOffset.Value;
					measureProps.MarginLength = edtMarginLength.Value;

					result = UpdateDialogDataResult.Saved;
				}

				// Runs after both load and save, so the offset field always follows the checkbox
				// state.
				lblGuideOffset.Enabled = chkUseGuideOffset.Checked;
				edtGuideOffset.Enabled = chkUseGuideOffset.Checked;
			}
			finally
			{
				// Cleared in finally so an exception in a setter does not leave the page
				// permanently ignoring updates.
				updatingDialogData = false;
			}
			// When a setter throws, the exception passes out of this method and no result is
			// returned.
			return result;
		}

		#endregion

		#region event handler

		/// <summary>
		/// Line style edits go through the non-visual change path; all three previews share the
		/// same handling.
		/// </summary>
		private void prvLineProps_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			// Nothing is copied here: the line style lives in the object the preview was given in
			// OnInitDialogPage, and UpdateDialogData never touches it.
			OnNonVisualParamChanged(sender, e);
		}


		private void prvGuideLineProps_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}

		
		private void prvMarginLineProps_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			// The sender passed on is the margin preview itself, not the page.
			OnNonVisualParamChanged(sender, e);
		}

		#endregion
	}
}
