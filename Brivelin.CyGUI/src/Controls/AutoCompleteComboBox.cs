using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// A combo box that completes typed text from <see cref="HiddenList"/>, a list of candidates that is not shown
    /// in the drop-down.
    /// </summary>
    public class AutoCompleteComboBox : ComboBox
    {
        private readonly AutoCompleteStringCollection hiddenList = new AutoCompleteStringCollection();

        public AutoCompleteComboBox()
        {
            AutoCompleteCustomSource = hiddenList;
            AutoCompleteSource = AutoCompleteSource.CustomSource;
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AutoCompleteStringCollection HiddenList
        {
            get { return hiddenList; }
        }
    }
}
