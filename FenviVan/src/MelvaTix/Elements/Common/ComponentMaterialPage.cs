/*
 * Property page that edits a component's manual-material flag through a checkbox and shows its
 * materials and texture transform. The page can be built with its controls at once, or
 * pre-initialized with only its size and title, with PostInitialize building the controls later.
 * UpdateDialogData copies the flag from the checkbox to the data or back, and in both cases
 * refreshes the checkbox caption. The InitDialogPage handler fills the material selector and
 * texture editor from the same data object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace FenviVan.MelvaTix.Elements.Common
{
    public partial class ComponentMaterialPage : CyUserDialogPage
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkManuel;
        private Label lblMaterial;
        private TextureTransformSelector matTexturetransformer;
        private AECMaterialSelector matSelector;
        private Container components = null;


        public ComponentMaterialPage()
            : this(false)
        { }

        // we need to preinitialize the page without instantiating the controls now
        public ComponentMaterialPage(bool preInitialize)
        {
            // In this branch the controls stay null until PostInitialize runs, so the page can
            // report its size and title without them.
            if (preInitialize)
            {
                preInitialized = true;

                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(GetType());
                this.preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
                this.preInitText = resources.GetString("$this.Text");
            }
            else
            {
                this.InitializeComponent();
            }
        }

        protected override
        void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Follows Data to its beam properties, then to the parent beam and then to its 3D tool,
        /// and gives null if any link is missing or of another type.
        /// </summary>
        private FenviVan.MelvaTix.Elements.BeamTools.ToolBeamBase multiTool
        {
            get
            {
                 FenviVan.MelvaTix.Elements.Beams.BaseNcBeamProperties properties=this.Data as FenviVan.MelvaTix.Elements.Beams.BaseNcBeamProperties;
                 if(properties==null)
                    return null;

                 FenviVan.MelvaTix.Elements.BaseNcBeam bBeam=properties.Parent as FenviVan.MelvaTix.Elements.BaseNcBeam;
                 if(bBeam==null)
                    return null;
                 return bBeam.multiTool3D as FenviVan.MelvaTix.Elements.BeamTools.ToolBeamBase;
            }
        }

        private void SendCursorChange(Keys inKey)
        {
            FenviVan.MelvaTix.Elements.BeamTools.ToolBeamBase tbase=this.multiTool;
            if(tbase==null)
                return;
            // F5 always redraws the cursor, while any other key redraws it only when
            // ChangeCursorStyle reports a change.
            if(inKey == Keys.F5)
                tbase.ShowCursorInAllViews();
            else
                if (tbase.ChangeCursorStyle(inKey))
                    tbase.ShowCursorInAllViews();
        }
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // This refuses a call while a refresh is writing the checkbox, because that refresh
            // sets updatingDialogData until it finishes.
            if (this.updatingDialogData)
                return UpdateDialogDataResult.ReturnWithError;

            ComponentBaseProperties data = this.Data as ComponentBaseProperties;
            if (data == null)
                return UpdateDialogDataResult.NullData;

            UpdateDialogDataResult result;

            if (updateDialogData)
            {
                // Checking the box sets only the material bit, and unchecking it clears only that
                // bit, so geometrical|material becomes geometrical; a status already at none is
                // left alone.
                if (chkManuel.Checked)
                    data.ManuelStatus |= (int) ComponentManuelFlags.material;
                else if(data.ManuelStatus != (int) ComponentManuelFlags.none)
                {
                    int status = data.ManuelStatus;
                    FlagSet.RemoveFlag(ref status, (int) ComponentManuelFlags.material);
                    data.ManuelStatus = status;
                }

                result = UpdateDialogDataResult.Success;
            }
            else
            {
                // The guard is raised before the checkbox is set and is lowered only after
                // UpdateTextFields has run.
                updatingDialogData = true;
                chkManuel.Checked = (FlagSet.AnyFlagsSet(data.ManuelStatus, (int) ComponentManuelFlags.material));

                result = UpdateDialogDataResult.Refreshed;
            }

            // The caption follows the checkbox in both directions, so it also matches data that
            // has just been loaded.
            UpdateTextFields();

            updatingDialogData = false;

            return result;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentMaterialPage));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkManuel = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.matTexturetransformer = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.matSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkManuel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkManuel
            // 
            resources.ApplyResources(this.chkManuel, "chkManuel");
            this.chkManuel.Name = "chkManuel";
            // 
            // lblMaterial
            // 
            resources.ApplyResources(this.lblMaterial, "lblMaterial");
            this.lblMaterial.Name = "lblMaterial";
            // 
            // matTexturetransformer
            // 
            resources.ApplyResources(this.matTexturetransformer, "matTexturetransformer");
            this.matTexturetransformer.Name = "matTexturetransformer";
            this.matTexturetransformer.TextureTransform = null;
            // 
            // matSelector
            // 
            resources.ApplyResources(this.matSelector, "matSelector");
            this.matSelector.Name = "matSelector";
            // 
            // ComponentMaterialPage
            // 
            this.Controls.Add(this.lblMaterial);
            this.Controls.Add(this.matTexturetransformer);
            this.Controls.Add(this.matSelector);
            this.Controls.Add(this.groupBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "ComponentMaterialPage";
            this.Load += new System.EventHandler(this.ComponentMaterialPage_Load);
            this.InitDialogPage += new CyInitDialogEventHandler(this.ComponentMaterialPage_InitDialogPage);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.matSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Builds the controls that the pre-initializing constructor left out.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializeComponent();
        }


        private void UpdateTextFields()
        {
            if (chkManuel.Checked)
                chkManuel.Text = ResourceHelper.GetString("strMaterialManuel1");
            else
                chkManuel.Text = ResourceHelper.GetString("strMaterialManuel2");
        }


        // event handler
        private void ComponentMaterialPage_Load(object sender,EventArgs e)
        {
        }

        private void ComponentMaterialPage_InitDialogPage(object sender, CyInitDialogEventArgs args)
        {
            ComponentBaseProperties data = this.Data as ComponentBaseProperties;
            if (data != null)
            {
                // With no materials the selector is left untouched; otherwise selection starts at
                // the first material.
                if(data.Materials.Count>0)
                    matSelector.InitializeSelection(data.Materials, 0);
                matTexturetransformer.TextureTransform = data.TextureTransform;
            }
        }
    }
}
