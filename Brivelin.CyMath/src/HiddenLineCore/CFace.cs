/*
 * Stores one triangular or quadrilateral face as corner indices into the parent's separate x, y
 * and z coordinate arrays, and derives the face's plane. Each CPointIndex picks its three
 * coordinates independently, and GetCoord and CoordX/Y/Z read them through parent each time they
 * are called. createPlane must run after the corner indices are filled. It stores an hPlane with a
 * unit normal, or null when the corners are degenerate or an exception occurs.
 */
using System;

using Brivelin.CyMath;
using Brivelin.CyMath.HiddenLine;
using Brivelin.CyMath.HiddenLine.Tools;

using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in HiddenLineParts, the hidden-line engine's internal classes used by HiddenLine.
    partial class HiddenLineParts
    {
    /// <summary>
    /// Triangle or quad face. Corners are index triples into the parent's coordinate arrays xCoords, yCoords
    /// and zCoords.
    /// </summary>
    internal class CFace
    {
        public object tag;
        public int flag;
        /// <summary>
        /// Null until createPlane succeeds, and set to null again whenever it fails.
        /// </summary>
        public hPlane plane;
        public CPointIndex[] nFld;
        /// <summary>
        /// Owner of the coordinate arrays; CopyValues shares this reference rather than copying it.
        /// </summary>
        public HiddenLine parent;

        // constructors ----------------------------------------
        public CFace(HiddenLine parent, int cntCorners)
        {
            // Only triangles and quads are accepted; nFld is allocated here, but its entries stay
            // null until filled.
            if (cntCorners != 3 && cntCorners != 4)
            {
                throw (new Exception("indvalid count of corners (only 3 or 4 are permisible)"));
            }
            this.parent = parent;
            this.nFld = new CPointIndex[cntCorners];
        }

        public CFace(CFace src)
        {
            CFace.CopyValues(this, src);
        }

        /// <summary>
        /// Copies b into a. The plane and the corner indices are new objects, so later edits to a
        /// do not reach b. When b has no plane, a.plane keeps its previous value.
        /// </summary>
        public static void CopyValues(CFace a, CFace b)
        {
            a.tag = b.tag;
            a.flag = b.flag;
            if (b.plane != null)
            {
                a.plane = new hPlane(b.plane);
            }
            a.nFld = new CPointIndex[b.nFld.Length];
            for (int i=0; i<b.nFld.Length; i++)
            {
                a.nFld[i] = new CPointIndex(b.nFld[i]);
            }
            a.parent = b.parent;
        }

        // functions -------------------------------------------
        public Vector3 GetCoord(int index)
        {
             // Each axis uses its own index, so one corner may combine values from different array
             // positions.
             return new Vector3(parent.xCoords[nFld[index].cx],parent.yCoords[nFld[index].cy],parent.zCoords[nFld[index].cz]);
        }
        public double CoordX(int index)
        {
            return parent.xCoords[nFld[index].cx];
        }
        public double CoordY(int index)
        {
            return parent.yCoords[nFld[index].cy];
        }
        public double CoordZ(int index)
        {
            return parent.zCoords[nFld[index].cz];
        }

        public void createPlane()
        {
            try
            {
                // get 2 vectors 
                Vector3 v1, v2;
                // A triangle uses the two edges leaving corner 1; a quad uses its diagonals, 0 to
                // 2 and 1 to 3.
                if (nFld.Length == 3)
                {
                    v1 = new Vector3(parent.xCoords[nFld[2].cx] - parent.xCoords[nFld[1].cx], parent.yCoords[nFld[2].cy] - parent.yCoords[nFld[1].cy], parent.zCoords[nFld[2].cz] - parent.zCoords[nFld[1].cz]);
                    v2 = new Vector3(parent.xCoords[nFld[0].cx] - parent.xCoords[nFld[1].cx], parent.yCoords[nFld[0].cy] - parent.yCoords[nFld[1].cy], parent.zCoords[nFld[0].cz] - parent.zCoords[nFld[1].cz]);
                }
                else // nFld.Length == 4
                {
                    v1 = new Vector3(parent.xCoords[nFld[2].cx] - parent.xCoords[nFld[0].cx], parent.yCoords[nFld[2].cy] - parent.yCoords[nFld[0].cy], parent.zCoords[nFld[2].cz] - parent.zCoords[nFld[0].cz]);
                    v2 = new Vector3(parent.xCoords[nFld[3].cx] - parent.xCoords[nFld[1].cx], parent.yCoords[nFld[3].cy] - parent.yCoords[nFld[1].cy], parent.zCoords[nFld[3].cz] - parent.zCoords[nFld[1].cz]);
                }

                // create normal vector
                Vector3 normal = Vector3.CrossProduct(v1, v2);

                // length of normal vector
                double len = normal.Length;
                // A normal shorter than the parent's tolerance means collinear or coincident
                // corners, so no plane is stored.
                if (len < parent.tolerance)
                {
                    this.plane = null;
                    return;    // it is impossible to create a plane
                }

                // create plane with normalized normal vector (length is 1)
                Vector3 V0 = this.GetCoord(1);
                // The plane is anchored at corner 1 with D = -n·V0. Example: corners (0,0,0),
                // (1,0,0), (0,1,0) give v1 = (-1,1,0), v2 = (-1,0,0), normal (0,0,1) with length
                // 1, and D = 0, which is the plane z = 0.
                this.plane = new hPlane(normal / len, -Vector3.DotProduct(normal, V0) / len);
            }
            catch (Exception ex)
            {
                // Any exception leaves the face without a plane instead of propagating.
                Brivelin.PrilaZo.Logging.Log(this, ex);
                this.plane = null;
            }
        }
    }
    }
}
