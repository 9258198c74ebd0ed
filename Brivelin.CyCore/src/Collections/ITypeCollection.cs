/*
 * Collection, enumerator and list contracts for System.Type values. ITypeCollection is also what
 * ITypeStringDictionary.Keys returns, so a dictionary's keys can be counted, copied into a Type
 * array and walked with ITypeEnumerator.
 */
using System;

namespace Brivelin.CyCore.Collections
{
  public interface ITypeCollection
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

    void CopyTo(Type[] array, int arrayIndex);

    ITypeEnumerator GetEnumerator();
  }

  public interface ITypeEnumerator
  {
    Type Current
    {
      get;
    }
    
    bool MoveNext();
    
    void Reset();
  }

  public interface ITypeList : ITypeCollection
  {
    bool IsFixedSize
    {
      get;
    }

    bool IsReadOnly
    {
      get;
    }

    Type this[int index]
    {
      get;
      set;
    }

    int Add(Type value);

    void Clear();

    bool Contains(Type value);

    int IndexOf(Type value);

    void Insert(int index, Type value);

    void Remove(Type value);

    void RemoveAt(int index);
  }
}
