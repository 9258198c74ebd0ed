/*
 * Builds the options panel's child controls: one group with two count editors (minimum 1) and a
 * properties button, one group with two distance editors, and a crease-clipping checkbox. The four
 * editors' changing and changed events and the checkbox's checked event all go to
 * OnParameterChanged, while text and layout come from resources.
 */
namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	partial class PanelMatrixOptionsControl
	{
		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelMatrixOptionsControl));
			this.grpModules = new System.Windows.Forms.GroupBox();
			this.btnProperties = new System.Windows.Forms.Button();
			this.lblSign1 = new System.Windows.Forms.Label();
			this.lblCountY = new System.Windows.Forms.Label();
			this.lblCountX = new System.Windows.Forms.Label();
			this.numCountY = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numCountX = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpDistances = new System.Windows.Forms.GroupBox();
			this.lblDistanceY = new System.Windows.Forms.Label();
			this.lblDistanceX = new System.Windows.Forms.Label();
			this.numDistanceY = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numDistanceX = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkClipAtCrease = new System.Windows.Forms.CheckBox();
			this.grpModules.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCountY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCountX)).BeginInit();
			this.grpDistances.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDistanceY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDistanceX)).BeginInit();
			this.SuspendLayout();
			// 
			// grpModules
			// 
			this.grpModules.Controls.Add(this.btnProperties);
			this.grpModules.Controls.Add(this.lblSign1);
			this.grpModules.Controls.Add(this.lblCountY);
			this.grpModules.Controls.Add(this.lblCountX);
			this.grpModules.Controls.Add(this.numCountY);
			this.grpModules.Controls.Add(this.numCountX);
			resources.ApplyResources(this.grpModules, "grpModules");
			this.grpModules.Name = "grpModules";
			this.grpModules.TabStop = false;
			// 
			// btnProperties
			// 
			resources.ApplyResources(this.btnProperties, "btnProperties");
			this.btnProperties.Name = "btnProperties";
			this.btnProperties.UseVisualStyleBackColor = true;
			this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
			// 
			// lblSign1
			// 
			resources.ApplyResources(this.lblSign1, "lblSign1");
			this.lblSign1.Name = "lblSign1";
			// 
			// lblCountY
			// 
			resources.ApplyResources(this.lblCountY, "lblCountY");
			this.lblCountY.Name = "lblCountY";
			// 
			// lblCountX
			// 
			resources.ApplyResources(this.lblCountX, "lblCountX");
			this.lblCountX.Name = "lblCountX";
			// 
			// numCountY
			// 
			this.numCountY.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numCountY, "numCountY");
			this.numCountY.MinValue = 1D;
			this.numCountY.Name = "numCountY";
			this.numCountY.ValueChanging += new System.EventHandler(this.OnParameterChanged);
			this.numCountY.ValueChanged += new System.EventHandler(this.OnParameterChanged);
			// 
			// numCountX
			// 
			this.numCountX.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numCountX, "numCountX");
			this.numCountX.MinValue = 1D;
			this.numCountX.Name = "numCountX";
			this.numCountX.ValueChanging += new System.EventHandler(this.OnParameterChanged);
			this.numCountX.ValueChanged += new System.EventHandler(this.OnParameterChanged);
			// 
			// grpDistances
			// 
			this.grpDistances.Controls.Add(this.lblDistanceY);
			this.grpDistances.Controls.Add(this.lblDistanceX);
			this.grpDistances.Controls.Add(this.numDistanceY);
			this.grpDistances.Controls.Add(this.numDistanceX);
			resources.ApplyResources(this.grpDistances, "grpDistances");
			this.grpDistances.Name = "grpDistances";
			this.grpDistances.TabStop = false;
			// 
			// lblDistanceY
			// 
			resources.ApplyResources(this.lblDistanceY, "lblDistanceY");
			this.lblDistanceY.Name = "lblDistanceY";
			// 
			// lblDistanceX
			// 
			resources.ApplyResources(this.lblDistanceX, "lblDistanceX");
			this.lblDistanceX.Name = "lblDistanceX";
			// 
			// numDistanceY
			// 
			this.numDistanceY.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDistanceY, "numDistanceY");
			this.numDistanceY.Name = "numDistanceY";
			this.numDistanceY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.numDistanceY.ValueChanging += new System.EventHandler(this.OnParameterChanged);
			this.numDistanceY.ValueChanged += new System.EventHandler(this.OnParameterChanged);
			// 
			// numDistanceX
			// 
			this.numDistanceX.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDistanceX, "numDistanceX");
			this.numDistanceX.Name = "numDistanceX";
			this.numDistanceX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.numDistanceX.ValueChanging += new System.EventHandler(this.OnParameterChanged);
			this.numDistanceX.ValueChanged += new System.EventHandler(this.OnParameterChanged);
			// 
			// chkClipAtCrease
			// 
			resources.ApplyResources(this.chkClipAtCrease, "chkClipAtCrease");
			this.chkClipAtCrease.Name = "chkClipAtCrease";
			this.chkClipAtCrease.UseVisualStyleBackColor = true;
			this.chkClipAtCrease.CheckedChanged += new System.EventHandler(this.OnParameterChanged);
			// 
			// PanelMatrixOptionsControl
			// 
			this.Controls.Add(this.chkClipAtCrease);
			this.Controls.Add(this.grpDistances);
			this.Controls.Add(this.grpModules);
			this.Name = "PanelMatrixOptionsControl";
			resources.ApplyResources(this, "$this");
			this.grpModules.ResumeLayout(false);
			this.grpModules.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCountY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCountX)).EndInit();
			this.grpDistances.ResumeLayout(false);
			this.grpDistances.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDistanceY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDistanceX)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// Count editors feed whole-number counts to the tool; the distance editors use the
		/// Distance value type.
		/// </summary>
		private System.Windows.Forms.GroupBox grpModules;
		private Brivelin.CyGUI.Controls.NumericEditor numCountY;
		private Brivelin.CyGUI.Controls.NumericEditor numCountX;
		private System.Windows.Forms.Label lblCountY;
		private System.Windows.Forms.Label lblCountX;
		private System.Windows.Forms.GroupBox grpDistances;
		private System.Windows.Forms.Label lblDistanceY;
		private System.Windows.Forms.Label lblDistanceX;
		private Brivelin.CyGUI.Controls.NumericEditor numDistanceY;
		private Brivelin.CyGUI.Controls.NumericEditor numDistanceX;
		private System.Windows.Forms.Button btnProperties;
		private System.Windows.Forms.CheckBox chkClipAtCrease;
		private System.Windows.Forms.Label lblSign1;
	}
}
