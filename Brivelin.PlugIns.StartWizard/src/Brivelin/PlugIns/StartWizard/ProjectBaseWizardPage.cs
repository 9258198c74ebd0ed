/*
 * Collects project site, owner and planner details on a wizard page and moves them between its
 * controls and a ProjectDialogData. The constructor builds the controls and hooks every text box
 * and both salutation combos to the inherited OnWizardPageChanged handler, so any edit is reported
 * to the wizard. UpdateDialogData copies in one direction per call: from the controls to the data
 * with true, and from the data to the controls with false. The inherited updatingDialogData flag
 * guards each call. OnInitDialogPage sets the caption before handing over to the base class, and
 * Dispose releases the component container.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using App.Planning;
#endregion

namespace Brivelin.PlugIns.StartWizard
{
    /// <summary>
    /// Reads and writes its values through the inherited Data property, which must hold a
    /// ProjectDialogData for UpdateDialogData to do anything.
    /// </summary>
    public class ProjectBaseWizardPage : CyWizardPage
	{
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpProjectData;
        private System.Windows.Forms.Label lblCustomerName;
        private System.Windows.Forms.TextBox edtProjectStreet2;
        private System.Windows.Forms.Label lblCustomerStreet;
        private System.Windows.Forms.TextBox edtProjectStreet;
        private System.Windows.Forms.Label lblCustomerAddition;
        private System.Windows.Forms.Label lblCustomerLocation;
        private System.Windows.Forms.TextBox edtProjectName;
        private System.Windows.Forms.TextBox edtCustomerNumber;
        private System.Windows.Forms.Label lblCustomerNumber;
        private System.Windows.Forms.TextBox edtCustomerTown;
        private System.Windows.Forms.TextBox edtCustomerStreet2;
        private System.Windows.Forms.Label lblStreet1;
        private System.Windows.Forms.TextBox edtCustomerStreet1;
        private System.Windows.Forms.Label lblTown;
        private System.Windows.Forms.TextBox edtCustomerName;
        private System.Windows.Forms.GroupBox grpOwner;
        private System.Windows.Forms.Label lblSalutation;
        /// <summary>
        /// Owner salutation; its three items come from resource strings, and the text of the
        /// selected item is what gets stored as OwnerData.Title.
        /// </summary>
        private System.Windows.Forms.ComboBox cboOwner;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Panel panelLeft;
        /// <summary>
        /// Holds the planner fields; InitializeComponent renames it to grpPlaner and applies
        /// resources under that key, so its resource entries use that name rather than groupBox1.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboTitlePlanner;
        private System.Windows.Forms.TextBox edtPlannerName;
        private System.Windows.Forms.TextBox edtPlannerStreet;
        private System.Windows.Forms.TextBox edtPlannerStreet2;
        private System.Windows.Forms.TextBox edtPlannerTown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox edtProjectPostalCode;
        private System.Windows.Forms.TextBox edtPlannerPostalCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edtProjectTown;
        private System.Windows.Forms.TextBox edtCustomerPostalCode;

        #endregion

        #region Constructors

        /// <summary>
        /// The handlers are attached before SelectedIndex is set, so selecting the first salutation
        /// already raises a page change.
        /// </summary>
        public ProjectBaseWizardPage()
        {
            // Must run before any handler is attached, because every control field stays null
            // until InitializeComponent creates it.
            InitializeComponent();

            cboOwner.SelectedIndexChanged += new EventHandler(OnWizardPageChanged);
            cboOwner.SelectedIndex = 0;

            edtCustomerName.TextChanged += new EventHandler(OnWizardPageChanged);
            edtCustomerNumber.TextChanged += new EventHandler(OnWizardPageChanged);
            edtCustomerTown.TextChanged += new EventHandler(OnWizardPageChanged);
            edtCustomerStreet1.TextChanged += new EventHandler(OnWizardPageChanged);
            edtCustomerStreet2.TextChanged += new EventHandler(OnWizardPageChanged);
            edtCustomerPostalCode.TextChanged += new EventHandler(OnWizardPageChanged);
            edtProjectName.TextChanged += new EventHandler(OnWizardPageChanged);
            cboTitlePlanner.SelectedIndexChanged += new EventHandler(OnWizardPageChanged);
            // Index 0 exists because InitializeComponent adds three resource items to this combo.
            cboTitlePlanner.SelectedIndex = 0;

            edtPlannerName.TextChanged += new EventHandler(OnWizardPageChanged);
            edtPlannerStreet.TextChanged += new EventHandler(OnWizardPageChanged);
            edtPlannerStreet2.TextChanged += new EventHandler(OnWizardPageChanged);
            edtPlannerTown.TextChanged += new EventHandler(OnWizardPageChanged);
            edtPlannerPostalCode.TextChanged += new EventHandler(OnWizardPageChanged);
            // edtProjectName gets this handler twice, so every edit there raises
            // OnWizardPageChanged two times.
            edtProjectName.TextChanged += new EventHandler(OnWizardPageChanged);
            edtProjectStreet.TextChanged += new EventHandler(OnWizardPageChanged);
            edtProjectStreet2.TextChanged += new EventHandler(OnWizardPageChanged);
            edtProjectPostalCode.TextChanged += new EventHandler(OnWizardPageChanged);
            edtProjectTown.TextChanged += new EventHandler(OnWizardPageChanged);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// With true the control values are written into ProjectDialogData; with false the data is
        /// loaded into the controls.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Writing to the controls fires TextChanged; this flag keeps that from re-entering and
            // overwriting the data being loaded.
            if (updatingDialogData)
                return UpdateDialogDataResult.NothingChanged;

            // With any other kind of Data the method returns InvalidParameter before the flag is
            // set, leaving both the controls and the data untouched.
            ProjectDialogData projectBaseData = Data as ProjectDialogData;
            if (projectBaseData == null)
                return UpdateDialogDataResult.InvalidParameter;

            updatingDialogData = true;

            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                // The postal code boxes are neither saved nor loaded here, so their text stays
                // only on the page.
                projectBaseData.SideData.Name = edtProjectName.Text;
                projectBaseData.SideData.Street1 = edtProjectStreet.Text;
                projectBaseData.SideData.Street2 = edtProjectStreet2.Text;
                projectBaseData.SideData.Town = edtProjectTown.Text;
                // The customer number goes onto ProjectDialogData itself, not onto OwnerData like
                // the other owner fields.
                projectBaseData.CustomerNumber = edtCustomerNumber.Text;
                projectBaseData.OwnerData.Name = edtCustomerName.Text;
                projectBaseData.OwnerData.Street1 = edtCustomerStreet1.Text;
                projectBaseData.OwnerData.Street2 = edtCustomerStreet2.Text;
                projectBaseData.OwnerData.Town = edtCustomerTown.Text;
                // A salutation is always selected: the constructor selects the first item, and
                // loading selects it for a title that is not in the list.
                projectBaseData.OwnerData.Title = cboOwner.SelectedItem.ToString();
                projectBaseData.PlannerData.Name = edtPlannerName.Text;
                projectBaseData.PlannerData.Street1 = edtPlannerStreet.Text;
                projectBaseData.PlannerData.Street2 = edtPlannerStreet2.Text;
                projectBaseData.PlannerData.Town = edtPlannerTown.Text;
                projectBaseData.PlannerData.Title = cboTitlePlanner.SelectedItem.ToString();


                // NewValues tells the caller that data was written; loading reports Success
                // instead.
                result = UpdateDialogDataResult.NewValues;
            }
            else
            {
                edtProjectName.Text = projectBaseData.SideData.Name;
                edtProjectStreet.Text = projectBaseData.SideData.Street1;
                edtProjectStreet2.Text = projectBaseData.SideData.Street2;
                edtProjectTown.Text = projectBaseData.SideData.Town;
                edtCustomerNumber.Text = projectBaseData.CustomerNumber;
                edtCustomerName.Text = projectBaseData.OwnerData.Name;
                edtCustomerStreet1.Text = projectBaseData.OwnerData.Street1;
                edtCustomerStreet2.Text = projectBaseData.OwnerData.Street2;
                edtCustomerTown.Text = projectBaseData.OwnerData.Town;
                // A title that is not one of the combo items (none yet) selects the first one.
                cboOwner.SelectedIndex = Math.Max(0, cboOwner.Items.IndexOf(projectBaseData.OwnerData.Title ?? string.Empty));
                edtPlannerName.Text = projectBaseData.PlannerData.Name;
                edtPlannerStreet.Text = projectBaseData.PlannerData.Street1;
                edtPlannerStreet2.Text = projectBaseData.PlannerData.Street2;
                edtPlannerTown.Text = projectBaseData.PlannerData.Town;
                // Traced: a null planner title becomes an empty string, IndexOf returns -1 when no
                // item matches, and Math.Max(0, -1) selects index 0; a title equal to the third
                // item selects index 2.
                cboTitlePlanner.SelectedIndex = Math.Max(0, cboTitlePlanner.Items.IndexOf(projectBaseData.PlannerData.Title ?? string.Empty));
                result = UpdateDialogDataResult.Success;
            }

            // Cleared on both paths so the next call can run; the early returns above never touch
            // it.
            updatingDialogData = false;

            return result;
        }

        /// <summary>
        /// Runs when the wizard initialises the page; the caption needs Data and its
        /// DialogDataObjects list to be set by then.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // The caption template receives the number of dialog data objects as its only
            // argument.
            Text = string.Format(ResourceHelper.GetString("strBaseProjectWizardPageCaption"), Data.DialogDataObjects.Count);
            // The base handler runs only after Text has been replaced with the formatted caption.
            base.OnInitDialogPage(sender, e);
        }
        #endregion

        #region IDisposable Members


        /// <summary>
        /// Disposes the component container only on an explicit dispose, then always calls the base
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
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

        #endregion
        /// <summary>
        /// Creates the three group boxes for project, owner and planner and places them in
        /// panelLeft. The remaining control properties come from the ComponentResourceManager for
        /// this type. Both salutation combos are filled here with three resource strings each.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectBaseWizardPage));
            this.grpProjectData = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edtProjectPostalCode = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.edtProjectTown = new System.Windows.Forms.TextBox();
            this.edtProjectStreet2 = new System.Windows.Forms.TextBox();
            this.edtProjectStreet = new System.Windows.Forms.TextBox();
            this.edtProjectName = new System.Windows.Forms.TextBox();
            this.lblStreet1 = new System.Windows.Forms.Label();
            this.lblTown = new System.Windows.Forms.Label();
            this.lblCustomerName = new System.Windows.Forms.Label();
            this.lblCustomerStreet = new System.Windows.Forms.Label();
            this.lblCustomerAddition = new System.Windows.Forms.Label();
            this.lblCustomerLocation = new System.Windows.Forms.Label();
            this.edtCustomerNumber = new System.Windows.Forms.TextBox();
            this.lblCustomerNumber = new System.Windows.Forms.Label();
            this.edtCustomerTown = new System.Windows.Forms.TextBox();
            this.edtCustomerStreet2 = new System.Windows.Forms.TextBox();
            this.edtCustomerStreet1 = new System.Windows.Forms.TextBox();
            this.edtCustomerName = new System.Windows.Forms.TextBox();
            this.grpOwner = new System.Windows.Forms.GroupBox();
            this.edtCustomerPostalCode = new System.Windows.Forms.TextBox();
            this.lblSalutation = new System.Windows.Forms.Label();
            this.cboOwner = new System.Windows.Forms.ComboBox();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edtPlannerPostalCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboTitlePlanner = new System.Windows.Forms.ComboBox();
            this.edtPlannerName = new System.Windows.Forms.TextBox();
            this.edtPlannerStreet = new System.Windows.Forms.TextBox();
            this.edtPlannerStreet2 = new System.Windows.Forms.TextBox();
            this.edtPlannerTown = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.grpProjectData.SuspendLayout();
            this.grpOwner.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpProjectData
            // 
            this.grpProjectData.Controls.Add(this.label2);
            this.grpProjectData.Controls.Add(this.edtProjectPostalCode);
            this.grpProjectData.Controls.Add(this.lblName);
            this.grpProjectData.Controls.Add(this.edtProjectTown);
            this.grpProjectData.Controls.Add(this.edtProjectStreet2);
            this.grpProjectData.Controls.Add(this.edtProjectStreet);
            this.grpProjectData.Controls.Add(this.edtProjectName);
            this.grpProjectData.Controls.Add(this.lblStreet1);
            this.grpProjectData.Controls.Add(this.lblTown);
            resources.ApplyResources(this.grpProjectData, "grpProjectData");
            this.grpProjectData.Name = "grpProjectData";
            this.grpProjectData.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // edtProjectPostalCode
            // 
            resources.ApplyResources(this.edtProjectPostalCode, "edtProjectPostalCode");
            this.edtProjectPostalCode.Name = "edtProjectPostalCode";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // edtProjectTown
            // 
            resources.ApplyResources(this.edtProjectTown, "edtProjectTown");
            this.edtProjectTown.Name = "edtProjectTown";
            // 
            // edtProjectStreet2
            // 
            resources.ApplyResources(this.edtProjectStreet2, "edtProjectStreet2");
            this.edtProjectStreet2.Name = "edtProjectStreet2";
            // 
            // edtProjectStreet
            // 
            resources.ApplyResources(this.edtProjectStreet, "edtProjectStreet");
            this.edtProjectStreet.Name = "edtProjectStreet";
            // 
            // edtProjectName
            // 
            resources.ApplyResources(this.edtProjectName, "edtProjectName");
            this.edtProjectName.Name = "edtProjectName";
            // 
            // lblStreet1
            // 
            resources.ApplyResources(this.lblStreet1, "lblStreet1");
            this.lblStreet1.Name = "lblStreet1";
            // 
            // lblTown
            // 
            resources.ApplyResources(this.lblTown, "lblTown");
            this.lblTown.Name = "lblTown";
            // 
            // lblCustomerName
            // 
            resources.ApplyResources(this.lblCustomerName, "lblCustomerName");
            this.lblCustomerName.Name = "lblCustomerName";
            // 
            // lblCustomerStreet
            // 
            resources.ApplyResources(this.lblCustomerStreet, "lblCustomerStreet");
            this.lblCustomerStreet.Name = "lblCustomerStreet";
            // 
            // lblCustomerAddition
            // 
            resources.ApplyResources(this.lblCustomerAddition, "lblCustomerAddition");
            this.lblCustomerAddition.Name = "lblCustomerAddition";
            // 
            // lblCustomerLocation
            // 
            resources.ApplyResources(this.lblCustomerLocation, "lblCustomerLocation");
            this.lblCustomerLocation.Name = "lblCustomerLocation";
            // 
            // edtCustomerNumber
            // 
            resources.ApplyResources(this.edtCustomerNumber, "edtCustomerNumber");
            this.edtCustomerNumber.Name = "edtCustomerNumber";
            // 
            // lblCustomerNumber
            // 
            resources.ApplyResources(this.lblCustomerNumber, "lblCustomerNumber");
            this.lblCustomerNumber.Name = "lblCustomerNumber";
            // 
            // edtCustomerTown
            // 
            resources.ApplyResources(this.edtCustomerTown, "edtCustomerTown");
            this.edtCustomerTown.Name = "edtCustomerTown";
            // 
            // edtCustomerStreet2
            // 
            resources.ApplyResources(this.edtCustomerStreet2, "edtCustomerStreet2");
            this.edtCustomerStreet2.Name = "edtCustomerStreet2";
            // 
            // edtCustomerStreet1
            // 
            resources.ApplyResources(this.edtCustomerStreet1, "edtCustomerStreet1");
            this.edtCustomerStreet1.Name = "edtCustomerStreet1";
            // 
            // edtCustomerName
            // 
            resources.ApplyResources(this.edtCustomerName, "edtCustomerName");
            this.edtCustomerName.Name = "edtCustomerName";
            // 
            // grpOwner
            // 
            this.grpOwner.Controls.Add(this.edtCustomerPostalCode);
            this.grpOwner.Controls.Add(this.lblSalutation);
            this.grpOwner.Controls.Add(this.cboOwner);
            this.grpOwner.Controls.Add(this.edtCustomerNumber);
            this.grpOwner.Controls.Add(this.edtCustomerName);
            this.grpOwner.Controls.Add(this.edtCustomerStreet1);
            this.grpOwner.Controls.Add(this.edtCustomerStreet2);
            this.grpOwner.Controls.Add(this.edtCustomerTown);
            this.grpOwner.Controls.Add(this.lblCustomerNumber);
            this.grpOwner.Controls.Add(this.lblCustomerName);
            this.grpOwner.Controls.Add(this.lblCustomerStreet);
            this.grpOwner.Controls.Add(this.lblCustomerAddition);
            this.grpOwner.Controls.Add(this.lblCustomerLocation);
            resources.ApplyResources(this.grpOwner, "grpOwner");
            this.grpOwner.Name = "grpOwner";
            this.grpOwner.TabStop = false;
            // 
            // edtCustomerPostalCode
            // 
            resources.ApplyResources(this.edtCustomerPostalCode, "edtCustomerPostalCode");
            this.edtCustomerPostalCode.Name = "edtCustomerPostalCode";
            // 
            // lblSalutation
            // 
            resources.ApplyResources(this.lblSalutation, "lblSalutation");
            this.lblSalutation.Name = "lblSalutation";
            // 
            // cboOwner
            // 
            this.cboOwner.FormattingEnabled = true;
            this.cboOwner.Items.AddRange(new object[] {
            resources.GetString("cboOwner.Items"),
            resources.GetString("cboOwner.Items1"),
            resources.GetString("cboOwner.Items2")});
            resources.ApplyResources(this.cboOwner, "cboOwner");
            this.cboOwner.Name = "cboOwner";
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.Transparent;
            this.panelLeft.Controls.Add(this.groupBox1);
            this.panelLeft.Controls.Add(this.grpOwner);
            this.panelLeft.Controls.Add(this.grpProjectData);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edtPlannerPostalCode);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cboTitlePlanner);
            this.groupBox1.Controls.Add(this.edtPlannerName);
            this.groupBox1.Controls.Add(this.edtPlannerStreet);
            this.groupBox1.Controls.Add(this.edtPlannerStreet2);
            this.groupBox1.Controls.Add(this.edtPlannerTown);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox1, "grpPlaner");
            this.groupBox1.Name = "grpPlaner";
            this.groupBox1.TabStop = false;
            // 
            // edtPlannerPostalCode
            // 
            resources.ApplyResources(this.edtPlannerPostalCode, "edtPlannerPostalCode");
            this.edtPlannerPostalCode.Name = "edtPlannerPostalCode";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboTitlePlanner
            // 
            this.cboTitlePlanner.FormattingEnabled = true;
            this.cboTitlePlanner.Items.AddRange(new object[] {
            resources.GetString("cboTitlePlanner.Items"),
            resources.GetString("cboTitlePlanner.Items1"),
            resources.GetString("cboTitlePlanner.Items2")});
            resources.ApplyResources(this.cboTitlePlanner, "cboTitlePlanner");
            this.cboTitlePlanner.Name = "cboTitlePlanner";
            // 
            // edtPlannerName
            // 
            resources.ApplyResources(this.edtPlannerName, "edtPlannerName");
            this.edtPlannerName.Name = "edtPlannerName";
            // 
            // edtPlannerStreet
            // 
            resources.ApplyResources(this.edtPlannerStreet, "edtPlannerStreet");
            this.edtPlannerStreet.Name = "edtPlannerStreet";
            // 
            // edtPlannerStreet2
            // 
            resources.ApplyResources(this.edtPlannerStreet2, "edtPlannerStreet2");
            this.edtPlannerStreet2.Name = "edtPlannerStreet2";
            // 
            // edtPlannerTown
            // 
            resources.ApplyResources(this.edtPlannerTown, "edtPlannerTown");
            this.edtPlannerTown.Name = "edtPlannerTown";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ProjectBaseWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(210)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.panelLeft);
            this.Name = "ProjectBaseWizardPage";
            this.grpProjectData.ResumeLayout(false);
            this.grpProjectData.PerformLayout();
            this.grpOwner.ResumeLayout(false);
            this.grpOwner.PerformLayout();
            this.panelLeft.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
