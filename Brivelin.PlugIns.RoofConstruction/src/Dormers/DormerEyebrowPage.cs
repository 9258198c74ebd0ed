/*
 * Binds an eyebrow dormer's properties to a dialog page with a width editor and a capped-wing
 * checkbox. UpdateDialogData copies values into the controls or back into the data, and sets
 * updatingDialogData while it runs. Edits reach OnDialogPageChanged through postModifyValue: the
 * width when the editor loses focus, the checkbox when it changes. Changes that the loading path
 * itself makes to the controls raise no page-changed event.
 */
using Brivelin.CyGUI.Base;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyGUI.Controls;


namespace Brivelin.PlugIns.RoofConstruction.Dormers{public class DormerEyebrowPage:CyUserDialogPage{private Label label2;private NumericEditor numWidth;private UltraCheckEditor chkCappedWing;private UltraGroupBox grpCommon;private IContainer components;public DormerEyebrowPage(){InitializeComponent();}
#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && (components!=null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
}
#endregion
/// <summary>
/// The width is read only from the left section's first crease but written to the first crease of
/// both sections, so saving makes the right width match the left. If Data is not
/// DormerBaseProperties, the method returns Error and clears the flag. The finally block clears the
/// flag even if an assignment throws.
/// </summary>
protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData){if(updatingDialogData){return UpdateDialogDataResult.None;}updatingDialogData=true;Brivelin.CyAEC.Elements.Roof.DormerBaseProperties properties=Data as Brivelin.CyAEC.Elements.Roof.DormerBaseProperties;if(properties==null){updatingDialogData=false;return UpdateDialogDataResult.Error;}UpdateDialogDataResult result;try{if(!updateDialogData){numWidth.Value=properties.SecLeft.RoofCreases[0].FixWidth;chkCappedWing.Checked=properties.CappedWing;result=UpdateDialogDataResult.NoChange;}else{properties.SecLeft.RoofCreases[0].FixWidth=numWidth.Value;properties.SecRight.RoofCreases[0].FixWidth=numWidth.Value;properties.CappedWing=chkCappedWing.Checked;result=UpdateDialogDataResult.DataUpdated;}}finally{updatingDialogData=false;}return result;}private void postModifyValue(object sender,EventArgs e){if(updatingDialogData){return;}OnDialogPageChanged(sender,e);}private void postModifyValue2(object sender,EventArgs e){postModifyValue(sender,e);}
#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            ComponentResourceManager resources=new ComponentResourceManager(typeof(DormerEyebrowPage));this.label2=new Label();this.numWidth=new NumericEditor();this.chkCappedWing=new UltraCheckEditor();this.grpCommon=new UltraGroupBox();((ISupportInitialize)(this.numWidth)).BeginInit();((ISupportInitialize)(this.grpCommon)).BeginInit();this.grpCommon.SuspendLayout();((ISupportInitialize)(this)).BeginInit();this.SuspendLayout();resources.ApplyResources(this.label2,"label2");this.label2.Name="label2";
            this.numWidth.BackColor=System.Drawing.Color.Transparent;this.numWidth.DecimalPlaces=-4;resources.ApplyResources(this.numWidth,"numWidth");this.numWidth.MaxValue=1000.0;this.numWidth.MinValue=-1000.0;this.numWidth.Name="numWidth";this.numWidth.Value=1.0;this.numWidth.ValueType=NumericValueType.Length;this.numWidth.Leave+=new EventHandler(this.postModifyValue);
            resources.ApplyResources(this.chkCappedWing,"chkCappedWing");this.chkCappedWing.Name="chkCappedWing";this.chkCappedWing.CheckedChanged+=new EventHandler(this.postModifyValue2);this.grpCommon.Controls.Add(this.numWidth);this.grpCommon.Controls.Add(this.label2);this.grpCommon.Controls.Add(this.chkCappedWing);resources.ApplyResources(this.grpCommon,"grpCommon");this.grpCommon.Name="grpCommon";this.Controls.Add(this.grpCommon);this.Name="DormerEyebrowPage";resources.ApplyResources(this,"$this");((ISupportInitialize)(this.numWidth)).EndInit();((ISupportInitialize)(this.grpCommon)).EndInit();this.grpCommon.ResumeLayout(false);((ISupportInitialize)(this)).EndInit();this.ResumeLayout(false);
		}
#endregion
	}
}
