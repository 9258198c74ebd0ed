using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.DxfImport.Entities
{
  /// <summary>
  ///   Point import representation.
  /// </summary>
  [Serializable]
  public class AcadImportPoint : AcadImportEntity
  {
    #region Member Variables

    /// <summary>
    /// The insertion point.
    /// </summary>
    private readonly Vector3 point;

    /// <summary>
    /// The marker properties
    /// </summary>
    private readonly MarkerProperties markerProps;

    #endregion Member Variables

    #region Constructor

    /// <summary>
    ///   Initializes a new instance of the AcadImportPoint.
    /// </summary>
    /// <param name="entity">
    ///   The 'IAcadEntity' 'Autodesk.AutoCAD.Interop' object.
    /// </param>
    /// <param name="point">
    ///   The transformed (e.g. 'OCS to WCS') insertion point.
    /// </param>
    public AcadImportPoint(TeighaX.IAcadEntity entity, Vector3 point)
      : base(entity)
    {
      // The caller's Vector3 is kept without a copy, so Translate also moves the caller's object.
      this.point = point;
      this.markerProps = new MarkerProperties();
    }

    /// <summary>
    ///   Initializes a new instance of the AcadImportPoint.
    /// </summary>
    /// <param name="info">
    ///   The SerializationInfo from which to serialize the object.
    /// </param>
    /// <param name="context">
    ///   The StreamingContext for the serialization.
    /// </param>
    protected AcadImportPoint(SerializationInfo info,
      StreamingContext context) :
      base(info, context)
    {
      this.point = (Vector3)info.GetValue("point", typeof(Vector3));
      this.markerProps = (MarkerProperties)info.GetValue("MarkerProps", typeof(MarkerProperties));
    }

    /// <summary>
    ///   Initializes a new instance of the AcadImportPoint.
    /// </summary>
    /// <param name="source">
    ///   The Entity from which to initialize the instance.
    /// </param>
    public AcadImportPoint(AcadImportPoint source)
      : base(source)
    {
      // This assumes the source point and the marker properties are not null.
      this.point = (Vector3)source.point.Clone();
      this.markerProps = (MarkerProperties)source.markerProps.Clone();
    }
    #endregion Constructor

    #region Overrides

    public override object Clone()
    {
      return new AcadImportPoint(this);
    }

    /// <summary>
    ///   Populates the SerializationInfo with the data of the object.
    /// </summary>
    /// <param name="info">
    ///   The SerializationInfo to populate with data.
    /// </param>
    /// <param name="context">
    ///   The destination for this serialization.
    /// </param>
    /// <exception cref="ArgumentNullException">
    ///   If the info is null.
    /// </exception>
    public override void GetObjectData(
      SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("point", this.point);
      info.AddValue("MarkerProps", this.markerProps);
    }

    /// <summary>
    ///   Copy values to destination.
    /// </summary>
    /// <param name="destEntity">
    ///   The target AcadImportPoint to copy value members to.
    /// </param>
    public override void CopyValuesTo(AcadImportEntity destEntity)
    {
      // check the parameters
      if (destEntity == null)
      {
        throw new BaseArgumentNullException("destEntity");
      }
      if (ReferenceEquals(destEntity, this))
      {
        return; // copying the same object.
      }

      // check the type of the 'AcadImportEntity'
      AcadImportPoint destination = destEntity as AcadImportPoint;
      if (destination == null)
      {
        throw new BaseArgumentException(
          "Parameter 'destEntity' is not of type 'AcadImportPoint'!");
      }

      // copy all 'base' values
      base.CopyValuesTo(destEntity);

      // copy all 'AcadImportPoint' values
      destination.point.CopyValuesFrom(this.point);
      destination.markerProps.CopyValuesFrom(this.markerProps);
    }

    /// <summary>
    ///   Create the V2DObject represention of the entity.
    /// </summary>
    /// <returns>
    ///   The V2DObject.
    /// </returns>
    public override V2DObject CreateV2DObject()
    {
      return new V2DPoint(new Vector2(this.point), this.markerProps,
        V2DObjectBehaviorFlags.OpacityDependent |
        V2DObjectBehaviorFlags.SelectionHighlight |
        V2DObjectBehaviorFlags.Draggable);
    }

    /// <summary>
    ///   Recalculate the Bounding Box.
    /// </summary>
    /// <param name="boundingBox">
    ///   Contains the current north-east and south-west corners.
    ///   Updated by the call.
    /// </param>
    public override void AddBounds(BBox2 boundingBox)
    {
      // Update the 'AcadImportPoint' bounding rectangle.
      if (point.x < boundingBox.min.x)
      {
        boundingBox.min.x = point.x;
      }
      if (point.y < boundingBox.min.y)
      {
        boundingBox.min.y = point.y;
      }
      if (point.x > boundingBox.max.x)
      {
        boundingBox.max.x = point.x;
      }
      if (point.y > boundingBox.max.y)
      {
        boundingBox.max.y = point.y;
      }
    }

    /// <summary>
    ///   Move the entity by translation.
    /// </summary>
    /// <param name="translation">
    ///   The translation vector.
    /// </param>
    public override void Translate(Vector2 translation)
    {
      this.point.Translate(translation.x, translation.y, 0.0);
    }

    #endregion Overrides

    #region Properties

    /// <summary>
    ///   Gets the point marker properties.
    /// </summary>
    public MarkerProperties MarkerProps
    {
      get { return this.markerProps; }
    }
    #endregion Properties
  }
}
