/*
 * Shows and edits one casement taken from CasementProperties dialog data. The controls are built
 * either at once or only after PostInitialize, depending on the constructor flag. OnInitDialogPage
 * fills the type label and the profile list from the casement's parent and passes the casement to
 * the three editor controls. UpdateDialogData then moves the name, profile, depth offset and
 * overlap between the controls and the casement, in either direction. Both directions rely on
 * combo index i standing for the parent's Profiles[i].
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC.Controls.OpeningConstruction;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyGUI.Base;

#endregion

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
    public class CasementPropertiesPage : CyUserDialogPage
    {
        private System.Windows.Forms.TextBox txtCasementName;
        private System.Windows.Forms.Label lblCasementName;
        private System.Windows.Forms.Label lblCasementProfile;
        private System.Windows.Forms.ComboBox cboCasementProfile;
        /// <summary>
        /// These three editors get the casement in OnInitDialogPage, and UpdateDialogData never
        /// touches them.
        /// </summary>
        private Brivelin.CyAEC.Controls.OpeningConstruction.CasementFillingEditor fillingEditor;
        private Brivelin.CyAEC.Controls.OpeningConstruction.CasementTypeEditor typeEditor;
        private Brivelin.CyAEC.Controls.OpeningConstruction.CasementParameterEditor parameterEditor;
        private System.Windows.Forms.Label lblCasementTypeValue;
        private System.Windows.Forms.Label lblCasementType;
        private System.Windows.Forms.Label lblDepthOffset;
        private Brivelin.CyGUI.Controls.NumericEditor numOverlap;
        private Brivelin.CyGUI.Controls.NumericEditor numDepthOffset;
        private System.Windows.Forms.Label lblOverlap;
        private System.Windows.Forms.Button btnEditBars;

        private readonly IContainer components;

        public CasementPropertiesPage() 
            : this(false)
        {
        }
        
        /// <summary>
        /// With preInitialize true no controls exist yet: only the page size and title are read
        /// from resources, and PostInitialize must build the controls before any other member uses
        /// them.
        /// </summary>
        public CasementPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                base.preInitialized = true;
                System.Resources.ResourceManager defResLoader = new System.Resources.ResourceManager(typeof(CasementPropertiesPage));
                this.preInitSize = (System.Drawing.Size) defResLoader.GetObject("$this.Size");
                this.preInitText = defResLoader.GetString("$this.Text");
            }
            else
            {
                this.InitializeComponent();
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the controls for a page created with preInitialize true, after the base
        /// post-initialization has run.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializeComponent();
        }
        
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            CasementProperties data = base.Data as CasementProperties;
            if (data != null && data.Casement != null)
            {
                this.lblCasementTypeValue.Text = data.Casement.GetTypeName();
                
                if (data.Casement.Parent != null)
                {
                    // Add profiles of parent.
                    cboCasementProfile.Enabled = true;

                    // Items are added in the order of the parent's Profiles, which is what lets
                    // UpdateDialogData use SelectedIndex as an index into that list.
                    foreach (Profile profile in data.Casement.Parent.Profiles)
                    {
                        cboCasementProfile.Items.Add(profile.Name);
                    }
                }
                else
                {
                    // Without a parent there is nothing to choose from, so the combo stays empty
                    // and disabled.
                    cboCasementProfile.Enabled = false;
                }

                this.parameterEditor.Casement = data.Casement;
                this.typeEditor.Casement = data.Casement;
                this.fillingEditor.Casement = data.Casement;
            }

            base.OnInitDialogPage(sender, e);
        }
        
        /// <summary>
        /// With updateDialogData true the control values are written into the casement and
        /// ChangesSaved is returned. With false the casement fills the controls and ChangesApplied
        /// is returned. A call made while another is still running, for example from a control
        /// event raised by setting values below, returns CallerSkipped.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.CallerSkipped;
            }

            // Convert generic dialog data to more specific type.
            CasementProperties data = base.Data as CasementProperties;
            if (data == null)
            {
                return UpdateDialogDataResult.DataInvalid;
            }

            updatingDialogData = true;

            try
            {
                if (updateDialogData)
                {
                    // Interpret values of GUI elements as object properties.
                    data.Casement.Name = this.txtCasementName.Text;

                    // The profile changes only for a selection that is valid in the parent's list;
                    // SelectedIndex -1 or a missing parent leaves the casement's profile as it
                    // was.
                    if (data.Casement.Parent != null
                       && this.cboCasementProfile.SelectedIndex >= 0
                       && this.cboCasementProfile.SelectedIndex < data.Casement.Parent.Profiles.Count)
                    {
                        data.Casement.SetProfile(data.Casement.Parent.Profiles[this.cboCasementProfile.SelectedIndex]);
                    }

                    data.Casement.DepthOffset = this.numDepthOffset.Value;
                    data.Casement.Overlap = this.numOverlap.Value;

                    return UpdateDialogDataResult.ChangesSaved;
                }
                else
                {
                    // Interpret dialog data as type of validated dialog data.
                    this.txtCasementName.Text = data.Casement.Name;

                    int profileIndex = -1;
                    if (data.Casement.Parent != null)
                    {
                        profileIndex = data.Casement.Parent.Profiles.IndexOfReference(data.Casement.Profile);
                    }

                    // A profile not found in the list falls back to the first entry, so -1 with
                    // three items becomes 0, while an empty list keeps -1 and clears the
                    // selection.
                    if (profileIndex < 0 || profileIndex >= this.cboCasementProfile.Items.Count)
                    {
                        profileIndex = this.cboCasementProfile.Items.Count > 0 ? 0 : -1;
                    }

                    cboCasementProfile.SelectedIndex = profileIndex;
                    numDepthOffset.Value = data.Casement.DepthOffset;
                    numOverlap.Value = data.Casement.Overlap;

                    return UpdateDialogDataResult.ChangesApplied;
                }
            }
            finally
            {
                // Reset in finally so that an exception while copying doesn't leave every later
                // call returning CallerSkipped.
                updatingDialogData = false;
            }
        }
        
        /// <summary>
        /// Creates the controls and applies localized text and layout from resources; the depth
        /// offset is limited to -1..1 and the overlap to at most 1, both as factors.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CasementPropertiesPage));
            this.txtCasementName = new System.Windows.Forms.TextBox();
            this.lblCasementName = new System.Windows.Forms.Label();
            this.lblCasementProfile = new System.Windows.Forms.Label();
            this.cboCasementProfile = new System.Windows.Forms.ComboBox();
            this.fillingEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementFillingEditor();
            this.typeEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementTypeEditor();
            this.parameterEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementParameterEditor();
            this.lblCasementTypeValue = new System.Windows.Forms.Label();
            this.lblCasementType = new System.Windows.Forms.Label();
            this.lblDepthOffset = new System.Windows.Forms.Label();
            this.numOverlap = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numDepthOffset = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblOverlap = new System.Windows.Forms.Label();
            this.btnEditBars = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numOverlap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepthOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // txtCasementName
            // 
            resources.ApplyResources(this.txtCasementName, "txtCasementName");
            this.txtCasementName.Name = "txtCasementName";
            // 
            // lblCasementName
            // 
            resources.ApplyResources(this.lblCasementName, "lblCasementName");
            this.lblCasementName.Name = "lblCasementName";
            // 
            // lblCasementProfile
            // 
            resources.ApplyResources(this.lblCasementProfile, "lblCasementProfile");
            this.lblCasementProfile.Name = "lblCasementProfile";
            // 
            // cboCasementProfile
            // 
            this.cboCasementProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCasementProfile.FormattingEnabled = true;
            resources.ApplyResources(this.cboCasementProfile, "cboCasementProfile");
            this.cboCasementProfile.Name = "cboCasementProfile";
            // 
            // fillingEditor
            // 
            resources.ApplyResources(this.fillingEditor, "fillingEditor");
            this.fillingEditor.Name = "fillingEditor";
            // 
            // typeEditor
            // 
            resources.ApplyResources(this.typeEditor, "typeEditor");
            this.typeEditor.Name = "typeEditor";
            // 
            // parameterEditor
            // 
            resources.ApplyResources(this.parameterEditor, "parameterEditor");
            this.parameterEditor.Name = "parameterEditor";
            // 
            // lblCasementTypeValue
            // 
            resources.ApplyResources(this.lblCasementTypeValue, "lblCasementTypeValue");
            this.lblCasementTypeValue.Name = "lblCasementTypeValue";
            // 
            // lblCasementType
            // 
            resources.ApplyResources(this.lblCasementType, "lblCasementType");
            this.lblCasementType.Name = "lblCasementType";
            // 
            // lblDepthOffset
            // 
            resources.ApplyResources(this.lblDepthOffset, "lblDepthOffset");
            this.lblDepthOffset.Name = "lblDepthOffset";
            // 
            // numOverlap
            // 
            this.numOverlap.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numOverlap, "numOverlap");
            this.numOverlap.MaxValue = 1D;
            this.numOverlap.Name = "numOverlap";
            this.numOverlap.Value = 1D;
            this.numOverlap.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Factor;
            // 
            // numDepthOffset
            // 
            this.numDepthOffset.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numDepthOffset, "numDepthOffset");
            this.numDepthOffset.MaxValue = 1D;
            this.numDepthOffset.MinValue = -1D;
            this.numDepthOffset.Name = "numDepthOffset";
            this.numDepthOffset.Value = 1D;
            this.numDepthOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Factor;
            // 
            // lblOverlap
            // 
            resources.ApplyResources(this.lblOverlap, "lblOverlap");
            this.lblOverlap.Name = "lblOverlap";
            // 
            // btnEditBars
            // 
            resources.ApplyResources(this.btnEditBars, "btnEditBars");
            this.btnEditBars.Name = "btnEditBars";
            this.btnEditBars.UseVisualStyleBackColor = true;
            this.btnEditBars.Click += new System.EventHandler(this.BtnEditBarsOnClick);
            // 
            // CasementPropertiesPage
            // 
            this.Controls.Add(this.btnEditBars);
            this.Controls.Add(this.txtCasementName);
            this.Controls.Add(this.lblCasementName);
            this.Controls.Add(this.lblCasementProfile);
            this.Controls.Add(this.cboCasementProfile);
            this.Controls.Add(this.fillingEditor);
            this.Controls.Add(this.typeEditor);
            this.Controls.Add(this.parameterEditor);
            this.Controls.Add(this.lblCasementTypeValue);
            this.Controls.Add(this.lblCasementType);
            this.Controls.Add(this.lblDepthOffset);
            this.Controls.Add(this.numOverlap);
            this.Controls.Add(this.numDepthOffset);
            this.Controls.Add(this.lblOverlap);
            this.Name = "CasementPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numOverlap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepthOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Without casement data nothing happens; otherwise the bar editor opens modally, owned by
        /// the page's form, on data built from the bar arrangement of the casement's filling.
        /// </summary>
        private void BtnEditBarsOnClick(object sender, EventArgs e)
        {
            CasementProperties data = base.Data as CasementProperties;
            if (data == null || data.Casement == null)
            {
                return;
            }

            BarArrangementData barArrangementData = new BarArrangementData(data.Casement.Filling.BarArrangement);
            BarEditorDialog barEditorDialog = new BarEditorDialog();
            barEditorDialog.ShowDialog(this.ParentForm, barArrangementData);
        }
    }
}
