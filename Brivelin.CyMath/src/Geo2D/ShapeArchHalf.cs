using Brivelin.PrilaZo;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyMath.Geo2D
{
  /// <summary>
  /// Class to create an arch half shape.
  /// Define at least the height by ArchRiseTop and/or ArchRiseBottom.
  /// </summary>
  [Serializable]
  public class ShapeArchHalf : ShapeArch
  {
    #region Data
    private const int HalfSegments = 64;

    protected bool mirrored;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new ShapeArchHalf instance.
    /// </summary>
    public ShapeArchHalf()
    {
      mirrored = false;
    }

    /// <summary>
    /// Initializes a new ShapeArchHalf instance.
    /// It is the deep-copy constructor.
    /// </summary>
    public ShapeArchHalf(ShapeArchHalf source)
      : base(source)
    {
      mirrored = source.mirrored;
    }

    /// <summary>
    /// Initializes a new ShapeArchHalf instance.
    /// It is the deserialization constructor.
    /// </summary>
    protected ShapeArchHalf(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      mirrored = info.GetBoolean("mirrored");
    }
    #endregion // Constructor

    #region ICloneable Members
    public override object Clone()
    {
      return new ShapeArchHalf(this);
    }
    #endregion // ICloneable Members

    #region IGeo Members
    public override void CopyValuesTo(Shape2 destination)
    {
      base.CopyValuesTo(destination);

      if (ReferenceEquals(destination, this))
      { // assignment of same object => nothing to do
        return;
      }

      ShapeArchHalf S = destination as ShapeArchHalf;
      if (S == null)
      {
        throw new BaseArgumentException("Parameter has not type 'ShapeArchHalf'.", "destination");
      }

      S.mirrored = mirrored;
    }
    #endregion // IGeo Members

    #region ISerializable Members
    /// <summary>
    /// See ISerilizable.GetObjectData
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("mirrored", mirrored);
    }
    #endregion // ISerializable Members

    #region Public methods for IShape members
    /// <summary>
    /// Fills the list (number of points) using the given coordinates.
    /// </summary>
    public override void Compute(Vector2 leftBottom, Vector2 rightTop)
    {
      // A half arch is a full arch over twice the width with one half cut away; mirrored chooses
      // which side is kept.
      double width = rightTop.x - leftBottom.x;

      if (mirrored)
      {
        // These assignments overwrite DistanceLeft and DistanceRight on every call, so values set
        // by the caller are lost.
        distanceLeft = width;
        distanceRight = 0.0;
      }
      else
      {
        distanceLeft = 0.0;
        distanceRight = width;
      }

      base.Compute(leftBottom, rightTop);
    }
    #endregion // Public methods for IShape members

    #region Public properties
    public bool Mirrored
    {
      get { return mirrored; }
      set { mirrored = value; }
    }
    #endregion // Public properties

    #region Protected virtual methods
    /// <summary>
    /// Gets the number of segments. Default is 64.
    /// </summary>
    protected override int GetNumberOfSegments()
    {
      // Fixed at 64, which overrides the base count because one outer distance is always set here.
      return HalfSegments;
    }
    #endregion // Protected virtual methods
  }
}
