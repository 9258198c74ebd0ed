/*
 * Stores Type keys paired with String values in two parallel arrays of equal length, kept in list
 * order, and exposes them both as an indexed list of TypeStringPair and through lookups by key or
 * value. Each dictionary, the read-only wrappers made from it, its key and value views and their
 * enumerators all work on one shared CollectionData object, so a change made through the owning
 * dictionary is visible through all of them. CollectionData holds the arrays, the live Count and
 * the helpers for growth, search and copy checks. The public class validates arguments, shifts
 * elements and then updates that shared state. Keys need not be unique, and lookups by key scan
 * from the front and return the first match.
 */
using System;
using System.Collections;

namespace Brivelin.CyCore.Collections
{
   /// <summary>
   /// Serialization writes the shared CollectionData with its arrays and Count; the cached key and
   /// value views are excluded and are rebuilt on first use.
   /// </summary>
   [Serializable]
   public class TypeStringDictionary : ITypeStringList, IList, ICloneable
   {
      /// <summary>
      /// Starts with DefaultCapacity empty slots in both arrays and Count at zero.
      /// </summary>
      public TypeStringDictionary()
      {
         data = new TypeStringDictionary.CollectionData();
         data.Keys = new Type[TypeStringDictionary.CollectionData.DefaultCapacity];
         data.Values = new String[TypeStringDictionary.CollectionData.DefaultCapacity];
      }

      /// <summary>
      /// A capacity of zero is accepted and leaves both arrays empty; the first Add then grows them
      /// to DefaultCapacity through EnsureCapacity.
      /// </summary>
      public TypeStringDictionary(int capacity)
      {
         if (capacity < 0)
            throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");

         data = new TypeStringDictionary.CollectionData();
         data.Keys = new Type[capacity];
         data.Values = new String[capacity];
      }

      /// <summary>
      /// Sizes the arrays to exactly the source's Count, so the copy needs no growth. The new
      /// dictionary gets its own arrays, but the Type and String references in them are the same
      /// objects as in the source.
      /// </summary>
      public TypeStringDictionary(TypeStringDictionary collection)
      {
         if (collection == null)
            throw new ArgumentNullException("collection");

         data = new TypeStringDictionary.CollectionData();
         data.Keys = new Type[collection.Count];
         data.Values = new String[collection.Count];
         AddRange(collection);
      }

      public TypeStringDictionary(TypeStringPair[] array)
      {
         if (array == null)
            throw new ArgumentNullException("array");

         data = new TypeStringDictionary.CollectionData();
         data.Keys = new Type[array.Length];
         data.Values = new String[array.Length];
         AddRange(array);
      }

      #region ITypeStringList Members

      /// <summary>
      /// Capacity is the length of the key array, which SetCapacity keeps equal to the value
      /// array's length. Setting it below Count throws, and setting it to the current length does
      /// nothing. Setting it to zero on a non-empty-capacity, empty dictionary yields
      /// DefaultCapacity slots rather than none.
      /// </summary>
      public virtual int Capacity
      {
         get { return data.Keys.Length; }
         set
         {
            if (value < data.Count)
               throw new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
            data.SetCapacity(value);
         }
      }

      public int Count
      {
         get { return data.Count; }
      }

      public virtual bool IsFixedSize
      {
         get { return false; }
      }

      public virtual bool IsReadOnly
      {
         get { return false; }
      }

      public bool IsSynchronized
      {
         get { return false; }
      }

      /// <summary>
      /// Each get builds a new TypeStringPair from the two arrays, so changing the returned pair
      /// leaves the dictionary untouched. Set writes both parts back at the same index and leaves
      /// Count unchanged.
      /// </summary>
      public virtual TypeStringPair this[int index]
      {
         get
         {
            if (index < 0)
               throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (index >= data.Count)
               throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
            return new TypeStringPair(data.Keys[index], data.Values[index]);
         }
         set
         {
            if (index < 0)
               throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (index >= data.Count)
               throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
            data.Keys[index] = value.Key;
            data.Values[index] = value.Value;
         }
      }

