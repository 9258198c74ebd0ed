/*
 * Groups several 3D line segments into one drawing object that shares a single Line2DProperties
 * entry and is selected as a whole. The constructor validates its input and places the
 * transformation at the centre of the bounding box of all segments. Move, Rotate and Transform
 * apply the base step and then the same change to every segment. The Length in its properties is
 * held at zero because the group has no single length. In a 2D view it offers a custom task that
 * splits the group into separate BaseLine objects inside one undo entry.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Collections;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.Graphics2D {
  [Serializable()]
  [CyUtil.Attributes.ClassVersionAttribute(1)]
  public class BaseMultiLines : BaseObject, IGrapics2DElement, IToggleOffsetProvider, ICustomTaskProvider {

    #region Constructors
    /// <summary>
    /// Throws for a null list, an empty list or null properties. Length is set to 0 because no
    /// single length describes several segments.
    /// </summary>
    public BaseMultiLines(Document doc, bool viewSpecific, CyMath.Collections.Line3List lines, Line2DProperties properties, bool cloneProps) : base (doc) {
      ObjectVersion = 1;
      if (lines == null)
        throw new CyUtil.BaseArgumentNullException("lines");
      if (lines.Count <= 0)
        throw new CyUtil.BaseInvalidOperationException("list contains no lines");
      if (properties == null)
        throw new CyUtil.BaseArgumentNullException("properties");
      this.lineList = lines;
      // The transformation is only placed here; the transforms below do not recompute it from the
      // lines.
      transformation.Move(this.lineList.GetBBox().GetCenter());

      Line2DProperties lineProperties = cloneProps ? (Line2DProperties)(properties.Clone()) : properties;
      lineProperties.Length = 0;
      objectProps.Add(lineProperties);
      objectViewSpecific = viewSpecific;
    }
    /// <summary>
    /// The copy takes the source list's Copy() result instead of referencing the same list field.
    /// </summary>
    public BaseMultiLines(BaseMultiLines source) : base(source) {
      this.lineList = source.lineList.Copy();
    }
    #region Serialization
    protected BaseMultiLines(SerializationInfo info, StreamingContext context) : base(info, context) {
      // The key "Lines" must match the one written in GetObjectData.
      this.lineList = (CyMath.Collections.Line3List)info.GetValue("Lines", typeof(CyMath.Collections.Line3List));
    }
    #endregion //Serialization
    #endregion //Constructors

    #region Operations
    /// <summary>
    /// Same rule as for a single line: any rotation flag in the request makes the group immutable.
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
    /// <summary>
    /// The base step runs first, then each segment is translated.
    /// </summary>
    public override void Move(CyMath.Vector3 translation, bool createUndoEntry) {
      base.Move(translation, createUndoEntry);
      foreach (CyMath.Geo3D.Line3 l in this.lineList)
        l.Translate(translation);
    }
    public override void Rotate(CyMath.Vector3 center, CyMath.Vector3 axis, double angle, bool createUndoEntry) {
      base.Rotate(center, axis, angle, createUndoEntry);
      foreach (CyMath.Geo3D.Line3 l in this.lineList)
        l.Rotate(center, axis, angle);
    }
    public override void Transform(CyMath.Matrix4 matrix, bool createUndoEntry)
    {
      base.Transform(matrix, createUndoEntry);
      foreach (CyMath.Geo3D.Line3 l in this.lineList)
        l.Transform(matrix);
    }
    #endregion //Transforms

    #region 2D / 3D Inserting
    /// <summary>
    /// Each segment is converted to view coordinates with WCtoViewManC and projected to 2D. All of
    /// them then go in as one V2DMultiLines object, so the view treats the group as a single
    /// selectable item.
    /// </summary>
    public override void Insert2DRep(ViewMan2D viewMan) {
      if (IsViewSpecific == false && viewMan is ViewManTopView == false)
        return;
      CyMath.Collections.Line2List lines = new CyMath.Collections.Line2List();
      foreach (CyMath.Geo3D.Line3 l3 in this.lineList)
        lines.Add(new CyMath.Geo2D.Line2(viewMan.WCtoViewManC(l3)));
      CyCore.V2D.V2DMultiLines vMultiLines = new CyCore.V2D.V2DMultiLines(lines, LineProps.LineProps, CyCore.V2D.V2DObjectBehaviorFlags.Visible | CyCore.V2D.V2DObjectBehaviorFlags.Selectable | CyCore.V2D.V2DObjectBehaviorFlags.Snapable);
      viewMan.InsertV2DObject(this, vMultiLines);
    }
    public override void Insert3DRep(ViewMan3D viewMan) {
    }
    /// <summary>
    /// The outline is the convex hull of all segments. If ConvexHull throws, the error is logged
    /// and the 2D bounding box becomes the polygon, so callers still get a shape.
    /// </summary>
    public override CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan) {
      if (viewMan == null || viewMan is ViewManTopView) {
        CyMath.Collections.Line2List lines = new CyMath.Collections.Line2List(this.lineList.Count);
        foreach (CyMath.Geo3D.Line3 l3 in this.lineList)
          lines.Add(new CyMath.Geo2D.Line2(l3));
        CyMath.Geo2D.Poly2 convex;
        try {
          convex = CyMath.Geo2D.Poly2.ConvexHull(lines);
        }
        catch (Exception ex) {
          CyUtil.Logging.Log(this, "GetPoly2D", ex.ToString(), CyUtil.LoggingType.Error);
          var bbox = lines.GetBBox();
          convex = new CyMath.Geo2D.Poly2(bbox);
        }
        return convex;
      }
      else return base.GetPoly2D(viewMan);
    }
    #endregion //2D / 3D Inserting

    #region ICloneable Members
    /// <summary>
    /// Clone assigns a new Guid, while CloneUndo does not.
    /// </summary>
    public override Object Clone() {
      BaseMultiLines clone = new BaseMultiLines(this);
      clone.objectGuid = Guid.NewGuid();
      return clone;
    }
    public override Object CloneUndo() {
      return new BaseMultiLines(this);
    }
    #endregion

    #region Type Name
    public override string GetTypeName(CyGUI.Base.TypeNameCase nameCase) {
      switch (nameCase) {
        case CyGUI.Base.TypeNameCase.Singular : return ResourceHelper.GetString("strMultiLinesSingular");
        case CyGUI.Base.TypeNameCase.Plural : return ResourceHelper.GetString("strMultiLinesPlural");
        case CyGUI.Base.TypeNameCase.Genitive : return ResourceHelper.GetString("strMultiLinesGenitive");
        default : return base.GetTypeName(nameCase);
      }
    }
    #endregion //Type Name

    #region Dataobject handling
    /// <summary>
    /// Length in the outgoing data is forced to 0. No override here reshapes the segments from an
    /// edited Length, unlike the single line.
    /// </summary>
    public override System.Collections.IList GetDataFromObject(bool deepCopyDataObjects) {
      System.Collections.IList idata = base.GetDataFromObject(deepCopyDataObjects);
      Collections.BasePropertiesCollList bplist = idata as Collections.BasePropertiesCollList;
      if (bplist != null) {
        Line2DProperties props = bplist.GetTypedObject(typeof(Line2DProperties)) as Line2DProperties;
        if (props != null)
          props.Length = 0;
      }
      return idata;
    }
    #endregion //Dataobject handling
    #endregion //Operations

    #region IToggleOffsetProvider Members
    /// <summary>
    /// Adds eight offsets, one from each corner of the bounding box to its centre: the four corners
    /// at min z, then the four at max z. For min (0,0,0) and max (2,4,6), mid is (1,2,3), so the
    /// first offset is (1,2,3) and the last is (-1,-2,-3). The result is always true.
    /// </summary>
    public bool AddToggleOffsets(CyMath.Collections.Vector3List toggleOffsets, Modifications modification) {
      CyMath.Geo3D.BBox3 bbox2 = this.lineList.GetBBox();
      CyMath.Vector3 mid = bbox2.GetCenter();
      CyMath.Vector3 bbox2min = new CyMath.Vector3(bbox2.min);
      CyMath.Vector3 bbox2min2 = new CyMath.Vector3(bbox2.min.x,bbox2.max.y,bbox2.min.z);
      CyMath.Vector3 bbox2min3 = new CyMath.Vector3(bbox2.max.x,bbox2.max.y,bbox2.min.z);
      CyMath.Vector3 bbox2min4 = new CyMath.Vector3(bbox2.max.x,bbox2.min.y,bbox2.min.z);
      CyMath.Vector3 bbox2min5 = new CyMath.Vector3(bbox2.min.x,bbox2.min.y,bbox2.max.z);
      CyMath.Vector3 bbox2min6 = new CyMath.Vector3(bbox2.min.x,bbox2.max.y,bbox2.max.z);
      CyMath.Vector3 bbox2min7 = new CyMath.Vector3(bbox2.max.x,bbox2.min.y,bbox2.max.z);
      CyMath.Vector3 bbox2max = new CyMath.Vector3(bbox2.max);

      toggleOffsets.Add(mid - bbox2min);
      toggleOffsets.Add(mid - bbox2min2);
      toggleOffsets.Add(mid - bbox2min3);
      toggleOffsets.Add(mid - bbox2min4);
      toggleOffsets.Add(mid - bbox2min5);
      toggleOffsets.Add(mid - bbox2min6);
      toggleOffsets.Add(mid - bbox2min7);
      toggleOffsets.Add(mid - bbox2max);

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
      base.GetObjectData(info, context);
      info.AddValue("Lines", this.lineList);
    }
    #endregion //Serialization

    public void RotateInViewPlane(CyMath.Vector3 center, double angle) {
    }

    #region Properties

    /// <summary>
    /// Callers get a ReadOnly wrapper over the list, so they cannot add or remove segments through
    /// this property.
    /// </summary>
    public CyMath.Collections.Line3List Lines {
      get {
        return CyMath.Collections.Line3List.ReadOnly(this.lineList);
      }
    }

    [CyUtil.Attributes.AssignablePropertyAttribute(typeof(ResourceHelper), "strLineProperties", CyUtil.Attributes.AssignablePropertyType.RangeMaps)]
    public Line2DProperties LineProps {
      get {
        return objectProps.GetTypedObject(typeof(Line2DProperties)) as Line2DProperties;
      }
    }
    #endregion //Properties

    #region ICustomTaskProvider Members

    /// <summary>
    /// Throws on a null list. The separate task is offered only while the active view manager is a
    /// 2D one, and the return value tells whether a task was added.
    /// </summary>
    public virtual bool AddCustomTasks(Brivelin.CyCore.Collections.CustomTaskList customTasks) {
      if (customTasks == null)
        throw new Brivelin.PrilaZo.BaseArgumentNullException("customTasks");
      ViewMan viewMan = Application.ActiveViewMan;
      if(viewMan != null && viewMan is ViewMan2D) {
        string caption = string.Format("{0} {1}...", this.GetTypeName(Brivelin.CyGUI.Base.TypeNameCase.Singular), ResourceHelper.GetString("strSeparateToBaseObjects"));
        customTasks.Add(new CustomTask(caption, new EventHandler(separateclicked), System.Windows.Forms.Shortcut.None));
        return true;
      }
      return false;
    }
    #endregion

    #region Internals
    /// <summary>
    /// Splitting needs an active 2D view manager, a 2D view map and a document; if any is missing,
    /// nothing happens.
    /// </summary>
    private void separateclicked(object sender, EventArgs e) {
      ViewMan2D viewMan2D = Application.ActiveViewMan as ViewMan2D;
      ViewMap2D viewMap2D = Application.ActiveViewMap as ViewMap2D;
      if (viewMan2D == null || viewMap2D == null)
        return;
      Document doc = this.objectDocument;
      if (doc == null)
        return;
      string caption = string.Format("{0} {1}", this.GetTypeName(Brivelin.CyGUI.Base.TypeNameCase.Singular), ResourceHelper.GetString("strSeparateToBaseObjects"));
      // The inserts below are made between OpenEntry and CloseEntry under this caption.
      doc.DocUndoManager.OpenEntry(CyCore.UndoRedo.UndoManager.UndoType.Inserted, caption);
      CyCore.Collections.BaseObjectCollList newlist = new CyCore.Collections.BaseObjectCollList();
      foreach (CyMath.Geo3D.Line3 l in this.lineList) {
        BaseObject newobj = null;
        try {
          // The true argument makes each new line clone the group's properties instead of sharing
          // one object. A line whose construction throws is logged and skipped, so the others are
          // still inserted.
          newobj = new BaseLine(this.objectDocument, this.objectViewSpecific, l.p1, l.p2, this.LineProps, true);
        }
        catch (System.Exception ex) {
          Brivelin.PrilaZo.Logging.Log(this, ex);
        }
        if (newobj != null) {
          newlist.Add(newobj);
        }
      }
      // If no line was built, nothing is inserted and the group is kept, but the undo entry is
      // still opened and closed.
      bool inserted = false;
      if (newlist.Count > 0) {
        try {
          // A view-specific group goes exclusively into the active view map; otherwise the lines
          // are inserted into the group's own foil.
          if (this.IsViewSpecific) {
            doc.InsertExclusively(newlist, viewMap2D, Document.UndoMode.CreateItem, true);
          }
          else {
            doc.Insert(newlist, this.objectFoil, Document.UndoMode.CreateItem, true);
          }
          inserted = true;
        }
        catch (System.Exception ex) {
          CyUtil.Logging.Log(this, ex);
        }
      }
      doc.DocUndoManager.CloseEntry();
      // The group is removed after the undo entry is closed, and only once its lines were inserted.
      if (inserted)
        doc.Remove(this);
    }
    #endregion //Internals
    #region Members
    /// <summary>
    /// The list reference is fixed after construction, while the transforms change the segments
    /// inside it.
    /// </summary>
    private readonly CyMath.Collections.Line3List lineList;
    #endregion //Members
  }
}
