namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    using System.Windows.Forms;

    using Brivelin.CyAEC.BaseElements;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Display;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyAEC.Elements.Roof.Display;
    using Brivelin.CyAEC.Elements.Roof.StructureComment;
    using Brivelin.CyAEC.Elements.Structure;
    using Brivelin.CyAEC.View;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Sketches;

    using Brivelin.CyVisu.Styles;
    using Brivelin.CyVisu.View;
    using Brivelin.CyAEC.Elements.Structure.StructureComment;

    public partial class RoofStructureManuell : UserControl
    {
        /// <summary>
        /// Hosts the manual structure comment box with three checkboxes and a button; no handlers
        /// are wired up here, so the controls have no effect yet.
        /// </summary>
        public RoofStructureManuell()
        {
            this.InitializeComponent();
        }
    }
}
