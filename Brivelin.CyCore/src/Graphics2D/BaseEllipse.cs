#region File Description
//-----------------------------------------------------------------------------
// BaseEllipse.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Directives

using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Collections;
using System.Windows.Forms;

#endregion

namespace Brivelin.CyCore.Graphics2D
{

  #region BaseEllipse Class

  /// <summary>
  /// This is the implementation of a class which represents a 2D ellipse or circle respectively, the given
  /// properties apply in all views.
  /// </summary>
  [Serializable]
  [ClassVersion(1)]
  public class BaseEllipse: BaseObject, ICustomTaskProvider, IGrapics2DElement, IToggleOffsetProvider, IReshapeable
  {

    #region BaseEllipse Private Instance Members

    /// <summary>
    /// the actual geometric data itself
    /// </summary>
    readonly Ellipse3 myEllipse;

    #endregion

    #region BaseEllipse Constructors
    /// <summary>
    /// view specific
    /// </summary>
    /// <param name="doc">object's document, if not null then must not change for this object's life time</param>
    /// <param name="viewSpecific"></param>
    /// <param name="ellipse">The ellipse of this object</param>
    /// <param name="properties">The appearance properties of this object</param>
    /// <param name="cloneProps">If set, then the property object is cloned</param>
    public BaseEllipse(Document doc, bool viewSpecific, Ellipse3 ellipse, Filled2DProperties properties, bool cloneProps)
      : base(doc)
    {
      // Marks the data layout written by this class so stored documents can be matched to the
      // reader that restores them.
      this.ObjectVersion = 1;
      // The passed ellipse is kept by reference, so later changes by the caller also change this
      // object's geometry.
      this.myEllipse = ellipse;

      //create transformation
      this.transformation.Move(ellipse.Center);

      //determine ellipse properties to use
      Filled2DProperties filledProps = cloneProps ? (Filled2DProperties)properties.Clone() : properties;
      // Width and height are seeded from the radii (twice each), so the property editor opens with
      // the real size and a later edit can be detected by comparison.
      filledProps.Width = this.Width;
      filledProps.Height = this.Height;
      this.objectProps.Add(filledProps);

      // When false, the ellipse is drawn only in top views; section views skip it in Insert2DRep.
      this.objectViewSpecific = viewSpecific;
    }

    /// <summary>
    /// Copy constructor (undo/redo)
    /// </summary>
    /// <param name="source">Source object for construction</param>
    public BaseEllipse(BaseEllipse source)
      : base(source)
    {
      // The geometry is cloned so undo snapshots do not share the ellipse with the live object; a
      // shared ellipse would be changed by every later move.
      this.myEllipse = (Ellipse3)source.Ellipse.Clone();
    }

    /// <summary>
    /// deserialization constructor
    /// </summary>
    /// <param name="info">deserialization data</param>
    /// <param name="context">stream context</param>
    protected BaseEllipse(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      // The key must stay equal to the one written in GetObjectData, or stored documents fail to
      // load.
      this.myEllipse = (Ellipse3)info.GetValue("Ellipse3", typeof(Ellipse3));
    }

    #endregion

    #region BaseEllipse Base members

    /// <summary>
    /// Only translation-like changes are accepted; any rotation flag about X, Y or Z refuses the
    /// whole modification.
    /// </summary>
    public override bool IsMutableBy(Modifications modification)
    {
      //rotated ellipses are very hard to modify, therefore through user interface
      //this object will not be allowed to be modified by rotation mode about
      //center points recognized in 3D views
      if (FlagSet.AnyFlagsSet(modification, Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ))
      {
        return false;
      }

      return true;
    }

    public override void UpdateModified(BaseObjectEventArgs eventArgs)
    {
    }

    public override void Move(Vector3 translation, bool createUndoEntry)
    {
      base.Move(translation, createUndoEntry);
      // The base call moves the transformation and may record undo, so the ellipse itself must be
      // moved here as well or drawing and transformation drift apart.
      myEllipse.Translate(translation);
    }

