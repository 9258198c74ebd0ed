using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.Elements.Common;

namespace FenviVan.MelvaTix.Elements.Roof.Cladding
{
    public abstract partial class SheetBaseElement
    {
        /// <summary>
        /// A sheet edited by hand: its cladding area no longer lays it out or builds it.
        /// </summary>
        internal bool IsLocked
        {
            get { return IsManuel(ComponentManuelFlags.geometrical); }
        }

        /// <summary>
        /// Marks the sheet as laid out by its cladding area, so that it is built with the roof
        /// (and again after loading).
        /// </summary>
        internal void ComputeSheetLayout()
        {
            SetManuel(ComponentManuelFlags.roofAutoPlaced);
        }

        /// <summary>
        /// Builds the sheet's solids, clipped to its area, and its top faces.
        /// </summary>
        internal void ConstructSheetGeometry()
        {
            ConstructSolidGeometry();
        }
    }
}
