namespace DortaRo.Elements.BarElements
{
    using Brivelin.CyNcStruct;
    using FenviVan.MelvaTix.Elements.Beams;

    public abstract partial class BarNcBaseElement
    {
        /// <summary>
        /// Puts the axis of the bar's solid on one of the nine points of its cross section, as the
        /// roof's timber parts do (AECNcNodeElement.MoveAxis); true when the bough has a solid to move.
        /// </summary>
        public static bool MoveAxis(NcNode node, int refPoint)
        {
            return AECNcNodeElement.MoveAxis(node, refPoint);
        }
    }
}
