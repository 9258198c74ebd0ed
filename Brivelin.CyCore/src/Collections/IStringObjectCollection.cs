/*
 * Contracts for StringObjectPair items seen in two ways over one base. IStringObjectDictionary
 * looks entries up by string key and IStringObjectList by position, and both count, copy and
 * enumerate through IStringObjectCollection. The enumerator has the shape of
 * IDictionaryEnumerator, giving each entry whole and as Key and Value.
 */
using System;

namespace Brivelin.CyCore.Collections
{
  public interface IStringObjectCollection
  {
    int Count
    {
      get;
    }

    bool IsSynchronized
    {
      get;
    }

    object SyncRoot
    {
      get;
    }

    void CopyTo(StringObjectPair[] array, int arrayIndex);

    IStringObjectEnumerator GetEnumerator();
  }

  public interface IStringObjectEnumerator
  {
    StringObjectPair Current
    {
      get;
    }

    /// <summary>
    /// Entry has the same StringObjectPair type as Current, so either one can be read for the whole
    /// pair.
    /// </summary>
    StringObjectPair Entry
    {
      get;
    }

    String Key
    {
      get;
    }

    object Value
    {
      get;
    }
        
    bool MoveNext();
        
    void Reset();
  }

  public interface IStringObjectDictionary : IStringObjectCollection
  {
    bool IsFixedSize
    {
      get;
    }

    bool IsReadOnly
    {
      get;
    }

    object this[string key]
    {
      get;
      set;
    }

    /// <summary>
    /// Keys and Values come back as the typed IStringCollection and IObjectCollection rather than
    /// as arrays.
    /// </summary>
    IStringCollection Keys
    {
      get;
    }

    IObjectCollection Values
    {
      get;
    }

    void Add(string key, object value);

    void Clear();

    bool Contains(string key);

    void Remove(string key);
  }

  public interface IStringObjectList : IStringObjectCollection
  {
    bool IsFixedSize
    {
      get;
    }

    bool IsReadOnly
    {
      get;
    }

    StringObjectPair this[int index]
    {
      get;
      set;
    }

    int Add(StringObjectPair entry);

    void Clear();

    bool Contains(StringObjectPair entry);

    int IndexOf(StringObjectPair entry);

    void Insert(int index, StringObjectPair entry);

    void Remove(StringObjectPair entry);
		
    void RemoveAt(int index);
  }


}