    public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
    {
      base.Rotate(center, axis, angle, createUndoEntry);
      // After rotating the center about the axis, the stored angle is reduced by the same amount,
      // so the ellipse angle turns opposite to the rotation angle; the sign in Insert2DRep relies
      // on this convention.
      myEllipse.Rotate(center, axis, angle);
      myEllipse.Angle -= angle;
    }

    public override void Transform(Matrix4 matrix, bool createUndoEntry)
    {
      base.Transform(matrix, createUndoEntry);
      myEllipse.Transform(matrix);
    }

    public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
    {
      base.Reshape(reshapeData, createUndoEntry);

      // Reshapes without a new geometry, or with one that is not a Rect3, change only the base
      // state.
      if (reshapeData != null && reshapeData.newGeo != null)
      {
        Rect3 rect = reshapeData.newGeo as Rect3;
        if (rect != null)
        {
          // Width and Height are read from the radii before they are overwritten, so these deltas
          // compare the new rectangle with the old size.
          double xDif = rect.Width - this.Width;
          double yDif = rect.Height - this.Height;

          //if there is any change in size
          if (!Util.NearZero(xDif) || !Util.NearZero(yDif))
          {
            // The radii are half the rectangle sides, e.g. a 4 by 2 rectangle gives radii 2 and 1.
            this.myEllipse.RadiusX = rect.Width * 0.5;
            this.myEllipse.RadiusY = rect.Height * 0.5;
            this.myEllipse.Center.CopyValuesFrom(rect.GetCenter());
            
            //create transformation
            this.transformation.Reset();
            // The transformation is rebuilt from scratch at the new center; moving it without the
            // reset would add the new center to the old offset.
            this.transformation.Move(this.myEllipse.Center);
          }
        }
      }
    }

    public override void Insert2DRep(ViewMan2D viewMan)
    {
      // Objects that are not view specific appear only in top views.
      if (!this.IsViewSpecific && !(viewMan is ViewManTopView))
      {
        return;
      }

      Filled2DProperties props = this.Props2D;
      if (props == null)
      {
        return;
      }

      Poly3 pts;
      ViewManSection viewManSection = viewMan as ViewManSection;
      if (viewManSection != null)
      {
        // In section views the angle is negated only for discretizing and then restored, so the
        // stored geometry is unchanged after drawing.
        double origAngle = this.myEllipse.Angle;
        this.myEllipse.Angle = -origAngle;
        pts = this.myEllipse.Discretize(props.NumSegments);
        this.myEllipse.Angle = origAngle;
      }
      else
      {
        pts = this.myEllipse.Discretize(props.NumSegments);
      }

      //create section representation (if viewman is section man does not clip the polygon to the section plane)
      if (viewManSection != null)
      {
        // Section views insert the polygon without clipping it to the section plane, so the whole
        // outline stays visible.
        viewManSection.InsertPoly3ExNoClip(this, new Poly3Ex(pts), props.LineProps, props.FillProps,
                                 (V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable));

      }
      else
      {
        viewMan.InsertPoly3Ex(this, new Poly3Ex(pts), props.LineProps, props.FillProps,
                                 (V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable));
      }
    }

    public override void Insert3DRep(ViewMan3D viewMan)
    {
    }

    public override Poly2 GetPoly2D(ViewMan2D viewMan)
    {
      if (viewMan == null || viewMan is ViewManTopView)
      {
        // Top views and a missing view manager use the ellipse discretized with the default
        // segment count, not the NumSegments of the properties.
        return new Ellipse2(new Vector2(this.Center), this.RadiusX, this.RadiusY, this.Angle).Discretize();
      }
      else
      {
        return base.GetPoly2D(viewMan);
      }
    }

    /// <summary>
    /// create a clone of this object
    /// </summary>
    /// <returns>the clone</returns>
    public override object Clone()
    {
      BaseEllipse clone = new BaseEllipse(this);
      // A plain clone is a new object and needs its own identity; the undo copy below keeps the
      // old one so it can be matched back.
      clone.objectGuid = Guid.NewGuid();
      return clone;
    }

