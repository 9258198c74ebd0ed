using System;

using Brivelin.CyMath;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// movement operation representing a rotation by given angles.
  /// </summary>
  [Serializable]
  public class NcMovementRotation: NcMovementBase
  {
    /// <summary>
    /// constructor for movement operation representing a rotation by given angles.
    /// </summary>
    public NcMovementRotation() {
    }

    /// <summary>
    /// constructor for movement operation representing a rotation by given angles.
    /// </summary>
    /// <param name="rotRad">The EulerAngles in radiands</param>			
    public NcMovementRotation( Vector3 rotRad ) : base(rotRad) {
    }

    /// <summary>
    /// constructor for movement operation representing a rotation by given angles.
    /// </summary>
    /// <param name="x">value formula for rotation in x-Direction.</param>
    /// <param name="y">value formula for rotation in y-Direction.</param>
    /// <param name="z">value formula for rotation in z-Direction.</param>			
    public NcMovementRotation( string x, string y, string z) : base(x, y, z) {
    }
    protected NcMovementRotation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) {
    }


    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
       base.GetObjectData(info, context);
    }

    public override NcMovementBase Clone()
    {
      NcMovementRotation nmr = new NcMovementRotation ();
      nmr.Copy(this);
      return nmr;
    }

	  /// <summary>
	  /// Gets the transformation matrix (of this releation) of this movement operation.
	  /// </summary>
    public override Matrix34 Matrix
    {
      get
      {
        Matrix34 globMatrix = new Matrix34();
        // Angles in radians; anything below 1e-10 counts as zero and is skipped. Rotations are
        // applied in x, y, z order, which changes the result.
        if (Util.Abs(this.dValX) > 1e-10) {
          globMatrix *= Matrix34.RotationX(Util.Cos(this.dValX), Util.Sin(this.dValX));              //  mpnMatrix * mpnXrot
        }
        if (Util.Abs(this.dValY) > 1e-10) {
          globMatrix *= Matrix34.RotationY(Util.Cos(this.dValY), Util.Sin(this.dValY));              //  mpnMatrix * mpnYrot
        }
        if (Util.Abs(this.dValZ) > 1e-10) {
          globMatrix *= Matrix34.RotationZ(Util.Cos(this.dValZ), Util.Sin(this.dValZ));              //  mpnMatrix * mpnZrot
        }
        return globMatrix;
      }
    }

    public override int Typ
    {
      get
      {
        // Rotation type code; the GRAD subclass inherits the same code.
        return 2;
      }
    }
  }
}
