using System;
using System.Collections;

using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in r, the hidden-line engine's internal classes used by HiddenLine.
    partial class r
    {
    /// <summary>
    /// ArrayList of I, compared by reference equality.
    /// </summary>
    internal class i : ArrayList
    {
        public i(int c) : base(c)
        {
        }

        public virtual void Insert(int i, I face)
        {
            base.Insert(i, face);
        }

        public virtual void Add(I face)
        {
            base.Add(face);
        }

        public virtual int IndexOf(I face)
        {
            return base.IndexOf(face);
        }

        public virtual bool Contains(I face)
        {
            return base.Contains(face);
        }

        public virtual void Remove(I face)
        {
            base.Remove(face);
        }

        public I this[int i]
        {
            get
            {
                return ((I)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
    }
}
