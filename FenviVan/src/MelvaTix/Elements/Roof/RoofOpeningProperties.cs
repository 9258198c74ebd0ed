/*
 * Holds the dialog and serialization data of a roof opening; beyond what AECRoofPartialProperties
 * keeps, it adds one contour polygon. The copy constructor, Clone, CopyValuesTo and CopyValuesFrom
 * all pass that polygon through the private Copy helper, which stores a Clone of the source
 * polygon rather than the same reference. GetObjectData writes the polygon under the key
 * "ContourPolygon" and the protected constructor reads it back under the same key, so the two must
 * stay equal. ReadDefaults and WriteDefaults report false only when the config category is
 * missing, and ReadDefaults also creates default materials when none exist.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Elements.Roof;

using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.Elements.Roof
{
    //-----------------------------------
	//
	// Class RoofOpeningProperties
	//
	//-----------------------------------
	[Serializable()]
  public class RoofOpeningProperties : AECRoofPartialProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
    /// <summary>
    /// The opening's contour. It is null until it is set through ConturPolygon or filled by copying
    /// or deserialization, and every copy path keeps a null as null.
    /// </summary>
    private Poly3 mPoly3;

    //-----------------------------------
	  //
		// Public
		//
		//-----------------------------------
    public RoofOpeningProperties()
        : base(typeof(RoofOpening), 0, false)
            { 
              }
        
    /// <summary>
    /// This copy constructor is used by Clone. base(source) copies the inherited values first, then
    /// Copy takes over the contour.
    /// </summary>
    public RoofOpeningProperties(RoofOpeningProperties source)
      : base(source)
    {
      Copy(this, source); 
    }

    protected RoofOpeningProperties(SerializationInfo info, StreamingContext context)
      : base(info, context)
      {
        // This reads the key written by GetObjectData; SerializationInfo.GetValue throws when that
        // key is absent from the stream.
        mPoly3 = (Poly3)info.GetValue("ContourPolygon", typeof(Poly3)); 
      }

    //-----------------------------------
		//
		// Private
		//
		//-----------------------------------
    private static void Copy(RoofOpeningProperties to, RoofOpeningProperties from)
    {
      // The target is reset first so that a null source contour leaves the target with null
      // instead of its old polygon.
      to.mPoly3 = null;
      if (from.mPoly3 != null)
      {
        to.mPoly3 = from.mPoly3.Clone() as Poly3;
      }
        
    }
    
    #region Implementations override from BaseObjectProperties
    
    public override void CopyValuesTo(CyDialogData destination)
    {
      if (Object.ReferenceEquals(destination, null))
      {
        throw new BaseArgumentNullException("destination");
      }
      if (Object.ReferenceEquals(destination, this))
      {	// Exclude selfassignment
        return;
      }
      // A wrong type yields null here, so the null check below throws the argument exception.
      RoofOpeningProperties prop = destination as RoofOpeningProperties;
      if (prop == null)
      {
        throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "destination");
      }

      // Base values are copied before the contour, in the same order as the copy constructor.
      base.CopyValuesTo(destination);

      Copy(prop, this);
    }

    public override void CopyValuesFrom(CyDialogData source)
    {
      if (Object.ReferenceEquals(source, null))
      {
        throw new BaseArgumentNullException("source");
      }
      if (Object.ReferenceEquals(source, this))
      {	// Exclude selfassignment
        return;
      }
      RoofOpeningProperties prop = source as RoofOpeningProperties;
      if (prop == null)
      {
        throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "source");
      }

      base.CopyValuesFrom(source);

      Copy(this, prop);
    }  
    #endregion Implementations interface ICyDialogData  

    #region Implementations interface ICyDialogPageProvider

    public bool AddDialogPages(CyDialogPageArgs args)
    {
      try
      {
        // One event object is shared by both events so listeners see the same args; nothing is
        // added between the Adding and Added events.
        AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);

        FireAddingDialogPages(eventArgs);

        // add dialog pages -> nothing happend
        FireAddedDialogPages(eventArgs);

        return true;
      }
      catch (Exception ex)
      {
        // Any exception from a listener is logged with its stack trace and turned into a false
        // result instead of propagating.
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return false;
      }
    }

    #endregion // Implementation ICyDialogPageProvider

    #region Implementations interface ICyDialogDefaultsProvider
    //---------------------------------
    public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
    {
      // The base result is discarded; only a missing config category makes this method return
      // false.
      base.ReadDefaults(eventArgs);

      bool bOk = true;

      CyConfigCategory configCategory = eventArgs.ConfigCategory;

      if (configCategory == null)
        bOk = false;

      // materials is inherited; defaults are created only when it is empty, so existing materials
      // are kept.
      if (materials.Count == 0)
      {
        CreateDefaultMaterials();
      }

      return bOk;
    }

    //---------------------------------
    public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
    {
      base.WriteDefaults(eventArgs);

      bool bOk = true;

      CyConfigCategory configCategory = eventArgs.ConfigCategory;

      if (configCategory == null)
        bOk = false;

      return bOk;
    }



    #endregion // Implementation ICyDialogDefaultsProvider

    #region Implementations interface IBaseObject

    public override object Clone()
    {
      return new RoofOpeningProperties(this);
    }
    #endregion // Implementation IBaseObject

    #region Mebers ISerializable
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      // The contour is written even when null, so deserialization always finds the key.
      info.AddValue("ContourPolygon", mPoly3); 
    }
    #endregion Mebers ISerializable

    #region Properties
    
    /// <summary>
    /// This property gets and sets the polygon by reference, without the cloning that Copy does.
    /// </summary>
    public Poly3 ConturPolygon
      {get {return mPoly3;} set {mPoly3 = value;}}
    
    #endregion // Properties
  }
}
