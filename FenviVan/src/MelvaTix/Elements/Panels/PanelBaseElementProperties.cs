/*
 * Holds the editable properties of a panel or plate element. It extends the node-element
 * properties with a cross-section type string and two text attributes that are stored on the
 * node's Bough. The cross-section type moves through four paths: serialization, the dialog
 * defaults configuration, copying between instances, and the CrossSectionType property. The copy
 * methods check the argument, let the base class copy its part, and then copy the cross-section
 * type through one shared static helper. A thickness check returns minimum-thickness results for
 * three named joint types.
 */
using System;
using System.Text;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyNcStruct;
using Brivelin.PrilaZo.Configuration;

using FenviVan.MelvaTix.Elements.Beams;

using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyMath;
using Brivelin.PrilaZo.Attributes;


namespace FenviVan.MelvaTix.Elements.Panels
{
	[Serializable]
	public class PanelBaseElementProperties : AECNcNodeElementProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		#region private
		/// <summary>
		/// Never null on any path shown: reads and copies fall back to "" when a value is missing.
		/// </summary>
		string crossSectionType = "";

		#endregion


		#region constructors
		
		public PanelBaseElementProperties( Type baseObjectType, int subType, bool createDefaultMaterials )
			: base( baseObjectType, subType, createDefaultMaterials )
		{
			// Default dimensions for a new panel; the base constructor runs first, so these values
			// override whatever it set.
			Height = 0.015;
			Width = 1.25;
			Length = 2.5;

			this.Name = ResourceHelper.GetString("strPanelPlate");
		}

		#endregion


		#region constructors / destructor

