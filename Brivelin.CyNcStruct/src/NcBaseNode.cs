using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Solids;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// NcBaseNode represents a "wooden brick" of the CyCAD tree building system. Every NcBaseNode owns a list of subnodes which are constrained by their symmetrical properties and parameters.
  /// </summary>
  [Serializable]
  public class NcBaseNode: NcBaseSolid
  {
    /// <summary>
    /// Subnodes of this node; GetChildNode reads them back as NcNode.
    /// </summary>
    protected NcBaseObjCollection mClients = new NcBaseObjCollection();
    /// <summary>
    /// Solid elements of this node, merged in order by WriteBackToMaster; index 0 is the reference
    /// solid used in ComputeBaseObj.
    /// </summary>
    protected NcBaseObjCollection mSolids = new NcBaseObjCollection();
    protected NcAttributeCollection mAtts = new NcAttributeCollection();
    protected bool mLogical;
    protected eRefPageTyp mRefpage = eRefPageTyp.eNULL;
    protected NcBaseNode mCrossReference;
    /// <summary>
    /// Stays null until filled elsewhere; CountRedundancy reports 0 in that case.
    /// </summary>
    internal NcBaseObjCollection mRedundancyList;
    protected object mTag;

    /// <summary>
    /// Default constructor. Creates a new NcBaseNode.
    /// </summary>
    /// <param name="parent"></param>
    public NcBaseNode (NcBaseNode parent) : base(parent, null) {

    }
    protected NcBaseNode(SerializationInfo info, StreamingContext context)
      : base(info, context) {
      // The keys must match the ones written in GetObjectData; mTag and mCrossReference are not
      // serialized.
      mSolids = (NcBaseObjCollection)info.GetValue("solids", typeof(NcBaseObjCollection));
      mClients = (NcBaseObjCollection)info.GetValue("clients", typeof(NcBaseObjCollection));
      mAtts = (NcAttributeCollection)info.GetValue("atts", typeof(NcAttributeCollection));
      mLogical = (bool)info.GetValue("isLogical", typeof(bool));
      mRefpage = (eRefPageTyp)info.GetValue("refPage", typeof(eRefPageTyp));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("solids", mSolids);
      info.AddValue("clients", mClients);
      info.AddValue("atts", mAtts);
      info.AddValue("isLogical", mLogical);
      info.AddValue("refPage", mRefpage);
    }

    protected override void Copy(NcBaseObj src)
    {
      base.Copy (src);
      NcBaseNode ncBaseNode = src as NcBaseNode;
      if (ncBaseNode != null)
      {
        mLogical = ncBaseNode.mLogical;
        mRefpage = ncBaseNode.mRefpage;
        // mTag is copied as a reference, while the attributes are cloned so the copy can change
        // them on its own.
        mTag = ncBaseNode.mTag;
        if (ncBaseNode.mAtts != null) {
          mAtts = ncBaseNode.mAtts.Clone();
        }
      }
    }


    /// <summary>
    /// Gets the reference page type of this node. Normally this is the one that was previously set manually by the user. If this node is placed below a reference to another node (<see cref="NcRef">NcRef</see>) the reference page is combined with the reference page of that reference node.
    /// </summary>
    /// <returns>reference page type</returns>
    public eRefPageTyp GetRefPage()
    {
      // An NcRef node itself always counts as centered.
      if (mTyp == eTreeObjType.eNcRef) {
        return eRefPageTyp.eCenter;
      }

      NcBaseNode parentNode = ParentBaseObj as NcBaseNode;

      if (parentNode == null) {
        return mRefpage;
      }

      if (parentNode.Typ == eTreeObjType.eNcRef) {
        int parentRefPage = (int)parentNode.mRefpage;
        // Only the four side pages 1..4 take part in the combination; any other value on either
        // side keeps this node's own page.
        if (parentRefPage >= 1 && parentRefPage <= 4) {
          int thisRefPage = (int)mRefpage;
          if (thisRefPage >= 1 && thisRefPage <= 4) {
            // The sum wraps round within 1..4. Example: parent 3 plus this 2 gives 5, minus 4
            // gives 1, which is eLeft.
            parentRefPage += thisRefPage;
            if (parentRefPage > 4) {
              parentRefPage -= 4;
            }
            switch (parentRefPage) {
              case 1:
                return eRefPageTyp.eLeft;
              case 2:
                return eRefPageTyp.eBottom;
              case 3:
                return eRefPageTyp.eRight;
              case 4:
                return eRefPageTyp.eTop;
              default:
                return eRefPageTyp.eNULL;
            }
          }
          else {
            return mRefpage;
          }
        }
        else {
          return mRefpage;
        }
      }
      else {
        return mRefpage;
      }
    }

    #region miscellaneous properties

    /// <summary>
    /// gets or sets an object reference that is used in the CyNcTool for navigation purposes (UI refresh)
    /// </summary>
    public object Tag {
      set {
        mTag = value;
      }
      get {
        return mTag;
      }
    }

    /// <summary>
    /// Indicates if this node is for logical purposes only.
    /// Some nodes serve only logical purposes, e.g. group together skeleton stuff, such nodes should not generate solid primitives.
    /// </summary>
    public bool Logical {
      get {
        return mLogical;
      }
    }

    /// <summary>
    /// Gets the subnodes of this node which are represented as a serializable collection structure.
    /// </summary>
    public NcBaseObjCollection Clients {
      get {
        return mClients;
      }
    }

    /// <summary>
    /// Gets the collection of attributes of this node which are represented as a serializable collection structure.
    /// </summary>
    public NcAttributeCollection Attributes {
      get {
        return mAtts;
      }
    }

    /// <summary>
    /// Gets or sets the reference point of this node (<see cref="eRefPageTyp"/>). Normally this is the one that was previously set manually by the user. 
    /// </summary>
    public eRefPageTyp RefPageTyp {
      get {
        return mRefpage;
      }
      set {
        mRefpage = value;
      }
    }

    /// <summary>
    /// Gets the list of reference nodes linked to this node.
    /// </summary>
    public NcBaseObjCollection RedundancyParentList {
      get {
        return mRedundancyList;
      }
    }

    /// <summary>
    /// Gets the count number of reference nodes linked to this node.
    /// </summary>
    public int CountRedundancy {
      get {
        if (mRedundancyList != null) {
          return mRedundancyList.Count;
        }
        return 0;
      }
    }
    #endregion

    internal NcBaseNode CrossReference {
      get {
        return mCrossReference;
      }
      set {
        mCrossReference = value;
      }
    }

    internal override bool ApplyBoolOp(
      NcBaseSolid oNcSolid)
    {
      try {
        if ( mSolid == null ) {
          if ( mBoolOp == eBooleanOperation.eAddNode || mSolids.Count < 1 ) {
            // The first merge adopts the incoming geometry instead of combining it; the source's
            // reference is then cleared so only one owner remains.
            mSolid = new SolidObj (oNcSolid.Matrix, this, oNcSolid.SolidObject.mCySolid, null);
            oNcSolid.SolidObject = null;
            return true;
          }
          else {
            return false;
          }
        }
        else {
          return base.ApplyBoolOp(oNcSolid);          
        }

      }
      catch ( Exception e ) {
        // Exceptions are logged and turned into a false result, so a failed merge never throws to
        // the caller.
        Logging.Log(this, e.StackTrace, LoggingType.eFatalError);
      }
      return false;
      
    }
    internal eRefPageTyp GetRefPage(bool computed)
    {
      if (computed == false)
      {
        return mRefpage;
      }
      return GetRefPage();
    }

    internal bool IsInFilter(NcNodeFilterCollection oFilterList)
    {
      if (oFilterList == null)
      {
        return true;
      }
      return oFilterList.IsIn(this);
    }

    /// <summary>
    /// An out-of-range index gives null instead of an exception, as does a client that is not an
    /// NcNode.
    /// </summary>
    internal NcNode GetChildNode(int childIndex) {
      try {
        return mClients[childIndex] as NcNode;
      }
      catch {
        return null;
      }
    }

    internal NcBaseSolid GetSolidNode(int solidIndex) {
      try {
        return mSolids[solidIndex] as NcBaseSolid;
      }
      catch {
        return null;
      }
    }


    /// <summary>
    /// pos.x is only read for eFront and eBack; every other unknown page, eNULL included, gives the
    /// identity.
    /// </summary>
    internal static Matrix34 CalculateRefPageMatrix (eRefPageTyp refPageTyp, Vector3 pos, double height, double depth) {

      Matrix34 m = null;

      switch ( refPageTyp ) {
        default:
          m = new Matrix34();
          break;
        case eRefPageTyp.eLeft :
          // RotationX takes (cos, sin): (0, -1) is a -90 degree turn, and the origin moves half
          // the height along y.
          m = Matrix34.RotationX(0, -1) * Matrix34.Translation(0, pos.y + 0.5 * height, pos.z);
          break;
        case eRefPageTyp.eBottom :
          m = Matrix34.Translation(0, pos.y, pos.z - 0.5 * depth);
          break;
        case eRefPageTyp.eRight :
          m = Matrix34.RotationX(0, 1) * Matrix34.Translation(0, pos.y - 0.5 * height, pos.z);
          break;
        case eRefPageTyp.eTop :
          // (-1, 0) is a 180 degree turn about x, and the origin moves half the depth up to the
          // top face.
          m = Matrix34.RotationX(-1, 0) * Matrix34.Translation(0, pos.y, pos.z + 0.5 * depth);
          break;
        case eRefPageTyp.eFront :
          m = Matrix34.RotationX(0, -1) * Matrix34.RotationZ(0, -1) * Matrix34.Translation(pos.x, 0, 0);
          break;
        case eRefPageTyp.eBack :
          m = Matrix34.RotationX(0, -1) * Matrix34.RotationZ(0, 1) * Matrix34.Translation(pos.x, 0, 0);
          break;
      }
      return m;
    }
    /// <summary>
    /// transforms the coordinate system of the node according to the specified reference page (or node).
    /// Therefore this method must be performed after all parameters are evaluated and the transforamtion matrix is initialized.
    /// The reference page (or node) is set by the user.
    /// As example imagine a node (e.g. a table) with an eTop reference page. The origin of the coordinate system of this node is transformed to the origin plane of the table top surface.
    /// </summary>
    internal override void ComputeBaseObj()
    {
      try {
        // The base computation must run first, because the reference page matrix is multiplied
        // onto the matrix it leaves behind.
        base.ComputeBaseObj();
        if ( mRefpage != eRefPageTyp.eNULL ) {
          NcBaseNode oParent = this.ParentBaseObj as NcBaseNode;
          if ( oParent == null ) {
            return;
          }

          //compute the correct reference node (parent node if reference type is different from linked reference node)
          NcBaseNode oLinkedRef;
          // Below an NcRef the geometry is taken from the ref's own parent, since the NcRef
          // carries no sizes of its own.
          if ( oParent.Typ == eTreeObjType.eNcRef ) {
            oLinkedRef = oParent.ParentBaseObj as NcBaseNode;
            if ( oLinkedRef != null ) {
              oParent = oLinkedRef;
            }
          }

          NcBaseSolid refSolid = oParent.GetSolidNode(0);
          if ( refSolid == null ) {
            return;
          }

          // Parameter[1] and [2] are read as height and depth, so fewer than three parameters
          // leaves the matrix unchanged.
          if ( oParent.Parameter.Count < 3 ) {
            return;
          }

          double height = oParent.Parameter[1].mVal.dVal;
          double depth  = oParent.Parameter[2].mVal.dVal;

          // x stays 0, so only the y and z of the reference solid's origin shift this node.
          Vector3 pos = new Vector3();
          if ( refSolid.Matrix != null ) {
            pos.y = refSolid.Matrix.Origin.y;
            pos.z = refSolid.Matrix.Origin.z;
          }

          if ( mMatrix == null ) {
            this.mMatrix = CalculateRefPageMatrix (mRefpage, pos, height, depth);
          }
          else {
            // The page matrix is applied after the existing matrix; reversing the order would
            // place the node differently.
            this.mMatrix = this.mMatrix * CalculateRefPageMatrix (mRefpage, pos, height, depth);
          }

        }
      }
      catch ( Exception e ) {
        Logging.Log ( this, e.StackTrace , LoggingType.eFatalError );
      }
    }

    internal eNcGenlevelResult GetGenLevelType()
    {
      if (NcTree.s_GenLevelList!=null)
      {
        NcNodeFilterBase oNode = NcTree.s_GenLevelList.FindEntry(this);
        if (oNode != null && oNode.Tag is NcGenLevelElement)
        {
          NcGenLevelElement oFilter = oNode.Tag as NcGenLevelElement;
          switch (oFilter.genType)
          {
            case eNcGenLevelType.eChangeParameter:
              break;
            // Only eSolidsNoGenerate stops generation; every other filter type continues.
            case eNcGenLevelType.eSolidsNoGenerate:
              return eNcGenlevelResult.eAbort;
          }
        }
      }
      return eNcGenlevelResult.eContinue;
    }

    /// <summary>
    /// Merges the solid objects of the solid elements of this node into the solid object of this node by applying their boolean operations.
    /// Cross references and nodes whose solids should not be generated are skipped.
    /// </summary>
    /// <returns>always true</returns>
    internal bool WriteBackToMaster()
    {
      if (this.mCrossReference != null) {      //This node is a cross reference
        return true;
      }
      if (GetGenLevelType() != eNcGenlevelResult.eContinue) {
        return true;
      }
      else {    //This is a standard merging method
        // Merge order follows mSolids: the first solid with geometry becomes the base, and the
        // later ones are combined into it one by one.
        for (int i = 0; i < mSolids.Count; i++ ) {
          NcBaseSolid solidObj = mSolids[i] as NcBaseSolid;
          if (solidObj != null && solidObj.SolidObject != null) {
            if (this.SolidObject == null) {
              this.SolidObject = solidObj.SolidObject;
              solidObj.SolidObject = null;
            }
            else {
              if (ApplyBoolOp(solidObj) == true) {
                // Clears the reference after a successful merge; when the merge is refused the
                // element keeps its geometry.
                solidObj.SolidObject = null;
              }
            }
          }
        }
        return true;
      }
    }

    /// <summary>
    /// Checks if this object has the same properties as the next object.
    /// </summary>
    /// <param name="objToCompare"></param>
    /// <returns>true if equal, otherwise false</returns>
    internal override bool IsEqualTo(NcBaseObj objToCompare)
    {
      bool blResult = true;
      NcBaseNode node2 = objToCompare as NcBaseNode;
      if (node2 != null) {

        // Only attributes that both nodes mark for comparison are checked, without regard to case;
        // an attribute missing on this side is ignored, so a non-node compares equal.
        foreach (NcAttribute att2 in node2.mAtts) {
          if ( att2.mIsForCompare == true ) {

            NcAttribute att1 = this.mAtts.Find(att2.mName);
            if ( att1 != null && att1.mIsForCompare == true ) {
              if (String.Compare(att1.mVal, att2.mVal, true) != 0) {
                blResult = false;
                break;
              }
            }
          }
        }
      }

      return blResult;
    }

    /// <summary>
    /// This method disposes all geometrical solids that are belonging to this node.
    /// </summary>
    public override void Dispose()
    {
      // Only the solid elements are disposed here; subnodes are reached through
      // NcBaseTree.Dispose, which visits every node.
      foreach (NcBaseSolid oBase in mSolids) {
        oBase.Dispose();
      }
    }


    /// <summary>
    /// Searches for the child nodes of this node that are derived from the specified object type
    /// </summary>
    /// <param name="objList"> (in/out) pointer to an NcBaseObject collection that will contain the elements if the objects could be found</param>
    /// <param name="objType">The type of objects to find</param>
    /// <param name="recursive">true if searching should include subnodes</param>
    public void FindObjects(ref NcBaseObjCollection objList, Type objType, bool recursive)
    {
      foreach (NcBaseObj c in Clients) {
        // Exact type match only, so derived types are not found.
        if (c.GetType() == objType) {
          objList.Add(c);
        }
      }
      foreach (NcBaseObj b in mSolids) {
        if (b.GetType() == objType) {
          objList.Add(b);
        }
      }
      if (recursive) {
        // The recursion casts every client to NcBaseNode, so a client of any other type throws.
        foreach (NcBaseNode c in Clients) {
          c.FindObjects(ref objList, objType, true);
        }
      }
    }

    /// <summary>
    /// Gets the attribute value that is linked with the specified attribute name.
    /// </summary>
    /// <param name="name">Name of the attribute.</param>
    /// <returns>The attribute value or an empty string if the attribute does not exist or any error occured.</returns>
    public string GetAttributeVal(string name)
    {
      try {
        NcAttribute seek = mAtts.Find(name);
        if (seek != null) {
          return seek.mVal;
        }
        return "";
      }
      catch {
        return "";
      }
    }
  }
}
