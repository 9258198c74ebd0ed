using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct.Lib3D;


namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Group with a single roof section: the second section passed to the base is null, so code
    /// reading mSec2 must allow for null.
    /// </summary>
    class SingleSurfaceGroup : SurfaceGroup
    {
        public SingleSurfaceGroup(
           FenviVan.MelvaTix.Elements.Roof.BaseRoofSection sec)
            : base(sec, null)
        {
        }

        /// <summary>
        /// Berechnung von Sparrenlinien aus 3D-Dachdaten,
        /// Wenn die Berechnung misslinkt kommt eine Ausnahme.
        /// </summary>
        /// <returns>Sparrenpaare</returns>
        public override SparrenPairArray RafterComputeAxisArray()
        {
            SparrenPairArray sparrenPairArray = new SparrenPairArray();

            // berechne Transformationsmatrix
            Line3 refEdge = mSec1.SectionProperties.Data.ReferenceEdge;
            // The section frame is built from the reference edge; its inverse moves the roof
            // surfaces into that frame, and the forward matrix takes the results back.
            Matrix34 abschnitMat = Matrix34.FromTwoPoints(
                new Vector3(refEdge.p1), new Vector3(refEdge.p2));
            Matrix34 abschnitMatInv = Matrix34.Invert(abschnitMat);

            // trasnformiere Dachdaveln in Dachabschnittsystem
            Poly3List roofSurfaces = new Poly3List();
            GetRoofSurfaces(abschnitMatInv, mSec1, roofSurfaces);

            // bereite jede Aussenform eines Dachs in einem ZielkoordinatenLayer ein.
            SparrenVektorArray svArray = CreateSeperateVectors(
                abschnitMat,
                roofSurfaces
                );

            // A null or empty vector array gives an empty result rather than an exception.
            if (svArray != null && svArray.Count > 0)
            {
                RayXYZArray rrLine1 = new RayXYZArray();
                // The same section serves as both roof side, so every rafter ray is collected in
                // one array.
                RafterComputeAxisArrayOneSection(
                    mSec1, // dachseite1 
                    mSec1, // dachseite2 
                    svArray, // Spazieren & Informationen aller Sparren
                    ref rrLine1 // erzeugten Abstriche auf Dachseite 1
                    );

                // Only vectors that received a pair during axis computation contribute; the rest
                // are dropped.
                foreach (SparrenVektor sv in svArray)
                {
                    if (sv.mPair != null)
                        sparrenPairArray.Add(sv.mPair);
                }
            }

            return sparrenPairArray;
        }

    }
}
