namespace Brivelin.CyMath {
  ///<summary>An interface of transform on objects.
  ///（version 2012.02.09）</summary> 
  public interface ITransformable {
    ///<summary>Transform by the specified 'matrix'.</summary>
    ///<param name="matrix">The transform matrix.</param>
    void Transform(Matrix4 matrix);
  } // End Of Class

} // End Of Namespace
