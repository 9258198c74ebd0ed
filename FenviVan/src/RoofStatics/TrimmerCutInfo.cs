using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;

using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;


namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Spezifische Informationen zur Erzeugung des Trimmer-Anschnitts
    /// wird transportiert in inneren Bauteil-Listen & Teilsystemkoordinaten.
    /// </summary>
    class TrimmerCutInfo : RafterCutInfo
    {
        // Evtl Sparrenquelle oder Dachoeffnung (der Trimmer / Schornstein ruft eine neue Dachoeffnung auf)
        public AECElement parentReplacementElement;
        // Dachoeffnung bekommt erzeugung des Beamtrimmer
        public CyRoofSurface parentReplacementHole;

        // die Bezeichnung des Orts des Trimmers
        public eTrimmerLocation location;

        // Tiepiece basierte Informationen - existierend
        public BeamTrimmerJoint existTrimmerEle;
        /// <summary>
        /// -1 means no existing tie piece; set together with existTrimmerEle.
        /// </summary>
        public int tiePieceIndex = -1;


        /// <summary>
        /// Konstruktor: Tiepiece in sich bezüglich einer Dachöffnung.
        /// </summary>
        public TrimmerCutInfo(eTrimmerLocation location, CyRoofSurface hole)
        {
            this.location = location;
            this.parentReplacementHole = hole;

            // The hole must be a Poly3W, otherwise the cast throws. For a layered cutout its
            // chimney becomes the parent; otherwise the tag is taken as an AECElement, or null.
            if (((Poly3W)hole).Tag is ReplacementHoleTag)
                parentReplacementElement = (((ReplacementHoleTag)((Poly3W)hole).Tag).chimney);
                else
                parentReplacementElement = ((Poly3W)hole).Tag as AECElement;
        }

        /// <summary>
        /// Konstruktor: Tiepiece durch einen Kamin.
        /// </summary>
        public TrimmerCutInfo(eTrimmerLocation location, BaseRoofCrease crease, BaseChimney cm)
        {
            this.location = location;
            this.parentCrease = crease;
            this.parentReplacementElement = cm;
        }

        /// <summary>
        /// Konstruktor: Tiepiece durch einen Kamin,
        /// Alt-Kompensation: tie piece ist schon erzeugt !
        /// </summary>
        public TrimmerCutInfo(eTrimmerLocation location, BaseRoofCrease crease,
                   BaseChimney cm, BeamTrimmerJoint exTJ,
            int tiePieceIndex)
            : this(location, crease, cm)
        {
            this.existTrimmerEle = exTJ;
            this.tiePieceIndex = tiePieceIndex;
        }

        /// <summary>
        /// Abfrage der übergeordneten Bespieler
        /// </summary>
        public AECElement ParentAECElement
        {
            get 
            {
                // Returns the stored element, or null when none is set.
                try
                {
                    if (this.parentReplacementElement == null)
                        return null;

                    return this.parentReplacementElement;
                }
                catch { return null; }
            }
        }       
    }
}
