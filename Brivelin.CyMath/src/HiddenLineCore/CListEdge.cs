/*
 * Typed wrapper over ArrayList for CEdge items. Each method passes straight to the base ArrayList,
 * and the indexer casts the stored item back to CEdge.
 */
using System;
using System.Collections;

namespace HiddenLineCore
{
    /// <summary>
    /// ArrayList of CEdge, compared by reference equality.
    /// </summary>
    class CListEdge : ArrayList
    {
        public CListEdge(int c) : base(c)
        {
        }

        /// <summary>
        /// An argument typed as CEdge picks these overloads over the ArrayList object versions,
        /// which stay callable.
        /// </summary>
        public virtual void Insert(int i, CEdge face)
        {
            base.Insert(i, face);
        }

        public virtual void Add(CEdge face)
        {
            base.Add(face);
        }

        public virtual int IndexOf(CEdge face)
        {
            return base.IndexOf(face);
        }

        public virtual bool Contains(CEdge face)
        {
            return base.Contains(face);
        }

        public virtual void Remove(CEdge face)
        {
            base.Remove(face);
        }

        public CEdge this[int i]
        {
            get
            {
                // A stored item that is not a CEdge throws InvalidCastException here.
                return ((CEdge)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
}
