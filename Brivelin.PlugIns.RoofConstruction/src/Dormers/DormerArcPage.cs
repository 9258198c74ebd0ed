/*
 * Edits three length values of a dormer's DormerBaseProperties: eaves level, eaves overhang and
 * Prick, which is shown in numHog. UpdateDialogData copies these values between Data and the
 * editors, in the direction set by its flag. Each editor's Leave event goes to postModifyValue,
 * which reports a page change through OnDialogPageChanged unless UpdateDialogData is setting the
 * editors. The editors are created in InitializeComponent and placed on the sketch in
 * InitializeSketch when the page loads, so they exist before they are positioned.
 */
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Sketches;


namespace Brivelin.PlugIns.RoofConstruction.Dormers{public class DormerArcPage:CyUserDialogPage{private UltraGroupBox grpCommon;private Label lblHog;private NumericEditor numHog;private NumericEditor numEavesOverhang;private NumericEditor numEavesLevel;private Label lblEavesOverhang;private Label lblEavesLevel;private SketchStatic sketchStatic;private IContainer components;public DormerArcPage(){InitializeComponent();}
#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Frees the components container only on an explicit dispose, not from a finalizer.
			if( disposing && (components!=null) ) {
				// Disposing the container also disposes every component registered in it.
				components.Dispose();
			}
			// The base call runs whether or not disposing is true, so the base page still releases
			// its own resources; in WinForms this includes disposing the child controls added in
			// InitializeComponent.
			base.Dispose( disposing );
		}
#endregion
/// <summary>
/// Loads or stores eaves level, eaves overhang and numHog through the DormerBaseProperties data.
/// The controls are read from SecLeft only, but both SecLeft and SecRight are written, so the two
/// sides always get the same values. The updatingDialogData flag stops re-entry while the controls
/// are being set.
/// </summary>
protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData){if(updatingDialogData){return UpdateDialogDataResult.None;}updatingDialogData=true;Brivelin.CyAEC.Elements.Roof.DormerBaseProperties properties=Data as Brivelin.CyAEC.Elements.Roof.DormerBaseProperties;if(properties==null){updatingDialogData=false;return UpdateDialogDataResult.Error;}UpdateDialogDataResult result;try{if(!updateDialogData){numEavesLevel.Value=properties.SecLeft.RoofCreases[0].Height;;numEavesOverhang.Value=properties.SecLeft.RoofCreases[0].Projection;;numHog.Value=properties.Prick;result=UpdateDialogDataResult.NoChange;}else{properties.Prick=numHog.Value;properties.SecLeft.RoofCreases[0].Projection=numEavesOverhang.Value;properties.SecRight.RoofCreases[0].Projection=numEavesOverhang.Value;properties.SecLeft.RoofCreases[0].Height=numEavesLevel.Value;properties.SecRight.RoofCreases[0].Height=numEavesLevel.Value;result=UpdateDialogDataResult.DataUpdated;}}finally{updatingDialogData=false;}return result;}private void postModifyValue(object sender,EventArgs e){if(updatingDialogData){return;}OnDialogPageChanged(sender,e);}
#region InitializeComponent
		/// <summary>
		/// Creates the group box, labels, editors and sketch between BeginInit/SuspendLayout and
		/// EndInit/ResumeLayout, so the values from ApplyResources take effect together. Each
		/// editor starts at 1.0 and is limited to the range -1000 to 1000.
		/// </summary>
		private void InitializeComponent() {
            ComponentResourceManager resources=new ComponentResourceManager(typeof(DormerArcPage));this.grpCommon=new UltraGroupBox();this.numHog=new NumericEditor();this.numEavesOverhang=new NumericEditor();this.numEavesLevel=new NumericEditor();this.lblHog=new Label();this.lblEavesOverhang=new Label();this.lblEavesLevel=new Label();this.sketchStatic=new SketchStatic();((ISupportInitialize)(this.grpCommon)).BeginInit();this.grpCommon.SuspendLayout();((ISupportInitialize)(this.numHog)).BeginInit();((ISupportInitialize)(this.numEavesOverhang)).BeginInit();((ISupportInitialize)(this.numEavesLevel)).BeginInit();((ISupportInitialize)(this.sketchStatic)).BeginInit();((ISupportInitialize)(this)).BeginInit();this.SuspendLayout();this.grpCommon.Controls.Add(this.numHog);this.grpCommon.Controls.Add(this.numEavesOverhang);this.grpCommon.Controls.Add(this.numEavesLevel);this.grpCommon.Controls.Add(this.lblHog);this.grpCommon.Controls.Add(this.lblEavesOverhang);this.grpCommon.Controls.Add(this.lblEavesLevel);resources.ApplyResources(this.grpCommon,"grpCommon");this.grpCommon.Name="grpCommon";
            this.numHog.BackColor=System.Drawing.Color.Transparent;this.numHog.DecimalPlaces=-4;resources.ApplyResources(this.numHog,"numHog");this.numHog.MaxValue=1000.0;this.numHog.MinValue=-1000.0;this.numHog.Name="numHog";this.numHog.Value=1.0;this.numHog.ValueType=NumericValueType.Length;this.numHog.Leave+=new EventHandler(this.postModifyValue);this.numEavesOverhang.BackColor=System.Drawing.Color.Transparent;this.numEavesOverhang.DecimalPlaces=-4;resources.ApplyResources(this.numEavesOverhang,"numEavesOverhang");this.numEavesOverhang.MaxValue=1000.0;this.numEavesOverhang.MinValue=-1000.0;this.numEavesOverhang.Name="numEavesOverhang";this.numEavesOverhang.Value=1.0;this.numEavesOverhang.ValueType=NumericValueType.Length;this.numEavesOverhang.Leave+=new EventHandler(this.postModifyValue);this.numEavesLevel.BackColor=System.Drawing.Color.Transparent;this.numEavesLevel.DecimalPlaces=-4;resources.ApplyResources(this.numEavesLevel,"numEavesLevel");this.numEavesLevel.MaxValue=1000.0;this.numEavesLevel.MinValue=-1000.0;this.numEavesLevel.Name="numEavesLevel";this.numEavesLevel.Value=1.0;this.numEavesLevel.ValueType=NumericValueType.Length;this.numEavesLevel.Leave+=new EventHandler(this.postModifyValue);
            resources.ApplyResources(this.lblHog,"lblHog");this.lblHog.Name="lblHog";resources.ApplyResources(this.lblEavesOverhang,"lblEavesOverhang");this.lblEavesOverhang.Name="lblEavesOverhang";
            resources.ApplyResources(this.lblEavesLevel,"lblEavesLevel");this.lblEavesLevel.Name="lblEavesLevel";
            this.sketchStatic.BackColor=System.Drawing.Color.White;this.sketchStatic.BorderStyle=BorderStyle.FixedSingle;resources.ApplyResources(this.sketchStatic,"sketchStatic");this.sketchStatic.Name="sketchStatic";this.sketchStatic.TabStop=false;this.Controls.Add(this.sketchStatic);this.Controls.Add(this.grpCommon);this.Name="DormerArcPage";resources.ApplyResources(this,"$this");this.Load+=new EventHandler(this.InitializeSketch);((ISupportInitialize)(this.grpCommon)).EndInit();this.grpCommon.ResumeLayout(false);((ISupportInitialize)(this.numHog)).EndInit();((ISupportInitialize)(this.numEavesOverhang)).EndInit();((ISupportInitialize)(this.numEavesLevel)).EndInit();((ISupportInitialize)(this.sketchStatic)).EndInit();((ISupportInitialize)(this)).EndInit();this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Runs on Load, after InitializeComponent has created the editors, and places each editor
		/// at its sketch position with a short tag.
		/// </summary>
		private void InitializeSketch(object sender,EventArgs e){sketchStatic.AddControl(numEavesLevel,new Vector2(18.0,170.0),"Th");sketchStatic.AddControl(numEavesOverhang,new Vector2(199.0,176.0),"Ü");sketchStatic.AddControl(numHog,new Vector2(222.0,73.0),"S");}}}
