/*
 * Keeps CFace items in an ArrayList, adding typed overloads that hand each call straight to the
 * base list, while the indexer casts on read.
 */
using System;
using System.Collections;

using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in HiddenLineParts, the hidden-line engine's internal classes used by HiddenLine.
    partial class HiddenLineParts
    {
    /// <summary>
    /// ArrayList of CFace, compared by reference equality.
    /// </summary>
    internal class CListFace : ArrayList
    {
        /// <summary>
        /// c is only the initial capacity, so the list still grows past it, and a negative value
        /// throws.
        /// </summary>
        public CListFace(int c) : base(c)
        {
        }

        public virtual void Insert(int i, CFace face)
        {
            base.Insert(i, face);
        }

        public virtual void Add(CFace face)
        {
            base.Add(face);
        }

        public virtual int IndexOf(CFace face)
        {
            return base.IndexOf(face);
        }

        public virtual bool Contains(CFace face)
        {
            return base.Contains(face);
        }

        public virtual void Remove(CFace face)
        {
            base.Remove(face);
        }

        public CFace this[int i]
        {
            get
            {
                // Throws InvalidCastException if a non-CFace item was stored through the untyped
                // ArrayList overloads.
                return ((CFace)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
    }
}
