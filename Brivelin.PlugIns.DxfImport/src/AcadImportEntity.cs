/*
 * Holds one entity imported from a CAD drawing, with its object ID, layer name and a format
 * version, and serves as the abstract base for concrete entity kinds, which supply cloning, 2D
 * conversion, bounds and translation. The ID and layer name come from the Teigha entity or from a
 * stream, while the owning block and the resolved layer object are never serialized and stay null
 * until RestoreReferences is called. Version can only grow through its setter. The bounds overload
 * with a matrix builds on the subclass's untransformed bounds.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo.Serialization;

namespace Brivelin.PlugIns.DxfImport
{
  /// <summary>
  /// Represents an entity read from an AutoCAD DWG (or DXF) file.
  /// </summary>
  /// <remarks>This class serves as a base class for more specific entity types 
  /// like entities that represent individual 2D shapes or groups of entities.</remarks>
  public abstract class AcadImportEntity : ISerializable, ICloneable
  {
    #region Private members

    private const int DefaultVersion = 0;
    private int id;
    private string layerName;
    private int version;

    private AcadImportBlock block;
    private AcadImportLayer layer;

    #endregion

    #region Constructors and cloning

    public AcadImportEntity(TeighaX.IAcadEntity entity)
    {
      this.id = entity.ObjectID;
      this.layerName = entity.Layer;
      // New entities start at version 0, and subclasses raise it through the Version setter.
      this.version = DefaultVersion;
      this.block = null;
      this.layer = null;
    }

    /// <summary>
    /// Shallow copy: the new entity points to the same block and layer objects as the source.
    /// </summary>
    public AcadImportEntity(AcadImportEntity source)
    {
      this.id = source.id;
      this.layerName = source.layerName;
      this.version = source.version;
      this.block = source.block;
      this.layer = source.layer;
    }

    public abstract object Clone();

    #endregion

    #region Serialization

    protected AcadImportEntity(SerializationInfo info, StreamingContext context)
    {
      this.id = info.GetInt32("ID");
      this.layerName = info.GetString("LayerName");

      SerializationContext serializationContext = context.Context as SerializationContext;
      // Version is read only when a DocumentLoader loads a file newer than 0.2, since older
      // streams have no "Version" entry. For example, FileVersionHigh 0 and FileVersionLow 2 give
      // the default 0, while Low 3 reads the stored value.
      if (serializationContext!=null && serializationContext.CurrentLoader is DocumentLoader &&
        (serializationContext.FileVersionLow > 2 || 
         serializationContext.FileVersionHigh > 0))
        this.version = info.GetInt32("Version");
      else
        this.version = DefaultVersion;

      // Object references are not stored, so RestoreReferences must run after loading.
      this.block = null;
      this.layer = null;
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("ID", this.id);
      info.AddValue("LayerName", this.layerName);
      info.AddValue("Version", this.version);
    }
    
    #endregion

    #region 2D related methods

    public abstract V2DObject CreateV2DObject();

    #endregion

    #region Public properties

    public int ID
    {
      get {
        return this.id;
      }
    }

    public AcadImportBlock Block
    {
      get {
        return this.block;
      }
    }

    public AcadImportLayer Layer
    {
      get {
        return this.layer;
      }
    }

    protected int Version
    {
      get {
        return this.version;
      }
      // Keeps the larger of the current and new value, so the version never drops. For example,
      // setting 1 on an entity at version 2 leaves 2.
      set {
        this.version = Brivelin.CyMath.Util.Max(this.version, value);
      }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Copies identity and references but not the version, and does nothing for a null destination.
    /// </summary>
    public virtual void CopyValuesTo(AcadImportEntity destEntity)
    {
      if (destEntity==null)
        return;
      destEntity.id = this.id;
      destEntity.layerName = this.layerName;
      destEntity.block = this.block;
      destEntity.layer = this.layer;
    }

    public void CopyValuesFrom(AcadImportEntity sourceEntity)
    {
      if (sourceEntity==null)
        return;
      // Runs through CopyValuesTo so that a subclass override also copies its extra fields.
      sourceEntity.CopyValuesTo(this);
    }

    public abstract void AddBounds(BBox2 boundingBox);

    /// <summary>
    /// Collects this entity's own bounds in a fresh box, transforms that box and only then merges
    /// it into the caller's box, so bounds already in the caller's box are not transformed.
    /// </summary>
    public void AddBounds(BBox2 boundingBox, Matrix4 transformation)
    {
      BBox2 bounds = new BBox2();
      this.AddBounds(bounds);
      bounds.Transform(transformation);
      boundingBox.AddBounds(bounds);
    }

    public abstract void Translate(Vector2 translation);

    public void RestoreReferences(AcadImportBlock parentBlock, AcadImportLayerList layers)
    {
      // The layer is matched by name, ignoring case, and the first match wins. If nothing matches
      // or layers is null, Layer stays null.
      this.block = parentBlock;

      // Try to find and store reference to layer
      this.layer = null;
      if (layers == null)
        return;
      foreach (AcadImportLayer layer in layers)
      {
        if (string.Compare(layer.Name, this.layerName, true) == 0)
        {
          this.layer = layer;
          break;
        }
      }
    }

    #endregion
  }
}
