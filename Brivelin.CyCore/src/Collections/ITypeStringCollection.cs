/*
 * Contracts for TypeStringPair entries that map a Type to a String. Entries are reached by key
 * through ITypeStringDictionary or by position through ITypeStringList, and both count, copy and
 * enumerate through ITypeStringCollection. The enumerator gives each entry whole, as Current or
 * Entry, and split into Key and Value.
 */
using System;

namespace Brivelin.CyCore.Collections
{

  public interface ITypeStringCollection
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

    void CopyTo(TypeStringPair[] array, int arrayIndex);

    ITypeStringEnumerator GetEnumerator();
  }

  public interface ITypeStringEnumerator
  {
    TypeStringPair Current
    {
      get;
    }

    Type Key
    {
      get;
    }

    String Value
    {
      get;
    }

    TypeStringPair Entry
    {
      get;
    }
        
    bool MoveNext();
        
    void Reset();
  }

  public interface ITypeStringDictionary : ITypeStringCollection
  {
    bool IsFixedSize
    {
      get;
    }

    bool IsReadOnly
    {
      get;
    }

    String this[Type key]
    {
      get;
      set;
    }

    /// <summary>
    /// Keys and Values return the typed ITypeCollection and IStringCollection, so both views use
    /// the same CopyTo and enumerator contracts.
    /// </summary>
    ITypeCollection Keys
    {
      get;
    }

    IStringCollection Values
    {
      get;
    }

    void Add(Type key, String value);

    void Clear();

    bool Contains(Type key);

    void Remove(Type key);
  }

  public interface ITypeStringList : ITypeStringCollection
  {
    bool IsFixedSize
    {
      get;
    }

    bool IsReadOnly
    {
      get;
    }

    TypeStringPair this[int index]
    {
      get;
      set;
    }

    int Add(TypeStringPair entry);

    void Clear();

    bool Contains(TypeStringPair entry);

    int IndexOf(TypeStringPair entry);

    void Insert(int index, TypeStringPair entry);

    void Remove(TypeStringPair entry);
		
    void RemoveAt(int index);
  }


}
