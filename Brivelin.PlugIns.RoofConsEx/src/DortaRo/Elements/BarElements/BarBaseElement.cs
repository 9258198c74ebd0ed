using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Brivelin.PlugIns.RoofConsEx;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using FenviVan.MelvaTix.Elements;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;

namespace DortaRo.Elements.BarElements {
  /// <summary>
  /// basic beam object with solid visualization
  /// </summary>
  [Serializable]
  public class BarBaseElement : BarNcBaseElement, IBarNcBaseElement {

    /// <summary>
    /// creates an instant of this class
    /// </summary>
    /// <param name="doc">document instant</param>
    /// <param name="properties">properties instant</param>
    public BarBaseElement(Document doc, BarBaseProperties properties)
      : base(doc, properties, true) {
      // The properties constructor only sets up the element; the solid geometry is built here, so
      // the element is drawable as soon as it is created.
      ConstructSolidGeometry();
    }

    /// <summary>
    /// creates an instant of this class
    /// </summary>
    /// <param name="doc">document instant</param>
    /// <param name="properties">properties instant</param>
    public BarBaseElement(Document doc, BarNcBaseProperties properties)
      : base(doc, properties, true) {
      // Same order as the BarBaseProperties overload: base setup first, then the solid geometry
      // built from the properties just attached.
      ConstructSolidGeometry();
    }
    /// <summary>
    /// creates an instant of this class
    /// </summary>
    /// <param name="doc">document instant</param>
    /// <param name="properties">properties instant</param>
    /// <param name="cloneVisuMat">if <b>true</b> visualization materials are cloned from properties</param>
    public BarBaseElement(Document doc, BarBaseProperties properties, bool cloneVisuMat)
      : base(doc, properties, cloneVisuMat) {
    }

    /// <summary>
    /// creates an instant of this class
    /// </summary>
    /// <param name="doc">document instant</param>
    public BarBaseElement(Document doc)
      : base(doc, (BarBaseProperties)null, true) {
    }

    /// <summary>
    /// creates an instant of this class
    /// </summary>
    /// <param name="src">source object</param>
    public BarBaseElement(BarBaseElement src)
      : base(src) {
    }

    /// <summary>
    /// creates an instant of this class
    /// </summary>
    /// <param name="doc">document instant</param>
    /// <param name="axis">axis</param>
    /// <param name="rotX">rotation around x-axis [radians]</param>
    /// <param name="properties">properties object</param>
    public BarBaseElement(Document doc, Line3 axis, double rotX,
                          BarBaseProperties properties)
      : base(doc, properties, true) {
      // A fresh NcTree per element gives the beam its own root node, so the new bough is not
      // shared with the tree of another element.
      NcTree bT = new NcTree();
      // The beam runs from axis.p1 to axis.p2 with the properties' cross-section and axis posture,
      // rotated rotX radians about its own x-axis.
      this.Bough = bT.Root.CreateBeamNode(true,
                                          properties.Name,
                                          axis.p1,
                                          axis.p2,
                                          properties.AxisPosture,
                                          properties.Width,
                                          properties.Height,
                                          rotX,
                                          1);
      // An empty name falls back to the localized "strBar" text, so a bar never ends up with an
      // empty display name; a null Name would throw here instead.
      if (properties.Name.Length < 1)
        this.BarProperties.Name = ResourceHelper.GetString("strBar");
    }

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="doc">The document reference.</param>
    /// <param name="globalMatrix">The global matrix.</param>
    /// <param name="axisLen">The axis length.</param>
    /// <param name="properties">The properties reference.</param>
    public BarBaseElement(Document doc, Matrix34 globalMatrix,
                          double axisLen, BarBaseProperties properties)
      : base(doc, properties, true) {
      // Here the placement comes from a full matrix plus a length, so the beam's direction and
      // roll both come from globalMatrix rather than from two points.
      NcTree tr = new NcTree();
      Bough = tr.Root.CreateBeamNode(true, properties.Name,
                                     globalMatrix,
                                     properties.AxisPosture, axisLen,
                                     properties.Width, properties.Height, 1);

      // Same fallback as the axis constructor: an empty name becomes the localized "strBar" text.
      if (properties.Name.Length < 1)
        BarProperties.Name = ResourceHelper.GetString("strBar");
    }

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="doc">The document reference.</param>
    /// <param name="globalMatrix">The global matrix.</param>
    /// <param name="axisLen">The axis length.</param>
    /// <param name="crossSection">List of cross-section contours.</param>
    /// <param name="properties">The properties reference.</param>
    public BarBaseElement(Document doc, Matrix34 globalMatrix,
                          double axisLen, Poly2List crossSection, BarBaseProperties properties)
      : base(doc, properties, true) {
      // local axis
      Vector3List localAxis = new Vector3List();
      // The local axis starts at the matrix origin (x = 0) and ends axisLen along the matrix
      // x-axis; with axisLen 2.5 the two points lie 2.5 apart.
      localAxis.Add(globalMatrix.MultPointX(0.0));
      localAxis.Add(globalMatrix.MultPointX(axisLen));
      // Same fallback as the other constructors: an empty name becomes the localized "strBar" text.
      if (properties.Name.Length < 1)
        BarProperties.Name = ResourceHelper.GetString("strBar");
      // tree root node
      NcTree tr = new NcTree();
      // Only the first contour of crossSection is used; an empty list throws here, and any further
      // contours are ignored.
      Bough = tr.Root.CreateBeamNode(true, properties.Name,
                                     globalMatrix, axisLen, localAxis,
                                     crossSection[0], 1);
    }
    #region properties

