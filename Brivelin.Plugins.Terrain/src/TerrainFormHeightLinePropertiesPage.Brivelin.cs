/*
 * Builds the height line properties page: a coordinates group holding a point list and a height
 * editor, and an appearance group holding a segment count, a label and a line style preview, all
 * laid out from the class resources. InitializeComponent must run before the partial class
 * attaches its listeners, and Dispose releases the designer container.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyAEC.Model;
using Brivelin.CyMath.Geo2D;
namespace Brivelin.Plugins.Terrain
{
    partial class TerrainFormHeightLinePropertiesPage
    {
        #region Initialization and Clean-up functions   [1]

        private Infragistics.Win.Misc.UltraGroupBox grpCoordinates;
        private Infragistics.Win.Misc.UltraGroupBox grpAppearance;
        private System.Windows.Forms.Label lblLineProperties;
        private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProperties;
        /// <summary>
        /// Each row shows the x, y and z of one point in the properties.
        /// </summary>
        private System.Windows.Forms.ListBox lstCoordinates;
        /// <summary>
        /// Accepts real values down to -100 and starts at 1.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numHeight;
        private System.Windows.Forms.Label lblHeight;
        /// <summary>
        /// Accepts whole numbers, with no decimal places, down to 3 and starts at 5.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numSegments;
        private System.Windows.Forms.Label lblSegments;

        /// Required designer variable.
        private IContainer components = null;

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal, and only when one was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code   [2]

        /// Required method for Designer support - do not modify.
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TerrainFormHeightLinePropertiesPage));
            this.grpCoordinates = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lstCoordinates = new System.Windows.Forms.ListBox();
            this.grpAppearance = new Infragistics.Win.Misc.UltraGroupBox();
            this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblSegments = new System.Windows.Forms.Label();
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            ((System.ComponentModel.ISupportInitialize)(this.grpCoordinates)).BeginInit();
            this.grpCoordinates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAppearance)).BeginInit();
            this.grpAppearance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpCoordinates
            // 
            this.grpCoordinates.AccessibleDescription = resources.GetString("grpCoordinates.AccessibleDescription");
            this.grpCoordinates.AccessibleName = resources.GetString("grpCoordinates.AccessibleName");
            this.grpCoordinates.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpCoordinates.Anchor")));
            this.grpCoordinates.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpCoordinates.BackgroundImage")));
            this.grpCoordinates.Controls.Add(this.lblHeight);
            this.grpCoordinates.Controls.Add(this.numHeight);
            this.grpCoordinates.Controls.Add(this.lstCoordinates);
            this.grpCoordinates.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpCoordinates.Dock")));
            this.grpCoordinates.Enabled = ((bool)(resources.GetObject("grpCoordinates.Enabled")));
            this.grpCoordinates.Font = ((System.Drawing.Font)(resources.GetObject("grpCoordinates.Font")));
            this.grpCoordinates.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpCoordinates.ImeMode")));
            this.grpCoordinates.Location = ((System.Drawing.Point)(resources.GetObject("grpCoordinates.Location")));
            this.grpCoordinates.Name = "grpCoordinates";
            this.grpCoordinates.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpCoordinates.RightToLeft")));
            this.grpCoordinates.Size = ((System.Drawing.Size)(resources.GetObject("grpCoordinates.Size")));
            this.grpCoordinates.SupportThemes = false;
            this.grpCoordinates.TabIndex = ((int)(resources.GetObject("grpCoordinates.TabIndex")));
            this.grpCoordinates.Text = resources.GetString("grpCoordinates.Text");
            this.grpCoordinates.Visible = ((bool)(resources.GetObject("grpCoordinates.Visible")));
            // 
            // lblHeight
            // 
            this.lblHeight.AccessibleDescription = resources.GetString("lblHeight.AccessibleDescription");
            this.lblHeight.AccessibleName = resources.GetString("lblHeight.AccessibleName");
            this.lblHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblHeight.Anchor")));
            this.lblHeight.AutoSize = ((bool)(resources.GetObject("lblHeight.AutoSize")));
            this.lblHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblHeight.Dock")));
            this.lblHeight.Enabled = ((bool)(resources.GetObject("lblHeight.Enabled")));
            this.lblHeight.Font = ((System.Drawing.Font)(resources.GetObject("lblHeight.Font")));
            this.lblHeight.Image = ((System.Drawing.Image)(resources.GetObject("lblHeight.Image")));
            this.lblHeight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHeight.ImageAlign")));
            this.lblHeight.ImageIndex = ((int)(resources.GetObject("lblHeight.ImageIndex")));
            this.lblHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblHeight.ImeMode")));
            this.lblHeight.Location = ((System.Drawing.Point)(resources.GetObject("lblHeight.Location")));
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblHeight.RightToLeft")));
            this.lblHeight.Size = ((System.Drawing.Size)(resources.GetObject("lblHeight.Size")));
            this.lblHeight.TabIndex = ((int)(resources.GetObject("lblHeight.TabIndex")));
            this.lblHeight.Text = resources.GetString("lblHeight.Text");
            this.lblHeight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHeight.TextAlign")));
            this.lblHeight.Visible = ((bool)(resources.GetObject("lblHeight.Visible")));
            // 
            // numHeight
            // 
            this.numHeight.AccessibleDescription = resources.GetString("numHeight.AccessibleDescription");
            this.numHeight.AccessibleName = resources.GetString("numHeight.AccessibleName");
            this.numHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numHeight.Anchor")));
            this.numHeight.AutoScroll = ((bool)(resources.GetObject("numHeight.AutoScroll")));
            this.numHeight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numHeight.AutoScrollMargin")));
            this.numHeight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numHeight.AutoScrollMinSize")));
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            this.numHeight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numHeight.BackgroundImage")));
            this.numHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numHeight.Dock")));
            this.numHeight.Enabled = ((bool)(resources.GetObject("numHeight.Enabled")));
            this.numHeight.Font = ((System.Drawing.Font)(resources.GetObject("numHeight.Font")));
            this.numHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numHeight.ImeMode")));
            this.numHeight.Location = ((System.Drawing.Point)(resources.GetObject("numHeight.Location")));
            this.numHeight.MinValue = -100D;
            this.numHeight.Name = "numHeight";
            this.numHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numHeight.RightToLeft")));
            this.numHeight.Size = ((System.Drawing.Size)(resources.GetObject("numHeight.Size")));
            this.numHeight.TabIndex = ((int)(resources.GetObject("numHeight.TabIndex")));
            this.numHeight.Value = 1D;
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Real;
            this.numHeight.Visible = ((bool)(resources.GetObject("numHeight.Visible")));
            // 
            // lstCoordinates
            // 
            this.lstCoordinates.AccessibleDescription = resources.GetString("lstCoordinates.AccessibleDescription");
            this.lstCoordinates.AccessibleName = resources.GetString("lstCoordinates.AccessibleName");
            this.lstCoordinates.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lstCoordinates.Anchor")));
            this.lstCoordinates.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lstCoordinates.BackgroundImage")));
            this.lstCoordinates.ColumnWidth = ((int)(resources.GetObject("lstCoordinates.ColumnWidth")));
            this.lstCoordinates.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lstCoordinates.Dock")));
            this.lstCoordinates.Enabled = ((bool)(resources.GetObject("lstCoordinates.Enabled")));
            this.lstCoordinates.Font = ((System.Drawing.Font)(resources.GetObject("lstCoordinates.Font")));
            this.lstCoordinates.HorizontalExtent = ((int)(resources.GetObject("lstCoordinates.HorizontalExtent")));
            this.lstCoordinates.HorizontalScrollbar = ((bool)(resources.GetObject("lstCoordinates.HorizontalScrollbar")));
            this.lstCoordinates.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lstCoordinates.ImeMode")));
            this.lstCoordinates.IntegralHeight = ((bool)(resources.GetObject("lstCoordinates.IntegralHeight")));
            this.lstCoordinates.ItemHeight = ((int)(resources.GetObject("lstCoordinates.ItemHeight")));
            this.lstCoordinates.Location = ((System.Drawing.Point)(resources.GetObject("lstCoordinates.Location")));
            this.lstCoordinates.Name = "lstCoordinates";
            this.lstCoordinates.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lstCoordinates.RightToLeft")));
            this.lstCoordinates.ScrollAlwaysVisible = ((bool)(resources.GetObject("lstCoordinates.ScrollAlwaysVisible")));
            this.lstCoordinates.Size = ((System.Drawing.Size)(resources.GetObject("lstCoordinates.Size")));
            this.lstCoordinates.TabIndex = ((int)(resources.GetObject("lstCoordinates.TabIndex")));
            this.lstCoordinates.Visible = ((bool)(resources.GetObject("lstCoordinates.Visible")));
            // 
            // grpAppearance
            // 
            this.grpAppearance.AccessibleDescription = resources.GetString("grpAppearance.AccessibleDescription");
            this.grpAppearance.AccessibleName = resources.GetString("grpAppearance.AccessibleName");
            this.grpAppearance.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpAppearance.Anchor")));
            this.grpAppearance.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpAppearance.BackgroundImage")));
            this.grpAppearance.Controls.Add(this.numSegments);
            this.grpAppearance.Controls.Add(this.lblSegments);
            this.grpAppearance.Controls.Add(this.lblLineProperties);
            this.grpAppearance.Controls.Add(this.prvLineProperties);
            this.grpAppearance.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpAppearance.Dock")));
            this.grpAppearance.Enabled = ((bool)(resources.GetObject("grpAppearance.Enabled")));
            this.grpAppearance.Font = ((System.Drawing.Font)(resources.GetObject("grpAppearance.Font")));
            this.grpAppearance.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpAppearance.ImeMode")));
            this.grpAppearance.Location = ((System.Drawing.Point)(resources.GetObject("grpAppearance.Location")));
            this.grpAppearance.Name = "grpAppearance";
            this.grpAppearance.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpAppearance.RightToLeft")));
            this.grpAppearance.Size = ((System.Drawing.Size)(resources.GetObject("grpAppearance.Size")));
            this.grpAppearance.SupportThemes = false;
            this.grpAppearance.TabIndex = ((int)(resources.GetObject("grpAppearance.TabIndex")));
            this.grpAppearance.Text = resources.GetString("grpAppearance.Text");
            this.grpAppearance.Visible = ((bool)(resources.GetObject("grpAppearance.Visible")));
            // 
            // numSegments
            // 
            this.numSegments.AccessibleDescription = resources.GetString("numSegments.AccessibleDescription");
            this.numSegments.AccessibleName = resources.GetString("numSegments.AccessibleName");
            this.numSegments.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numSegments.Anchor")));
            this.numSegments.AutoScroll = ((bool)(resources.GetObject("numSegments.AutoScroll")));
            this.numSegments.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numSegments.AutoScrollMargin")));
            this.numSegments.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numSegments.AutoScrollMinSize")));
            this.numSegments.BackColor = System.Drawing.Color.Transparent;
            this.numSegments.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numSegments.BackgroundImage")));
            this.numSegments.DecimalPlaces = 0;
            this.numSegments.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numSegments.Dock")));
            this.numSegments.Enabled = ((bool)(resources.GetObject("numSegments.Enabled")));
            this.numSegments.Font = ((System.Drawing.Font)(resources.GetObject("numSegments.Font")));
            this.numSegments.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numSegments.ImeMode")));
            this.numSegments.Location = ((System.Drawing.Point)(resources.GetObject("numSegments.Location")));
            this.numSegments.MinValue = 3D;
            this.numSegments.Name = "numSegments";
            this.numSegments.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numSegments.RightToLeft")));
            this.numSegments.Size = ((System.Drawing.Size)(resources.GetObject("numSegments.Size")));
            this.numSegments.TabIndex = ((int)(resources.GetObject("numSegments.TabIndex")));
            this.numSegments.Value = 5D;
            this.numSegments.Visible = ((bool)(resources.GetObject("numSegments.Visible")));
            // 
            // lblSegments
            // 
            this.lblSegments.AccessibleDescription = resources.GetString("lblSegments.AccessibleDescription");
            this.lblSegments.AccessibleName = resources.GetString("lblSegments.AccessibleName");
            this.lblSegments.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSegments.Anchor")));
            this.lblSegments.AutoSize = ((bool)(resources.GetObject("lblSegments.AutoSize")));
            this.lblSegments.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSegments.Dock")));
            this.lblSegments.Enabled = ((bool)(resources.GetObject("lblSegments.Enabled")));
            this.lblSegments.Font = ((System.Drawing.Font)(resources.GetObject("lblSegments.Font")));
            this.lblSegments.Image = ((System.Drawing.Image)(resources.GetObject("lblSegments.Image")));
            this.lblSegments.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSegments.ImageAlign")));
            this.lblSegments.ImageIndex = ((int)(resources.GetObject("lblSegments.ImageIndex")));
            this.lblSegments.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSegments.ImeMode")));
            this.lblSegments.Location = ((System.Drawing.Point)(resources.GetObject("lblSegments.Location")));
            this.lblSegments.Name = "lblSegments";
            this.lblSegments.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSegments.RightToLeft")));
            this.lblSegments.Size = ((System.Drawing.Size)(resources.GetObject("lblSegments.Size")));
            this.lblSegments.TabIndex = ((int)(resources.GetObject("lblSegments.TabIndex")));
            this.lblSegments.Text = resources.GetString("lblSegments.Text");
            this.lblSegments.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSegments.TextAlign")));
            this.lblSegments.Visible = ((bool)(resources.GetObject("lblSegments.Visible")));
            // 
            // lblLineProperties
            // 
            this.lblLineProperties.AccessibleDescription = resources.GetString("lblLineProperties.AccessibleDescription");
            this.lblLineProperties.AccessibleName = resources.GetString("lblLineProperties.AccessibleName");
            this.lblLineProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLineProperties.Anchor")));
            this.lblLineProperties.AutoSize = ((bool)(resources.GetObject("lblLineProperties.AutoSize")));
            this.lblLineProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLineProperties.Dock")));
            this.lblLineProperties.Enabled = ((bool)(resources.GetObject("lblLineProperties.Enabled")));
            this.lblLineProperties.Font = ((System.Drawing.Font)(resources.GetObject("lblLineProperties.Font")));
            this.lblLineProperties.Image = ((System.Drawing.Image)(resources.GetObject("lblLineProperties.Image")));
            this.lblLineProperties.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLineProperties.ImageAlign")));
            this.lblLineProperties.ImageIndex = ((int)(resources.GetObject("lblLineProperties.ImageIndex")));
            this.lblLineProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLineProperties.ImeMode")));
            this.lblLineProperties.Location = ((System.Drawing.Point)(resources.GetObject("lblLineProperties.Location")));
            this.lblLineProperties.Name = "lblLineProperties";
            this.lblLineProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLineProperties.RightToLeft")));
            this.lblLineProperties.Size = ((System.Drawing.Size)(resources.GetObject("lblLineProperties.Size")));
            this.lblLineProperties.TabIndex = ((int)(resources.GetObject("lblLineProperties.TabIndex")));
            this.lblLineProperties.Text = resources.GetString("lblLineProperties.Text");
            this.lblLineProperties.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLineProperties.TextAlign")));
            this.lblLineProperties.Visible = ((bool)(resources.GetObject("lblLineProperties.Visible")));
            // 
            // prvLineProperties
            // 
            this.prvLineProperties.AccessibleDescription = resources.GetString("prvLineProperties.AccessibleDescription");
            this.prvLineProperties.AccessibleName = resources.GetString("prvLineProperties.AccessibleName");
            this.prvLineProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("prvLineProperties.Anchor")));
            this.prvLineProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prvLineProperties.BackgroundImage")));
            this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvLineProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("prvLineProperties.Dock")));
            this.prvLineProperties.Enabled = ((bool)(resources.GetObject("prvLineProperties.Enabled")));
            this.prvLineProperties.Font = ((System.Drawing.Font)(resources.GetObject("prvLineProperties.Font")));
            this.prvLineProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("prvLineProperties.ImeMode")));
            this.prvLineProperties.Location = ((System.Drawing.Point)(resources.GetObject("prvLineProperties.Location")));
            this.prvLineProperties.Name = "prvLineProperties";
            this.prvLineProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("prvLineProperties.RightToLeft")));
            this.prvLineProperties.Size = ((System.Drawing.Size)(resources.GetObject("prvLineProperties.Size")));
            this.prvLineProperties.TabIndex = ((int)(resources.GetObject("prvLineProperties.TabIndex")));
            this.prvLineProperties.Text = resources.GetString("prvLineProperties.Text");
            this.prvLineProperties.Visible = ((bool)(resources.GetObject("prvLineProperties.Visible")));
            // 
            // TerrainFormHeightLinePropertiesPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.grpAppearance);
            this.Controls.Add(this.grpCoordinates);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "TerrainFormHeightLinePropertiesPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize)(this.grpCoordinates)).EndInit();
            this.grpCoordinates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAppearance)).EndInit();
            this.grpAppearance.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
