/*
 * Image combo box for the stair structure choice, filled by InitializeContent with a wood item and
 * then a concrete item, each with a localized label and a bitmap.
 */
using System.Windows.Forms;

using Brivelin.CyCore.Text;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.StairConstruction
{
    /// <summary>
    /// Summary description for StairStructureComboBox.
    /// </summary>
    public class StairStructureComboBox : ImageComboBox
    {
        /// <summary> 
        /// Constructor.
        /// </summary>
        public StairStructureComboBox()
            : base()
        {
        }

        public void InitializeContent()
        {
            // Clearing first means repeated calls still leave exactly two items, wood at index 0
            // and concrete at index 1.
            this.Items.Clear();

            this.Items.Add(new ImageComboBoxItem(ResourceHelper.GetString("strStairMat_Wood"),
                ResourceHelper.LoadBitmap("imgStairMat_Wood")));

            this.Items.Add(new ImageComboBoxItem(ResourceHelper.GetString("strStairMat_Concrete"),
                ResourceHelper.LoadBitmap("imgStairMat_Concrete")));


        }
    }
}
