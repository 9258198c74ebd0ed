using System;

using Brivelin.CyMath;


namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// base class of all movement operations in the CyNcStruct.
  /// </summary>
  [Serializable]
  public class NcMovementBase : System.Runtime.Serialization.ISerializable
  {
    protected NcParaValue mValX;
    protected NcParaValue mValY;
    protected NcParaValue mValZ;


    /// <summary>
    /// Default constructor. Creates a NcMovementBase.
    /// </summary>
    public NcMovementBase() {
    }

    /// <summary>
    /// Constructor to initialize the movement with explicit values (scaling factors, rotation angles or translation coordinates).
    /// </summary>
    /// <param name="val"> Scaling factors, rotation angles or translation coordinates.</param>
    public NcMovementBase(Vector3 val) {
      // Values given directly carry no formula; a later ComputeValues may replace them, depending
      // on NcParaValue.Compute.
      mValX = new NcParaValue( val.x, null );
      mValY = new NcParaValue(val.y, null);
      mValZ = new NcParaValue(val.z, null);
    }

    /// <summary>
    /// Constructor to initialize the movement with references to movement parameters to allow the variability of the CyCAD tree structure.
    /// </summary>
    /// <param name="x"> value formula for movement in x-Direction.</param>
    /// <param name="y"> value formula for movement in y-Direction.</param>
    /// <param name="z"> value formula for movement in z-Direction.</param>
    public NcMovementBase(string x, string y, string z) {
      // Formula values start at 0 until ComputeValues evaluates them.
      mValX = new NcParaValue(0, x);
      mValY = new NcParaValue(0, y);
      mValZ = new NcParaValue(0, z);
    }
    protected NcMovementBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
      mValX = (NcParaValue)info.GetValue("valX", typeof(NcParaValue));
      mValY = (NcParaValue)info.GetValue("valY", typeof(NcParaValue));
      mValZ = (NcParaValue)info.GetValue("valZ", typeof(NcParaValue));
    }

    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
      info.AddValue("valX", mValX);
      info.AddValue("valY", mValY);
      info.AddValue("valZ", mValZ);
    }

    protected void Copy(NcMovementBase src) {
      // Throws if src has any axis unset, as after the default constructor.
      this.mValX = src.mValX.Clone();
      this.mValY = src.mValY.Clone();
      this.mValZ = src.mValZ.Clone();
    }



    /// <summary>
    /// Gets or sets the movement value or formula in the x-axis.
    /// </summary>
    public string cValX
    {
      // Throws when the axis value is null, which it is after the default constructor.
      set
      {
        mValX.cVal = value;
      }
      get
      {
        return mValX.cVal;
      }
    }

    /// <summary>
    /// Gets or sets the movement value or formula in the y-axis.
    /// </summary>
    public string cValY
    {
      set
      {
        mValY.cVal = value;
      }
      get
      {
        return mValY.cVal;
      }
    }

    /// <summary>
    /// Gets or sets the movement value or formula in the z-axis.
    /// </summary>
    public string cValZ
    {
      set
      {
        mValZ.cVal = value;
      }
      get
      {
        return mValZ.cVal;
      }
    }

    /// <summary>
    /// Gets the double value in the x-axis of calculated movement formulas. 
    /// </summary> 
    /// <remarks>The movement value can be a formula. The value is calculated while evaluating the CyCAD tree structure. This means that initially the value 0 is put in here.</remarks> 
    public double dValX
    {
      set {
        mValX.dVal = value;
      }
      get {
        return mValX.dVal;
      }
    }

    /// <summary>
    /// Gets the double value in the y-axis of calculated movement formulas.
    /// </summary> 
    /// <remarks>The movement value can be a formula. The value is calculated while evaluating the CyCAD tree structure. This means that initially the value 0 is put in here.</remarks> 
    public double dValY
    {
      set {
        mValY.dVal = value;
      }
      get {
        return mValY.dVal;
      }
    }

    /// <summary>
    /// Gets or sets the double value in the Z-axis of calculated movement formulas.
    /// </summary> 
    /// <remarks>The movement value can be a formula. The value is calculated while evaluating the CyCAD tree structure. This means that initially the value 0 is put in here.</remarks> 
    public double dValZ
    {
      set {
        mValZ.dVal = value;
      }
      get {
        return mValZ.dVal;
      }
    }

    public virtual NcMovementBase Clone() {
      // The base class returns null; only derived movements make a copy.
      return null;
    }

    /// <summary>
    /// Gets the transformation matrix of this movement operation.
    /// </summary>
    public virtual Matrix34 Matrix
    {
      get
      {
        // Identity, so an unknown movement does not move anything.
        return new Matrix34();
      }
    }

    /// <summary>
    /// Gets the type of movement operation
    /// </summary>
    public virtual int Typ
    {
      get
      {
        // -1 marks no concrete movement; the derived classes use 1 for translation, 2 for rotation
        // and 3 for mirroring.
        return -1;
      }
    }

    /// <summary>
    /// Counts how many axes are mirrored; only mirroring adds to it.
    /// </summary>
    internal virtual int LocalMirrowLevel {
      get {
        return 0;
      }
    }

    /// <summary>
    /// Calculates the transformation values of this movement operation by evaluating the numeric parameters.
    /// </summary>
    /// <param name="parentParaList">The numeric parameter list of the parent to enable parameter transfer.</param>
    public virtual void ComputeValues(NcBaseObj baseObj, NcParaCollection parentParaList) {
      // A failure on one axis is swallowed and leaves that axis and the axes after it unevaluated.
      try {
        mValX.ComputeValue(baseObj, parentParaList);
        mValY.ComputeValue(baseObj, parentParaList);
        mValZ.ComputeValue(baseObj, parentParaList);
      }
      catch {
      }
    }
  }
}