      /// <summary>
      /// The non-generic IList view converts each pair to and from DictionaryEntry through
      /// TypeStringPair's conversions. Setting an object that is not a DictionaryEntry fails at the
      /// cast.
      /// </summary>
      object IList.this[int index]
      {
         get { return (DictionaryEntry)this[index]; }
         set { this[index] = (TypeStringPair)(DictionaryEntry)value; }
      }

      /// <summary>
      /// Returns the key view cached in the shared data, so repeated reads give the same object.
      /// </summary>
      public ITypeCollection Keys
      {
         get { return GetKeyList(); }
      }

      /// <summary>
      /// SyncRoot is the shared CollectionData, so this dictionary, its read-only wrappers and its
      /// key and value views all lock on the same object.
      /// </summary>
      public object SyncRoot
      {
         get { return data; }
      }

      public IStringCollection Values
      {
         get { return GetValueList(); }
      }

      /// <summary>
      /// Appends at index Count and returns that index. The arrays grow only when every slot is
      /// full: with Capacity 16 and Count 16, EnsureCapacity(17) doubles them to 32 before the
      /// write. No check for an existing equal key is made, so duplicates are kept.
      /// </summary>
      public virtual int Add(TypeStringPair entry)
      {
         int result = data.Count;
         if (result == data.Keys.Length)
            data.EnsureCapacity(result + 1);

         data.Keys[result] = entry.Key;
         data.Values[result] = entry.Value;
         data.Count++;

         return result;
      }
      /// <summary>
      /// Rejects a null key, then appends through the virtual Add(TypeStringPair), so a read-only
      /// wrapper's override still throws for this overload.
      /// </summary>
      public int Add(Type key, String value)
      {
         if (key == null)
            throw new ArgumentNullException("key");

         return Add(new TypeStringPair(key, value));
      }

      int IList.Add(object entry)
      {
         return Add((TypeStringPair)entry);
      }

      public virtual void AddRange(TypeStringDictionary collection)
      {
         if (collection == null)
            throw new ArgumentNullException("collection");

         // Check for optimization conditions

         int count = collection.data.Count;
         if (count == 0)
            return; // nothing to add

         // count is read before EnsureCapacity replaces the arrays, and Count changes only at the
         // end. Passing this dictionary to its own AddRange therefore appends a copy of its
         // current contents.
         int size = data.Count;
         // Example: Count 10, Capacity 16 and 20 entries to add need 30 slots; doubling gives 32,
         // which is enough.
         if (size + count > data.Keys.Length)
            data.EnsureCapacity(size + count);

         // Each array is copied in one block, which keeps keys and values aligned index for index.
         Array.Copy(collection.data.Keys, 0, data.Keys, size, count);
         Array.Copy(collection.data.Values, 0, data.Values, size, count);

         data.Count += count;
      }

      public virtual void AddRange(TypeStringPair[] array)
      {
         if (array == null)
            throw new ArgumentNullException("array");

         // Check for optimization conditions

         int count = array.Length;
         if (count == 0)
            return; // nothing to add

         int size = data.Count;
         if (size + count > data.Keys.Length)
            data.EnsureCapacity(size + count);

         // The arrays are fetched only after EnsureCapacity, because growing replaces them with
         // new arrays.
         Type[] keys = data.Keys;
         String[] values = data.Values;
         for (int i = 0; i < count; i++)
         {
            keys[size + i] = array[i].Key;
            values[size + i] = array[i].Value;
         }

         data.Count += count;
      }

      public virtual void Clear()
      {
         // Check for optimization conditions

         if (data.Count == 0)
            return;

         // Only the first Count slots need clearing, because slots at or beyond Count are already
         // null. RemoveAt nulls the slot it frees, SetCapacity copies only Count entries into
         // fresh arrays, and Clear nulls what it drops. Capacity is left as it was.
         Array.Clear(data.Keys, 0, data.Count);
         Array.Clear(data.Values, 0, data.Count);
         data.Count = 0;
      }

      /// <summary>
      /// Makes an independent mutable copy whose capacity equals Count, so later changes to either
      /// dictionary do not reach the other. The copy gets its own CollectionData and therefore its
      /// own cached views and SyncRoot. The Type and String objects themselves are shared.
      /// </summary>
      public virtual object Clone()
      {
         TypeStringDictionary copy = new TypeStringDictionary(data.Count);

         Array.Copy(data.Keys, copy.data.Keys, data.Count);
         Array.Copy(data.Values, copy.data.Values, data.Count);

         copy.data.Count = data.Count;

         return copy;
      }