		/// <summary>
		/// The base copy constructor runs first, then CopyValuesFrom copies the base values again
		/// and adds crossSectionType.
		/// </summary>
		public PanelBaseElementProperties( PanelBaseElementProperties source )
		: base( source )
		{
			CopyValuesFrom( source );
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		protected PanelBaseElementProperties( SerializationInfo info, StreamingContext context )
		: base( info, context )
		{
			// Streams without a "crossSectionType" entry make GetValue throw, and the catch loads
			// them with an empty type.
			try
			{
                crossSectionType = (string)info.GetValue("crossSectionType", typeof(System.String));
			}
			catch
			{
                crossSectionType = "";
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Serializes this object with all fields.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// First write the base stuff.
			base.GetObjectData( info, context );

            info.AddValue("crossSectionType", crossSectionType);
		}

		public override object Clone()
		{
			return new PanelBaseElementProperties( this );
		}

		#region ICyDialogPageProvider members

		/// <summary>
		/// Adds no pages of its own; it raises the adding and added events with the same args so
		/// subscribers can add pages, and it always reports success.
		/// </summary>
		public bool AddDialogPages( CyDialogPageArgs args )
		{
			AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs( args );

			// Raise the event before...
			this.FireAddingDialogPages( eventArgs );

			this.FireAddedDialogPages( eventArgs );
			
			return true;
		}

		#endregion

		#region ICyDialogDefaultsProvider members

		/// <summary>
		/// The base defaults are read before the category check, so a null category still applies
		/// them and only reports false.
		/// </summary>
		public override bool ReadDefaults( CyDialogDefaultsEventArgs eventArgs )
		{
			base.ReadDefaults( eventArgs );

			bool retVal = true;
			CyConfigCategory cat = eventArgs.ConfigCategory;
			if ( cat != null )
			{
				crossSectionType = GetStringOption(cat, "crossSectionType");
			}
			else
			{
				retVal = false;
			}

			return retVal;
		}
        /// <summary>
        /// Returns "" for a missing option or a null value; any exception, including an invalid
        /// cast of a non-string value, is logged and also gives "".
        /// </summary>
        private string GetStringOption( CyConfigCategory cat, string name )
		{
			try
			{
				CyConfigOption op = cat.Options[ name ];
				if ( op != null && op.Value != null )
					return (System.String)op.Value;
				else
					return "";
			}
			catch( Exception e )
			{
				Logging.Log( this, e.StackTrace, LoggingType.Error );
				return "";
			}
		}

		/// <summary>
		/// Mirrors ReadDefaults: base values are written first, then the cross-section type; a null
		/// category returns false.
		/// </summary>
		public override bool WriteDefaults( CyDialogDefaultsEventArgs eventArgs )
		{
			base.WriteDefaults( eventArgs );

			bool retVal = true;
			CyConfigCategory cat = eventArgs.ConfigCategory;
			if ( cat != null )
			{
				WriteStringOption( cat, "crossSectionType", crossSectionType );
            }
			else
			{
				retVal = false;
			}

			return retVal;
		}
		private bool WriteStringOption( CyConfigCategory cat, string name, string val )
		{
			try
			{
				// The second indexer argument is passed as true, and the value is written
				// whenever the option comes back, even if it was just created without a value.
				CyConfigOption op = cat.Options[ name, true ];
				if ( op != null )
				{
					op.Value = val;
					return true;
				}
				else
					return false;
			}
			catch( Exception e )
			{
				Logging.Log( this, e.StackTrace, LoggingType.Error );
				return false;
			}
		}

		#endregion

		#endregion


		#region private methods

		/// <summary>
		/// Static, with the target passed in explicitly, so CopyValuesTo and CopyValuesFrom share
		/// it with their roles swapped.
		/// </summary>
		static void CopySpecialPropertiesFrom( PanelBaseElementProperties thiz, PanelBaseElementProperties source )
		{
			thiz.crossSectionType = source.crossSectionType;
		}
		
		#endregion


		#region ICyDialogData members

		/// <summary>
		/// Null throws, copying onto itself does nothing, and a destination of another type throws
		/// before any value is copied.
		/// </summary>
		public override void CopyValuesTo( CyDialogData destination )
		{
			if ( Object.ReferenceEquals( destination, null ) )
				throw new BaseArgumentNullException( "destination" );

			if ( Object.ReferenceEquals( destination, this ) )
				return;

			PanelBaseElementProperties dest = (destination as PanelBaseElementProperties);
			if ( dest == null )
				throw new BaseArgumentException( "Parameter has not type 'PanelBaseElementProperties'.", "destination" );

			base.CopyValuesTo( destination );

			CopySpecialPropertiesFrom( dest, this );
		}

		public override void CopyValuesFrom( CyDialogData source )
		{
			if ( Object.ReferenceEquals( source, null ) )
				throw new BaseArgumentNullException( "source" );

			if ( Object.ReferenceEquals( source, this ) )
				return;

			PanelBaseElementProperties src = (source as PanelBaseElementProperties);
			if ( src == null )
				throw new BaseArgumentException( "Parameter has not type 'PanelBaseElementProperties'.", "source" );

			base.CopyValuesFrom( source );

			CopySpecialPropertiesFrom( this, src );
		}

		#endregion





		#region public methods

		/// <summary>
		/// Returns false only when the type is one of the three listed and the thickness falls
		/// below that type's minimum; for example "BBS-TRIPLEGROOVE" with 0.2 gives false. Any
		/// other type string, null included, gives true.
		/// </summary>
		public bool CheckThicknessBH(string type, double thickness)
		{
			switch ( type )
			{
				case "BBS-DOUBLEGROOVE":
					if ( thickness < 0.138 )
						return false;
					break;

				case "BBS-TRIPLEGROOVE":
					if ( thickness < 0.210 )
						return false;
					break;

				case "BBS-RABBET_AND_GROOVE":
					if ( thickness < 0.166 )
						return false;
					break;
			}

			return true;
		}


		#endregion





		#region CrossSectionType

		[AssignableProperty(	typeof(ResourceHelper), "strCrossSectionType", 
			AssignablePropertyType.ByReference)]
		public string CrossSectionType
		{
			get { return this.crossSectionType; }
			set { this.crossSectionType = value; }
		}

		#endregion

		#region PageInfoTop

		[AssignableProperty(	typeof(ResourceHelper), "strPageInfoTop", 
			AssignablePropertyType.ByReference)]
		public string PageInfoTop
		{
			get 
			{ 
				// The value lives in the Bough's "TopInfo" attribute rather than in a field, so a
				// missing attribute reads as "".
				NcAttribute attrib = this.Bough.Attributes.Find("TopInfo");

				if(attrib == null)
					return "";

				return attrib.mVal;
			}
			set { this.Bough.Attributes.SetValue("TopInfo", value, true); }
		}

		#endregion

		#region PageInfoBtm

		[AssignableProperty(	typeof(ResourceHelper), "strPageInfoBtm", 
			AssignablePropertyType.ByReference)]
		public string PageInfoBtm
		{
			get 
			{
				// Same scheme as PageInfoTop, but with the "BotInfo" attribute.
				NcAttribute attrib = this.Bough.Attributes.Find("BotInfo");

				if(attrib == null)
					return "";

				return attrib.mVal;
			}
			set { this.Bough.Attributes.SetValue("BotInfo", value, true); }
		}

		#endregion

	}
}
