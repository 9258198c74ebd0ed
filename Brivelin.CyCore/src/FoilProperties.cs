/*
 * Holds a foil object's level on top of the shared base properties, and provides its dialog page,
 * cloning, copying and serialization. The copy constructor, Clone and CopyValuesTo all end in
 * CopyValues, which copies only the level; CopyValuesTo also copies objectName first.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore
{
  [Serializable]
  public class FoilProperties : BaseProperties, ICyDialogPageProvider
	{
    double level;

    public FoilProperties()
      : base( typeof( BFoil ), 0 )
    {
    }


    public FoilProperties( FoilProperties source )
      : base( source )
    {
      if (source == null)
      {
        throw new BaseArgumentNullException( "source", "Trying to initialize a 'FoilProperties' object using a null reference." );
      }

      source.CopyValues( this );
    }
    
    /// <summary>
    /// Reads the "Level" key written by GetObjectData after the base fields are restored.
    /// </summary>
    protected FoilProperties( SerializationInfo info,
      StreamingContext context ) : base( info, context )
    {
      this.level = (double)(info.GetValue( "Level", typeof( double ) ));
    }

    #region Properties

    public double Level
    {
      get { return this.level; }
      set { this.level = value; }
    }

    #endregion

    #region Methods
    #region Implementation of CyDialogData

    public override void CopyValuesTo( CyDialogData destination )
    {
      if (ReferenceEquals(destination, null ))
        throw new BaseArgumentNullException( "destination");

      // Copying onto itself is a no-op; a destination of any other type throws.
      if (ReferenceEquals( destination, this ))
        return;

      FoilProperties foilProps = destination as FoilProperties;
      
      if (foilProps == null)
        throw new BaseArgumentException( "Parameter 'destination' is not of type 'FoilProperties'." );

      foilProps.objectName = objectName;
      this.CopyValues( foilProps );
    }

    #endregion

    #region Implementation of ICyDialogPageProvider

    /// <summary>
    /// Adds one page bound to this object, under the parent node if one is given, otherwise at the
    /// top level of the container.
    /// </summary>
    public bool AddDialogPages( CyDialogPageArgs args )
    {
      if (args == null)
        return false;

      FoilPropertiesPage linePropPage = new FoilPropertiesPage();
      linePropPage.ListImage = ResourceHelper.LoadBitmap( "imgFoil32" );
      linePropPage.TreeImage = ResourceHelper.LoadBitmap( "imgFoil16" );
      linePropPage.SetDataReference( this );

      if (args.ParentPageNode != null)
        args.ParentPageNode.PageNodes.Add( linePropPage );
      else
        args.PageContainer.PageNodes.Add( linePropPage );

      return true;
    }

    #endregion



    #region Serialization Methods

    // Clone.
    public override object Clone()
    {
      // Goes through the copy constructor, so the clone gets the same level as this object.
      return new FoilProperties( this );
    }

    // Serialization.
    public override void GetObjectData(
      SerializationInfo info, StreamingContext context )
    {
      // NOTE: Let base class serialize all of its fields first.
      base.GetObjectData( info, context );

      // This key must match the one read in the serialization constructor.
      info.AddValue( "Level", this.level );
    }

    #endregion






    #region Private Methods

    private void CopyValues(FoilProperties foilProps )
    {
      // Only the level is copied here; objectName is handled separately in CopyValuesTo.
      foilProps.level = this.level;
    }
    #endregion

    #endregion
  }
}
