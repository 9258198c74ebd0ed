/*
 * ArrayList of ints with typed members. Values are boxed when added and unboxed by the indexer,
 * and IndexOf, Contains and Remove compare by value.
 */
using System;
using System.Collections;

namespace HiddenLineCore
{
    class CListInt : ArrayList
    {
        public CListInt(int c) : base(c)
        {
        }

        public virtual void Insert(int i, int val)
        {
            base.Insert(i, val);
        }

        public virtual void Add(int val)
        {
            base.Add(val);
        }

        public virtual int IndexOf(int val)
        {
            return base.IndexOf(val);
        }

        public virtual bool Contains(int val)
        {
            return base.Contains(val);
        }

        public virtual void Remove(int val)
        {
            base.Remove(val);
        }

        public int this[int i]
        {
            get
            {
                return ((int)((base[i])));
            }
            set
            {
                base[i] = value;
            }
        }
    }
}
