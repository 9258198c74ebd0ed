using System;
using System.ComponentModel;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// A page of a <see cref="CyWizard"/>: a user dialog page that the wizard shows one after another, with a
    /// description line above it.
    /// </summary>
    [ToolboxItem(false)]
    public class CyWizardPage : CyUserDialogPage
    {
        private CyWizard parentWizard;
        private string description = string.Empty;
        private string id;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CyWizard ParentWizard
        {
            get { return parentWizard; }
            set { parentWizard = value; }
        }

        /// <summary>
        /// The text the wizard shows above the page.
        /// </summary>
        [Category("Appearance"), Localizable(true), DefaultValue("")]
        public string Description
        {
            get { return description; }
            set { description = value ?? string.Empty; }
        }

        /// <summary>
        /// The page's id; null for a page that carries none.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Writes the page's control values into its data.
        /// </summary>
        internal void SaveControlsValues()
        {
            UpdateDialogData(true);
        }

        /// <summary>
        /// Handler for the page's controls: writes their values to the data and lets the wizard
        /// update its buttons.
        /// </summary>
        protected virtual void OnWizardPageChanged(object sender, EventArgs e)
        {
            OnDialogPageChanged(sender, e);
            if (parentWizard != null) parentWizard.AdjustButtons();
        }

        internal void OnInitDialog(CyInitDialogEventArgs e)
        {
            OnInitializeDialog(e);
        }

        public virtual void OnPageActivating(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea)
        {
        }

        public virtual void OnPageActivated(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea)
        {
            CyBaseDialog.ActivateInitiallyFocusedControl(initiallyFocusedControl);
        }

        public virtual void OnPageDeactivating(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea)
        {
        }

        public virtual void OnPageDeactivated(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea)
        {
        }

        /// <summary>
        /// Raised while the wizard finishes, before it closes: each page completes its data.
        /// </summary>
        public event CyFinishDialogEventHandler FinishingWizardPage;

        internal void OnFinishingWizardPage(CyFinishDialogEventArgs e)
        {
            if (FinishingWizardPage != null) FinishingWizardPage(this, e);
        }
    }

    /// <summary>
    /// Handed to <see cref="ICyWizardPageProvider.AddWizardPages"/>: the wizard to add the pages to.
    /// </summary>
    public class CyWizardPageArgs
    {
        private readonly CyWizard wizardDialog;

        public CyWizardPageArgs(CyWizard wizardDialog)
        {
            this.wizardDialog = wizardDialog;
        }

        public CyWizard WizardDialog
        {
            get { return wizardDialog; }
        }
    }

    /// <summary>
    /// Arguments of a wizard page change; setting Cancel keeps the old page.
    /// </summary>
    public class CyWizardPageSelectionCancelEventArgs : CancelEventArgs
    {
        private readonly CyWizardPage oldPage;
        private readonly CyWizardPage newPage;

        public CyWizardPageSelectionCancelEventArgs(CyWizardPage oldPage, CyWizardPage newPage)
        {
            this.oldPage = oldPage;
            this.newPage = newPage;
        }

        public CyWizardPage OldPage
        {
            get { return oldPage; }
        }

        public CyWizardPage NewPage
        {
            get { return newPage; }
        }
    }
}
