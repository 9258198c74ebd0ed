#region File Description
//-----------------------------------------------------------------------------
// BaseImage.cs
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
  #region BaseImage Class

  /// <summary>
  /// This is the implementation of a class which represents a 2D image rectangle, which may be filled,
  /// the given view specific section properties and the view specific top properties
  /// apply for the view, in which it has been created.
  /// </summary>
  [Serializable]
  [ClassVersion(1)]
  public class BaseImage: BaseRect, ICustomTaskProvider
  {
    #region BaseImage Public Nested types
    /// <summary>
    /// Ways to reconcile the image with its rectangle: leave both, fit the image to the rectangle,
    /// or fit the rectangle to the image.
    /// </summary>
    public enum Adjustment
    {
      Nothing,
      ImageToRect,
      RectToImage
    };
    #endregion

    #region BaseImage Constructors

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
    public BaseImage(Document doc, bool viewSpecific, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4,
                     Image2DProperties properties, bool cloneProps)
      : base(doc, viewSpecific, pt1, pt2, pt3, pt4, null, cloneProps)
    {
      // The base is given null properties so no Filled2DProperties is added; the image properties
      // added here serve as Props2D through the override.
      this.ObjectVersion = 1;
      //determine image properties to use
      if (properties != null)
      {
        // No Width or Height is seeded here, unlike the base rectangle.
        Image2DProperties imageProps = cloneProps ? (Image2DProperties)properties.Clone() : properties;
        this.objectProps.Add(imageProps);
      }
    }

    /// <summary>
    /// Copy constructor (undo/redo)
    /// </summary>
    /// <param name="source">Source object for construction</param>
    public BaseImage(BaseImage source)
      : base((BaseRect)source)
    {
    }

    /// <summary>
    /// deserialization constructor
    /// </summary>
    /// <param name="info">deserialization data</param>
    /// <param name="context">stream context</param>
    protected BaseImage(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    #endregion

    #region BaseImage Base methods

    public override void Insert2DRep(ViewMan2D viewMan)
    {
      if (!this.IsViewSpecific && !(viewMan is ViewManTopView))
      {
        return;
      }

      Filled2DProperties props = this.Props2D;
      if (props == null)
      {
        return;
      }

      // Unlike the base rectangle, section views get the same image insertion as top views, with
      // no unclipped variant.
      viewMan.InsertImage(this, this.p1, this.p2, this.p3, this.p4, props.LineProps, props.FillProps,
                           (V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable));
    }

    /// <summary>
    /// create a clone of this object
    /// </summary>
    /// <returns>the clone</returns>
    public override object Clone()
    {
      BaseImage clone = new BaseImage(this);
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
      return new BaseImage(this);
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
          return ResourceHelper.GetString("strImageSingular");
        case TypeNameCase.Plural:
          return ResourceHelper.GetString("strImagePlural");
        case TypeNameCase.Genitive:
          return ResourceHelper.GetString("strImageGenitive");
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
        // Width and height are refreshed on the image properties, which hold the size for this
        // class.
        Image2DProperties filled = props.GetTypedObject(typeof(Image2DProperties)) as Image2DProperties;
        if (filled != null)
        {
          filled.Width = this.Width;
          filled.Height = this.Height;
        }
      }
      return dataObjects;
    }

    #endregion

    #region BaseImage Public Members

    /// <summary>
    /// a convenience method, may store the properties elsewhere,
    /// but the principle should be similar as for all other objects
    /// </summary>
    /// <returns></returns>
    [AssignableProperty(typeof(ResourceHelper), "strProps2D")]
    public override Filled2DProperties Props2D
    {
      get
      {
        // The image properties are returned through the filled type, so base rectangle code that
        // reads Props2D reaches the image properties.
        return this.objectProps.GetTypedObject(typeof(Image2DProperties)) as Filled2DProperties;
      }
    }

    #endregion

    #region BaseImage Properties

    /// <summary>
    /// a convenience method, may store the properties elsewhere,
    /// but the principle should be similar as for all other objects
    /// </summary>
    /// <returns></returns>
    [AssignableProperty(typeof(ResourceHelper), "strImageProps")]
    public Image2DProperties ImageProps
    {
      get
      {
        return this.objectProps.GetTypedObject(typeof(Image2DProperties)) as Image2DProperties;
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
        throw new BaseArgumentNullException("customTasks");
      }

      ViewMan viewMan = Application.ActiveViewMan;
      // The scaling task is offered only in 2D views.
      if (viewMan != null && viewMan is ViewMan2D)
      {
        customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuAdjustScaling"), new EventHandler(this.AdjustScaling), Shortcut.None));
        return true;
      }

      return false;
    }
    #endregion

    #region BaseImage Private Instance Methods

    /// <summary>
    /// eventhandler for scale tool
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="e"></param>
    void AdjustScaling(object obj, EventArgs e)
    {
      Tools.ToolScaleGraphics2D tool = new Tools.ToolScaleGraphics2D(this, ResourceHelper.GetString("mnuAdjustScaling"));
      // The scaling tool is pushed onto the document's tool stack, so this needs an object with a
      // document.
      this.objectDocument.ToolStack.Push(tool, true);
    }

    #endregion
  }

  #endregion
}
