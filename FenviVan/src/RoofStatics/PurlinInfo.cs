using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;

using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Die Zweckbestimmung dieser Struktur wird definiert
    /// mittels Ausschluss: das sind die strukturellen Informationen
    /// jenseits von Wahrnehmung-Information (z.B Pfetten-/Sparrenprofilaufbau)
    /// und die zeichnungstechnischen Optionen.
    /// </summary>
    class PurlinInfo
    {
        // Kategorie: Indikator: Standort Aufputz (innen / aussen)
        public bool IsInsideSurface;

        // Information (sekundär) - nicht bekannt zu Pfetten
        public object tag = null;

        // Kategorie der Pfette
        public int typ = 0;
        /// <summary>
        /// Values for typ; 0 is the field's default before a constructor sets it.
        /// </summary>
        public const int TYP_InfPurlin = 1;
        public const int TYP_Purlin = 2;
        public const int TYP_RdgePurlin = 3;

        public int item;

        // Abbildung im Basiskoordinatensystem !!!!
        public Matrix34 matrix;
        // Pfettenprofil. nicht verändert in aktuellen Matrix zwecken.
        public TemplatePurlin purlin;
        // aktuelle Dachfalz
        public BaseRoofCrease crease;

        // generiert bei Sparrenlinienachsensystem
        public RayXYZ jointedAxisBegin;
        public RayXYZ jointedAxisEnd;

        // Holzelement für NC-Schwerpunkt bekannt nach NC-Konversion.
        public AECNcNodeElement nodeElementRef = null;

        public PurlinInfo(int typ, 
            Matrix34 m, TemplatePurlin t, BaseRoofCrease cr)
        {
            this.typ = typ;
            this.matrix = m;
            this.purlin = t;
            this.crease = cr;
        }

        public PurlinInfo(int typ, 
            Matrix34 m, TemplatePurlin t, BaseRoofCrease cr,
            int item): this(typ, m, t, cr)
        {
            this.item = item;
        }

        /// <summary>
        /// The matrix is cloned, while purlin, crease, axis rays and node element are shared with
        /// the source.
        /// </summary>
        public PurlinInfo(PurlinInfo purlinInfo): 
            this(purlinInfo.typ,
            purlinInfo.matrix.Clone() as Matrix34, 
            purlinInfo.purlin, 
            purlinInfo.crease, purlinInfo.item)
        {
            // jene Daten in anderen structuren benutzt (Reinigung)
            this.IsInsideSurface = purlinInfo.IsInsideSurface;

            this.jointedAxisBegin = purlinInfo.jointedAxisBegin;
            this.jointedAxisEnd = purlinInfo.jointedAxisEnd;

            this.nodeElementRef = purlinInfo.nodeElementRef;
        }
    }
}
