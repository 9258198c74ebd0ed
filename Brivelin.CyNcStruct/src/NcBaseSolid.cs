using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization;


using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct.Solids;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// Base class for all solid operations in the CyNcStruct.
  /// Each instance of this class represents a solid operation (addition, subtraction, intersection) that is applied to the containing node.
  /// Derived classes either encode a primitve solid (e.g. Box, Sphere, Cylinder, Surface of Revolution) or a complicated surface/volume of a 3D-Object (import of STL datasets).
  /// The encoded solid is placed in the coordinate system of the containing node by the tranformation matrix (<see cref="mMatrix"/>).
  /// </summary>
  [Serializable]
  public class NcBaseSolid: NcBaseObj
  {
    /// <summary>
    /// Defaults to the enum's zero value until set; the merge in ApplyBoolOp reads it from the
    /// solid being merged in, not from the receiver.
    /// </summary>
    protected eBooleanOperation mBoolOp;
    protected SolidObj mSolid;

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="parent">The parent node that contains this solid element</param>
    public NcBaseSolid(NcBaseNode parent) : base(parent) {
      // Starts from a fresh Matrix34 so the solid has a placement before any movement is applied.
      this.mMatrix = new Matrix34();
    }

    /// <summary>
    /// Constructor with caller-defined transformation matrix to place the solide elements correctly in the node coordinate system (not in the "world" coordinate system of the tree).
    /// </summary>
    /// <param name="parent">The parent node that contains this solid element</param>
    /// <param name="matrix">The transformation matrix (may be null)</param>
    public NcBaseSolid(NcBaseNode parent, Matrix34 matrix) : base(parent) {
      // Stored as given, so a null matrix stays null; NcBaseNode passes null here.
      this.mMatrix = matrix;
    }
    /// <summary>
    /// Only the boolean operation is restored here; the geometry in mSolid is never serialized and
    /// must be rebuilt with CreateSolid.
    /// </summary>
    protected NcBaseSolid(SerializationInfo info, StreamingContext context)
      : base(info, context) {
      this.mBoolOp = (eBooleanOperation)info.GetValue("boolOp", typeof(eBooleanOperation));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("boolOp", mBoolOp);
    }

    /// <summary>
    /// Copies the boolean operation but not the solid geometry, so a copy has no SolidObj until it
    /// is built again.
    /// </summary>
    protected override void Copy(NcBaseObj src)
    {
      base.Copy (src);
      NcBaseSolid ncBaseSol = src as NcBaseSolid;
      if (ncBaseSol != null) {
        mBoolOp = ncBaseSol.mBoolOp;
      }
    }


    /// <summary>
    /// The Boolean operation that should be applied to the parent node while generating the solid geometry of the entire subtree.
    /// Possible values are Addition, Subtraction or Intersection.
    /// Addition is applied by default if no boolean operation is specified.
    /// </summary>
    public eBooleanOperation BooleanOperation
    {
      get
      {
        return mBoolOp;
      }
      set
      {
        mBoolOp = value;
      }
    }

    public SolidObj SolidObject
    {
      get
      {
        return mSolid;
      }
      set
      {
        mSolid = value;
      }
    }

    public override void Dispose()
    {
      // The base part is disposed first; the solid geometry is released afterwards and only when
      // one exists.
      base.Dispose ();
      if ( SolidObject != null ) {
        SolidObject.Dispose();
      }
    }

    /// <summary>
    /// This method creates the geometric solid representation of the solid element and retrieves the parameterized plane that can be constructed on a selected face of the solid.
    /// </summary>
    /// <param name="solidIndex">The index of the solid object (usually 0).</param>
    /// <param name="faceIndex">The index of the face the plane is constructed on.</param>
    /// <returns>The parameterized plane on the selected face or null if no solid object was created.</returns>
    public PlanePN GetPlaneFromSolid ( int solidIndex, int faceIndex ) {
      int nodeLevel;
      Matrix34 globMatrix = ComputeGlobalMatrix (out nodeLevel);
      // A negative MaterialID means "not set", so the parent's material is inherited before the
      // solid is built.
      if ( MaterialID < 0 ) {    //Set the material ID ... if not yet set
        MaterialID = ParentBaseObj.MaterialID;
      }
      if ( CreateSolid (globMatrix) == true ) {

        Poly3ExList polyList = SolidObject.mCySolid.FacesPolys();
        // faceIndex is not checked against the face count, so an index out of range fails in the
        // collection indexer.
        Poly3Ex poly = polyList[faceIndex];
        // An odd node level flips the face normal relative to the even case; this mirrors the
        // parity test in ReorientateNormals.
        int matrixSwitch = nodeLevel%2;
        if ( matrixSwitch != 0 ) {
          return new PlanePN (poly.Contours[0].Points[0], poly.Contours[0].GetPolygonPlane().Normal);
        }
        return new PlanePN (poly.Contours[0].Points[0], poly.Contours[0].GetPolygonPlane().Normal * -1.0);
      }
      return null;
    }

    /// <summary>
    /// This method creates the geometric solid representation of the solid element.
    /// </summary>
    /// <returns>true if the solid could be created, otherwise false</returns>
    public bool ConstructSolidGeometry()
    {
      int nodeLevel;
      Matrix34 globMatrix = ComputeGlobalMatrix (out nodeLevel);
      // Same inheritance as in GetPlaneFromSolid: a negative MaterialID takes the parent's value
      // before CreateSolid runs.
      if (MaterialID < 0)     //Set the material ID ... if not yet set
      {
        MaterialID = ParentBaseObj.MaterialID;
      }
      if (CreateSolid(globMatrix) == true)
      {
        // Must run after CreateSolid, because it reverses the orientation of the solid just built
        // when the node level is odd.
        ReorientateNormals(nodeLevel);
        return true;
      }
      return false;
    }

    /// <summary>
    /// This method creates the geometric solid representation of the solid element.
    /// (Must be overloaded by the derived class.)
    /// </summary>
    /// <returns>true if the solid could be created, otherwise false</returns>
    public virtual bool CreateSolid(Matrix34 globMatrix)
    {
      // The base class builds nothing and returns false, so callers treat it as "no solid".
      return false;
    }

    internal virtual bool Compute(bool fill, double tol)
    {
      return true;
    }
    /// <summary>
    /// Fits a solid running along its parent to the parent's length (parentX); solids that
    /// do not run along a path have nothing to fit.
    /// </summary>
    internal virtual bool AdjustAlong(bool onlyIgnoreParent, double parentX)
    {
      return true;
    }

    internal bool ReorientateNormals (int nodeLevel)
    {
      if (this.mSolid != null)
      {
        // Only parity matters: levels 1 and 3 reverse the orientation, levels 0 and 2 keep it.
        int matrixSwitch = nodeLevel%2;
        if (matrixSwitch != 0)
        {
          mSolid.ReverseOrientation();
        }
      }
      return true;
    }

    /// <summary>
    /// Merges oNcSolid into this solid with oNcSolid's own operation: difference subtracts, union
    /// adds, intersection intersects.
    /// </summary>
    internal virtual bool ApplyBoolOp(
      NcBaseSolid oNcSolid)
    {
      // Merging a solid with itself is refused and leaves both unchanged.
      if ( mSolid.Equals ( oNcSolid.mSolid ) == true ) {
        return false;
      }
      switch ( oNcSolid.mBoolOp ) {
        case eBooleanOperation.eDifference:
          this.mSolid.mCySolid -= oNcSolid.mSolid.mCySolid;
          break;
        case eBooleanOperation.eUnion:
          this.mSolid.mCySolid += oNcSolid.mSolid.mCySolid;
          break;
        case eBooleanOperation.eIntersection:
          this.mSolid.mCySolid *= oNcSolid.mSolid.mCySolid;
          break;
        // An unknown operation returns false and leaves oNcSolid's solid alone, so the caller
        // keeps ownership.
        default:
          return false;
      }

      // After a successful merge the source geometry is disposed and detached, so each solid is
      // consumed only once.
      oNcSolid.mSolid.Dispose();
      oNcSolid.mSolid = null;

      return true;
    }
  }
}