    /// <summary>
    /// Make a data clone of this object to use in undo/redo List.
    /// </summary>
    /// <returns>the clone</returns>
    public override object CloneUndo()
    {
      // The guid is kept so the undo entry refers to the same object.
      return new BaseEllipse(this);
    }


    /// <summary>
    /// GetTypeName()
    /// </summary>
    /// <param name="nameCase"></param>
    /// <returns></returns>
    public override string GetTypeName(TypeNameCase nameCase)
    {
      switch (nameCase)
      {
        case TypeNameCase.Singular:
          return ResourceHelper.GetString("strEllipseSingular");
        case TypeNameCase.Plural:
          return ResourceHelper.GetString("strEllipsePlural");
        case TypeNameCase.Genitive:
          return ResourceHelper.GetString("strEllipseGenitive");
      }
      return base.GetTypeName(nameCase);
    }

    /// <summary>
    /// get a clone of this object's data.
    /// </summary>
    /// <param name="deepCopyDataObjects">clone data objects (like properties) to?</param>
    /// <returns>deep copy of the data objects</returns>
    public override System.Collections.IList GetDataFromObject(bool deepCopyDataObjects)
    {
      // The base list may hold stale width and height if the ellipse was resized, so they are
      // refreshed from the radii before handing the data out.
      System.Collections.IList dataObjects = base.GetDataFromObject(deepCopyDataObjects);
      //to be sure width and height properties are updated
      BasePropertiesCollList props = dataObjects as BasePropertiesCollList;
      if (props != null)
      {
        Filled2DProperties filled = props.GetTypedObject(typeof(Filled2DProperties)) as Filled2DProperties;
        if (filled != null)
        {
          filled.Width = this.Width;
          filled.Height = this.Height;
        }
      }
      return dataObjects;
    }

    protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
    {
      base.OnAppliedData(eventArgs);

      //after new properties are set
      Filled2DProperties props = this.Props2D;
      if (props != null)
      {
        double origW = this.Width;
        double origH = this.Height;
        //if width/height has been adjusted
        if ((!Util.NearZero(props.Width) && !Util.NearEqual(origW, props.Width)) ||
            (!Util.NearZero(props.Height) && !Util.NearEqual(origH, props.Height)))
        {
          // Both radii are set from the properties even if only one side changed; the unchanged
          // side gets its own value back.
          this.myEllipse.RadiusX = 0.5 * props.Width;
          this.myEllipse.RadiusY = 0.5 * props.Height;

          //maintain center position
          Rect3 rect = this.myEllipse.GetBoundingRect();
          // The center is set from the center of the new bounding rectangle, then the
          // transformation is rebuilt at it.
          this.myEllipse.Center.CopyValuesFrom(rect.GetCenter());
          
          //create transformation
          this.transformation.Reset();
          this.transformation.Move(this.myEllipse.Center);
        }
      }
    }

    #endregion

    #region BaseEllipse Public Members

    /// <summary>
    /// Add toggle offsets for a reshape mode
    /// </summary>
    /// <param name="toggleOffsets">toggle offsets to add to</param>
    /// <param name="modification">toggle mode</param>
    /// <returns>true if there are any toggle offsets</returns>
    public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
    {
      // Eight offsets are added in a fixed order, corners and side midpoints alternating around
      // the bounding rectangle, from the center to each handle.
      Rect3 rect = this.myEllipse.GetBoundingRect();
      Vector3 lb2LT = rect.leftTop.MidPoint(rect.leftBottom);
      Vector3 lb2RB = rect.leftBottom.MidPoint(rect.RightBottom);
      Vector3 rb2RT = rect.RightBottom.MidPoint(rect.rightTop);
      Vector3 rt2LT = rect.rightTop.MidPoint(rect.leftTop);

      toggleOffsets.Add(this.myEllipse.Center - rect.leftTop);
      toggleOffsets.Add(this.myEllipse.Center - lb2LT);
      toggleOffsets.Add(this.myEllipse.Center - rect.leftBottom);
      toggleOffsets.Add(this.myEllipse.Center - lb2RB);
      toggleOffsets.Add(this.myEllipse.Center - rect.RightBottom);
      toggleOffsets.Add(this.myEllipse.Center - rb2RT);
      toggleOffsets.Add(this.myEllipse.Center - rect.rightTop);
      toggleOffsets.Add(this.myEllipse.Center - rt2LT);

      return true;
    }