      /// <summary>
      /// Matches only when both the key and the value are equal at the same index.
      /// </summary>
      public bool Contains(TypeStringPair entry)
      {
         return (IndexOf(entry) >= 0);
      }

      bool IList.Contains(object entry)
      {
         return Contains((TypeStringPair)entry);
      }

      /// <summary>
      /// This is a linear scan from index 0. Null is rejected here because
      /// CollectionData.IndexOfKey calls Equals on the key.
      /// </summary>
      public bool ContainsKey(Type key)
      {
         if (key == null)
            throw new ArgumentNullException("key");

         return (data.IndexOfKey(key) >= 0);
      }

      /// <summary>
      /// Null is a valid search value and finds the first null value.
      /// </summary>
      public bool ContainsValue(String value)
      {
         return (data.IndexOfValue(value) >= 0);
      }

      /// <summary>
      /// Goes through the ICollection implementation so that both overloads share the same target
      /// checks.
      /// </summary>
      public void CopyTo(TypeStringPair[] array, int arrayIndex)
      {
         ((ICollection)this).CopyTo(array, arrayIndex);
      }

      /// <summary>
      /// Validates the target first, then writes one new TypeStringPair per entry with
      /// Array.SetValue. The target's element type must accept a TypeStringPair, or SetValue
      /// throws.
      /// </summary>
      void ICollection.CopyTo(Array array, int arrayIndex)
      {
         data.CheckTargetArray(array, arrayIndex);
         int count = data.Count;
         Type[] keys = data.Keys;
         String[] values = data.Values;
         for (int i = 0; i < count; i++)
            array.SetValue(new TypeStringPair(keys[i], values[i]), arrayIndex + i);
      }

      /// <summary>
      /// Returns true only if both dictionaries hold the same pairs in the same order. A null
      /// argument gives false rather than an exception.
      /// </summary>
      public bool Equals(TypeStringDictionary collection)
      {
         if (collection == null)
            return false;

         return data.Equals(collection.data);
      }

      /// <summary>
      /// Reads by position without building a pair.
      /// </summary>
      public String GetByIndex(int index)
      {
         if (index < 0)
            throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
         if (index >= data.Count)
            throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

         return data.Values[index];
      }

      /// <summary>
      /// Returns the value of the first entry whose key equals key, or null when none does. A
      /// stored null value also yields null, so ContainsKey is needed to tell the two cases apart.
      /// </summary>
      public String GetByKey(Type key)
      {
         if (key == null)
            throw new ArgumentNullException("key");

         int index = data.IndexOfKey(key);
         if (index >= 0)
            return data.Values[index];

         return null;
      }

      /// <summary>
      /// The enumerator records Count now and fails in MoveNext if Count differs later. Changes
      /// that keep Count the same, such as SetByIndex, do not invalidate it.
      /// </summary>
      public ITypeStringEnumerator GetEnumerator()
      {
         return new TypeStringDictionary.Enumerator(data);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return (IEnumerator)GetEnumerator();
      }

      public Type GetKey(int index)
      {
         if (index < 0)
            throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
         if (index >= data.Count)
            throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

         return data.Keys[index];
      }

      /// <summary>
      /// Created lazily and cached in CollectionData, so every dictionary or wrapper sharing that
      /// data gets the same read-only view. The view reflects later additions and removals.
      /// </summary>
      public ITypeList GetKeyList()
      {
         if (data.KeyList == null)
            data.KeyList = new TypeStringDictionary.KeyList(data);
         return data.KeyList;
      }

      public IStringList GetValueList()
      {
         if (data.ValueList == null)
            data.ValueList = new TypeStringDictionary.ValueList(data);
         return data.ValueList;
      }

