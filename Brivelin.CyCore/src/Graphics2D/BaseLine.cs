/*
 * Represents one straight segment between two 3D points, drawn in 2D views and styled by a
 * Line2DProperties entry kept in the object's property collection. UpdateTransformation resets the
 * object transformation and moves it to the segment midpoint; the constructor, the point setters,
 * Reshape and OnAppliedData call it after changing the endpoints. Move, Rotate and Transform run
 * the base step first and then apply the same change to both endpoints. Length is always computed
 * from the endpoints. It is copied into the properties when data is read out, and an edited Length
 * coming back stretches or shrinks the segment about its midpoint.
 */
using System;
using System.Runtime.Serialization;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.Graphics2D {
  [Serializable()]
  [CyUtil.Attributes.ClassVersionAttribute(1)]
  public class BaseLine : BaseObject, IGrapics2DElement, IToggleOffsetProvider, IReshapeable {
    #region Constructors
    /// <summary>
    /// The endpoints are set before UpdateTransformation and before Length is copied into the
    /// properties, because both read them. When cloneProps is false, the caller's properties object
    /// itself is added and its Length is overwritten.
    /// </summary>
    public BaseLine(Document doc, bool viewSpecific, CyMath.Vector3 p1, CyMath.Vector3 p2, Line2DProperties properties, bool cloneProps) : base (doc) {
      ObjectVersion = 1;
      startPoint = p1;
      endPoint = p2;
      this.UpdateTransformation();
      Line2DProperties lineProperties = cloneProps ? (Line2DProperties)(properties.Clone()) : properties;
      lineProperties.Length = this.Length;
      objectProps.Add(lineProperties);
      objectViewSpecific = viewSpecific;
    }
    /// <summary>
    /// Move, Rotate and Transform edit the endpoints in place, so the copy gets cloned vectors
    /// instead of the source's.
    /// </summary>
    public BaseLine(BaseLine source) : base(source) {
      startPoint = (CyMath.Vector3)(source.startPoint.Clone());
      endPoint = (CyMath.Vector3)(source.endPoint.Clone());
    }
    #region Serialization
    /// <summary>
    /// The keys "StartPoint" and "EndPoint" must match the ones written in GetObjectData.
    /// </summary>
    protected BaseLine(SerializationInfo info, StreamingContext context) : base(info, context) {
      startPoint = (CyMath.Vector3)info.GetValue("StartPoint", typeof(CyMath.Vector3));
      endPoint = (CyMath.Vector3)info.GetValue("EndPoint", typeof(CyMath.Vector3));
    }
    #endregion //Serialization
    #endregion //Constructors

    #region Operations
    /// <summary>
    /// Any request that includes a RotateX, RotateY or RotateZ flag is refused, even when combined
    /// with others: RotateZ together with a move still returns false. All other modifications are
    /// allowed.
    /// </summary>
    public override bool IsMutableBy(Modifications modification) {
      bool changeable = true;
      if (CyUtil.FlagSet.AnyFlagsSet(modification, Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ))
        changeable = false;
      return changeable;
    }
    public override void UpdateModified(BaseObjectEventArgs eventArgs) {
    }

    #region Transforms
    public override void Move(CyMath.Vector3 translation, bool createUndoEntry) {
      base.Move(translation, createUndoEntry);
      startPoint.Translate(translation);
      endPoint.Translate(translation);
    }
    public override void Rotate(CyMath.Vector3 center, CyMath.Vector3 axis, double angle, bool createUndoEntry) {
      base.Rotate(center, axis, angle, createUndoEntry);
      startPoint.Rotate(center, axis, angle);
      endPoint.Rotate(center, axis, angle);
    }
    public override void Transform(CyMath.Matrix4 matrix, bool createUndoEntry)
    {
      base.Transform(matrix, createUndoEntry);
      startPoint.Transform(matrix);
      endPoint.Transform(matrix);
    }
    /// <summary>
    /// Only a Line3 as new geometry changes the endpoints; null data or other geometry types leave
    /// them as they were after the base step. The values are copied into the existing vectors, and
    /// then the transformation is re-centred.
    /// </summary>
    public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
    {
        base.Reshape(reshapeData, createUndoEntry);

        if (reshapeData != null && reshapeData.newGeo != null)
        {
            CyMath.Geo3D.Line3 line = reshapeData.newGeo as CyMath.Geo3D.Line3;
            if (line != null)
            {
                startPoint.CopyValuesFrom(line.p1);
                endPoint.CopyValuesFrom(line.p2);
                this.UpdateTransformation();

            }
        }
    }
    #endregion //Transforms

    #region 2D / 3D Inserting
    /// <summary>
    /// Lines that are not view-specific appear only in top views, while view-specific ones go into
    /// any 2D view. Both paths use the same visible, selectable and snappable flags.
    /// </summary>
    public override void Insert2DRep(ViewMan2D viewMan) {
      if (IsViewSpecific == false && viewMan is ViewManTopView == false)
        return;

      ViewManSection viewManSection = viewMan as ViewManSection;
      if(viewManSection != null)
      {
        // do not clip lines in viewmansection
        viewManSection.InsertLineSegmentNoClip(this, startPoint, endPoint, LineProps.LineProps, CyCore.V2D.V2DObjectBehaviorFlags.Visible | CyCore.V2D.V2DObjectBehaviorFlags.Selectable | CyCore.V2D.V2DObjectBehaviorFlags.Snapable);
        return;
      }


      viewMan.InsertLineSegment(this, startPoint, endPoint, LineProps.LineProps, CyCore.V2D.V2DObjectBehaviorFlags.Visible | CyCore.V2D.V2DObjectBehaviorFlags.Selectable | CyCore.V2D.V2DObjectBehaviorFlags.Snapable);
    }
    public override void Insert3DRep(ViewMan3D viewMan) {
    }
    /// <summary>
    /// With no view manager or a top view, the outline is the two-point polygon of the endpoints;
    /// other views use the base outline.
    /// </summary>
    public override CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan) {
      if (viewMan == null || viewMan is ViewManTopView) {
        CyMath.Geo2D.Poly2 resultPoly = new CyMath.Geo2D.Poly2();
        resultPoly.Points.Add(new CyMath.Vector2(startPoint));
        resultPoly.Points.Add(new CyMath.Vector2(endPoint));
        return resultPoly;
      }
      else return base.GetPoly2D(viewMan);
    }
    #endregion //2D / 3D Inserting

    #region ICloneable Members
    /// <summary>
    /// Clone gives the copy a new Guid, while CloneUndo keeps whatever Guid the copy constructor
    /// produced, for undo snapshots.
    /// </summary>
    public override Object Clone() {
      BaseLine clone = new BaseLine(this);
      clone.objectGuid = Guid.NewGuid();
      return clone;
    }
    public override Object CloneUndo() {
      return new BaseLine(this);
    }
    #endregion

    #region Type Name
    /// <summary>
    /// Singular, plural and genitive names come from resource strings; any other case falls back to
    /// the base name.
    /// </summary>
    public override string GetTypeName(CyGUI.Base.TypeNameCase nameCase) {
      switch (nameCase) {
        case CyGUI.Base.TypeNameCase.Singular : return ResourceHelper.GetString("strLineSingular");
        case CyGUI.Base.TypeNameCase.Plural : return ResourceHelper.GetString("strLinePlural");
        case CyGUI.Base.TypeNameCase.Genitive : return ResourceHelper.GetString("strLineGenitive");
        default : return base.GetTypeName(nameCase);
      }
    }
    #endregion //Type Name

    #region Dataobject handling
    /// <summary>
    /// Length in the outgoing property data is refreshed from the endpoints so an editor shows the
    /// current distance.
    /// </summary>
    public override System.Collections.IList GetDataFromObject(bool deepCopyDataObjects) {
      System.Collections.IList idata = base.GetDataFromObject(deepCopyDataObjects);
      Collections.BasePropertiesCollList bplist = idata as Collections.BasePropertiesCollList;
      if (bplist != null) {
        Line2DProperties props = bplist.GetTypedObject(typeof(Line2DProperties)) as Line2DProperties;
        if (props != null) {
          props.Length = Length;
        }
      }
      return idata;
    }

    /// <summary>
    /// When the applied properties carry a non-zero Length that differs from the current distance,
    /// the difference is split between both ends, so the midpoint stays put. For example, a length
    /// of 4 edited to 6 gives deltaLength 2 and passes 1 to each end. A smaller value gives
    /// negative amounts, and a near-zero Length is ignored.
    /// </summary>
    protected override void OnAppliedData(AppliedDataEventArgs eventArgs) {
      base.OnAppliedData (eventArgs);
      double oldLength = this.Length;
      Line2DProperties props = this.LineProps;
      if (props != null && !CyMath.Util.NearZero(props.Length) && !CyMath.Util.NearEqual(oldLength, props.Length)) {
        double deltaLength = props.Length - oldLength;
        CyMath.Geo3D.Line3 l3 = new CyMath.Geo3D.Line3(this.startPoint, this.endPoint);
        l3.Extend(0.5 * deltaLength, 0.5 * deltaLength);
        this.startPoint.CopyValuesFrom(l3.p1);
        this.endPoint.CopyValuesFrom(l3.p2);
        this.UpdateTransformation();
      }
    }
    #endregion //Dataobject handling
    #endregion //Operations

    #region GrapicsElement
    /// <summary>
    /// Returns true whenever the PointTranslation bit is set, whatever other bits come with it.
    /// </summary>
    public bool IsModifiableBy(ReshapeModifications modification)
    {
        if ((modification & ReshapeModifications.PointTranslation) == ReshapeModifications.PointTranslation)
            return true;
        return false;
    }
    /// <summary>
    /// A new Line3 is built from the current endpoints on every read.
    /// </summary>
    public CyMath.IGeo3D GeometricData
    {
        get
        {
            return new CyMath.Geo3D.Line3(startPoint, endPoint);
        }
    }
    public CyMath.Plane ReshapePlane
    {
        get
        {
            return null;
        }
    }
    #endregion //GrapicsElement

    #region IToggleOffsetProvider Members
    /// <summary>
    /// Adds two offsets, from the end point to the midpoint and from the start point to the
    /// midpoint. For start (0,0,0) and end (4,2,0), mid is (2,1,0), which gives (-2,-1,0) and
    /// (2,1,0). The modification argument is not used, and the result is always true.
    /// </summary>
    public bool AddToggleOffsets(CyMath.Collections.Vector3List toggleOffsets, Modifications modification) {
      CyMath.Vector3 mid = startPoint.MidPoint(endPoint);
      toggleOffsets.Add(mid - endPoint);
      toggleOffsets.Add(mid - startPoint);

      return true;
    }

    public void TransformToggleOffset(CyMath.Vector3 toggleOffset) {
    }
    #endregion
    #region Serialization
    /// <summary>
    /// Implements ISerializable to allow proper serialization of derived classes
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      // These keys are read back by the serialization constructor.
      base.GetObjectData(info, context);
      info.AddValue("StartPoint", startPoint);
      info.AddValue("EndPoint", endPoint);
    }
    #endregion //Serialization

    public void RotateInViewPlane(CyMath.Vector3 center, double angle) {
    }

    #region Properties

    /// <summary>
    /// Only assigning through these setters re-centres the transformation on the new midpoint.
    /// </summary>
    public CyMath.Vector3 StartPoint {
      get { return startPoint; }
      set { startPoint = value; this.UpdateTransformation(); }
    }
    public CyMath.Vector3 EndPoint {
      get { return endPoint; }
      set { endPoint = value; this.UpdateTransformation(); }
    }

    [CyUtil.Attributes.AssignablePropertyAttribute(typeof(ResourceHelper), "strLineProperties", CyUtil.Attributes.AssignablePropertyType.RangeMaps)]
    public Line2DProperties LineProps {
      get {
        return objectProps.GetTypedObject(typeof(Line2DProperties)) as Line2DProperties;
      }
    }

    /// <summary>
    /// Not stored: every read measures the endpoint distance, and Line2DProperties.Length only
    /// holds a copy.
    /// </summary>
    public double Length {
      get {
        return startPoint.GetDistanceTo(endPoint);
      }
    }

    #endregion //Properties

    #region Internals

    /// <summary>
    /// The object origin becomes the segment midpoint: (0,0,0) to (4,2,0) places it at (2,1,0).
    /// </summary>
    private void UpdateTransformation() {
      transformation.Reset();
      transformation.Move(startPoint.MidPoint(endPoint));
    }
    #endregion //internal
    #region Members
    protected CyMath.Vector3 startPoint;
    protected CyMath.Vector3 endPoint;

    #endregion //Members
  }
}
