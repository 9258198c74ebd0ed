using System;
using System.Collections;


using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in r, the hidden-line engine's internal classes used by HiddenLine.
    partial class r
    {
    /// <summary>
    /// ArrayList of m with lookup by tag.
    /// </summary>
    internal class M : ArrayList
    {
        public M(int c) : base(c)
        {
        }

        public m findTag(object tag)
        {
            foreach(m temp in this)
            {
                // Tags are compared by reference, and a complex counts only if it already holds a
                // segment.
                if(temp.segs.Count>0 && tag==temp.segs[0].tag)
                {
                    return temp;
                }
            }
            return null;
        }

        public virtual void Insert(int i, m face)
        {
            base.Insert(i, face);
        }

        public virtual void Add(m face)
        {
            base.Add(face);
        }

        public virtual int IndexOf(m face)
        {
            return base.IndexOf(face);
        }

        public virtual bool Contains(m face)
        {
            return base.Contains(face);
        }

        public virtual void Remove(m face)
        {
            base.Remove(face);
        }

        public m this[int i]
        {
            get
            {
                return ((m)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
    }
}