      /// <summary>
      /// Keys are compared with Equals, and values are compared with null handled separately, so a
      /// null stored value matches only a null entry value. Returns the first index where both
      /// match, or -1.
      /// </summary>
      public int IndexOf(TypeStringPair entry)
      {
         int count = data.Count;
         Type[] keys = data.Keys;
         String[] values = data.Values;

         for (int i = 0; i < count; i++)
         {
            if (keys[i].Equals(entry.Key))
            {
               if (values[i] == null)
               {
                  if (entry.Value == null)
                     return i;
               }
               else if (values[i].Equals(entry.Value))
                  return i;
            }
         }

         return -1;
      }

      int IList.IndexOf(object entry)
      {
         return IndexOf((TypeStringPair)entry);
      }

      public int IndexOfKey(Type key)
      {
         if (key == null)
            throw new ArgumentNullException("key");

         return data.IndexOfKey(key);
      }

      public int IndexOfValue(String value)
      {
         return data.IndexOfValue(value);
      }

      /// <summary>
      /// index may equal Count, which appends. Otherwise the entries from index onward first move
      /// up one slot: with Count 3 and index 1, entries 1 and 2 move to 2 and 3, and then the new
      /// pair goes into slot 1.
      /// </summary>
      public virtual void Insert(int index, TypeStringPair entry)
      {
         int size = data.Count;
         if (index < 0)
            throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
         if (index > size)
            throw new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");

         if (size == data.Keys.Length)
            data.EnsureCapacity(size + 1);

         // The arrays are fetched after EnsureCapacity because growth swaps in new arrays.
         Type[] keys = data.Keys;
         String[] values = data.Values;

         if (index < size)
         {
            Array.Copy(keys, index, keys, index + 1, size - index);
            Array.Copy(values, index, values, index + 1, size - index);
         }

         keys[index] = entry.Key;
         values[index] = entry.Value;

         data.Count++;
      }

      void IList.Insert(int index, object entry)
      {
         Insert(index, (TypeStringPair)entry);
      }

      /// <summary>
      /// The wrapper shares this collection's CollectionData rather than copying it. Later changes
      /// made through the original are visible through the wrapper, while the wrapper itself
      /// refuses changes.
      /// </summary>
      public static TypeStringDictionary ReadOnly(TypeStringDictionary collection)
      {
         if (collection == null)
            throw new ArgumentNullException("collection");

         return new TypeStringDictionary.ReadOnlyDictionary(collection.data);
      }

      /// <summary>
      /// Removes only the first entry whose key and value both match, and does nothing if none
      /// does. Because RemoveAt is virtual, a read-only wrapper throws here only when a match
      /// exists.
      /// </summary>
      public void Remove(TypeStringPair entry)
      {
         int index = IndexOf(entry);
         if (index >= 0)
            RemoveAt(index);
      }

      void IList.Remove(object entry)
      {
         Remove((TypeStringPair)entry);
      }

      public virtual void RemoveAt(int index)
      {
         if (index < 0)
            throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
         if (index >= data.Count)
            throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

         // Count is decremented first so that size is the index of the last occupied slot after
         // the shift. Example: Count 4 and index 1 give size 3; entries 2 and 3 move down to 1 and
         // 2, and slot 3 is nulled.
         int size = --data.Count;
         Type[] keys = data.Keys;
         String[] values = data.Values;

         if (index < size)
         {
            Array.Copy(keys, index + 1, keys, index, size - index);
            Array.Copy(values, index + 1, values, index, size - index);
         }

         // Nulling the freed slot keeps every slot at or beyond Count null, which Clear relies on,
         // and drops the reference held there.
         keys[size] = null;
         values[size] = null;
      }

      /// <summary>
      /// Changes only the value and leaves Count unchanged, so open enumerators keep running.
      /// </summary>
      public virtual void SetByIndex(int index, String value)
      {
         if (index < 0)
            throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
         if (index >= data.Count)
            throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
         data.Values[index] = value;
      }

      /// <summary>
      /// Updates the value of the first entry with this key and returns its index. If no entry has
      /// the key, it appends through Add and returns the new index.
      /// </summary>
      public virtual int SetByKey(Type key, String value)
      {
         if (key == null)
            throw new ArgumentNullException("key");

         int index = data.IndexOfKey(key);

         if (index >= 0)
         {
            data.Values[index] = value;
            return index;
         }

         return Add(key, value);
      }

