using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements.Roof;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;

using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.IxreTia;

namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Der Sparren welcher hinter einem Pfettenteilstück liegt.
    /// Bestehen des Logischen Pfettenzustands & Zuweisung des Dachpunktes auf Pfette.
    /// 
    /// Modus eines Sparrenpaar: mit diese Klasse wird denoch eine Sparrenpaar-Klasse benutzt
    /// die Sparrendaten sind aber gleich weil in einer Dachseite / dachseitemischer Berechnung
    /// ist die Unterscheidung von einem Dachpfetten- und einem normalem Dachtiepiece belanglos.
    /// </summary>
    class TiePieceInfo
    {
        /// <summary>
        /// TemplateIndex -1 means no index has been assigned.
        /// </summary>
        public TiePiece tiePieceTemplate;
        public int TemplateIndex = -1;
        // entscheidende und vorberechnete Schnittstelle relativ zum StorageSparren (axisEdgeRefs).
        public NcTempClippInfo cutInfo;
        // Nachbarteil (der selben Art).
        public TiePieceInfo neighBour;
        public BeamTiePiece parentTiePice;
        public bool drillRafterPlaced = false;
        public bool drillPurlinsPlaced = false;

        // logische Funktionsfeststellung der Dachabschnittsinformation.
        public TiePieceInfo(TiePiece template, PlanePN plane1, PlanePN plane2)
        {
            this.tiePieceTemplate = template;
            cutInfo = new NcTempClippInfo(plane1, plane2);
        }

        // logische Funktionsfeststellung der Dachabschnittsinformation & Nachbarn.
        public TiePieceInfo(TiePiece template, PlanePN plane1, PlanePN plane2, 
            TiePieceInfo neighBour)
        {
            this.tiePieceTemplate = template;
            this.neighBour = neighBour;
            cutInfo = new NcTempClippInfo(plane1, plane2);
        }

        // Clone einen Nachbarn.
        public TiePieceInfo CloneSpecial()
        {
            // Both cut planes are cloned, so the copy's cut can change without touching this one;
            // template and neighbour are shared.
            PlanePN plane1 = cutInfo.mPlane1.Clone() as PlanePN;
            PlanePN plane2 = cutInfo.mPlane2.Clone() as PlanePN;

            // Only the template, planes and neighbour carry over; parent tie piece, index and
            // drill flags start again from defaults.
            return new TiePieceInfo(tiePieceTemplate, plane1, plane2, this.neighBour);
        }

        /// <summary>
        /// Überprüfung: Ist dieses TiePiece von der aktuellen Dachseite nach der Kappung stehengeblieben ?
        /// </summary>
        public bool IsClipped
        {
            get
            {
                if (cutInfo != null)
                {
                    // True when either cut plane has a clipping object; false with no cut info.
                    if (cutInfo.mClippObj1 != null || cutInfo.mClippObj2 != null)
                        return true;
                }

                return false;
            }
        }
    }
}