    /// <summary>
    /// Returns the properties object.
    /// </summary>
    [AssignableProperty(typeof(ResourceHelper), "strBarProps",
                        AssignablePropertyType.RtfText)]
    public BarBaseProperties BarProperties {
      get {
        // The cast yields null when no BarBaseProperties is attached, so callers such as
        // CrossSectionHeight, CrossSectionWidth and TextureTransform fail on such an element.
        return objectProps.GetTypedObject(typeof(BarBaseProperties)) as BarBaseProperties;
      }
    }

    /// <summary>
    /// Property to access the cross section height.
    /// </summary>
    public override double CrossSectionHeight {
      get { return this.BarProperties.Height; }
    }

    /// <summary>
    /// Property to access the cross section width.
    /// </summary>
    public override double CrossSectionWidth {
      get { return this.BarProperties.Width; }
    }

    /// <summary>
    /// Returns the texture transform.
    /// </summary>
    public override Transform3D TextureTransform {
      get { return BarProperties.TextureTransform; }
    }

    /// <summary>
    /// Holds the solids drawn as transparent overlays; null means no overlay and is the state a new
    /// element starts in.
    /// </summary>
    private SolidCollList transparentSolids;
    /// <summary>
    /// Gets or sets the list of solids that are shown transparently.
    /// </summary>
    public SolidCollList TransparentSolidList {
      get { return this.transparentSolids; }
      set { transparentSolids = value; }
    }
    #endregion
    #region serialization

    /// <summary>
    /// Overriden constructor.
    /// </summary>
    /// <param name="info">The serialization information.</param>
    /// <param name="context">The streaming context.</param>
    public BarBaseElement(System.Runtime.Serialization.SerializationInfo info,
                          System.Runtime.Serialization.StreamingContext context)
      : base(info, context) {
    }

    /// <summary>
    /// Gets the ISerializable interface to allow sub classes to store theirs data.
    /// </summary>
    /// <param name="info">The serialization information.</param>
    /// <param name="context">The streaming context.</param>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                       System.Runtime.Serialization.StreamingContext context) {
      base.GetObjectData(info, context);
    }
    #endregion
    #region BaseObject overloads

    /// <summary>
    /// Method to clone this object.
    /// </summary>
    /// <returns>The cloned object.</returns>
    public override object Clone() {
      // A clone is a new, independent object and so gets a new Guid; sharing the source's Guid
      // would make two objects look like one.
      return new BarBaseElement(this) { objectGuid = Guid.NewGuid() };
    }

    /// <summary>
    /// Method to clone (copy) this object for Undo purposes.
    /// </summary>
    /// <returns>The copied object.</returns>
    public override object CloneUndo() {
      // The undo copy keeps the source Guid so that restoring it replaces the original object
      // rather than adding a second one.
      return new BarBaseElement(this); // undo needs same guid
    }
    #endregion // BaseObject overloads

    #region BaseConstructionalElement overloads

    /// <summary>
    /// Method to return the localized object type name.
    /// </summary>
    /// <param name="nameCase">The case to use.</param>
    /// <returns>The localized object type name.</returns>
    public override string GetTypeName(TypeNameCase nameCase) {
      switch (nameCase) {
        case TypeNameCase.toLower:
          return ResourceHelper.GetString("strBars");
        case TypeNameCase.toUpper:
          return ResourceHelper.GetString("strBar");
        default:
          return ResourceHelper.GetString("strBar");
      }
    }

    /// <summary>
    /// Returns whether this object is mutable by a set of modifications. A more specific modification might imply a more general one.
    /// For example, if one asks whether an object is mutable by a modification for rotation, the implicit modification for geometry
    /// is also implied because the rotation induces a geometry change.
    /// </summary>
    /// <param name="modification">The modification that is analysed.</param>
    /// <returns>The result.</returns>
    public override bool IsMutableBy(Modifications modification) {
      // Every check returns true, so moving, any rotation, any scaling and a geometry change each
      // make the bar mutable; any other flag gives false.
      if (FlagSet.AnyFlagsSet(modification, Modifications.MoveObject))
        return true;
      if (FlagSet.AnyFlagsSet(modification, Modifications.RotateXObject |
                                           Modifications.RotateYObject |
                                           Modifications.RotateZObject))
        return true;
      if (FlagSet.AnyFlagsSet(modification, Modifications.ScaleXObject |
                                           Modifications.ScaleYObject |
                                           Modifications.ScaleZObject))
        return true;
      if (FlagSet.AnyFlagsSet(modification, Modifications.ChangeGeometry))
        return true;
      return false;
    }
    #endregion // BaseConstructionalElement overloads