      /// <summary>
      /// Returns a new array sized to Count that does not change with later changes to the
      /// dictionary.
      /// </summary>
      public TypeStringPair[] ToArray()
      {
         int count = data.Count;
         TypeStringPair[] array = new TypeStringPair[count];
         Type[] keys = data.Keys;
         String[] values = data.Values;

         for (int i = 0; i < count; i++)
            array[i] = new TypeStringPair(keys[i], values[i]);

         return array;
      }

      /// <summary>
      /// Shrinks the arrays to Count. When Count is zero, SetCapacity allocates DefaultCapacity
      /// slots, so an empty dictionary with Capacity 32 ends with Capacity 16.
      /// </summary>
      public virtual void TrimToSize()
      {
         data.SetCapacity(data.Count);
      }

      #endregion
      #region Internal Types

      /// <summary>
      /// Holds the state shared by a dictionary, any read-only wrapper built from it, its key and
      /// value views and their enumerators. Keys and Values always have the same length, and slots
      /// 0 to Count minus one hold the live entries.
      /// </summary>
      [Serializable]
      private sealed class CollectionData
      {
         public const int DefaultCapacity = 16;

         public Type[] Keys;
         public String[] Values;
         public int Count;

         /// <summary>
         /// These fields are not serialized. After deserialization they are null, and GetKeyList or
         /// GetValueList recreates them on demand.
         /// </summary>
         [NonSerialized]
         public KeyList KeyList;
         [NonSerialized]
         public ValueList ValueList;

         /// <summary>
         /// The early return lets an empty collection copy into an empty array at index 0, which
         /// the arrayIndex &gt;= array.Length check would otherwise reject. Example: Count 3 fits
         /// into a 5-element array at arrayIndex 2, since 3 is not more than 5 minus 2, but it does
         /// not fit at arrayIndex 3.
         /// </summary>
         public void CheckTargetArray(Array array, int arrayIndex)
         {
            if (array == null)
               throw new ArgumentNullException("array");
            if (array.Rank > 1)
               throw new ArgumentException("Argument cannot be multidimensional.", "array");
            if (arrayIndex == 0 && Count == 0) // to support empty CopyTo
               return;
            if (arrayIndex < 0)
               throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
            if (arrayIndex >= array.Length)
               throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
            if (Count > array.Length - arrayIndex)
               throw new ArgumentException("Argument section must be large enough for collection.", "array");
         }

         /// <summary>
         /// Doubles the current length, or starts at DefaultCapacity when the length is zero, and
         /// uses minimum instead when that is larger. Length 16 with minimum 17 gives 32, while
         /// length 16 with minimum 40 gives 40.
         /// </summary>
         public void EnsureCapacity(int minimum)
         {
            int capacity = (Keys.Length == 0 ? DefaultCapacity : Keys.Length * 2);
            if (capacity < minimum)
               capacity = minimum;
            SetCapacity(capacity);
         }

         /// <summary>
         /// Compares only the first Count entries element by element. Capacity does not matter, so
         /// dictionaries with different numbers of spare slots can still be equal.
         /// </summary>
         public bool Equals(CollectionData data)
         {
            if (Count != data.Count)
               return false;

            for (int index = 0; index < Count; index++)
            {
               if (!Keys[index].Equals(data.Keys[index]))
                  return false;
               if (Values[index] == null)
               {
                  if (data.Values[index] != null)
                     return false;
               }
               else if (!Values[index].Equals(data.Values[index]))
                  return false;
            }

            return true;
         }

         /// <summary>
         /// Calls Equals on the argument rather than on the stored key, so the argument must be
         /// non-null.
         /// </summary>
         public int IndexOfKey(Type key)
         {
            for (int i = 0; i < Count; i++)
            {
               if (key.Equals(Keys[i]))
                  return i;
            }
            return -1;
         }

         /// <summary>
         /// Null gets its own loop because calling Equals on a null value would throw. Otherwise
         /// String.Equals compares by content, so a null stored value never matches a non-null
         /// search.
         /// </summary>
         public int IndexOfValue(String value)
         {
            if (value == null)
            {
               for (int i = 0; i < Count; i++)
               {
                  if (Values[i] == null)
                     return i;
               }
            }
            else
            {
               for (int i = 0; i < Count; i++)
               {
                  if (value.Equals(Values[i]))
                     return i;
               }
            }
            return -1;
         }

