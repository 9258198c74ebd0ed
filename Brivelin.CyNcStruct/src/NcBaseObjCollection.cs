/*
 * Typed list of NcBaseObj items built on CollectionBase, where each member forwards to the inner
 * List and Add returns the new item's index.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Brivelin.CyMath;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// Clas NcBaseObjCollection. Collection class for NcBaseObjects
  /// </summary>
  [Serializable]
  public class NcBaseObjCollection : CollectionBase 
  {
    #region structure methods
    public int Add(NcBaseObj obj)
    {
      return(this.List.Add(obj));
    }
    public int IndexOf(NcBaseObj obj)
    {
      return(this.List.IndexOf(obj));
    }
    public void Remove(NcBaseObj obj)
    {
      this.List.Remove(obj);
    }
    public void Insert(NcBaseObj obj, Int32 iPos)
    {
      // The parameter order is swapped here: List.Insert takes the position first and the object
      // second.
      this.List.Insert(iPos, obj);
    }
    public NcBaseObj this[int i]
    {
      get { return((NcBaseObj)(this.List[i])); }
      set { this.List[i] = value; }
    }
    #endregion
  }
}
