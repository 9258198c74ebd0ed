namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Objects implementing this interface are able to add pages to a wizard.
    /// </summary>
    public interface ICyWizardPageProvider
    {
        /// <summary>
        /// Adds this provider's pages to the wizard described by args; the bool reports the outcome
        /// to the caller.
        /// </summary>
        bool AddWizardPages(CyWizardPageArgs args);
    }
}