         /// <summary>
         /// Does nothing when the length is unchanged. Zero becomes DefaultCapacity-sized arrays
         /// rather than empty ones, and any other size gets new arrays holding the first Count
         /// entries. The Capacity setter rejects values below Count, and EnsureCapacity and
         /// TrimToSize pass at least Count.
         /// </summary>
         public void SetCapacity(int capacity)
         {
            if (capacity == Keys.Length)
               return;

            if (capacity == 0)
            {
               Keys = new Type[DefaultCapacity];
               Values = new String[DefaultCapacity];
            }
            else
            {
               Type[] keys = new Type[capacity];
               String[] values = new String[capacity];
               Array.Copy(Keys, keys, Count);
               Keys = keys;
               Array.Copy(Values, values, Count);
               Values = values;
            }
         }
      }

      /// <summary>
      /// Walks the shared data by position. count is the snapshot taken at creation or Reset, and
      /// current starts at -1 so that the first MoveNext lands on index 0.
      /// </summary>
      [Serializable]
      private sealed class Enumerator : ITypeStringEnumerator, IDictionaryEnumerator, IEnumerator
      {
         private readonly CollectionData data;
         private int count;
         private int current;

         internal Enumerator(CollectionData data)
         {
            this.data = data;
            this.count = data.Count;
            this.current = -1;
         }

         public TypeStringPair Current
         {
            get { return Entry; }
         }

         /// <summary>
         /// The non-generic Current returns the entry converted to DictionaryEntry, the same form
         /// that the IList indexer returns.
         /// </summary>
         object IEnumerator.Current
         {
            get { return (DictionaryEntry)Entry; }
         }

         /// <summary>
         /// Checks against the live Count, so reading before the first MoveNext or after the last
         /// one throws.
         /// </summary>
         public TypeStringPair Entry
         {
            get
            {
               if (current < 0 || current >= data.Count)
                  throw new InvalidOperationException("Enumerator is not on a collection element.");
               return new TypeStringPair(data.Keys[current], data.Values[current]);
            }
         }

         DictionaryEntry IDictionaryEnumerator.Entry
         {
            get { return (DictionaryEntry)Entry; }
         }

         public Type Key
         {
            get
            {
               if (current < 0 || current >= data.Count)
                  throw new InvalidOperationException("Enumerator is not on a collection element.");
               return data.Keys[current];
            }
         }

         object IDictionaryEnumerator.Key
         {
            get { return Key; }
         }

         public String Value
         {
            get
            {
               if (current < 0 || current >= data.Count)
                  throw new InvalidOperationException("Enumerator is not on a collection element.");
               return data.Values[current];
            }
         }

         object IDictionaryEnumerator.Value
         {
            get { return Value; }
         }

         /// <summary>
         /// Throws if Count has changed since the snapshot, then advances. Once current reaches
         /// count, every further call returns false, and Entry, Key and Value throw.
         /// </summary>
         public bool MoveNext()
         {
            if (count != data.Count)
               throw new InvalidOperationException("Enumerator invalidated by modification to collection.");

            return ++current < count;
         }

         /// <summary>
         /// Takes a fresh Count snapshot, so an enumerator invalidated by a change becomes usable
         /// again after Reset.
         /// </summary>
         public void Reset()
         {
            count = data.Count;
            current = -1;
         }
      }

      /// <summary>
      /// Wraps a CollectionData shared with another dictionary and overrides every virtual mutator
      /// to throw. Reads go through the base class and see the shared data.
      /// </summary>
      private sealed class ReadOnlyDictionary : TypeStringDictionary
      {
         /// <summary>
         /// Uses the private constructor, which adopts the given data instead of allocating new
         /// arrays.
         /// </summary>
         public ReadOnlyDictionary(TypeStringDictionary.CollectionData data) : base(data)
         {
         }

         public override int Capacity
         {
            get { return base.Capacity; }
            set { throw new NotSupportedException("Read-only collections cannot be modified."); }
         }

