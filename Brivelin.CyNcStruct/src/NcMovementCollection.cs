/*
 * Typed list of movement operations on CollectionBase that offers, besides plain list access,
 * shortcuts that build a translation or a degree-based rotation from three formula strings, append
 * it and return its index.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// Clas NcMovementCollection. Collection class for NcMovementBase objects
  /// </summary>
  [Serializable]
  public class NcMovementCollection : CollectionBase 
  {
    #region structure methods
    public int Add(NcMovementBase obj)
    {
      return(this.List.Add(obj));
    }
    public int AddTranslation(string x, string y, string z) {
      return (this.List.Add(new NcMovementTranslation(x, y, z)));
    }
    /// <summary>
    /// The rotation angles are given in degrees, and NcMovementRotationGRAD turns them into radians
    /// when its values are computed.
    /// </summary>
    public int AddRotationGRAD ( string rx, string ry, string rz) {
      return (this.List.Add(new NcMovementRotationGRAD(rx, ry, rz)));
    }
    public int IndexOf(NcMovementBase obj)
    {
      return(this.List.IndexOf(obj));
    }
    public void Remove(NcMovementBase obj)
    {
      this.List.Remove(obj);
    }
    public void Insert(NcMovementBase obj, Int32 iPos)
    {
      this.List.Insert(iPos, obj);
    }
    public NcMovementBase this[int i]
    {
      get { return((NcMovementBase)(this.List[i])); }
      set { this.List[i] = value; }
    }


    #endregion

  }
}
