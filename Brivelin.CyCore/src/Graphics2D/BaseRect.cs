#region File Description
//-----------------------------------------------------------------------------
// BaseRect.cs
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

  #region BaseRect Class

  /// <summary>
  /// This is the implementation of a class which represents a 2D rectangle, which may be filled,
  /// the given view specific section properties and the view specific top properties
  /// apply for the view, in which it has been created.
  /// </summary>
  [Serializable]
  [ClassVersion(1)]
  public class BaseRect: BaseObject, IGrapics2DElement, IToggleOffsetProvider, IReshapeable
  {
    #region BaseRect Private Instance Members

    /// <summary>
    /// corner points of the rect
    /// </summary>
    protected Vector3 p1;
    /// <summary>
    /// The points run p1, p2, p3, p4 around the rectangle; p1 to p4 is the width side and p1 to p2
    /// the height side, as read by Width, Height and Reshape.
    /// </summary>
    protected Vector3 p2;
    protected Vector3 p3;
    protected Vector3 p4;

    #endregion

    #region BaseRect Constructors

    /// <summary>
    /// view specific construction
    /// </summary>
    /// <param name="doc">object's document, if not null then it must not change for this object's life time</param>
    /// <param name="viewSpecific"></param>
    /// <param name="pt1">first point defining the rect</param>
    /// <param name="pt2">second point</param>
    /// <param name="pt3">third point</param>
    /// <param name="pt4">fourth point</param>
    /// <param name="properties">properties for the representation in the different views</param>
    /// <param name="cloneProps">clones provided properties, if set</param>
    public BaseRect(Document doc, bool viewSpecific, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4,
                    Filled2DProperties properties, bool cloneProps)
      : base(doc)
    {
      // Marks the data layout written by this class so stored documents can be matched to the
      // reader that restores them.
      this.ObjectVersion = 1;
      this.p1 = pt1;
      this.p2 = pt2;
      this.p3 = pt3;
      this.p4 = pt4;

      //transformation at the rect's center
      this.transformation.Reset();
      // The transformation sits at the intersection of the diagonals from GetCenter, which must follow
      // the point assignments above.
      this.transformation.Move(GetCenter());

      //determine rect properties to use
      if (properties != null)
      {
        Filled2DProperties filledProps = cloneProps ? (Filled2DProperties)properties.Clone() : properties;
        filledProps.Width = this.Width;
        filledProps.Height = this.Height;
        this.objectProps.Add(filledProps);
      }

      this.objectViewSpecific = viewSpecific;
    }

    /// <summary>
    /// Copy constructor (undo/redo)
    /// </summary>
    /// <param name="source">Source object for construction</param>
    public BaseRect(BaseRect source)
      : base(source)
    {
      // Points are cloned so an undo snapshot is not changed when the live rectangle is moved.
      this.p1 = (Vector3)source.p1.Clone();
      this.p2 = (Vector3)source.p2.Clone();
      this.p3 = (Vector3)source.p3.Clone();
      this.p4 = (Vector3)source.p4.Clone();
    }

    /// <summary>
    /// deserialization constructor
    /// </summary>
    /// <param name="info">deserialization data</param>
    /// <param name="context">stream context</param>
    protected BaseRect(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      // Keys must match those written in GetObjectData.
      this.p1 = (Vector3)info.GetValue("P1", typeof(Vector3));
      this.p2 = (Vector3)info.GetValue("P2", typeof(Vector3));
      this.p3 = (Vector3)info.GetValue("P3", typeof(Vector3));
      this.p4 = (Vector3)info.GetValue("P4", typeof(Vector3));
    }

    #endregion

    #region BaseRect Base members

    public override bool IsMutableBy(Modifications modification)
    {
      //rotated rects could be very hard to modify, therefore through user interface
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
      // All four corners are moved in addition to the base transformation so the two stay
      // consistent.
      this.p1.Translate(translation);
      this.p2.Translate(translation);
      this.p3.Translate(translation);
      this.p4.Translate(translation);
    }

    public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
    {
      base.Rotate(center, axis, angle, createUndoEntry);
      this.p1.Rotate(center, axis, angle);
      this.p2.Rotate(center, axis, angle);
      this.p3.Rotate(center, axis, angle);
      this.p4.Rotate(center, axis, angle);
    }

    public override void Transform(Matrix4 matrix, bool createUndoEntry)
    {
      base.Transform(matrix, createUndoEntry);
      this.p1.Transform(matrix);
      this.p2.Transform(matrix);
      this.p3.Transform(matrix);
      this.p4.Transform(matrix);
    }

    public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
    {
      //normal shape changes
      base.Reshape(reshapeData, createUndoEntry);

      //apply new position
      if (reshapeData != null && reshapeData.newGeo != null)
      {
        Rect3 rect = reshapeData.newGeo as Rect3;
        if (rect != null)
        {
          // The new rectangle's corners are mapped to p1 to p4 in the same order used for the
          // width and height sides.
          this.p1.CopyValuesFrom(rect.leftTop);
          this.p2.CopyValuesFrom(rect.leftBottom);
          this.p3.CopyValuesFrom(rect.RightBottom);
          this.p4.CopyValuesFrom(rect.rightTop);
          
          //transformation at the rect's center
          this.transformation.Reset();
          this.transformation.Move(GetCenter());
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

      ViewManSection viewManSection = viewMan as ViewManSection;
      Filled2DProperties props = this.Props2D;
      if (props == null)
      {
        return;
      }

      //create section representation (if viewman is section man does not clip the rectangle to the section plane)
      if (viewManSection != null)
      {
        // Section views insert the rectangle without clipping it to the section plane.
        viewManSection.InsertRectNoClip(this, this.p1, this.p2, this.p3, this.p4, 
                                        props.LineProps, props.FillProps, 
                                        (V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable |
                                         V2DObjectBehaviorFlags.Snapable));
      }
      else
      {
        viewMan.InsertRect(this, this.p1, this.p2, this.p3, this.p4,
                           props.LineProps, props.FillProps, 
                           (V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable |
                            V2DObjectBehaviorFlags.Snapable));
      }
    }

    public override void Insert3DRep(ViewMan3D viewMan)
    {
    }

    public override Poly2 GetPoly2D(ViewMan2D viewMan)
    {
      if (viewMan == null || viewMan is ViewManTopView)
      {
        // The outline is closed and follows the corner order p1 to p4.
        Poly2 pl = new Poly2();
        pl.Points.Add(new Vector2(this.p1));
        pl.Points.Add(new Vector2(this.p2));
        pl.Points.Add(new Vector2(this.p3));
        pl.Points.Add(new Vector2(this.p4));
        pl.Closed = true;
        return pl;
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
      BaseRect clone = new BaseRect(this);
      // A plain clone gets a new identity; the undo copy keeps the old one.
      clone.objectGuid = Guid.NewGuid();
      return clone;
    }

    /// <summary>
    /// Make a data clone of this object to use in undo/redo List.
    /// </summary>
    /// <returns>the clone</returns>
    public override object CloneUndo()
    {
      return new BaseRect(this);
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
          return ResourceHelper.GetString("strRectSingular");
        case TypeNameCase.Plural:
          return ResourceHelper.GetString("strRectPlural");
        case TypeNameCase.Genitive:
          return ResourceHelper.GetString("strRectGenitive");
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

        //if width has been adjusted
        if (!Util.NearZero(props.Width) && !Util.NearEqual(origW, props.Width))
        {
          // The width change is split equally, so the rectangle grows about its center: widening 4
          // to 6 moves p3 and p4 by 1 along p1 to p4, and p1 and p2 by 1 against it.
          double xDif = props.Width - origW;              //delta
          Vector3 xDir = p4 - p1;
          // The direction is taken before any point moves; computing it after moving p4 would
          // still work but mixing the order of moves would skew the sides.
          xDir.Normalize();
          p4.Translate(xDir * (0.5 * xDif));
          p3.Translate(xDir * (0.5 * xDif));
          xDir.Invert();
          p2.Translate(xDir * (0.5 * xDif));
          p1.Translate(xDir * (0.5 * xDif));
        }

        //if height has been adjusted
        if (!Util.NearZero(props.Height) && !Util.NearEqual(origH, props.Height))
        {
          // The height change is split the same way along p1 to p2, using the points already
          // widened above.
          double yDif = props.Height - origH;              //delta
          Vector3 yDir = p2 - p1;
          yDir.Normalize();
          p2.Translate(yDir * (0.5 * yDif));
          p3.Translate(yDir * (0.5 * yDif));
          yDir.Invert();
          p4.Translate(yDir * (0.5 * yDif));
          p1.Translate(yDir * (0.5 * yDif));
        }
      }
    }

    #endregion

    #region BaseRect Public Members

    public bool IsModifiableBy(ReshapeModifications modification)
    {
      if ((modification & ReshapeModifications.PointTranslation) == ReshapeModifications.PointTranslation)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// the bounding geo of this object for calculating the reshape regions
    /// </summary>
    public IGeo3D GeometricData
    {
      get
      {
        // The corners are passed starting at p2 so the reshape rectangle keeps the outline as a
        // rectangle rather than reordering it into a general polygon.
        return new Rect3(this.p2, this.p1, this.p4);  //need slightly different order here as rectangle should not convert object to convex polygon!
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
    /// Add toggle offsets for a reshape mode
    /// </summary>
    /// <param name="toggleOffsets">toggle offsets to add to</param>
    /// <param name="modification">toggle mode</param>
    /// <returns>true if there are any toggle offsets</returns>
    public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
    {
      // Eight offsets, corners and side midpoints alternating in point order, each measured from
      // the diagonal intersection.
      Vector3 center = this.GetCenter();
      Vector3 p12MP = p1.MidPoint(p2);
      Vector3 p23MP = p2.MidPoint(p3);
      Vector3 p34MP = p3.MidPoint(p4);
      Vector3 p41MP = p4.MidPoint(p1);

      toggleOffsets.Add(center - p1);
      toggleOffsets.Add(center - p12MP);
      toggleOffsets.Add(center - p2);
      toggleOffsets.Add(center - p23MP);
      toggleOffsets.Add(center - p3);
      toggleOffsets.Add(center - p34MP);
      toggleOffsets.Add(center - p4);
      toggleOffsets.Add(center - p41MP);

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
      info.AddValue("P1", this.p1);
      info.AddValue("P2", this.p2);
      info.AddValue("P3", this.p3);
      info.AddValue("P4", this.p4);
    }

    public void RotateInViewPlane(Vector3 center, double angle)
    {
      //nothing to do
    }

    #endregion

    #region BaseRect Properties

    /// <summary>
    /// a convenience method, may store the properties elsewhere,
    /// but the principle should be similar as for all other objects
    /// </summary>
    /// <returns></returns>
    [AssignableProperty(typeof(ResourceHelper), "strProps2D")]
    public virtual Filled2DProperties Props2D
    {
      get
      {
        return this.objectProps.GetTypedObject(typeof(Filled2DProperties)) as Filled2DProperties;
      }
    }

    public double Angle
    {
      get
      {
        Vector3 line = this.p2 - this.p1;
        // The plane through three corners picks the main axis used to project the height side to
        // 2D; the angle is that side's angle plus a quarter turn.
        Plane plane = new Plane(this.p1, this.p2, this.p3);
        Util.AxisType axType = plane.Normal.GetNormalAxis();
        Vector2 vec = new Vector2(line, axType);
        return vec.Angle + 0.5 * Math.PI;
      }
    }

    public double Width
    {
      get
      {
        // Width is the length p1 to p4 and height p1 to p2; the resize code relies on the same
        // pairing.
        return this.p1.GetDistanceTo(this.p4);
      }
    }

    public double Height
    {
      get
      {
        return this.p1.GetDistanceTo(this.p2);
      }
    }

    #endregion

    #region BaseRect Private Instance Methods

    /// <summary>
    /// determines the rects center of gravity
    /// </summary>
    /// <returns></returns>
    private Vector3 GetCenter()
    {
      Line3 line1 = new Line3(p1, p3);
      Line3 line2 = new Line3(p2, p4);
      // The diagonals p1 to p3 and p2 to p4 meet at the center; if no intersection is found, for
      // example for coincident points, the midpoint of p1 to p3 is used.
      IntersectionResult intRes = line1.Intersection(line2);
      if (intRes.IsIntersecting)
      {
        return intRes.Intersection3;
      }
      else
      {
        return line1.CreateCollinearPointEx(0.5);
      }
    }
    #endregion
  }

  #endregion
}
