/*
 * Collection, enumerator and list contracts for strings, in the shape of the non-generic
 * collection interfaces. IStringCollection is also the type returned by the Keys of
 * IStringObjectDictionary and the Values of ITypeStringDictionary, so those key and value views
 * share this CopyTo and enumeration contract.
 */
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Collections
{
  public interface IStringCollection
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

    void CopyTo(string[] array, int arrayIndex);

    IStringEnumerator GetEnumerator();
  }

  public interface IStringEnumerator
  {
    string Current 
    {
      get;
    }
    
    bool MoveNext();
    
    void Reset();
  }

  public interface IStringList : IStringCollection
  {
    bool IsFixedSize
    {
      get;
    }

    bool IsReadOnly
    {
      get;
    }

    string this[int index]
    {
      get;
      set;
    }

    int Add(string value);

    void Clear();

    bool Contains(string value);

    int IndexOf(string value);

    void Insert(int index, string value);

    void Remove(string value);

    void RemoveAt(int index);
  }


}
