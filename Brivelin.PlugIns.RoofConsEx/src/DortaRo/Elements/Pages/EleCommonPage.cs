/*
 * Loads a component's name, three remark attributes and the material lock bit into the controls,
 * and writes them back, through UpdateDialogData: false loads and true saves. The Load handler
 * fills the term box with suggested names, and the InitDialogPage handler passes the component's
 * material list and texture transform to the two selector controls. ShowManuelStatusText runs
 * after every load or save, so the check box caption matches its state. The updatingDialogData
 * flag is raised before controls are filled and lowered before returning, so change events cannot
 * re-enter the method.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Resources;

using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.RoofConsEx;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;

namespace DortaRo.Elements.Pages
{    
    /// <summary>
    /// Page for the term, three remarks, material lock, material and texture of a component.
    /// </summary>
    public class EleCommonPage : CyUserDialogPage
    {
        /// <summary>
        /// Controls are created right away. This also wires the Load and InitDialogPage handlers
        /// before the page is shown.
        /// </summary>
        public EleCommonPage()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbTerm;
        private System.Windows.Forms.ComboBox cbTerm;
        private System.Windows.Forms.Label lbRemark;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkFreezeMat;
        /// <summary>
        /// Receives the component's own texture transform object in EleCommonPage_InitDialogPage,
        /// not a copy made by this page.
        /// </summary>
        private Brivelin.CyCore.Graphics3D.TextureTransformSelector selTexture;
        private System.Windows.Forms.Label lbMatChose;
        private Brivelin.CyAEC.Materials.AECMaterialSelector selMaterial;
        private System.Windows.Forms.TextBox textBoxRemark1;
        private System.Windows.Forms.TextBox textBoxRemark2;
        private System.Windows.Forms.TextBox textBoxRemark3;

        #region Methods

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {            
            // Returns without touching anything while an earlier call is still filling controls,
            // because setting control values can raise events that call back in.
            if (this.updatingDialogData)
                return UpdateDialogDataResult.NoAction;

            // Data must be both IBarNcBaseProperties and ComponentBaseProperties. If either cast
            // fails, nothing is loaded or saved.
            FenviVan.MelvaTix.Elements.IBarNcBaseProperties prop = this.Data as FenviVan.MelvaTix.Elements.IBarNcBaseProperties;
            if (prop == null)
                return UpdateDialogDataResult.NoEntity;

            // This is the same Data object as prop, viewed through a second type to reach
            // ManuelStatus.
            FenviVan.MelvaTix.Elements.Common.ComponentBaseProperties prpt = this.Data as FenviVan.MelvaTix.Elements.Common.ComponentBaseProperties;
            if (prpt == null)
                return UpdateDialogDataResult.NoEntity;

            // The flag is set only after both casts succeed, so an early NoEntity return never
            // leaves it stuck on.
            this.updatingDialogData = true;

            UpdateDialogDataResult result;
            if (!updateDialogData)
            {
                // Only the text part of the combo box is set, so the stored name need not match
                // any suggestion in the list.
                this.cbTerm.Text = prop.Name;
                // Bit 2 of ManuelStatus is the material lock shown by this check box.
                this.chkFreezeMat.Checked = FlagSet.AnyFlagsSet(prpt.ManuelStatus, 2);

                // One buffer is reused for all three remark attributes.
                string propValue = "";
                prop.Bough.Attributes.GetValue("Remark1", ref propValue); this.textBoxRemark1.Text = propValue;
                prop.Bough.Attributes.GetValue("Remark2", ref propValue); this.textBoxRemark2.Text = propValue;
                prop.Bough.Attributes.GetValue("Remark3", ref propValue); this.textBoxRemark3.Text = propValue;
                result = UpdateDialogDataResult.DataLoaded;
            }
            else
            {
                // The term is taken as typed, so names outside the suggestion list are kept as
                // well.
                prop.Name = this.cbTerm.Text;

                // The three keys match the ones the load branch reads, so renaming one breaks the
                // round trip between load and save.
                prop.Bough.Attributes.SetValue("Remark1", this.textBoxRemark1.Text, true);
                prop.Bough.Attributes.SetValue("Remark2", this.textBoxRemark2.Text, true);
                prop.Bough.Attributes.SetValue("Remark3", this.textBoxRemark3.Text, true);

                

                // Only bit 2 is set or cleared. Any other bits in ManuelStatus are kept.
                if (this.chkFreezeMat.Checked)
                {
                    // For example, a status of 5 (bits 1 and 4) with the box checked becomes 7.
                    prpt.ManuelStatus |= 2;
                }
                else if (prpt.ManuelStatus != 0)
                {                    
                    // Cleared on a copy, because the property cannot be passed by ref.
                    int manuelStatus = prpt.ManuelStatus;
                    // For example, a status of 7 with the box cleared becomes 5. A status of 0
                    // skips this branch because no bit is set that could be cleared.
                    FlagSet.RemoveFlag(ref manuelStatus, 2);
                    prpt.ManuelStatus = manuelStatus;
                }

                result = UpdateDialogDataResult.DataSaved;
            }

            // Runs after both load and save, so the check box text follows the stored lock state.
            ShowManuelStatusText();
            // The flag is cleared on both the load and the save path, so the next call is not
            // rejected as re-entry.
            this.updatingDialogData = false;
            return result;
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Wired to Load in InitializeComponent. The list only offers names, and whatever text ends
        /// up in the box is what UpdateDialogData saves.
        /// </summary>
        private void EleCommonPage_Load(object sender, EventArgs e)
        {
            // Cleared first so a repeated Load does not list the terms twice.
            cbTerm.Items.Clear();

            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strBeam"));                   //梁
            // Only this entry comes from the plug-in's own ResourceHelper alias. Every other
            // suggestion is read from the FenviVan.MelvaTix helper.
            cbTerm.Items.Add(ResourceHelper.GetString("strTruss"));                                    //桁架
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboBlockbatten"));         //望板
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboRoofbatten"));          //望条
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboRidgefishplate"));      //檩鱼尾板(连接板)
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboPackingPiece"));        //垫块
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboAngleRidge"));          //角脊
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboCollarBeam"));          //系梁
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboCollarSlab"));          //系梁底板(木板)		
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboCollarRafter"));        //系梁Y形板
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboBracket"));             //牛腿
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboAngleBrace"));          //角撑
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboPurlin"));              //汀
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboMount"));               //坐斗
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboGirt"));                //压檩木
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboGroundPlate"));         //立柱地座(立柱木底座铁板 )
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboRafter"));              //椽条
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboSheetSteel"));          //铁件
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboLeg"));                 //立柱
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboEavesBoard"));          //封檐板
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboTrimmerJoist"));        //托梁
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboTieBack"));             //拉结件
            cbTerm.Items.Add(FenviVan.MelvaTix.ResourceHelper.GetString("strCboTiePiece"));            //拉结件（连接块）
        }

        #endregion

        #region MSBimRoof87
        /// <summary>
        /// This method is used to set the text in CheckBox of the Manuel Freeze material setting.
        /// </summary>
        void ShowManuelStatusText()
        {
            // Reads the check box, not ManuelStatus, so it must run after the box has been set
            // from the properties or saved into them.
            if (chkFreezeMat.Checked)
            {
                chkFreezeMat.Text = ResourceHelper.GetString("strMaterialManuel1");
            }
            else
            {
                chkFreezeMat.Text = ResourceHelper.GetString("strMaterialManuel2");
            }
        }

        #endregion

        /// <summary>
        /// Unlike UpdateDialogData, this handler only needs Data to be ComponentBaseProperties. If
        /// that cast fails, it leaves both selectors unchanged.
        /// </summary>
        private void EleCommonPage_InitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            ComponentBaseProperties eleProp = this.Data as ComponentBaseProperties;
            if (eleProp != null)
            {
                // With no materials the selector is left uninitialized. Otherwise it selects the
                // first material.
                if (eleProp.Materials.Count > 0)
                {
                    // Index 0 selects the first entry. With three materials, all three are still
                    // passed to the selector and only the first is selected.
                    this.selMaterial.InitializeSelection(eleProp.Materials, 0);
                }
                // The component's texture transform object is handed directly to the selector.
                this.selTexture.TextureTransform = eleProp.TextureTransform;
            }
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls from this type's resources and wires the InitDialogPage and Load
        /// handlers. Without those two lines, neither the term list nor the material and texture
        /// selectors would be filled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EleCommonPage));
            this.lbTerm = new System.Windows.Forms.Label();
            this.cbTerm = new System.Windows.Forms.ComboBox();
            this.lbRemark = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkFreezeMat = new System.Windows.Forms.CheckBox();
            this.selTexture = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.lbMatChose = new System.Windows.Forms.Label();
            this.selMaterial = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.textBoxRemark1 = new System.Windows.Forms.TextBox();
            this.textBoxRemark2 = new System.Windows.Forms.TextBox();
            this.textBoxRemark3 = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.lbTerm, "lbTerm");
            this.lbTerm.Name = "lbTerm";

            this.cbTerm.FormattingEnabled = true;
            resources.ApplyResources(this.cbTerm, "cbTerm");
            this.cbTerm.Name = "cbTerm";

            resources.ApplyResources(this.lbRemark, "lbRemark");
            this.lbRemark.Name = "lbRemark";

            this.groupBox1.Controls.Add(this.chkFreezeMat);
            this.groupBox1.Controls.Add(this.selTexture);
            this.groupBox1.Controls.Add(this.lbMatChose);
            this.groupBox1.Controls.Add(this.selMaterial);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;

            resources.ApplyResources(this.chkFreezeMat, "chkFreezeMat");
            this.chkFreezeMat.Name = "chkFreezeMat";
            this.chkFreezeMat.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.selTexture, "selTexture");
            this.selTexture.Name = "selTexture";
            this.selTexture.TextureTransform = null;

            resources.ApplyResources(this.lbMatChose, "lbMatChose");
            this.lbMatChose.Name = "lbMatChose";

            resources.ApplyResources(this.selMaterial, "selMaterial");
            this.selMaterial.Name = "selMaterial";

            resources.ApplyResources(this.textBoxRemark1, "textBoxRemark1");
            this.textBoxRemark1.Name = "textBoxRemark1";

            resources.ApplyResources(this.textBoxRemark2, "textBoxRemark2");
            this.textBoxRemark2.Name = "textBoxRemark2";

            resources.ApplyResources(this.textBoxRemark3, "textBoxRemark3");
            this.textBoxRemark3.Name = "textBoxRemark3";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxRemark3);
            this.Controls.Add(this.textBoxRemark2);
            this.Controls.Add(this.textBoxRemark1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbRemark);
            this.Controls.Add(this.cbTerm);
            this.Controls.Add(this.lbTerm);
            this.Name = "EleCommonPage";
            this.InitDialogPage += new Brivelin.CyGUI.Base.CyInitDialogEventHandler(this.EleCommonPage_InitDialogPage);
            this.Load += new System.EventHandler(this.EleCommonPage_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }//end class.    
}
