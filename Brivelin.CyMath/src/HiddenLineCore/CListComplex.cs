using System;
using System.Collections;
using Brivelin.CyMath;

using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in r, the hidden-line engine's internal classes used by HiddenLine.
    partial class r
    {
    /// <summary>
    /// One segment from silhouette. This segment belongs to a face plane.
    /// </summary>
    internal class l
    {
        public object tag;
        public int faceInd;
        public Vector3 p1;
        public Vector3 p2;

        public l(int faceInd, object tag, Vector3 p1, Vector3 p2)
        {
            this.tag = tag;
            this.faceInd = faceInd;
            this.p1 = new Vector3(p1);
            this.p2 = new Vector3(p2);
        }

        public l(g edge, object tag)
        {
            this.tag = tag;
            this.faceInd = edge.faceInd;
            p1 = new Vector3(edge.p1);
            p2=new Vector3(edge.p2);
        }
    }

    /// <summary>
    /// ArrayList of l, compared by reference equality.
    /// </summary>
    internal class L : ArrayList
    {
        public L(int c) : base(c)
        {
        }

        public virtual void Insert(int i, l face)
        {
            base.Insert(i, face);
        }

        public virtual void Add(l face)
        {
            base.Add(face);
        }

        public virtual int IndexOf(l face)
        {
            return base.IndexOf(face);
        }

        public virtual bool Contains(l face)
        {
            return base.Contains(face);
        }

        public virtual void Remove(l face)
        {
            base.Remove(face);
        }

        public l this[int i]
        {
            get
            {
                return ((l)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
    }
}
