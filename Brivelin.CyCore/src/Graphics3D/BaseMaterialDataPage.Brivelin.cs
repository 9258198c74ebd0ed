/*
 * Builds the material page's controls: six group boxes (common, specular, transparency, emissive,
 * normal map and preview) hold labels, numeric editors, colour selectors, file pickers, check
 * boxes and combo boxes. Placement and texts come from the page's resources through
 * ApplyResources, while ranges and defaults are set in code. Layout stays suspended while the
 * controls are built and is resumed once they are all added. Dispose releases the component
 * container before the base class disposes the page.
 */
#pragma warning disable 1591

namespace Brivelin.CyCore.Graphics3D
{
	partial class BaseMaterialDataPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is null until InitializeComponent runs, so the check also covers a page
			// that was never initialised.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			// Runs for either value of disposing; the child controls in the Controls collection
			// are disposed by the base class, not by the container.
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseMaterialDataPage));
			this.grpCommon = new System.Windows.Forms.GroupBox();
			this.colBaseColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.pickTexture = new Brivelin.CyGUI.Controls.FilePicker();
			this.chkReflectionMap = new System.Windows.Forms.CheckBox();
			this.numTextureMix = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblTextureMix = new System.Windows.Forms.Label();
			this.numDiffuse = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDiffuse = new System.Windows.Forms.Label();
			this.lblBaseColor = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.edtName = new System.Windows.Forms.TextBox();
			this.chkTwoSided = new System.Windows.Forms.CheckBox();
			this.lblTexture = new System.Windows.Forms.Label();
			this.grpSpecular = new System.Windows.Forms.GroupBox();
			this.chkReflective = new System.Windows.Forms.CheckBox();
			this.lblShininess = new System.Windows.Forms.Label();
			this.numShininess = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblSpecularIntensity = new System.Windows.Forms.Label();
			this.numSpecularIntensity = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblSpecularColor = new System.Windows.Forms.Label();
			this.colSpecularColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.grpTransparency = new System.Windows.Forms.GroupBox();
			this.lblRefractionDefaults = new System.Windows.Forms.Label();
			this.comboRefraction = new System.Windows.Forms.ComboBox();
			this.numRefraction = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numTransparency = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblRefraction = new System.Windows.Forms.Label();
			this.lblTransparency = new System.Windows.Forms.Label();
			this.grpEmissive = new System.Windows.Forms.GroupBox();
			this.colEmissiveColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.lblEmissiveIntensity = new System.Windows.Forms.Label();
			this.numEmissiveIntensity = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblEmissiveColor = new System.Windows.Forms.Label();
			this.grpNormalMap = new System.Windows.Forms.GroupBox();
			this.pickNormalMap = new Brivelin.CyGUI.Controls.FilePicker();
			this.lblNormalMapGain = new System.Windows.Forms.Label();
			this.numNormalMapGain = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblNormalMap = new System.Windows.Forms.Label();
			this.grpPreview = new System.Windows.Forms.GroupBox();
			this.chkTexCoords = new System.Windows.Forms.CheckBox();
			this.lblObjectType = new System.Windows.Forms.Label();
			this.comboObjectType = new System.Windows.Forms.ComboBox();
			this.grpCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTextureMix)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDiffuse)).BeginInit();
			this.grpSpecular.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numShininess)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSpecularIntensity)).BeginInit();
			this.grpTransparency.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRefraction)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numTransparency)).BeginInit();
			this.grpEmissive.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numEmissiveIntensity)).BeginInit();
			this.grpNormalMap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numNormalMapGain)).BeginInit();
			this.grpPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.colBaseColor);
			this.grpCommon.Controls.Add(this.pickTexture);
			this.grpCommon.Controls.Add(this.chkReflectionMap);
			this.grpCommon.Controls.Add(this.numTextureMix);
			this.grpCommon.Controls.Add(this.lblTextureMix);
			this.grpCommon.Controls.Add(this.numDiffuse);
			this.grpCommon.Controls.Add(this.lblDiffuse);
			this.grpCommon.Controls.Add(this.lblBaseColor);
			this.grpCommon.Controls.Add(this.lblName);
			this.grpCommon.Controls.Add(this.edtName);
			this.grpCommon.Controls.Add(this.chkTwoSided);
			this.grpCommon.Controls.Add(this.lblTexture);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			this.grpCommon.TabStop = false;
			// 
			// colBaseColor
			// 
			this.colBaseColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colBaseColor, "colBaseColor");
			this.colBaseColor.Name = "colBaseColor";
			// 
			// pickTexture
			// 
			this.pickTexture.FileType = Brivelin.PrilaZo.IO.CyFileType.Image;
			resources.ApplyResources(this.pickTexture, "pickTexture");
			this.pickTexture.Name = "pickTexture";
			// 
			// chkReflectionMap
			// 
			resources.ApplyResources(this.chkReflectionMap, "chkReflectionMap");
			this.chkReflectionMap.Name = "chkReflectionMap";
			// 
			// numTextureMix
			// 
			this.numTextureMix.BackColor = System.Drawing.Color.Transparent;
			this.numTextureMix.LabelWidth = 17;
			resources.ApplyResources(this.numTextureMix, "numTextureMix");
			this.numTextureMix.MaxValue = 1D;
			this.numTextureMix.Name = "numTextureMix";
			this.numTextureMix.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// lblTextureMix
			// 
			resources.ApplyResources(this.lblTextureMix, "lblTextureMix");
			this.lblTextureMix.Name = "lblTextureMix";
			// 
			// numDiffuse
			// 
			this.numDiffuse.BackColor = System.Drawing.Color.Transparent;
			this.numDiffuse.LabelWidth = 17;
			resources.ApplyResources(this.numDiffuse, "numDiffuse");
			this.numDiffuse.MaxValue = 1D;
			this.numDiffuse.Name = "numDiffuse";
			this.numDiffuse.Value = 0.6D;
			this.numDiffuse.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// lblDiffuse
			// 
			resources.ApplyResources(this.lblDiffuse, "lblDiffuse");
			this.lblDiffuse.Name = "lblDiffuse";
			// 
			// lblBaseColor
			// 
			resources.ApplyResources(this.lblBaseColor, "lblBaseColor");
			this.lblBaseColor.Name = "lblBaseColor";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// edtName
			// 
			resources.ApplyResources(this.edtName, "edtName");
			this.edtName.Name = "edtName";
			// 
			// chkTwoSided
			// 
			resources.ApplyResources(this.chkTwoSided, "chkTwoSided");
			this.chkTwoSided.Name = "chkTwoSided";
			// 
			// lblTexture
			// 
			resources.ApplyResources(this.lblTexture, "lblTexture");
			this.lblTexture.Name = "lblTexture";
			// 
			// grpSpecular
			// 
			this.grpSpecular.Controls.Add(this.chkReflective);
			this.grpSpecular.Controls.Add(this.lblShininess);
			this.grpSpecular.Controls.Add(this.numShininess);
			this.grpSpecular.Controls.Add(this.lblSpecularIntensity);
			this.grpSpecular.Controls.Add(this.numSpecularIntensity);
			this.grpSpecular.Controls.Add(this.lblSpecularColor);
			this.grpSpecular.Controls.Add(this.colSpecularColor);
			resources.ApplyResources(this.grpSpecular, "grpSpecular");
			this.grpSpecular.Name = "grpSpecular";
			this.grpSpecular.TabStop = false;
			// 
			// chkReflective
			// 
			resources.ApplyResources(this.chkReflective, "chkReflective");
			this.chkReflective.Name = "chkReflective";
			// 
			// lblShininess
			// 
			resources.ApplyResources(this.lblShininess, "lblShininess");
			this.lblShininess.Name = "lblShininess";
			// 
			// numShininess
			// 
			this.numShininess.BackColor = System.Drawing.Color.Transparent;
			this.numShininess.LabelWidth = 17;
			resources.ApplyResources(this.numShininess, "numShininess");
			this.numShininess.MaxValue = 1D;
			this.numShininess.Name = "numShininess";
			this.numShininess.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// lblSpecularIntensity
			// 
			resources.ApplyResources(this.lblSpecularIntensity, "lblSpecularIntensity");
			this.lblSpecularIntensity.Name = "lblSpecularIntensity";
			// 
			// numSpecularIntensity
			// 
			this.numSpecularIntensity.BackColor = System.Drawing.Color.Transparent;
			this.numSpecularIntensity.LabelWidth = 17;
			resources.ApplyResources(this.numSpecularIntensity, "numSpecularIntensity");
			this.numSpecularIntensity.MaxValue = 2D;
			this.numSpecularIntensity.Name = "numSpecularIntensity";
			this.numSpecularIntensity.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// lblSpecularColor
			// 
			resources.ApplyResources(this.lblSpecularColor, "lblSpecularColor");
			this.lblSpecularColor.Name = "lblSpecularColor";
			// 
			// colSpecularColor
			// 
			this.colSpecularColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colSpecularColor, "colSpecularColor");
			this.colSpecularColor.Name = "colSpecularColor";
			// 
			// grpTransparency
			// 
			this.grpTransparency.Controls.Add(this.lblRefractionDefaults);
			this.grpTransparency.Controls.Add(this.comboRefraction);
			this.grpTransparency.Controls.Add(this.numRefraction);
			this.grpTransparency.Controls.Add(this.numTransparency);
			this.grpTransparency.Controls.Add(this.lblRefraction);
			this.grpTransparency.Controls.Add(this.lblTransparency);
			resources.ApplyResources(this.grpTransparency, "grpTransparency");
			this.grpTransparency.Name = "grpTransparency";
			this.grpTransparency.TabStop = false;
			// 
			// lblRefractionDefaults
			// 
			resources.ApplyResources(this.lblRefractionDefaults, "lblRefractionDefaults");
			this.lblRefractionDefaults.Name = "lblRefractionDefaults";
			// 
			// comboRefraction
			// 
			this.comboRefraction.FormattingEnabled = true;
			resources.ApplyResources(this.comboRefraction, "comboRefraction");
			this.comboRefraction.Name = "comboRefraction";
			this.comboRefraction.SelectedIndexChanged += new System.EventHandler(this.comboRefraction_SelectedIndexChanged);
			// 
			// numRefraction
			// 
			this.numRefraction.BackColor = System.Drawing.Color.Transparent;
			this.numRefraction.DecimalPlaces = 8;
			this.numRefraction.LabelWidth = 0;
			resources.ApplyResources(this.numRefraction, "numRefraction");
			this.numRefraction.MaxValue = 5D;
			this.numRefraction.MinValue = 1D;
			this.numRefraction.Name = "numRefraction";
			// 
			// numTransparency
			// 
			this.numTransparency.BackColor = System.Drawing.Color.Transparent;
			this.numTransparency.LabelWidth = 17;
			resources.ApplyResources(this.numTransparency, "numTransparency");
			this.numTransparency.MaxValue = 1D;
			this.numTransparency.Name = "numTransparency";
			this.numTransparency.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// lblRefraction
			// 
			resources.ApplyResources(this.lblRefraction, "lblRefraction");
			this.lblRefraction.Name = "lblRefraction";
			// 
			// lblTransparency
			// 
			resources.ApplyResources(this.lblTransparency, "lblTransparency");
			this.lblTransparency.Name = "lblTransparency";
			// 
			// grpEmissive
			// 
			this.grpEmissive.Controls.Add(this.colEmissiveColor);
			this.grpEmissive.Controls.Add(this.lblEmissiveIntensity);
			this.grpEmissive.Controls.Add(this.numEmissiveIntensity);
			this.grpEmissive.Controls.Add(this.lblEmissiveColor);
			resources.ApplyResources(this.grpEmissive, "grpEmissive");
			this.grpEmissive.Name = "grpEmissive";
			this.grpEmissive.TabStop = false;
			// 
			// colEmissiveColor
			// 
			this.colEmissiveColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colEmissiveColor, "colEmissiveColor");
			this.colEmissiveColor.Name = "colEmissiveColor";
			// 
			// lblEmissiveIntensity
			// 
			resources.ApplyResources(this.lblEmissiveIntensity, "lblEmissiveIntensity");
			this.lblEmissiveIntensity.Name = "lblEmissiveIntensity";
			// 
			// numEmissiveIntensity
			// 
			this.numEmissiveIntensity.BackColor = System.Drawing.Color.Transparent;
			this.numEmissiveIntensity.LabelWidth = 17;
			resources.ApplyResources(this.numEmissiveIntensity, "numEmissiveIntensity");
			this.numEmissiveIntensity.MaxValue = 1D;
			this.numEmissiveIntensity.Name = "numEmissiveIntensity";
			this.numEmissiveIntensity.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// lblEmissiveColor
			// 
			resources.ApplyResources(this.lblEmissiveColor, "lblEmissiveColor");
			this.lblEmissiveColor.Name = "lblEmissiveColor";
			// 
			// grpNormalMap
			// 
			this.grpNormalMap.Controls.Add(this.pickNormalMap);
			this.grpNormalMap.Controls.Add(this.lblNormalMapGain);
			this.grpNormalMap.Controls.Add(this.numNormalMapGain);
			this.grpNormalMap.Controls.Add(this.lblNormalMap);
			resources.ApplyResources(this.grpNormalMap, "grpNormalMap");
			this.grpNormalMap.Name = "grpNormalMap";
			this.grpNormalMap.TabStop = false;
			// 
			// pickNormalMap
			// 
			this.pickNormalMap.FileType = Brivelin.PrilaZo.IO.CyFileType.Image;
			resources.ApplyResources(this.pickNormalMap, "pickNormalMap");
			this.pickNormalMap.Name = "pickNormalMap";
			// 
			// lblNormalMapGain
			// 
			resources.ApplyResources(this.lblNormalMapGain, "lblNormalMapGain");
			this.lblNormalMapGain.Name = "lblNormalMapGain";
			// 
			// numNormalMapGain
			// 
			this.numNormalMapGain.BackColor = System.Drawing.Color.Transparent;
			this.numNormalMapGain.LabelWidth = 17;
			resources.ApplyResources(this.numNormalMapGain, "numNormalMapGain");
			this.numNormalMapGain.MaxValue = 1D;
			this.numNormalMapGain.MinValue = -1D;
			this.numNormalMapGain.Name = "numNormalMapGain";
			this.numNormalMapGain.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// lblNormalMap
			// 
			resources.ApplyResources(this.lblNormalMap, "lblNormalMap");
			this.lblNormalMap.Name = "lblNormalMap";
			// 
			// grpPreview
			// 
			this.grpPreview.Controls.Add(this.chkTexCoords);
			this.grpPreview.Controls.Add(this.lblObjectType);
			this.grpPreview.Controls.Add(this.comboObjectType);
			resources.ApplyResources(this.grpPreview, "grpPreview");
			this.grpPreview.Name = "grpPreview";
			this.grpPreview.TabStop = false;
			// 
			// chkTexCoords
			// 
			resources.ApplyResources(this.chkTexCoords, "chkTexCoords");
			this.chkTexCoords.Name = "chkTexCoords";
			// 
			// lblObjectType
			// 
			resources.ApplyResources(this.lblObjectType, "lblObjectType");
			this.lblObjectType.Name = "lblObjectType";
			// 
			// comboObjectType
			// 
			this.comboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboObjectType.FormattingEnabled = true;
			this.comboObjectType.Items.AddRange(new object[] {
            resources.GetString("comboObjectType.Items"),
            resources.GetString("comboObjectType.Items1"),
            resources.GetString("comboObjectType.Items2"),
            resources.GetString("comboObjectType.Items3")});
			resources.ApplyResources(this.comboObjectType, "comboObjectType");
			this.comboObjectType.Name = "comboObjectType";
			// 
			// BaseMaterialDataPage
			// 
			this.Controls.Add(this.grpPreview);
			this.Controls.Add(this.grpNormalMap);
			this.Controls.Add(this.grpSpecular);
			this.Controls.Add(this.grpTransparency);
			this.Controls.Add(this.grpEmissive);
			this.Controls.Add(this.grpCommon);
			this.Name = "BaseMaterialDataPage";
			resources.ApplyResources(this, "$this");
			this.grpCommon.ResumeLayout(false);
			this.grpCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTextureMix)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDiffuse)).EndInit();
			this.grpSpecular.ResumeLayout(false);
			this.grpSpecular.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numShininess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSpecularIntensity)).EndInit();
			this.grpTransparency.ResumeLayout(false);
			this.grpTransparency.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRefraction)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numTransparency)).EndInit();
			this.grpEmissive.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numEmissiveIntensity)).EndInit();
			this.grpNormalMap.ResumeLayout(false);
			this.grpNormalMap.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numNormalMapGain)).EndInit();
			this.grpPreview.ResumeLayout(false);
			this.grpPreview.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Each field is assigned only in InitializeComponent and stays null before it runs.
		/// </summary>
		private System.Windows.Forms.GroupBox grpCommon;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.CheckBox chkTwoSided;
		private System.Windows.Forms.Label lblTexture;
		private System.Windows.Forms.Label lblTextureMix;
		private Brivelin.CyGUI.Controls.NumericEditor numDiffuse;
		private System.Windows.Forms.Label lblDiffuse;
		private System.Windows.Forms.Label lblBaseColor;
		private Brivelin.CyGUI.Controls.NumericEditor numTextureMix;
		private System.Windows.Forms.GroupBox grpSpecular;
		private System.Windows.Forms.Label lblShininess;
		private Brivelin.CyGUI.Controls.NumericEditor numShininess;
		private System.Windows.Forms.Label lblSpecularIntensity;
		/// <summary>
		/// Allows values from 0 up to 2, not 1 like the other percentage editors.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numSpecularIntensity;
		private System.Windows.Forms.Label lblSpecularColor;
		private System.Windows.Forms.GroupBox grpTransparency;
		private System.Windows.Forms.GroupBox grpEmissive;
		private Brivelin.CyGUI.Controls.FilePicker pickTexture;
		private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colBaseColor;
		private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colSpecularColor;
		private Brivelin.CyGUI.Controls.ColorSelection.ColorSelector colEmissiveColor;
		private System.Windows.Forms.ComboBox comboRefraction;
		private System.Windows.Forms.Label lblRefractionDefaults;
		private System.Windows.Forms.GroupBox grpNormalMap;
		private Brivelin.CyGUI.Controls.FilePicker pickNormalMap;
		private System.Windows.Forms.Label lblNormalMapGain;
		/// <summary>
		/// The only percentage editor with a negative lower bound: it accepts -1 to 1.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numNormalMapGain;
		private System.Windows.Forms.Label lblNormalMap;
		private System.Windows.Forms.CheckBox chkReflectionMap;
		private System.Windows.Forms.CheckBox chkReflective;
		private System.Windows.Forms.GroupBox grpPreview;
		private System.Windows.Forms.Label lblObjectType;
		private System.Windows.Forms.ComboBox comboObjectType;
		/// <summary>
		/// Plain number from 1 to 5 with eight decimal places; comboRefraction presets write into
		/// it.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numRefraction;
		private Brivelin.CyGUI.Controls.NumericEditor numTransparency;
		private System.Windows.Forms.Label lblRefraction;
		private System.Windows.Forms.Label lblTransparency;
		private Brivelin.CyGUI.Controls.NumericEditor numEmissiveIntensity;
		private System.Windows.Forms.Label lblEmissiveColor;
		private System.Windows.Forms.CheckBox chkTexCoords;
		private System.Windows.Forms.Label lblEmissiveIntensity;
	}
}
#pragma warning restore 1591
