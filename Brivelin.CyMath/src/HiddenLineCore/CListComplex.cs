/*
 * ArrayList of CComplex objects with typed wrapper members and a lookup by segment tag.
 */
using System;
using System.Collections;


using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in HiddenLineParts, the hidden-line engine's internal classes used by HiddenLine.
    partial class HiddenLineParts
    {
    internal class CListComplex : ArrayList
    {
        public CListComplex(int c) : base(c)
        {
        }

        /// <summary>
        /// Returns the first complex whose first segment's tag is the same object as tag, compared
        /// by reference. Complexes with no segments are skipped, and null is returned when none
        /// match.
        /// </summary>
        public CComplex findTag(object tag)
        {
            foreach(CComplex temp in this)
            {
                if(temp.segs.Count>0 && tag==temp.segs[0].tag)
                {
                    return temp;
                }
            }
            return null;
        }

        public virtual void Insert(int i, CComplex face)
        {
            base.Insert(i, face);
        }

        public virtual void Add(CComplex face)
        {
            base.Add(face);
        }

        public virtual int IndexOf(CComplex face)
        {
            return base.IndexOf(face);
        }

        public virtual bool Contains(CComplex face)
        {
            return base.Contains(face);
        }

        public virtual void Remove(CComplex face)
        {
            base.Remove(face);
        }

        public CComplex this[int i]
        {
            get
            {
                // The cast throws if an item that is not a CComplex was stored through the untyped
                // ArrayList members.
                return ((CComplex)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
    }
}
