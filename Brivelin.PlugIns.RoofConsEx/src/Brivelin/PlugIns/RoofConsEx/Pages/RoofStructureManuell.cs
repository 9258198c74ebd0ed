/*
 * A Windows Forms user control that only runs its designer-generated initialization when
 * constructed and adds no logic of its own.
 */
namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    using System.Windows.Forms;

    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Sketches;


    public partial class RoofStructureManuell : UserControl
    {
        public RoofStructureManuell()
        {
            this.InitializeComponent();
        }
    }
}
