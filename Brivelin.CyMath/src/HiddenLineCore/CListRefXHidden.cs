/*
 * ArrayList of doubles with typed members. Values are boxed, and IndexOf, Contains and Remove
 * require an exact match with no tolerance, so a computed value that differs in its last bit is
 * not found.
 */
using System;
using System.Collections;

namespace HiddenLineCore
{
    class CListRefXHidden : ArrayList
    {
        public CListRefXHidden(int c) : base(c)
        {
        }

        public virtual void Insert(int i, double val)
        {
            base.Insert(i, val);
        }

        public virtual void Add(double val)
        {
            base.Add(val);
        }

        public virtual int IndexOf(double val)
        {
            return base.IndexOf(val);
        }

        public virtual bool Contains(double val)
        {
            return base.Contains(val);
        }

        public virtual void Remove(double val)
        {
            base.Remove(val);
        }

        public double this[int i]
        {
            get
            {
                return ((double)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
}
