/*
 * A purlin beam element built on the base beam class. The constructors attach the given properties
 * and either build solid geometry or create a fresh beam node tree for imported purlins. Clone and
 * CloneUndo both copy through the copy constructor and differ only in whether a new GUID is
 * assigned. The "Purlin" attribute on the beam node decides which context tasks are offered, and
 * each task handler raises a select-change event with a task kind. Transform recomputes a
 * requested transform when the purlin lies under a roof crease, so the beam follows the crease
 * surface, then flags rotating transforms as manual edits.
 */
using System;
using System.Text;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

namespace FenviVan.MelvaTix.Elements.Beams
{

  using FenviVan.MelvaTix.Elements.Common;

  /// <summary>
  /// Represents a single beam derived by a base beam, which provides information about the beam path and its profile and material.
  /// </summary>    
  [Serializable]
  public class BeamPurlin : BaseNcBeam, ICustomTaskProvider
  {
    #region construction / destruction

    /// <summary>
    /// overloaded constructor
    /// </summary>
    public BeamPurlin(Document doc, BaseNcBeamProperties properties)
      : base(doc)
    {
      // some initializtion data
      this.objectProps.Add(properties);

      // Visual materials are prepared on the property materials first and then handed to this
      // element's visualization materials.
      properties.Materials.CloneOrInstantiateVisuMaterials();
      properties.Material.UpdateVisuMaterials(this.visualizationMaterials);
      // The import constructor sets the same type tag on its node.
      this.Bough.Typ = 10008;

      this.ConstructSolidGeometry();
    }

    /// <summary>
    /// constructor for imported purlins
    /// </summary>
    public BeamPurlin(Document doc, Matrix34 globalMatrix, double axisLen, BaseNcBeamProperties properties)
      : base(doc, properties, false)
    {
      NcTree tree = new NcTree();
      // The beam node is placed by globalMatrix with its axis at centre-bottom, is axisLen long,
      // and takes width and height from the properties.
      this.Bough = tree.Root.CreateBeamNode(true, properties.Name, globalMatrix, eAxisPosture.eCenterBottom, axisLen, properties.Width, properties.Height, 1);
      this.Bough.Typ = 10008;
    }

    /// <summary>
    /// the copy constructor must be public for ICloneable
    /// and needed for undo/redo management
    /// </summary>
    public BeamPurlin(BeamPurlin src)
      : base(src)
    {
    }

    /// <summary>
    /// constructor for deserialization
    /// </summary>
    public BeamPurlin(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// It is important for the serialization to register named types in this method
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      base.GetObjectData(info, context);
    }

    #endregion

    #region ICloneable Members

    //created new GUID
    public override object Clone()
    {
      BeamPurlin clone = new BeamPurlin(this);
      // A fresh GUID makes the copy a separate object, while CloneUndo keeps the GUID so an undo
      // copy keeps the original's identity.
      clone.objectGuid = Guid.NewGuid();
      return clone;
    }

    //same GUID
    public override object CloneUndo()
    {
      return new BeamPurlin(this);
    }
    #endregion

    #region ICustomTaskProvider Members
    /// <summary>
    /// this method calls AddCustomTasks for all aggregated objects and adds them individually
    /// for recognitiopn of vists
    /// </summary>
    public bool AddCustomTasks(CustomTaskList customTasks)
    {
      base.AddCustomTasks(customTasks);

      if (customTasks == null)
        throw new BaseArgumentNullException("customTasks");


      // The attribute value selects the tasks: "TypInfPurlin" adds none, "TypRidgePurlin" adds one
      // for support height, and "TypPurlin" adds two for support height and ground distance. A
      // missing attribute or any other value adds nothing, and true is returned in every case.
      NcAttribute attr = Bough.Attributes.Find("Purlin");
      if (attr != null)//prufen ob auf dem Dach sind, weil der Parent nur von der Dach gehorigen Pfetten sicher 
      {
        switch (attr.mVal)
        {
          case "TypInfPurlin":
            break;
          case "TypRidgePurlin":
            customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuChangeRidgePurlinSuppHeight"), new EventHandler(OnChangeRidgePurlinSuppHeight), System.Windows.Forms.Shortcut.None));
            break;
          case "TypPurlin":
            customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuChangeCentrePurlinSuppHeight"), new EventHandler(OnChangeCentrePurlinSuppHeight), System.Windows.Forms.Shortcut.None));
            customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuChangeCentrePurlinGroundDis"), new EventHandler(OnChangeCentrePurlinGroundDis), System.Windows.Forms.Shortcut.None));
           break;
        }
        
      }
    return true;
    }

    /// <summary>
    /// Ridge and centre support-height handlers raise the same eChangeSuppHeight task; all three
    /// handlers do nothing when the element has no document.
    /// </summary>
    private void OnChangeRidgePurlinSuppHeight(Object sender, EventArgs e)
    {
      Document doc = this.Document;
      if (doc == null)
        return;

      AECEvents.FireOnSelectChangeBaseObject(this, new AECEventArgs(eCustomTask.eChangeSuppHeight));
    }

