/*
 * Builds a coordinate frame on one reference side of a node's box and gives rays and planes in
 * that frame. The constructor reads the length, Wy and Hz from the node's parameters and gets a
 * base matrix from the node's first solid through CalcMatrix. It then prefixes a side matrix from
 * NcBaseNode.CalculateRefPageMatrix and stores the inverse. GetRay and the GetPlane methods map
 * local points and axes through that matrix. Two static helpers find which side faces down and map
 * side numbers to page types.
 */
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyNcStruct.CAM
{
    /// <summary>
    /// Die Ref-Seite
    /// </summary>
    public class NcPage                        // reference page
    {
        /// <summary>
        /// Die Methode gibt die Typ der  Begrenzungsseite einer Box in Abhaengigkeit von Lage in Raum zurueck.
        /// Wird gebraucht fuer Operationen auf der Buttomseite (Beispiel: Seltenschnitt)
        /// </summary>
        /// <param name="node">der Knoten (NCN + RL + SOL)</param>
        /// <returns>der enum Typ der Referenzseite</returns>
        static public eRefPageTyp GetBottomPage(NcNode node)
        {
            // Every branch below assigns a type, so eNULL is not returned.
            eRefPageTyp type = eRefPageTyp.eNULL;

            Matrix34 mat = node.Matrix;
            // Only the z components of the transformed Y and Z axes decide the result. 1e-05 is
            // the tolerance for treating an axis as horizontal.
            Vector3 vYO = mat.MultNormalNotNormalize(new Vector3(0.0, 1.0, 0.0));
            Vector3 vZO = mat.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0));
            // If both Y and Z are horizontal, local X is vertical and an end face lies down. X
            // pointing downward gives eFront, otherwise eBack.
            if (System.Math.Abs(vZO.z) < 1e-05
                && System.Math.Abs(vYO.z) < 1e-05)
            {
                Vector3 vXO = mat.MultNormal(new Vector3(1.0, 0.0, 0.0));
                if (vXO.z < 0)
                {
                    type = eRefPageTyp.eFront;
                }
                else
                {
                    type = eRefPageTyp.eBack;
                }
            }
            else
            {
                // Ties within 1e-05 go to the Z axis. With the identity matrix, vYO.z is 0 and
                // vZO.z is 1, so this branch yields eBottom.
                if (System.Math.Abs(vZO.z) > (System.Math.Abs(vYO.z) - 1e-05))
                {
                    if (vZO.z > 0)
                    {
                        type = eRefPageTyp.eBottom;
                    }
                    else
                    {
                        type = eRefPageTyp.eTop;
                    }
                }
                else
                {
                    if (vYO.z > 0)
                    {
                        type = eRefPageTyp.eRight;
                    }
                    else
                    {
                        type = eRefPageTyp.eLeft;
                    }
                }
            }

            return (type);
        }


        /// <summary>
        /// Numbers outside 0 to 6 give eNULL.
        /// </summary>
        public static eRefPageTyp Page(int num)
        {
            eRefPageTyp page = eRefPageTyp.eNULL;
            switch (num)
            {
                case 0: page = eRefPageTyp.eCenter; break;
                case 1: page = eRefPageTyp.eLeft; break;
                case 2: page = eRefPageTyp.eBottom; break;
                case 3: page = eRefPageTyp.eRight; break;
                case 4: page = eRefPageTyp.eTop; break;
                case 5: page = eRefPageTyp.eFront; break;
                case 6: page = eRefPageTyp.eBack; break;
                default:
                    break;
            }
            return (page);
        }

        /// <summary>
        /// Node whose box and parameters define the frame. It is set first in init, because
        /// CalcMatrix reads it.
        /// </summary>
        private NcNode referenceNode;
        /// <summary>
        /// Length read from the node's first parameter. Values below 1e-8 are replaced by 1.0, so
        /// the half-length shift and the ray direction never collapse to zero.
        /// </summary>
        private double dLen;
        /// <summary>
        /// Cross-section sizes seen from the page. They are Hz and Wy for front, back, left and
        /// right pages, and Wy and Hz otherwise.
        /// </summary>
        private double dY;
        private double dZ;
        /// <summary>
        /// Deviations are nonzero only for CNC_DIFFPROFILE nodes, and they are swapped for left and
        /// right pages.
        /// </summary>
        private double dDevY;
        private double dDevZ;
        /// <summary>
        /// Final page frame. invMat is its inverse, and both are only written in init.
        /// </summary>
        Matrix34 mat;
        Matrix34 invMat;
        eRefPageTyp typ ;

        /// <summary>
        /// Caller-owned value that this class never reads.
        /// </summary>
        object tag;
        public NcPage(NcNode node, eRefPageTyp page)
        {
            init(node, page, false);
        }
        public NcPage(NcNode node, eRefPageTyp page, bool middel)
        {
            init(node, page, middel);
        }

        private void init(NcNode node, eRefPageTyp page, bool middle)
        {
            this.referenceNode = node;
            // The length is read by position, so it must be the node's first parameter.
            this.dLen = node.Parameter[0].mVal.dVal;
            if (dLen < 1.0e-8)
            {
                dLen = 1.0;
            }
            double Wy = node.Parameter.FindDouble("Wy");
            double Hz = node.Parameter.FindDouble("Hz");
            // These locals hide the fields of the same name. Each branch below copies them into
            // the fields, swapped for left and right pages.
            double dDevY = 0.0;
            double dDevZ = 0.0;
            if (node.Typ == NcNode.Type.CNC_DIFFPROFILE)
            {
                dDevY = node.Parameter.FindDouble("DeviY");
                dDevZ = node.Parameter.FindDouble("DeviZ");
            }

            this.typ = page ;
            // CalcMatrix uses dLen and referenceNode, so it has to run after both are set.
            mat = CalcMatrix();
            if (typ != eRefPageTyp.eNULL)
            {
                double dLuft = 0;

                switch (typ)
                {
                    case eRefPageTyp.eBack:
                    case eRefPageTyp.eFront:
                        // "Gesamte Balkenlaenge" laut Page-Typ,
                        dY = Hz; dZ = Wy;
                        this.dDevY = dDevY;
                        this.dDevZ = dDevZ;
                        Vector3 vMin = null;
                        Vector3 vMax = null;
                        Matrix34 tm = null;
                        // If the local box is found, front takes its minimum x and back its
                        // maximum x as the offset dLuft. The first argument tells the call whether
                        // the node has no SolidObject.
                        if (referenceNode.BeamGetLocalBox(referenceNode.SolidObject == null, ref vMin, ref vMax, ref tm) == true)
                        {
                             if (typ == eRefPageTyp.eFront) dLuft = vMin.x;
                             if (typ == eRefPageTyp.eBack)  dLuft = vMax.x;
                        }
                        else
                        {
                            // Without a box, back uses the full length, and front keeps the offset
                            // 0.
                            if (typ == eRefPageTyp.eBack)  dLuft = dLen;
                        }
                        break;
                    case eRefPageTyp.eLeft:
                    case eRefPageTyp.eRight:
                        dY = Hz; dZ = Wy;
                        this.dDevY = dDevZ;
                        this.dDevZ = dDevY;
                        break;
                    default:
                        dY = Wy; dZ = Hz;
                        this.dDevY = dDevY;
                        this.dDevZ = dDevZ;
                        break;
                }
                // With middle, the side matrix is used as is. Otherwise a Y translation of -0.5*dY
                // is prefixed, for example -0.06 for a top page with Wy 0.12.
                if (middle == true)
                {
                    mat = NcBaseNode.CalculateRefPageMatrix(typ, new Vector3(dLuft, 0.0, 0.0), Wy, Hz) * mat;
                }
                else
                {
                    Matrix34 matLocal = Matrix34.Translation(0.0, -0.5 * dY, 0.0) * NcBaseNode.CalculateRefPageMatrix(typ, new Vector3(dLuft, 0.0, 0.0), Wy, Hz);
                    mat = matLocal * mat;
                }
            }
            else
            {
                dY = Wy;
                dZ = Hz;
                this.dDevY = dDevY;
                this.dDevZ = dDevZ;
            }
            // Inverted only after mat is final, so matrixInvers always matches matrix.
            this.invMat = Matrix34.Invert(mat);
        }

        /// <summary>
        /// Calculation of the begin point and the direction of the "first solid" of the node
        /// </summary>
        private Matrix34 CalcMatrix()
        {
            try
            {
                /* find first solid of node */
                NcBaseNode n = null;
                // A client needed for execution takes precedence over the node itself when the
                // first solid is looked up.
                if (referenceNode.ClientNeedForExecute != null)
                    n = referenceNode.ClientNeedForExecute;
                else
                    n = referenceNode;
                NcBaseSolid sol = n.GetSolidNode(0);

                Matrix34 global;
                // A shift of half the length along x is combined with the solid's own matrix (if
                // it has one) and then with the node's global matrix. The mirror flag from
                // ComputeGlobalMatrix is not used.
                Matrix34 ll = Matrix34.Translation(-0.5 * dLen, 0.0, 0.0);
                Matrix34 sol_matrix = sol.Matrix;
                if (sol_matrix != null)
                {
                    ll *= sol_matrix;
                }

                int SpMirror = 0;
                global = n.ComputeGlobalMatrix(out SpMirror);
                global = ll * global;
                return (global);
            }
            catch (System.Exception ex)
            {
                // On failure the error is logged and passed on to the caller.
                Logging.Log(this, ex.ToString(), LoggingType.eError);
                throw;
            }
        }

        /// <summary>
        /// erzeugt Ray in die Richtung der Box
        /// </summary>
        /// <param name="dy">Abhebung von der linken (oder unteren) Kante der Bretts. Achse Y/Wy</param>
        /// <param name="dz">Abhebung von der linken (oder unteren) Kante der Bretts. Achse Z/Hz</param>
        /// <returns>Der besrechnete Ray</returns>
        public RayXYZ GetRay(double dy, double dz)
        {
            // The origin is (0, dy, dz) in the page frame. The direction is the x axis scaled by
            // dLen and not normalized, so origin plus direction covers the node length.
            return (new RayXYZ
                    (false,
                    mat.MultPoint(new Vector3(0.0, dy, dz)),
                    mat.MultNormalNotNormalize(new Vector3(dLen, 0.0, 0.0))));
        }

        /// <summary>
        /// erzeugt die durch ein Punkt in der Achse "Z" legende Bodenebene
        /// </summary>
        public PlanePN GetPlaneXZ(double dy)
        {
            // Plane through (0, dy, 0) with the page's Y axis as its normal. GetPlaneXY and
            // GetPlaneYZ do the same with Z and X.
            return (new PlanePN(mat.MultPoint(new Vector3(0.0, dy, 0.0)), mat.MultNormalNotNormalize(new Vector3(0.0, 1.0, 0.0))));
        }

        public PlanePN GetPlaneXY(double dz)
        {
            return (new PlanePN(mat.MultPoint(new Vector3(0.0, 0.0, dz)), mat.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0))));
        }

        public PlanePN GetPlaneYZ(double dx)
        {
            return (new PlanePN(mat.MultPoint(new Vector3(dx, 0.0, 0.0)), mat.MultNormalNotNormalize(new Vector3(1.0, 0.0, 0.0))));
        }

        public eRefPageTyp page     { get{ return (typ) ; } }
        public NcNode Parent        { get{ return (referenceNode); } }
        public object Tag           { get { return (tag); }  set { tag = value; } }

        public double sizeY         { get { return (dY); } }
        public double sizeZ         { get { return (dZ); } }
        /// <summary>
        /// Returns 1.0 when the length parameter was near zero.
        /// </summary>
        public double sizeX         { get { return (dLen); } }

        public double DeviationY    { get { return (dDevY); } }
        public double DeviationZ    { get { return (dDevZ); } }

        public Matrix34 matrix { get {return (mat);} }
        public Matrix34 matrixInvers { get { return (invMat); } }
    }
}
