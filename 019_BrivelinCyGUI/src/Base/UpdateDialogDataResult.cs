using System.Windows.Forms;

using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Used as return value by UpdateDialogData_XXX functions
    /// </summary>
    public enum UpdateDialogDataResult
    {
        /// <summary>
        /// NoOperation means the update changed nothing.
        /// </summary>
        NoOperation,
        DataTypeInvalid,
        DataValidated,
        DataInvalid,
        /// <summary>
        /// DialogIndeterminate means the dialog cannot show a single value for the data.
        /// </summary>
        DialogUpdated,
        DialogIndeterminate
    }
}
