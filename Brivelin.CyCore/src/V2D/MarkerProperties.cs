/*
 * Holds one marker setting, its color, for a dialog, and defaults it to black. The same
 * "MarkerColor" key is used for binary serialization and for the defaults read from and written to
 * a configuration category. Equality and hashing depend only on the color. The copy constructor,
 * Clone and CopyValuesTo all copy the color through CopyMemberValues.
 */
#region Namespace and using declarations

using System ;
using System.Drawing ;
using System.Runtime.Serialization ;
using System.Security.Permissions ;
using System.Windows.Forms ;

using Infragistics.Win.UltraWinTree ;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base ;
using Brivelin.CyGUI.Controls ;
using Brivelin.PrilaZo ;
using Brivelin.PrilaZo.Attributes ;
using Brivelin.PrilaZo.Configuration ;

using Brivelin.CyMath ;

#endregion

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// Properties of a marker.
	/// </summary>
	[Serializable()]
	public class MarkerProperties :
		CyDialogData,
		ICyDialogDefaultsProvider
	{
		private Color	color	;

		/// <summary>
		/// Shared instance built by the parameterless constructor, so its color starts black.
		/// </summary>
		public static readonly MarkerProperties Default	=	new MarkerProperties();


		#region Constructors

		public	MarkerProperties() :
			base()
		{
			color	=	Color.Black	;
		}

		public	MarkerProperties( MarkerProperties source ) :
			base( source )
		{
			// The base receives the source first, then the color is copied from it.
			source.CopyMemberValues( this );
		}

		#endregion

		#region Serialization methods

		//
		// Serialization Constructor
		//
		protected	MarkerProperties( SerializationInfo info, StreamingContext context ) :
			base()
		{
			// Reads back the value that GetObjectData stores under "MarkerColor".
			color = (Color)( info.GetValue( "MarkerColor", typeof(Color) ) );
		}

		#endregion

		#region Property methods

		//
		// Color 
		//
		[
		 AssignableProperty( typeof(ResourceHelper), "strColor", AssignablePropertyType.Color )
		]
		public	Color	MarkerColor 
		{
			get
			{
				return	color ;
			}
			set
			{
				color	=	value	;
			}
		}

		#endregion
	
		#region == operator

		/// <summary>
		/// Two nulls compare equal through ReferenceEquals, exactly one null is unequal, and
		/// otherwise Equals decides.
		/// </summary>
		public static bool		operator == (MarkerProperties markerProps1, MarkerProperties markerProps2)
		{
			if (	object.ReferenceEquals( markerProps1, markerProps2 )	)
				return	true	;

			if (	object.ReferenceEquals( markerProps1, null ) ||
					object.ReferenceEquals( markerProps2, null ) )
				return	false	;

			return	markerProps1.Equals( markerProps2 )	;
		}

		public static bool		operator != (MarkerProperties markerProps1, MarkerProperties markerProps2)
		{
			return	!(markerProps1 == markerProps2)	;
		}

		public override bool	Equals(object obj)
		{
			if (	obj == null	)
				return	false	;

			MarkerProperties	obj_pp	=	obj as MarkerProperties	;

			// Only the color is compared, so two instances of this type with the same color are
			// equal.
			return	obj_pp != null			&&
					color == obj_pp.color	;
		}  

		public override int	GetHashCode()
		{
			// The hash comes from the color alone, which matches Equals.
			return	color.GetHashCode()	;
		}

		#endregion

		#region Implementation methods

		//
		// CopyValuesTo()
		//
		public override void	CopyValuesTo( CyDialogData destination )
		{
			// Throws on null or on a destination of another type; copying onto itself does
			// nothing.
			if (	object.ReferenceEquals( destination, null )	)
				throw	new	BaseArgumentNullException( "destination" )	;

			if (	object.ReferenceEquals( destination, this )	)
				return ;

			// Check if destination is of the correct type
			MarkerProperties	dest	=	destination as MarkerProperties	;

			if (	dest == null	)
				throw	new	BaseArgumentException( "Parameter has the wrong type.", "destination" )	;
			else
				CopyMemberValues( dest )	;
		}

		#endregion

		#region ICyDialogDefaultsProvider interface implementation

		public bool		ReadDefaults( CyDialogDefaultsEventArgs eventArgs )
		{
			CyConfigCategory	configCategory	=	eventArgs.ConfigCategory ;

			// An embedded category is replaced by a sub-category built with the event's prefix
			// index before any option is read.
			if (	GlobalConfig.IsEmbeddedCategory( configCategory, this )	)
				configCategory	=	GlobalConfig.CreateSubCategory( configCategory, this, eventArgs.PrefixIndex )	;

			if (	configCategory == null	)
				return	false	;

			CyConfigOption		configOption	;

			configOption	=	configCategory.Options [ "MarkerColor" ]	;
			// A missing option or a null value resets the color to black and still returns true;
			// false means only that no category was found.
			if (	configOption != null	&&	configOption.Value != null	)
				this.color	=	(Color)	configOption.Value	;
			else
				this.color	=	Color.Black	;

			return	true	;   
		}

		public bool		WriteDefaults( CyDialogDefaultsEventArgs eventArgs )
		{
			CyConfigCategory	configCategory	=	eventArgs.ConfigCategory ;

			if (	GlobalConfig.IsEmbeddedCategory( configCategory, this )	)
				configCategory	=	GlobalConfig.CreateSubCategory( configCategory, this, eventArgs.PrefixIndex )	;

			if (	configCategory == null	)
				return	false	;

			CyConfigOption		configOption	;

			// Uses the two-argument indexer, unlike ReadDefaults; a null option skips the write,
			// but changes are still persisted and that result is returned.
			configOption	=	configCategory.Options [ "MarkerColor", true ]	;
			if (	configOption != null	)
				configOption.Value		=	this.color	;

			return	configCategory.Configuration.PersistChanges()	;
		}

		#endregion

		#region ICloneable Interface

		public override object	Clone() 
		{
			// Returns a new instance with the same color through the copy constructor.
			return	new MarkerProperties( this )	;
		}

		//
		// GetObjectData()
		//
		public override void		GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData( info, context ) ;
			// This key matches the one the serialization constructor reads.
			info.AddValue( "MarkerColor", color ) ;
		}

		#endregion

		#region Implementation methods

		private void	CopyMemberValues( MarkerProperties dest )
		{
			dest.color	=	this.color	;
		}

		#endregion
	} 
}