    /// <summary>
    /// Transform toggle offset by applying mirroring if applicable, i.e. for symmetric objects.
    /// </summary>
    /// <param name="toggleOffset">toggle offset to transform</param>
    public void TransformToggleOffset(Vector3 toggleOffset)
    {
      //nothing to do here
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      //Add the parent's data to the SerializationInfo object
      base.GetObjectData(info, context);

      //add own data
      info.AddValue("Ellipse3", this.myEllipse);
    }

    public void RotateInViewPlane(Vector3 center, double angle)
    {
      //nothing to do
    }

    public bool IsModifiableBy(ReshapeModifications modification)
    {
      // Only point translation reshaping is supported; other reshape kinds are refused unless they
      // also carry that flag.
      if ((modification & ReshapeModifications.PointTranslation) == ReshapeModifications.PointTranslation)
      {
        return true;
      }

      return false;
    }

    #endregion

    #region BaseEllipse Properties

    /// <summary>
    /// the bounding geo of this object for calculating the reshape regions
    /// </summary>
    public IGeo3D GeometricData
    {
      get
      {
        // Reshaping works on the bounding rectangle, and Reshape expects a Rect3 back.
        return this.myEllipse.GetBoundingRect();
      }
    }

    /// <summary>
    /// 2d geometric plane to use for this objects reshaping
    /// </summary>
    public Plane ReshapePlane
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Add Custom Tasks an object supplies for creating a recommended double click menu
    /// </summary>
    /// <param name="customTasks">supplied task list</param>
    /// <returns>true, if there were tasks added to the supplied list</returns>
    public virtual bool AddCustomTasks(CustomTaskList customTasks)
    {
      if (customTasks == null)
      {
        // A null list is rejected instead of silently adding nothing.
        throw new BaseArgumentNullException("customTasks");
      }

      ViewMan viewMan = Application.ActiveViewMan;
      // The profile task is offered only in 2D views; SaveAsProfile checks the active view again
      // because it may change before the menu entry is chosen.
      if (viewMan != null && viewMan is ViewMan2D)
      {
        customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuSaveSelectionAsProfile"), new EventHandler(this.SaveAsProfile), Shortcut.None));
        return true;
      }

      return false;
    }

    [AssignableProperty(typeof(ResourceHelper), "strProps2D")]
    public Filled2DProperties Props2D
    {
      get
      {
        return this.objectProps.GetTypedObject(typeof(Filled2DProperties)) as Filled2DProperties;
      }
    }

    public Ellipse3 Ellipse
    {
      get
      {
        return myEllipse;
      }
    }

    public Vector3 Center
    {
      get
      {
        return this.myEllipse.Center;
      }
    }

    public double RadiusX
    {
      get
      {
        return this.myEllipse.RadiusX;
      }
    }

    public double RadiusY
    {
      get
      {
        return this.myEllipse.RadiusY;
      }
    }

    public double Angle
    {
      get
      {
        return this.myEllipse.Angle;
      }
    }

    public double Width
    {
      get
      {
        return this.myEllipse.RadiusX * 2;
      }
    }

    public double Height
    {
      get
      {
        return this.myEllipse.RadiusY * 2;
      }
    }

    #endregion

    #region BaseEllipse Private Instance Methods

    /// <summary>
    /// eventhandler for saving profile
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="e"></param>
    void SaveAsProfile(object obj, EventArgs e)
    {
      ViewMan2D vm = Application.ActiveViewMan as ViewMan2D;
      if (vm == null)
      {
        return;
      }
      
      // Uses the segment count of the properties, so the saved profile matches what Insert2DRep
      // draws in top views.
      vm.SavePolygonAsProfile(this, this.myEllipse.Discretize(this.Props2D.NumSegments));
    }
    #endregion
  }
  #endregion
}
