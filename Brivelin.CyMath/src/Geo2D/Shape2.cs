using Brivelin.PrilaZo;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyMath.Geo2D
{
  /// <summary>
  /// Abstract base class to create 2D shapes.
  /// </summary>
  [Serializable]
  public abstract class Shape2 : IGeo2D, ITransformable, ICloneable, ISerializable
  {
    #region Data
    /// <summary>
    /// If the shape is not empty (by calling Compute), it provides the contour as array of points.
    /// </summary>
    protected Poly2 contour;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new Shape2 instance.
    /// </summary>
    public Shape2()
    {
      // A new shape has an empty contour until Compute fills it.
      contour = new Poly2();
    }

    /// <summary>
    /// Initializes a new Shape2 instance.
    /// It is the deep-copy constructor.
    /// </summary>
    public Shape2(Shape2 source)
    {
      if (source == null)
      {
        throw new BaseArgumentNullException("source");
      }

      // The contour is copied, not shared, so the copy can be transformed on its own.
      contour = new Poly2(source.contour);
    }
    /// <summary>
    /// Initializes a new Shape2 instance.
    /// It is the Deserialization constructor.
    /// </summary>
    protected Shape2(SerializationInfo info, StreamingContext context)
    {
      contour = (Poly2)info.GetValue("contour", typeof(Poly2));
    }
    #endregion

    #region Methodes of ITransformable
    /// <summary>
    /// Transform this instance by the given matrix.
    /// </summary>
    public void Transform(Matrix4 matrix)
    {
      contour.Transform(matrix);
    }

    /// <summary>
    /// Gets the axis's aligned bounding box for the given shape.
    /// </summary>
    public BBox2 GetBBox()
    {
      return contour.GetBBox();
    }

    /// <summary>
    /// Move the shape by the given values.
    /// </summary>
    public void Translate(double dx, double dy)
    {
      contour.Translate(dx, dy);
    }

    /// <summary>
    /// Move the shape by the given values.
    /// </summary>
    public void Translate(Vector2 translation)
    {
      Translate(translation.x, translation.y);
    }

    /// <summary>
    /// Rotate the shape around the zero-origin by the given angle.
    /// </summary>
    public void Rotate(double angle)
    {
      Rotate(Vector2.zeroVector, angle);
    }

    /// <summary>
    /// Rotate the shape around the given center by the given angle.
    /// </summary>
    public void Rotate(Vector2 center, double angle)
    {
      contour.Rotate(center, angle);
    }

    /// <summary>
    /// Scale the shape by the values given by the vector.
    /// </summary>
    public void Scale(Vector2 v)
    {
      Scale(v.x, v.y);
    }

    /// <summary>
    /// Scale the shape by sx in x-direction and by sy in y-direction.
    /// </summary>
    public void Scale(double sx, double sy)
    {
      contour.Scale(sx, sy);
    }
    #endregion

    #region IGeo Members
    public void CopyValuesTo(IGeo2D destination)
    {
      // The cast throws InvalidCastException when the argument is not a Shape2.
      CopyValuesTo((Shape2)destination);
    }

    public void CopyValuesFrom(IGeo2D source)
    {
      CopyValuesFrom((Shape2)source);
    }

    public virtual void CopyValuesTo(Shape2 destination)
    {
      if (ReferenceEquals(destination, null))
      {
        throw new BaseArgumentNullException("destination");
      }

      if (ReferenceEquals(destination, this))
      {
        return;
      }

      // Only the contour is copied here; derived classes copy their own fields after calling this.
      contour.CopyValuesTo(destination.contour);
    }

    public void CopyValuesFrom(Shape2 source)
    {
      if (ReferenceEquals(source, null))
      {
        throw new BaseArgumentNullException("source");
      }

      if (ReferenceEquals(source, this))
      {
        return;
      }

      // Delegates to the source so the override of the source's runtime type copies all its
      // fields.
      source.CopyValuesTo(this);
    }
    #endregion // IGeo Members

    #region ICloneable Members
    public abstract object Clone();
    #endregion // ICloneable Members

    #region ISerializable Members
    /// <summary>
    /// See ISerilizable.GetObjectData
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("contour", contour);
    }
    #endregion // ISerializable Members

    #region Public base methods
    /// <summary>
    /// Fills the contour using the given coordinates.
    /// </summary>
    public abstract void Compute(Vector2 leftBottom, Vector2 rightTop);

    /// <summary>
    /// Gets the contour. It could be empty.
    /// </summary>
    public Poly2 Contour
    {
      get { return contour; }
    }

    /// <summary>
    /// Test if the shape is empty.
    /// </summary>
    public bool IsEmpty
    { get { return contour == null || !contour.IsValid; } }

    /// <summary>
    /// Method to get the inflated contour. The result is mitered.
    /// A reduced contour has to be inflated by a negative value.
    /// </summary>
    /// <param name="xy">Inflate (deflate if negativ) by this value.</param>
    public Poly2 CreateInflatedContour(double xy)
    {
      // Inflates a copy, so the stored contour is never changed.
      Poly2 c = new Poly2(contour);
      c.Inflate(xy, false, true);
      return c;
    }

    /// <summary>
    /// Gets the center of the shape's bounding box.
    /// </summary>
    public Vector2 GetCenter()
    {
      // The centre of the bounding box, not the centroid of the area.
      BBox2 bbox = GetBBox();
      return new Vector2(
        0.5 * (bbox.min.x + bbox.max.x),
        0.5 * (bbox.min.y + bbox.max.y));
    }
    #endregion // Public base methods
  }
}
