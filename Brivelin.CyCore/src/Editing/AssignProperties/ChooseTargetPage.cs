/*
 * Wizard page on which the user picks the objects to receive CAD properties: an option set of four
 * target types, a foil list box, a Select Objects button, and a panel that a provider can fill
 * with extra options. UpdateDialogData copies values between the page's ChooseTargetData and these
 * controls, in the direction its flag selects, and enables the list box and button to match the
 * target type. When the wizard finishes with OK, the page accepts at once if objects were already
 * picked; otherwise it asks the data to collect targets and warns when none are found.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyCore.Editing.AssignProperties;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Editing.AssignProperties
{
    /// <summary>
    /// This is a <see cref="CyWizardPage">wizard page</see> from where the user
    /// chooses the target objects for which he wants to assign/change the CAD properties. 
    /// </summary>
    public class ChooseTargetPage : CyWizardPage
    {
        private IContainer components = null;
        private Label lblDescription;
        private UltraOptionSet optChooseTarget;
        private FoilSelectionListBox foilSelectionListBox;
        private Button btnSelectObjects;
        private Panel optionsPanel;

        /// <summary>
        /// Creates a new instance of the class ChooseTargetPage.
        /// </summary>
        public ChooseTargetPage()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // These handlers are subscribed after InitializeComponent, so values applied during
            // setup do not reach OnWizardPageChanged.
            optChooseTarget.ValueChanged += OnWizardPageChanged;
            foilSelectionListBox.FoilSelectionChanged += OnWizardPageChanged;
        }

        /// <summary>
        /// Forces the page to load its options control.
        /// </summary>
        /// <param name="sender"><b>not used</b></param>
        /// <param name="e">Provides information about calling the event.</param>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            base.OnInitDialogPage(sender, e);
            // Data may be null or of another type, and OptionsData may be null; in both cases no
            // options control is added.
            ChooseTargetData pageData = Data as ChooseTargetData;
            if (pageData == null || pageData.OptionsData == null)
            {
                return;
            }
            // An options control is added only when OptionsData's parent implements
            // IChooseTargetOptionsProvider; the provider builds it from the same OptionsData.
            IChooseTargetOptionsProvider provider = pageData.OptionsData.Parent as IChooseTargetOptionsProvider;
            if (provider != null)
            {
                optionsPanel.Controls.Add(provider.CreateOptionsControl(pageData.OptionsData));
            }
        }

        /// <summary>
        /// Standard implementation of the UpdateDialogData method to be overridden for own implementations
        /// </summary>
        /// <param name="updateDialogData">
        /// True if Data must be updated from the Controls of this WizardPage
        /// </param>
        /// <returns>A value indicating what has been updated.</returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Re-entrancy guard: filling the controls below raises ValueChanged and
            // FoilSelectionChanged, and while the flag is set any nested call returns Nothing
            // without touching data or controls.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Nothing;
            }
            ChooseTargetData chooseTargetData = Data as ChooseTargetData;
            if (chooseTargetData == null)
            {
                // Without ChooseTargetData there is nothing to read or fill, so the page reports
                // Error.
                return UpdateDialogDataResult.Error;
            }
            updatingDialogData = true;
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                // The option items carry DataValue 0 to 3, which are cast directly to the enum;
                // the item with DataValue 2 becomes the ChooseTargetType member whose value is 2.
                chooseTargetData.TargetType = (ChooseTargetData.ChooseTargetType)optChooseTarget.Value;
                result = UpdateDialogDataResult.DataFilled;
            }
            else
            {
                foilSelectionListBox.FoilSelection = chooseTargetData.FoilSelection;
                optChooseTarget.Value = (Int32)chooseTargetData.TargetType;
                result = UpdateDialogDataResult.ControlsFilled;
            }
            updatingDialogData = false;
            // This runs after both branches, so it uses the TargetType just read from the controls
            // or just shown in them. ChosenFoils enables only the list box, SelectObjects only the
            // button, and any other type disables both.
            foilSelectionListBox.Enabled = chooseTargetData.TargetType == ChooseTargetData.ChooseTargetType.ChosenFoils;
            btnSelectObjects.Enabled = chooseTargetData.TargetType == ChooseTargetData.ChooseTargetType.SelectObjects;
            return result;
        }

        protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
        {
            // Only an OK result is validated; any other result goes straight to the base handler.
            if (e.Result == System.Windows.Forms.DialogResult.OK)
            {
                ChooseTargetData chooseTargetData = Data as ChooseTargetData;
                if (chooseTargetData != null)
                {
                    if (chooseTargetData.UtilizeAvailableTargetObjects)
                    {
                        // Targets were already picked through the Select Objects button, so no
                        // collection is attempted.
                        e.Cancel = false;
                        return;
                    }
                    else if (!chooseTargetData.CollectTargetObjects())
                    {
                        // The message differs: SelectObjects means the picked objects were not
                        // valid, while any other type means the chosen scope held no targets.
                        string msg;
                        if (chooseTargetData.TargetType == ChooseTargetData.ChooseTargetType.SelectObjects)
                        {
                            msg = ResourceHelper.GetString("msgNoValidTargetObjects");
                        }
                        else
                        {
                            msg = ResourceHelper.GetString("msgNoTargetObjectsInScope");
                        }
                        string caption = ParentForm == null ? String.Empty : ParentForm.Text;
                        MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // Marks the data as not validated; e.Cancel is not changed in this branch.
                        chooseTargetData.Validated = false;
                    }
                }
            }
            base.OnFinishingDialogPage(sender, e);
        }

        /// <summary>
        /// Handels the 'Click' event of the 'Select Objects' button by closing the wizard, 
        /// so that the user can select the target objects.
        /// </summary>
        /// <param name="sender"><b>Not used.</b></param>
        /// <param name="e"><b>Not used.</b></param>
        private void OnButtonSelectObjectsClick(object sender, EventArgs e)
        {
            ChooseTargetData chooseTargetData = Data as ChooseTargetData;
            if (chooseTargetData != null)
            {
                // With this flag set, OnFinishingDialogPage accepts an OK result without
                // collecting targets.
                chooseTargetData.UtilizeAvailableTargetObjects = true;
                CyWizard wizard = ParentForm as CyWizard;
                if (wizard != null)
                {
                    // DialogResult is set before Close so the wizard ends with OK rather than a
                    // cancel result.
                    wizard.DialogResult = System.Windows.Forms.DialogResult.OK;
                    wizard.Close();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChooseTargetPage));
            ValueListItem valueListItem1 = new ValueListItem();
            ValueListItem valueListItem2 = new ValueListItem();
            ValueListItem valueListItem3 = new ValueListItem();
            ValueListItem valueListItem4 = new ValueListItem();
            lblDescription = new Label();
            optChooseTarget = new UltraOptionSet();
            btnSelectObjects = new Button();
            optionsPanel = new Panel();
            foilSelectionListBox = new FoilSelectionListBox();
            ((ISupportInitialize)optChooseTarget).BeginInit();
            SuspendLayout();
            // lblDescription
            resources.ApplyResources(lblDescription, "lblDescription");
            lblDescription.Name = "lblDescription";
            // optChooseTarget
            optChooseTarget.BorderStyle = UIElementBorderStyle.None;
            valueListItem1.DataValue = 0;
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = 1;
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem3.DataValue = 2;
            resources.ApplyResources(valueListItem3, "valueListItem3");
            valueListItem4.DataValue = 3;
            resources.ApplyResources(valueListItem4, "valueListItem4");
            optChooseTarget.Items.AddRange(new ValueListItem[] {
                valueListItem1,
                valueListItem2,
                valueListItem3,
                valueListItem4});
            optChooseTarget.ItemSpacingVertical = 4;
            resources.ApplyResources(optChooseTarget, "optChooseTarget");
            optChooseTarget.Name = "optChooseTarget";
            optChooseTarget.TextIndentation = 2;
            // btnSelectObjects
            resources.ApplyResources(btnSelectObjects, "btnSelectObjects");
            btnSelectObjects.Name = "btnSelectObjects";
            btnSelectObjects.UseVisualStyleBackColor = true;
            btnSelectObjects.Click += OnButtonSelectObjectsClick;
            // optionsPanel
            resources.ApplyResources(optionsPanel, "optionsPanel");
            optionsPanel.Name = "optionsPanel";
            // foilSelectionListBox
            foilSelectionListBox.CheckOnClick = true;
            foilSelectionListBox.FormattingEnabled = true;
            resources.ApplyResources(foilSelectionListBox, "foilSelectionListBox");
            foilSelectionListBox.Name = "foilSelectionListBox";
            // ChooseTargetPage
            Controls.Add(optionsPanel);
            Controls.Add(btnSelectObjects);
            Controls.Add(foilSelectionListBox);
            Controls.Add(optChooseTarget);
            Controls.Add(lblDescription);
            resources.ApplyResources(this, "$this");
            Name = "ChooseTargetPage";
            ((ISupportInitialize)optChooseTarget).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
