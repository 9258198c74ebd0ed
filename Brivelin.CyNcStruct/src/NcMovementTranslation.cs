using System;

using Brivelin.CyMath;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// movement operation representing a translation by given distances.
  /// </summary>
  [Serializable]
  public class NcMovementTranslation: NcMovementBase
  {
    /// <summary>
    /// Default constructor. Creates a NcMovementBase representing a translation by given distances.
    /// </summary>
    public NcMovementTranslation() {
    }

    /// <summary>
    /// Constructor to initialize the movement with explicit values (scaling factors, rotation angles or translation coordinates).
    /// </summary>
    /// <param name="trans">Vector representing a translation by given distances.</param>
    public NcMovementTranslation(Vector3 trans) : base(trans) {
    }

    /// <summary>
    /// Constructor to initialize the movement with references to movement parameters to allow the variability of the CyCAD tree structure.
    /// </summary>
    /// <param name="x">value formula for translation in x-Direction.</param>
    /// <param name="y">value formula for translation in y-Direction.</param>
    /// <param name="z">value formula for translation in z-Direction.</param>
    public NcMovementTranslation(string x, string y, string z) : base(x, y, z) {
    }
    protected NcMovementTranslation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) {
    }


    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
       base.GetObjectData(info, context);
    }

    public override NcMovementBase Clone()
    {
      NcMovementTranslation nmm = new NcMovementTranslation ();
      nmm.Copy(this);
      return nmm;
    }
    
	  /// <summary>
	  /// Gets the transformation matrix (of this releation) of this movement operation.
	  /// </summary>
    public override Matrix34 Matrix
    {
      get
      {
        // Values used as given; no threshold, unlike rotation.
        return Matrix34.Translation(this.dValX, this.dValY, this.dValZ);
      }
    }

    public override int Typ
    {
      get
      {
        // Translation type code.
        return 1;
      }
    }
  }
}
