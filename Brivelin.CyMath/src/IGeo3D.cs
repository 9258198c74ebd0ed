namespace Brivelin.CyMath {
  ///<summary>This is the base interface of all 3D objects.
  ///（version 2012.01.12）</summary>
  public interface IGeo3D : ITransformable, System.ICloneable {
    ///<summary>Get a BBox3 that contains this 3D object.</summary>
    Brivelin.CyMath.Geo3D.BBox3 GetBBox();

    ///<summary>Translates the 3D object.</summary>
    ///<param name="translation">The translation vector.</param>
    void Translate(Vector3 translation);

    ///<summary>Rotates the 3D object about the specified axis.</summary>
    ///<param name="center">The rotation center.</param>
    ///<param name="axis">The vector of rotation axis.</param>
    ///<param name="angle">The angle in rad.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when one of the specified arguments is null.</exception>
    void Rotate(Vector3 center, Vector3 axis, double angle);

    ///<summary>Copy the values from this 3D object to another.</summary>
    ///<param name="destination">The destination to copy to.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the specified 'destination' is null.</exception>
    void CopyValuesTo(IGeo3D destination);

    ///<summary>Copy the values to this 3D object from another.</summary>
    ///<param name="source">The source to copy from.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the specified 'source' is null.</exception>
    void CopyValuesFrom(IGeo3D source);
    
  } // End Of Class
} // End Of Namespace
