/*
 * Precomputes two things for one face of the parent: its axis-aligned bounding box and an
 * edge-direction entry for each of its edges. The constructor reads the face from parent.faceList
 * at faceInd, so that face and its corner coordinates must exist first. Next can link these
 * records into a chain.
 */
using System;

using Brivelin.CyMath;
using Brivelin.CyMath.HiddenLine;

using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in HiddenLineParts, the hidden-line engine's internal classes used by HiddenLine.
    partial class HiddenLineParts
    {
    /// <summary>
    /// Bounding box and edge directions of one face
    /// </summary>
    internal class CFaceLink
    {
        public HiddenLine parent;
        public int faceInd;
        /// <summary>
        /// One entry per face edge, in corner order.
        /// </summary>
        public int[] nDir;
        public CFaceLink Next;
        public Vector3 boxMin = new Vector3();
        public Vector3 boxMax = new Vector3();

        public CFaceLink(HiddenLine parent, int faceInd)
        {
            this.parent = parent;
            this.faceInd = faceInd;
            CreateBox();
            CreateEdgeDirections();
        }

        private void CreateBox()
        {
            // The box starts at corner 0 and widens over the remaining corners.
            CFace face = parent.faceList[faceInd];
            boxMin.x = boxMax.x = face.CoordX(0);
            boxMin.y = boxMax.y = face.CoordY(0);
            boxMin.z = boxMax.z = face.CoordZ(0);
            for (int i = 1; i < face.nFld.Length; i++)
            {
                boxMin.x = Math.Min(boxMin.x, face.CoordX(i));
                boxMin.y = Math.Min(boxMin.y, face.CoordY(i));
                boxMin.z = Math.Min(boxMin.z, face.CoordZ(i));
                boxMax.x = Math.Max(boxMax.x, face.CoordX(i));
                boxMax.y = Math.Max(boxMax.y, face.CoordY(i));
                boxMax.z = Math.Max(boxMax.z, face.CoordZ(i));
            }
        }

        private void CreateEdgeDirections()
        {
            CFace face = parent.faceList[faceInd];
            nDir = new int[face.nFld.Length];
            for (int i = 0; i < face.nFld.Length; i++)
            {
                // Edge i runs from corner i to the next corner, wrapping around, so a triangle
                // gives edges 0-1, 1-2 and 2-0.
                int next = i + 1;
                if (next >= face.nFld.Length)
                {
                    next = 0;
                }
                // Records the count of parent.edgeDirections before AddEdgeDirection is called on the edge.
                nDir[i] = parent.edgeDirections.Count;
                if (!parent.AddEdgeDirection(face.GetCoord(i), face.GetCoord(next)))
                {
                    // A rejected edge aborts construction with an exception.
                    throw new Exception("cant create an edge direction");
                }
            }
        }
    }
    }
}
