/*
 * Dialog page that shows an element's type name and lets the user pick its profile from the
 * Profiles of the element's parent's parent. The controls are built at once or, when
 * pre-initialized, only after PostInitialize. OnInitDialogPage fills the profile combo in list
 * order, so combo index i stands for Profiles[i]. UpdateDialogData uses that match to copy the
 * selection in either direction, and a flag guards it against nested calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
    public class ElementPropertiesPage : CyUserDialogPage
    {
        private System.Windows.Forms.Label lblElementTypeValue;
        private System.Windows.Forms.Label lblElementType;
        private System.Windows.Forms.Label lblElementProfile;
        private System.Windows.Forms.ComboBox cboElementProfile;

        private IContainer components;

        public ElementPropertiesPage() 
            : this(false)
        {
        }
        
        /// <summary>
        /// With preInitialize true only the page size and title are read from resources; the
        /// controls don't exist until PostInitialize builds them.
        /// </summary>
        public ElementPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                base.preInitialized = true;
                System.Resources.ResourceManager defResLoader = new System.Resources.ResourceManager(typeof(ElementPropertiesPage));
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
        
        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializeComponent();
        }
        
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            ElementProperties data = base.Data as ElementProperties;
            if (data != null)
            {
                lblElementTypeValue.Text = data.ElementTypeName;

                // The profile list lives two levels up; if the element or either parent is
                // missing, the combo stays empty and disabled.
                if (data.Element != null && data.Element.Parent != null && data.Element.Parent.Parent != null)
                {
                    // Add profiles of parent.
                    cboElementProfile.Enabled = true;

                    foreach (Profile profile in data.Element.Parent.Parent.Profiles)
                    {
                        cboElementProfile.Items.Add(profile.Name);
                    }
                }
                else
                {
                    cboElementProfile.Enabled = false;
                }
            }

            base.OnInitDialogPage(sender, e);
        }
        
        /// <summary>
        /// With updateDialogData true the selection is written to the element and ChangesSaved is
        /// returned. With false the element's profile is selected and ChangesApplied is returned. A
        /// call arriving while another is running returns CallerSkipped.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.CallerSkipped;
            }

            // Convert generic dialog data to more specific type.
            ElementProperties data = base.Data as ElementProperties;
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
                    if (data.Element.Parent != null && data.Element.Parent.Parent != null
                       && this.cboElementProfile.SelectedIndex >= 0
                       && this.cboElementProfile.SelectedIndex < data.Element.Parent.Parent.Profiles.Count)
                    {
                        // Reached only with both parents present and a selection inside the list;
                        // otherwise, for example with SelectedIndex -1, the profile is left
                        // unchanged.
                        data.Element.SetProfile(data.Element.Parent.Parent.Profiles[this.cboElementProfile.SelectedIndex]);
                    }

                    return UpdateDialogDataResult.ChangesSaved;
                }
                else
                {
                    int profileIndex = -1;
                    if (data.Element.Parent != null && data.Element.Parent.Parent != null)
                    {
                        profileIndex = data.Element.Parent.Parent.Profiles.IndexOfReference(data.Element.Profile);
                    }

                    // An unknown profile falls back to the first entry, or to -1 when the combo is
                    // empty, which clears the selection.
                    if (profileIndex < 0 || profileIndex >= this.cboElementProfile.Items.Count)
                    {
                        profileIndex = this.cboElementProfile.Items.Count > 0 ? 0 : -1;
                    }

                    cboElementProfile.SelectedIndex = profileIndex;

                    return UpdateDialogDataResult.ChangesApplied;
                }
            }
            finally
            {
                // Reset in finally so that an exception can't leave later calls returning
                // CallerSkipped.
                updatingDialogData = false;
            }
        }

        /// <summary>
        /// Creates the type labels and a drop-down-list profile combo, then applies localized text
        /// and layout from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertiesPage));
            this.lblElementTypeValue = new System.Windows.Forms.Label();
            this.lblElementType = new System.Windows.Forms.Label();
            this.lblElementProfile = new System.Windows.Forms.Label();
            this.cboElementProfile = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblElementTypeValue
            // 
            resources.ApplyResources(this.lblElementTypeValue, "lblElementTypeValue");
            this.lblElementTypeValue.Name = "lblElementTypeValue";
            // 
            // lblElementType
            // 
            resources.ApplyResources(this.lblElementType, "lblElementType");
            this.lblElementType.Name = "lblElementType";
            // 
            // lblElementProfile
            // 
            resources.ApplyResources(this.lblElementProfile, "lblElementProfile");
            this.lblElementProfile.Name = "lblElementProfile";
            // 
            // cboElementProfile
            // 
            this.cboElementProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboElementProfile.FormattingEnabled = true;
            resources.ApplyResources(this.cboElementProfile, "cboElementProfile");
            this.cboElementProfile.Name = "cboElementProfile";
            // 
            // ElementPropertiesPage
            // 
            this.Controls.Add(this.lblElementProfile);
            this.Controls.Add(this.cboElementProfile);
            this.Controls.Add(this.lblElementTypeValue);
            this.Controls.Add(this.lblElementType);
            this.Name = "ElementPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
