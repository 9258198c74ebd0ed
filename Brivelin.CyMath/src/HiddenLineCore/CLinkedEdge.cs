/*
 * Edge record with two endpoints, the index of its face, a direction index, a bounding box and a
 * next link for chaining.
 */
using System;
using Brivelin.CyMath;

using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in HiddenLineParts, the hidden-line engine's internal classes used by HiddenLine.
    partial class HiddenLineParts
    {
    internal class CLinkedEdge
    {
        public object tag;
        public int faceInd;
        public int nDir;
        public Vector3 boxMin;
        public Vector3 boxMax;
        public Vector3 p1;
        public Vector3 p2;
        public CLinkedEdge next;

        public CLinkedEdge()
        {
        }
        /// <summary>
        /// The box is the componentwise min and max of p1 and p2, so both must be set first.
        /// </summary>
        public void SetBox()
        {
            boxMin = new Vector3( Math.Min(p1.x,p2.x), Math.Min(p1.y,p2.y), Math.Min(p1.z,p2.z));
            boxMax = new Vector3( Math.Max(p1.x,p2.x), Math.Max(p1.y,p2.y), Math.Max(p1.z,p2.z));
        }
    }
    }
}
