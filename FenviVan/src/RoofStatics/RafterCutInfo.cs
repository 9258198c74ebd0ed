/*
 * A field-only record for one rafter or trimmer cut, with no constructor or logic. It holds the
 * parent beam, its NC node, two beam matrices, the edge references, the parent surface and crease,
 * and hip and valley cut flags. TrimmerCutInfo derives from it and fills parentCrease.
 */
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyAEC.Elements.Roof;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;

using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct;


namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Trimmer-Anschnitt oder Sparrenauschnitt
    /// </summary>
    class RafterCutInfo
    {
        public BeamRafter parentBeam = null;
        public NcNode ncNode;
        public Matrix34 beamMatInv;
        public Matrix34 beamMat;

        public FenviVan.MelvaTix.IxreTia.NcNodeEdgeRefs axisEdgeRefs;
        public CyRoofSurface parentSurface;
        public BaseRoofCrease parentCrease;
        public bool isCutedOnHipEdge = false,
          isCutedOnValleyEdge = false;
    }
}