         public override bool IsFixedSize
         {
            get { return true; }
         }

         public override bool IsReadOnly
         {
            get { return true; }
         }

         public override TypeStringPair this[int index]
         {
            get { return base[index]; }
            set { throw new NotSupportedException("Read-only collections cannot be modified."); }
         }

         public override int Add(TypeStringPair entry)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public override void AddRange(TypeStringDictionary collection)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public override void AddRange(TypeStringPair[] array)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public override void Clear()
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         /// <summary>
         /// Copies the shared data into a new mutable dictionary, then wraps that copy's data. The
         /// clone is read-only and no longer follows changes to the original.
         /// </summary>
         public override object Clone()
         {
            TypeStringDictionary copy = (TypeStringDictionary)base.Clone();
            return new TypeStringDictionary.ReadOnlyDictionary(copy.data);
         }

         public override void Insert(int index, TypeStringPair entry)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public override void RemoveAt(int index)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public override void SetByIndex(int index, String value)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public override int SetByKey(Type key, String value)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public override void TrimToSize()
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }
      }

      /// <summary>
      /// Read-only view of the keys over the shared data. Every attempt to change it throws, and
      /// reads see the current contents of the owning dictionary.
      /// </summary>
      [Serializable]
      private sealed class KeyList : ITypeList, IList, ICollection, IEnumerable
      {
         private readonly CollectionData data;

         internal KeyList(CollectionData data)
         {
            this.data = data;
         }

         public int Count
         {
            get { return data.Count; }
         }

         public bool IsReadOnly
         {
            get { return true; }
         }

         public bool IsFixedSize
         {
            get { return true; }
         }

         public bool IsSynchronized
         {
            get { return false; }
         }

         public Type this[int index]
         {
            get
            {
               if (index < 0)
                  throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
               if (index >= data.Count)
                  throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
               return data.Keys[index];
            }
            set { throw new NotSupportedException("Read-only collections cannot be modified."); }
         }

         object IList.this[int index]
         {
            get { return this[index]; }
            set { throw new NotSupportedException("Read-only collections cannot be modified."); }
         }

         public object SyncRoot
         {
            get { return data; }
         }

         public int Add(Type key)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         int IList.Add(object key)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public void Clear()
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public bool Contains(Type key)
         {
            return (data.IndexOfKey(key) >= 0);
         }

         bool IList.Contains(object key)
         {
            return Contains((Type)key);
         }

         public void CopyTo(Type[] array, int arrayIndex)
         {
            ((ICollection)this).CopyTo(array, arrayIndex);
         }

         /// <summary>
         /// Copies the first Count keys in one Array.Copy, after the same target checks that the
         /// dictionary uses.
         /// </summary>
         void ICollection.CopyTo(Array array, int arrayIndex)
         {
            data.CheckTargetArray(array, arrayIndex);
            Array.Copy(data.Keys, 0, array, arrayIndex, data.Count);
         }

         public ITypeEnumerator GetEnumerator()
         {
            return new TypeStringDictionary.KeyList.Enumerator(data);
         }

         IEnumerator IEnumerable.GetEnumerator()
         {
            return (IEnumerator)GetEnumerator();
         }

         public int IndexOf(Type key)
         {
            return data.IndexOfKey(key);
         }

         int IList.IndexOf(object key)
         {
            return IndexOf((Type)key);
         }

         public void Insert(int index, Type key)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         void IList.Insert(int index, object key)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public void Remove(Type key)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         void IList.Remove(object key)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public void RemoveAt(int index)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         /// <summary>
         /// Follows the same snapshot rule as the dictionary's enumerator: MoveNext throws once
         /// Count differs from the value recorded at creation or Reset.
         /// </summary>
         [Serializable]
         private sealed class Enumerator : ITypeEnumerator, IEnumerator
         {
            private readonly CollectionData data;
            private int count;
            private int current;

            internal Enumerator(CollectionData data)
            {
               this.data = data;
               this.count = data.Count;
               this.current = -1;
            }

            public Type Current
            {
               get
               {
                  if (current < 0 || current >= data.Count)
                     throw new InvalidOperationException("Enumerator is not on a collection element.");
                  return data.Keys[current];
               }
            }

