/*
 * Keeps the drawing's layers, clones them deeply and looks them up by name.
 */
using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.DxfImport
{
  [Serializable]
  public class AcadImportLayerList : List<AcadImportLayer>, ICloneable
  {
    #region Cloning

    public object Clone()
    {
      AcadImportLayerList result = new AcadImportLayerList();
      foreach (AcadImportLayer layer in this)
        result.Add(new AcadImportLayer(layer));

      return result;
    }

    #endregion

    #region Special accessor

    public virtual AcadImportLayer this[string name]
    {
      get {
        foreach (AcadImportLayer layer in this)
        {
          // Exact, case-sensitive match that returns the first hit or null, unlike the
          // case-insensitive match in AcadImportEntity.RestoreReferences.
          if (layer.Name == name)
            return layer;
        }

        return null;
      }
    }

    #endregion
  }
}
