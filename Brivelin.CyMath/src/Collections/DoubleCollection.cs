/*
 * Keeps DoubleObject items in the list CollectionBase provides, with typed add, lookup, removal
 * and indexing.
 */
using System;
using System.Collections;

namespace Brivelin.CyMath.Collections
{

public class DoubleCollection : CollectionBase
{
  public int Add(DoubleObject val)
  { return List.Add(val); }
  /// <summary>
  /// Wraps the raw value in a new DoubleObject before storing it.
  /// </summary>
  public int Add(Double val)
  { return List.Add(new DoubleObject(val)); }
  public int IndexOf(DoubleObject val)
  { return List.IndexOf(val); }
  public void Remove(DoubleObject val)
  { List.Remove(val); }

  public DoubleObject this[int i]
  {
    get {return (DoubleObject)List[i];}
    set {List[i]=value;}
  }
}

}
