/*
 * Describes an imported drawing layer by ID and name, plus a Selected flag that decides whether
 * the layer's entities count toward list bounds. New layers start selected. The serialization
 * constructor and GetObjectData use the same three keys, "ID", "Name" and "Selected", so renaming
 * one breaks reading of saved data. Copying works both through the copy constructor and
 * CopyValuesTo and CopyValuesFrom, and each copies all three fields.
 */
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.DxfImport
{
  [Serializable]
  public class AcadImportLayer : ICloneable, ISerializable
  {
    #region Private members

    private int id;
    private string name;
    private bool selected;

    #endregion
    
    #region Constructors and cloning

    public AcadImportLayer(int id, string name)
    {
      this.id = id;
      this.name = name;
      // Layers are selected by default, so all entities count until the user deselects layers.
      this.selected = true;
    }

    public AcadImportLayer(AcadImportLayer source)
    {
      this.id = source.id;
      this.name = source.name;
      this.selected = source.selected;
    }

    #endregion

    #region Serialization

    protected AcadImportLayer(SerializationInfo info, StreamingContext context)
    {
      this.id = info.GetInt32("ID");
      this.name = info.GetString("Name");
      this.selected = info.GetBoolean("Selected");
    }

    public object Clone()
    {
      return new AcadImportLayer(this);
    }
    
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("ID", this.id);
      info.AddValue("Name", this.name);
      info.AddValue("Selected", this.selected);
    }
    
    #endregion

    #region Public properties

    public int ID
    {
      get {
        return this.id;
      }
    }

    public string Name
    {
      get {
        return this.name;
      }
    }

    public bool Selected
    {
      get {
        return this.selected;
      }
      // Changing this affects the next AcadImportEntityList.AddBounds call for entities linked to
      // this layer.
      set {
        this.selected = value;
      }
    }

    #endregion

    #region Public methods

    public void CopyValuesTo(AcadImportLayer destLayer)
    {
      if (destLayer==null)
        return;
      destLayer.id = this.id;
      destLayer.name = this.name;
      destLayer.selected = this.selected;
    }

    /// <summary>
    /// A null source is ignored and leaves this layer unchanged.
    /// </summary>
    public void CopyValuesFrom(AcadImportLayer sourceLayer)
    {
      if (sourceLayer==null)
        return;
      sourceLayer.CopyValuesTo(this);
    }
    
    /// <summary>
    /// Returns the name so that list and combo controls show the layer by name.
    /// </summary>
    public override string ToString()
    {
      return this.name;
    }

    #endregion
  }
}
