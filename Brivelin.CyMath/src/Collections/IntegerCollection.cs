/*
 * Stores int values as IntegerObject items in a CollectionBase list, with overloads that take raw
 * ints and search by each item's Value. Copying, merging and cloning all create new IntegerObject
 * instances instead of sharing the source's items.
 */
namespace Brivelin.CyMath.Collections
{
   using System;
   using System.Collections;

   public class IntegerCollection : CollectionBase, ICloneable
   {
      public IntegerCollection()
      {
      }

      /// <summary>
      /// Each int is wrapped in its own IntegerObject, in array order.
      /// </summary>
      public IntegerCollection(int[] intArray)
      {
         for (int i = 0; i < intArray.Length; i++)
         {
            Add(new IntegerObject(intArray[i]));
         }
      }

      public IntegerCollection(IntegerCollection intCollection)
      {
         for (int i = 0; i < intCollection.Count; i++)
         {
            Add(new IntegerObject(intCollection[i].Value));
         }
      }

      public int Add(IntegerObject val)
      {
         return this.List.Add(val);
      }

      public int Add(int val)
      {
         return this.List.Add(new IntegerObject( val));
      }

      /// <summary>
      /// A null argument adds nothing; items are re-created, so the two collections never share
      /// instances.
      /// </summary>
      public void Add(IntegerCollection intCollection)
      {
         if (intCollection == null)
         {
            return;
         }
         foreach (IntegerObject item in intCollection)
         {
            this.List.Add(new IntegerObject( item.Value));
         }
      }

      public int IndexOf(IntegerObject val)
      {
         return this.List.IndexOf(val);
      }

      /// <summary>
      /// Compares by Value and returns the first matching position, or -1 if none matches.
      /// </summary>
      public int IndexOf(int val)
      {
         for (int i = 0; i < this.Count; i++)
         {
            if (val == this[i].Value)
            {
               return i;
            }
         }
         return -1;
      }

      public void Remove(IntegerObject val)
      {
         this.List.Remove(val);
      }

      /// <summary>
      /// Removes every item with this Value, restarting the search after each removal.
      /// </summary>
      public void Remove(int val)
      {
         for (int i = this.IndexOf(val); i >= 0; i = this.IndexOf(val))
         {
            this.RemoveAt(i);
         }
      }

        /// <summary>
        /// Returns Int32.MaxValue for an empty collection.
        /// </summary>
        public int GetMinValue()
        {
            int _min = Int32.MaxValue;
            foreach (IntegerObject val in this)
            {
                if (val.Value < _min)
                    _min = val.Value;
            }
            return _min;
        }
       public IntegerObject this[int i]
      {
         get
         {
            return (IntegerObject) this.List[i];
         }

         set
         {
            this.List[i] = value;
         }
      }

      /// <summary>
      /// Each item is re-created from its Value, so edits to the clone's items leave this
      /// collection unchanged.
      /// </summary>
      public  object Clone()
      {
          IntegerCollection clone = new IntegerCollection();
          foreach (IntegerObject nb in this)
              clone.Add(new IntegerObject(nb.Value));
          return clone;
      }
   }
}
