using System;

using Brivelin.CyMath;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// movement operation representing a mirroring of the coordinate systems.
  /// </summary>
  [Serializable]
  public class NcMovementMirrow: NcMovementBase
  {
    /// <summary>
    /// Default constructor. Creates a NcMovementBase representing a mirroring of the coordinate system.
    /// </summary>
    public NcMovementMirrow() {
		}

    /// <summary>
    /// Constructor to initialize the movement with explicit values (parameters for mirroring)
    /// </summary>
    /// <param name="trans">Vector representing the mirroring parameter of the coordinate system in each axis.</param>			
    public NcMovementMirrow( Vector3 trans) : base(trans) {
		}

    /// <summary>
    /// Constructor to initialize the movement with references to movement parameters to allow the variability of the CyCAD tree structure.
    /// </summary>
    /// <param name="x">value formula for mirroring the x-axis.</param>
    /// <param name="y">value formula for mirroring the y-axis.</param>
    /// <param name="z">value formula for mirroring the z-axis.</param>			
    public NcMovementMirrow( string x, string y, string z) : base(x, y, z) {
		}
    protected NcMovementMirrow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) {
    }


    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
       base.GetObjectData(info, context);
    }

    public override NcMovementBase Clone()
    {
      NcMovementMirrow nmm = new NcMovementMirrow ();
      nmm.Copy(this);
      return nmm;
    }
    

	  /// <summary>
	  /// Gets the transformation matrix (of this releation) of this movement operation. It represents a mirrowing of the coordinate system
	  /// </summary>		
    public override Matrix34 Matrix
    {
      get
      {
        Matrix34 globMatrix = new Matrix34();
        // An axis is mirrored only when its value is 1, within 1e-8; 0 or any other value leaves
        // the axis alone.
        if (Util.Abs(this.mValX.dVal-1) < 1e-8) {
          globMatrix *= Matrix34.Scaling(-1, 1, 1);
        }
        if (Util.Abs(this.mValY.dVal-1) < 1e-8) {
          globMatrix *= Matrix34.Scaling(1, -1, 1);
        }
        if (Util.Abs(this.mValZ.dVal-1) < 1e-8) {
          globMatrix *= Matrix34.Scaling(1, 1, -1);
        }
        return globMatrix;
      }
    }


    internal override int LocalMirrowLevel
    {
      get
      {
        // Counts the mirrored axes using the same test as Matrix. An odd count turns the
        // orientation inside out, which is why reorientation looks only at parity.
        int mirrLevel = 0;
        if (Util.Abs(this.mValX.dVal-1) < 1e-8)
        {
          mirrLevel++;
        }
        if (Util.Abs(this.mValY.dVal-1) < 1e-8)
        {
          mirrLevel++;
        }
        if (Util.Abs(this.mValZ.dVal-1) < 1e-8)
        {
          mirrLevel++;
        }
        return mirrLevel;
      }
    }

    public override int Typ
    {
      get
      {
        // Mirroring type code.
        return 3;
      }
    }
    
  }
}
