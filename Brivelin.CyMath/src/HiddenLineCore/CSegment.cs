/*
 * Defines a 3D segment tied to a face index and a tag, plus an ArrayList wrapper for segments.
 * Both constructors build new Vector3 objects for the end points rather than keeping the caller's
 * or the edge's, while the tag is kept by reference. The list passes each call to ArrayList and
 * casts items back in its indexer.
 */
using System;
using System.Collections;
using Brivelin.CyMath;

using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in HiddenLineParts, the hidden-line engine's internal classes used by HiddenLine.
    partial class HiddenLineParts
    {
    /// <summary>
    /// One segment from silhouette. This segment belongs to a face plane.
    /// </summary>
    internal class CSegment
    {
        public object tag;
        /// <summary>
        /// Taken over from the edge's faceInd in the second constructor.
        /// </summary>
        public int faceInd;
        public Vector3 p1;
        public Vector3 p2;

        public CSegment(int faceInd, object tag, Vector3 p1, Vector3 p2)
        {
            this.tag = tag;
            this.faceInd = faceInd;
            this.p1 = new Vector3(p1);
            this.p2 = new Vector3(p2);
        }

        /// <summary>
        /// Only the edge's end points and face index are carried over; its box, nDir, tag and next
        /// link are not.
        /// </summary>
        public CSegment(CLinkedEdge edge, object tag)
        {
            this.tag = tag;
            this.faceInd = edge.faceInd;
            p1 = new Vector3(edge.p1);
            p2=new Vector3(edge.p2);
        }
    }

    /// <summary>
    /// ArrayList of CSegment, compared by reference equality.
    /// </summary>
    internal class CListSegment : ArrayList
    {
        public CListSegment(int c) : base(c)
        {
        }

        public virtual void Insert(int i, CSegment face)
        {
            base.Insert(i, face);
        }

        public virtual void Add(CSegment face)
        {
            base.Add(face);
        }

        public virtual int IndexOf(CSegment face)
        {
            return base.IndexOf(face);
        }

        public virtual bool Contains(CSegment face)
        {
            return base.Contains(face);
        }

        public virtual void Remove(CSegment face)
        {
            base.Remove(face);
        }

        public CSegment this[int i]
        {
            get
            {
                return ((CSegment)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
    }
}
