using System;

using Brivelin.CyMath;


namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// movement operation representing a rotation by given angles in degrees.
  /// </summary>
  [Serializable]
  public class NcMovementRotationGRAD: NcMovementRotation
  {
    /// <summary>
    /// constructor for movement operation representing a rotation by given angles.
    /// </summary>
    public NcMovementRotationGRAD() {
    }

    /// <summary>
    /// constructor for movement operation representing a rotation by given angles.
    /// </summary>
    /// <param name="rotRad">The EulerAngles</param>			
    public NcMovementRotationGRAD( Vector3 rotRad ) : base(rotRad) {
    }

    /// <summary>
    /// constructor for movement operation representing a rotation by given angles.
    /// </summary>
    /// <param name="x">value formula for rotation in x-Direction.</param>
    /// <param name="y">value formula for rotation in y-Direction.</param>
    /// <param name="z">value formula for rotation in z-Direction.</param>			
    public NcMovementRotationGRAD( string x, string y, string z) : base(x, y, z) {
    }
    protected NcMovementRotationGRAD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) {
    }


    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
       base.GetObjectData(info, context);
    }

    public override NcMovementBase Clone()
    {
      NcMovementRotationGRAD nmr = new NcMovementRotationGRAD ();
      nmr.Copy(this);
      return nmr;
    }
    /// <summary>
    /// Calculates the transformation values of this movement operation by evaluating the numeric parameters.
    /// Performs calculation for movement angles in degrees and converts them to radians.
    /// </summary>
    /// <param name="parentParaList">The numeric parameter list of the parent to enable parameter transfer.</param>
    public override void ComputeValues(NcBaseObj baseObj, NcParaCollection parentParaList)
    {
      // Converts degrees to radians; for example 90 becomes about 1.5708. This must happen right
      // after each axis is computed, or the matrix would read degrees as radians.
      double conv = System.Math.PI / 180.0;
      // Convert only after Compute, because Compute replaces dVal with the evaluated value. dVal
      // still holds the radians of the last compute, so it is turned back into degrees first: a
      // formula that fails to evaluate keeps its last angle instead of being converted again.
      mValX.dVal /= conv; mValX.ComputeValue(baseObj, parentParaList); mValX.dVal *= conv;
      mValY.dVal /= conv; mValY.ComputeValue(baseObj, parentParaList); mValY.dVal *= conv;
      mValZ.dVal /= conv; mValZ.ComputeValue(baseObj, parentParaList); mValZ.dVal *= conv;
    }
  }
}
