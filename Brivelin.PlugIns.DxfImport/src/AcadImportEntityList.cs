/*
 * Keeps a list of imported entities that can be deep-cloned, measured and moved as a group. Bounds
 * count only entities on a selected layer or with no resolved layer, while translation moves every
 * entity.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.DxfImport
{
  [Serializable]
  public class AcadImportEntityList : List<AcadImportEntity>, ICloneable
  {
    #region Cloning
    
    public object Clone()
    {
      AcadImportEntityList result = new AcadImportEntityList();
      // Null entries are skipped, so the clone can have fewer items than the source.
      foreach (AcadImportEntity e in this)
      {
        if (e!=null)
          result.Add(e.Clone() as AcadImportEntity);
      }

      return result;
    }

    #endregion

    #region Public methods

    public void AddBounds(BBox2 boundingBox)
    {
      foreach (AcadImportEntity entity in this)
      {
        // An entity whose layer was never resolved still counts, so hiding a layer only removes
        // entities that are linked to it.
        if (entity.Layer==null || entity.Layer.Selected)
          entity.AddBounds(boundingBox);
      }
    }
    
    public void AddBounds(BBox2 boundingBox, Matrix4 transformation)
    {
      foreach (AcadImportEntity entity in this)
      {
        if (entity.Layer==null || entity.Layer.Selected)
          entity.AddBounds(boundingBox, transformation);
      }
    }

    /// <summary>
    /// Moves every entity no matter whether its layer is selected.
    /// </summary>
    public void Translate(Vector2 translation)
    {
      foreach (AcadImportEntity entity in this)
        entity.Translate(translation);
    }

    #endregion
  }
}