            object IEnumerator.Current
            {
               get { return Current; }
            }

            public bool MoveNext()
            {
               if (count != data.Count)
                  throw new InvalidOperationException("Enumerator invalidated by modification to collection.");

               return ++current < count;
            }

            public void Reset()
            {
               count = data.Count;
               current = -1;
            }
         }
      }

      /// <summary>
      /// Read-only view of the values, built the same way as KeyList and sharing the same data.
      /// </summary>
      [Serializable]
      private sealed class ValueList : IStringList, IList, ICollection, IEnumerable
      {
         private readonly CollectionData data;

         internal ValueList(CollectionData data)
         {
            this.data = data;
         }

         public int Count
         {
            get { return data.Count; }
         }

         public bool IsReadOnly
         {
            get { return true; }
         }

         public bool IsFixedSize
         {
            get { return true; }
         }

         public bool IsSynchronized
         {
            get { return false; }
         }

         public String this[int index]
         {
            get
            {
               if (index < 0)
                  throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
               if (index >= data.Count)
                  throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
               return data.Values[index];
            }
            set { throw new NotSupportedException("Read-only collections cannot be modified."); }
         }

         object IList.this[int index]
         {
            get { return this[index]; }
            set { throw new NotSupportedException("Read-only collections cannot be modified."); }
         }

         public object SyncRoot
         {
            get { return data; }
         }

         public int Add(String value)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         int IList.Add(object value)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public void Clear()
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public bool Contains(String value)
         {
            return (data.IndexOfValue(value) >= 0);
         }

         bool IList.Contains(object value)
         {
            return Contains((String)value);
         }

         public void CopyTo(String[] array, int arrayIndex)
         {
            ((ICollection)this).CopyTo(array, arrayIndex);
         }

         void ICollection.CopyTo(Array array, int arrayIndex)
         {
            // Copies the first Count values in one block, with null values copied as null.
            data.CheckTargetArray(array, arrayIndex);
            Array.Copy(data.Values, 0, array, arrayIndex, data.Count);
         }

         public IStringEnumerator GetEnumerator()
         {
            return new TypeStringDictionary.ValueList.Enumerator(data);
         }

         IEnumerator IEnumerable.GetEnumerator()
         {
            return (IEnumerator)GetEnumerator();
         }

         /// <summary>
         /// A null argument searches for the first null value.
         /// </summary>
         public int IndexOf(String value)
         {
            return data.IndexOfValue(value);
         }

         int IList.IndexOf(object value)
         {
            return IndexOf((String)value);
         }

         public void Insert(int index, String value)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         void IList.Insert(int index, object value)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public void Remove(String value)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         void IList.Remove(object value)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         public void RemoveAt(int index)
         {
            throw new NotSupportedException("Read-only collections cannot be modified.");
         }

         /// <summary>
         /// Enumerates values with the same Count snapshot check as the other enumerators.
         /// </summary>
         [Serializable]
         private sealed class Enumerator : IStringEnumerator, IEnumerator
         {
            private readonly CollectionData data;
            private int count;
            private int current;

            internal Enumerator(CollectionData data)
            {
               this.data = data;
               this.count = data.Count;
               this.current = -1;
            }

            public String Current
            {
               get
               {
                  if (current < 0 || current >= data.Count)
                     throw new InvalidOperationException("Enumerator is not on a collection element.");
                  return data.Values[current];
               }
            }

            object IEnumerator.Current
            {
               get { return Current; }
            }

            public bool MoveNext()
            {
               if (count != data.Count)
                  throw new InvalidOperationException("Enumerator invalidated by modification to collection.");

               return ++current < count;
            }

            public void Reset()
            {
               count = data.Count;
               current = -1;
            }
         }
      }

      #endregion

      /// <summary>
      /// This is the dictionary's only state. It may be shared with read-only wrappers created by
      /// ReadOnly, so it is never replaced after construction.
      /// </summary>
      private readonly CollectionData data;

      /// <summary>
      /// Adopts existing data without copying. Only ReadOnlyDictionary reaches this constructor,
      /// through its base call.
      /// </summary>
      private TypeStringDictionary(CollectionData data)
      {
         this.data = data;
      }
   }

}