    #region BaseElement overloads

    /// <summary>
    /// Inserts this object in the four 2D representations (top, front, back, left) into the specified view manager.
    /// </summary>
    /// <param name="viewMan">The view manager, that provides the insert methods.</param>
    public override void Insert2DRep(ViewMan2D viewMan) {
      base.Insert2DRep(viewMan);
    }

    /// <summary>
    /// Draws every face edge of the solid as a red line under parentNode, closing each contour by
    /// joining its last point back to its first.
    /// </summary>
    private void TransparenterRendern(ISceneNode parentNode, Solid transparentesSolid) {
      Poly3ExList polyListe = transparentesSolid.FacesPolys();

      foreach (Poly3Ex poly in polyListe) {
        // Faces without contours add no lines.
        if (poly.Contours.Count < 1)
          continue;

        foreach (var contour in poly.Contours) {
          // For the last point p2 wraps to point 0; a triangle 0,1,2 gives the edges 0-1, 1-2 and
          // 2-0.
          Vector3 p2 = null;
          for (int i = 0; i < contour.Points.Count; i++) {
            if (i < contour.Points.Count - 1) {
              p2 = contour.Points[i + 1];
            } else {
              p2 = contour.Points[0];
            }
            ColoredLine3 coloredLine = new ColoredLine3();
            coloredLine.Color = new Color4(System.Drawing.Color.Red);
            // The values are copied into the line's own points, so the outline keeps its shape
            // when the contour points change later.
            coloredLine.Line.p1.CopyValuesFrom(contour.Points[i]);
            coloredLine.Line.p2.CopyValuesFrom(p2);
            coloredLine.ParentNode = parentNode;
            parentNode.Lines3D.Add(coloredLine);
          }
        }
      }//foreach Poly3Ex poly
    }

    /// <summary>
    /// Returns the visualization object with visible wireframe for this property item dependent on the state of the visible attribute.
    /// </summary>
    /// <returns>The visualization object.</returns>
    public override ISceneNode GetVisualizationObject() {
      ISceneNode tempNode;
      // The base call builds or refreshes visualizationObject; the overlays below are added to
      // that object, so this call must come first.
      base.GetVisualizationObject();
      // Without transparent solids the plain visualization from the base is returned.
      if (TransparentSolidList == null)
        return visualizationObject;

      foreach (Solid transparentSolid in TransparentSolidList) {
        // Each overlay solid gets its own node, marked transparent and given a red edge outline so
        // its shape stays visible through the beam.
        tempNode = transparentSolid.VisualizationObject(VisualizationMaterials);
        tempNode.Transparent = true;
        TransparenterRendern(tempNode, transparentSolid);
        // add tmpnode a child to the visualization object. 
        visualizationObject.AddChild(tempNode);
      }
      return visualizationObject;
    }

    #region copying and pasting

    /// <summary>
    /// This method prepares any data structures (such as direct references) in an object for copying ("Copy"). This method is used to handle
    /// any special cases that are not applicable to data, which is transferred by serialization.
    /// </summary>
    /// <param name="notifyDereferencedObjects">Specifies whether objects for which direct references to this object are to be set to null shall be notified about this.</param>
    /// <param name="origs">The list of objects to be copied ("Copy"). They might contain references to one another.</param>
    /// <param name="copies">The result list of copied objects ("Copy").</param>
    /// <returns>The result (status not used).</returns>
    public override bool PrepareForCopying(bool notifyDereferencedObjects,
                                           BaseObjectCollList origs,
                                           BaseObjectCollList copies) {
      return base.PrepareForCopying(notifyDereferencedObjects, origs, copies);
    }

    /// <summary>
    /// This method prepares any data structures (such as direct references) in an object for pasting ("Paste"). This method is used to handle
    /// any special cases that are not applicable to data, which is transferred by storing via a serialization.
    /// </summary>
    /// <param name="document">The document the object is about to be linked to.</param>
    /// <param name="foil">The foil that was active when the objects have been copied.</param>
    /// <param name="copyObjects">The complete original list of objects to be copied. Objects contained in this list might have to be queried for
    /// their new representatives.</param>
    /// <param name="pasteObjects">The list of objects to be pasted ("Paste"). They might contain references to one another.</param>
    /// <returns>The result (status not used).</returns>
    public override bool PrepareForPasting(Document document, BFoil foil, BaseObjectCollList copyObjects,
                                           BaseObjectCollList pasteObjects) {
      return base.PrepareForPasting(document, foil, copyObjects, pasteObjects);
    }
    #endregion //copying and pasting
    #endregion // BaseElement overloads

  }// BarBaseElement
}// DortaRo.Elements
