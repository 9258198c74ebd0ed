/*
 * Builds the rotate options panel: an unrounded angle editor limited to plus or minus
 * 6.2831853071795862 (two pi) radians, an Ok button and six preset buttons, all wired to handlers
 * in the other part of the class.
 */
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Tools
{
    partial class ToolRotateOptionsControl
    {
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnRotLeft90;
        private System.Windows.Forms.Button btnRotLeft30;
        private System.Windows.Forms.Button btnRotRight90;
        private System.Windows.Forms.Button btnRotLeft45;
        private System.Windows.Forms.Button btnRotRight30;
        private System.Windows.Forms.Button btnRotRight45;
        private NumericEditor numAngle;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolRotateOptionsControl));
            this.numAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnRotLeft90 = new System.Windows.Forms.Button();
            this.btnRotLeft30 = new System.Windows.Forms.Button();
            this.btnRotRight90 = new System.Windows.Forms.Button();
            this.btnRotLeft45 = new System.Windows.Forms.Button();
            this.btnRotRight30 = new System.Windows.Forms.Button();
            this.btnRotRight45 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
            this.SuspendLayout();
            // 
            // numAngle
            // 
            this.numAngle.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numAngle, "numAngle");
            this.numAngle.MaxValue = ((double)(6.2831853071795862));
            this.numAngle.MinValue = ((double)(-6.2831853071795862));
            this.numAngle.Name = "numAngle";
            this.numAngle.RoundValue = false;
            this.numAngle.Value = ((double)(1));
            this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            this.numAngle.ValueChanging += new System.EventHandler(this.numAngle_ValueChanging);
            this.numAngle.ValueChanged += new System.EventHandler(this.numAngle_ValueChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnRotLeft90
            // 
            resources.ApplyResources(this.btnRotLeft90, "btnRotLeft90");
            this.btnRotLeft90.Name = "btnRotLeft90";
            this.btnRotLeft90.UseVisualStyleBackColor = true;
            this.btnRotLeft90.Click += new System.EventHandler(this.btnRotLeft90_Click);
            // 
            // btnRotLeft30
            // 
            resources.ApplyResources(this.btnRotLeft30, "btnRotLeft30");
            this.btnRotLeft30.Name = "btnRotLeft30";
            this.btnRotLeft30.UseVisualStyleBackColor = true;
            this.btnRotLeft30.Click += new System.EventHandler(this.btnRotLeft30_Click);
            // 
            // btnRotRight90
            // 
            resources.ApplyResources(this.btnRotRight90, "btnRotRight90");
            this.btnRotRight90.Name = "btnRotRight90";
            this.btnRotRight90.UseVisualStyleBackColor = true;
            this.btnRotRight90.Click += new System.EventHandler(this.btnRotRight90_Click);
            // 
            // btnRotLeft45
            // 
            resources.ApplyResources(this.btnRotLeft45, "btnRotLeft45");
            this.btnRotLeft45.Name = "btnRotLeft45";
            this.btnRotLeft45.UseVisualStyleBackColor = true;
            this.btnRotLeft45.Click += new System.EventHandler(this.btnRotLeft45_Click);
            // 
            // btnRotRight30
            // 
            resources.ApplyResources(this.btnRotRight30, "btnRotRight30");
            this.btnRotRight30.Name = "btnRotRight30";
            this.btnRotRight30.UseVisualStyleBackColor = true;
            this.btnRotRight30.Click += new System.EventHandler(this.btnRotRight30_Click);
            // 
            // btnRotRight45
            // 
            resources.ApplyResources(this.btnRotRight45, "btnRotRight45");
            this.btnRotRight45.Name = "btnRotRight45";
            this.btnRotRight45.UseVisualStyleBackColor = true;
            this.btnRotRight45.Click += new System.EventHandler(this.btnRotRight45_Click);
            // 
            // ToolRotateOptionsControl
            // 
            this.Controls.Add(this.btnRotRight45);
            this.Controls.Add(this.btnRotRight30);
            this.Controls.Add(this.btnRotLeft45);
            this.Controls.Add(this.btnRotRight90);
            this.Controls.Add(this.btnRotLeft30);
            this.Controls.Add(this.btnRotLeft90);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.numAngle);
            this.Name = "ToolRotateOptionsControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
