namespace Brivelin.CyMath {
  ///<summary>This is the base interface of all 2D objects.
  ///（version 2012.01.12）</summary>
  public interface IGeo2D : ITransformable, System.ICloneable {
    ///<summary>Get a BBox2 that contains this 2D object.</summary>
    Brivelin.CyMath.Geo2D.BBox2 GetBBox();

    ///<summary>Translates the 2D object.</summary>
    ///<param name="dx">Translation along 'x' axis.</param>
    ///<param name="dy">Translation along 'y' axis.</param>
    void Translate(double dx, double dy);

    ///<summary>Translates the 2D object.</summary>
    ///<param name="translation">The translation vector.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the specified 'translation' is null.</exception>
    void Translate(Vector2 translation);

    ///<summary>Rotates the 2D object along the Z axis, which the direction is the same as 'Transform2.ToRotate(double angle)'.</summary>
    ///<param name="angle">The angle expressed in rad.</param>
    void Rotate(double angle);

    ///<summary>Rotates the 2D object about the specified center, which the direction is the same as 'Transform2.ToRotate(Vector2 center, double angle)'.</summary>
    ///<param name="center">The center point.</param>
    ///<param name="angle">The angle expressed in rad.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the specified 'center' is null.</exception>
    void Rotate(Vector2 center, double angle);

    ///<summary>Scales the 2D object by the specified vector 'v'.</summary>
    ///<param name="v">The scaling vector.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the specified 'v' is null.</exception>
    void Scale(Vector2 v);

    ///<summary>Scales the 2D object.</summary>
    ///<param name="sx">Scaled along 'x' axis.</param>
    ///<param name="sy">Scaled along 'y' axis.</param>
    void Scale(double sx, double sy);

    ///<summary>Copy the values from this 2D object to another.</summary>
    ///<param name="destination">The destination to copy to.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the specified 'destination' is null.</exception>
    void CopyValuesTo(IGeo2D destination);

    ///<summary>Copy the values to this 2D object from another.</summary>
    ///<param name="source">The source to copy from.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the specified 'source' is null.</exception>
    void CopyValuesFrom(IGeo2D source);

  } // End Of Class
} // End Of Namespace
