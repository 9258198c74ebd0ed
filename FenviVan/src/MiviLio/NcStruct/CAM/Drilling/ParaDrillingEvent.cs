/*
 * Carries the inputs of one drilling request as a CncParaEvents object, filled in one of two ways:
 * from an NC page with a global drill axis, or from a tie piece and purlin pair. placeType tells a
 * reader which set of fields was filled.
 */
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;

using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MiviLio.NcStruct.CAM.Drilling
{
    public class ParaDrillingEvent : CncParaEvents
    {
        public Brivelin.CyNcStruct.CAM.NcPage ncPage;
        public AECNcNodeElement ele1 = null, ele2 = null;

        /// <summary>
        /// global drilling axis
        /// </summary>
        public RayXYZ drillAxisGlobal;
        public double diameter;
        public eDrillingPlaceType placeType = eDrillingPlaceType.efree;

        public ParaDrillingEvent(Brivelin.CyNcStruct.CAM.NcPage ncPage, RayXYZ drillAxisGlobal, double diameter)
        {
            this.ncPage = ncPage;
            this.drillAxisGlobal = drillAxisGlobal;
            this.diameter = diameter;
        }
        /// <summary>
        /// Leaves ncPage and drillAxisGlobal unassigned, so a consumer has to place the hole from
        /// ele1 and ele2 instead.
        /// </summary>
        public ParaDrillingEvent(BeamTiePiece tiePiece, BeamPurlin purlin, double diameter)
        {
            ele1 = tiePiece;
            ele2 = purlin;
            this.diameter = diameter;
            placeType = eDrillingPlaceType.eTiePieceWithPurlin;
        }
    }
}
