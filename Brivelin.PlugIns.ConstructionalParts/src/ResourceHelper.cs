/*
 * Gives static access to three resource tables embedded in this assembly (strings, images and
 * guids), created once in the static constructor. Each lookup logs an error when its entry is
 * missing.
 */
using System.Resources;
using System.Drawing;

using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.ConstructionalParts
{
	/// <summary>
	/// Resource helper-class.
	/// </summary>
	public sealed class ResourceHelper
	{
		private static readonly ResourceManager strings;
		private static readonly ResourceManager images;
        private static readonly ResourceManager guids;
		
		static ResourceHelper()
		{
			strings = new ResourceManager("Brivelin.PlugIns.ConstructionalParts.Resources.Strings", typeof(ResourceHelper).Assembly);
			images = new ResourceManager("Brivelin.PlugIns.ConstructionalParts.Resources.Images", typeof(ResourceHelper).Assembly);
            guids = new ResourceManager("Brivelin.PlugIns.ConstructionalParts.Resources.Guids", typeof(ResourceHelper).Assembly);
		}
		
		/// <summary>
		/// A missing image is logged and gives null; a found image is copied into a new Bitmap and
		/// then disposed by the using block, so the caller owns only the returned bitmap.
		/// </summary>
		public static Bitmap LoadBitmap( string name )
		{	
			// Load image.
			Image img = (Image)images.GetObject( name );
			if( img == null )
			{
                Logging.Log( null, "ResourceHelper.LoadBitmap", string.Format( "Image '{0}' not found.", name ), LoggingType.Error );
				return null;
			}

			// Return image as bitmap.
			using( img )
			{
				return new Bitmap( img );
			}
		}
		
		/// <summary>
		/// A missing or empty string is logged but still returned, so callers can get null or an
		/// empty string.
		/// </summary>
		public static string GetString( string name )
        {
            // Get string.
            string str = strings.GetString( name );
            if ( string.IsNullOrEmpty( str ) )
            {
                Logging.Log( null, "ResourceHelper.GetString", string.Format( "String '{0}' not found.", name ), LoggingType.Error );
            }

            // Return string.
			return str;
		}

        /// <summary>
        /// A missing entry is logged and gives a new random Guid, different on every call; a
        /// present but malformed string makes the Guid constructor throw.
        /// </summary>
        public static System.Guid GetGuid( string guidName )
        {
            string guid = guids.GetString( guidName );
            if ( string.IsNullOrEmpty( guid ) )
            {
                Logging.Log( null, "ResourceHelper.GetGuid", string.Format( "Guid '{0}' not found.", guidName ), LoggingType.Error );
                return System.Guid.NewGuid();
            }
            return new System.Guid( guid );
        }
	}
}