    private void OnChangeCentrePurlinSuppHeight(Object sender, EventArgs e)
    {
      Document doc = this.Document;
      if (doc == null)
        return;

      AECEvents.FireOnSelectChangeBaseObject(this, new AECEventArgs(eCustomTask.eChangeSuppHeight));
    }

    private void OnChangeCentrePurlinGroundDis(Object sender, EventArgs e)
    {
      Document doc = this.Document;
      if (doc == null)
        return;

      AECEvents.FireOnSelectChangeBaseObject(this, new AECEventArgs(eCustomTask.eChangeGroundDis));
    }

    #endregion


    #region INcBaseObj Members

    public override string GetTypeName(TypeNameCase nameCase)
    {
      switch (nameCase)
      {
        // Unknown cases fall through to Normal; LowerCase returns the same resource string as
        // Normal.
        default:
        case TypeNameCase.Normal:
          return ResourceHelper.GetString("strBeamPurlin");
        case TypeNameCase.Plural:
          return ResourceHelper.GetString("strBeamPurlins");
        case TypeNameCase.LowerCase:
          return ResourceHelper.GetString("strBeamPurlin");
      }
    }

    public override void Transform(Matrix4 matrix, bool createUndoEntry)
    {
      MelvaTix.Elements.Roof.BaseRoofCrease crease = this.FindParent(typeof(MelvaTix.Elements.Roof.BaseRoofCrease)) as MelvaTix.Elements.Roof.BaseRoofCrease;
      if (crease != null)
      {
        Matrix34 origine = (this.Bough.Matrix.Clone() as Matrix34);

        Matrix34 newone = this.Bough.Matrix * matrix.GetMatrix34();
        origine.MultPointX(1);
        Vector3 p2 = newone.MultPointX(1);
        // A vertical line through the original origin is intersected with the crease; center is
        // the offset from the origin to that hit, e.g. origin z 3.0 under a hit at z 3.2 gives
        // center (0, 0, 0.2).
        Vector3 intanf1 = crease.CreaseProperties.Data.GetIntersectionPoint(origine.Origin, origine.Origin + new Vector3(0, 0, 1));
        Vector3 center = intanf1 - origine.Origin;

        // Verticals through the moved origin and through the point one unit along the moved axis
        // give the crease heights at both beam ends.
        Vector3 intside1 = crease.CreaseProperties.Data.GetIntersectionPoint(newone.Origin, newone.Origin + new Vector3(0, 0, 1));
        Vector3 intside2 = crease.CreaseProperties.Data.GetIntersectionPoint(p2, p2 + new Vector3(0, 0, 1));

        double height = intside2.z - intside1.z;
        // If both hits are at nearly the same height (within 0.00001), the requested matrix is
        // used unchanged; e.g. z 5.0 and 5.3 give 0.3, so the transform is rebuilt.
        if (Util.Abs(height) > 0.00001)
        {
          // Subtracting center keeps the beam at its original distance below the crease.
          Vector3 v1 = intside1 - center;
          Vector3 v2 = intside2 - center;

          Matrix34 source = Matrix34.FromTwoPoints(v1, v2);
          // The new frame is made relative to the original matrix by premultiplying its inverse,
          // and it replaces the requested transform.
          newone = Matrix34.Invert(origine) * source;
          matrix = new Matrix4(newone);
        }
      }

      base.Transform(matrix, createUndoEntry);


      try
      {
        // A pure translation leaves the direction (1, 1, 0) unchanged; any change beyond 1e-8
        // means rotation or scaling, so the geometrical and rotated manual flags are set. Any
        // exception here is swallowed and no flag is set.
        Vector3 pt2 = new Vector3(1.0, 1.0, 0);
        pt2.TransformDirection(matrix);
        if (!Util.NearEqual(pt2.x, 1.0, 1.0E-8) ||
            !Util.NearEqual(pt2.y, 1.0, 1.0E-8) ||
            !Util.NearEqual(pt2.z, 0, 1.0E-8))
        {
          NcBeamProperties.SetManuelFlag(ComponentManuelFlags.geometrical | ComponentManuelFlags.rotated);
        }
      }
      catch { }
    }
    /// <summary>
    /// Move, Rotate, Translations and Resize are each accepted alone or combined; all other
    /// modifications are refused.
    /// </summary>
    public override bool IsMutableBy(Modifications modification)
    {
      if (FlagSet.AnyFlagsSet(modification, Modifications.Move))
        return true;
      if (FlagSet.AnyFlagsSet(modification, Modifications.Rotate))
        return true;
      if (FlagSet.AnyFlagsSet(modification, Modifications.Translations))//wenn y change
        return true;
      if (FlagSet.AnyFlagsSet(modification, Modifications.Resize))
        return true;
      return false;
    }

    /// <summary>
    /// Returns the beam type.
    /// </summary>
    public override eBeamDrawingType BeamDrawingType
    {
      get { return eBeamDrawingType.eBeamPurlin; }
    }
    #endregion
  }

  #region Properties
  #endregion

  #region Events
  #endregion
}
