using System;
using System.Collections.Generic;
using System.Runtime.Serialization;  // for ISerializable

using Brivelin.PrilaZo.Collections;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Dictionary subtype for Brivelin image databases
	/// </summary>
	[Serializable]
    public class ImageDatabase : BaseSortedDictionary<string, ImageData>, IDeserializationCallback
    {
		/// <summary>
		/// Create a new object with no content
		/// </summary>
        public ImageDatabase()
        {
            DataVersion = 10;
        }

		/// <summary>
		/// Create a new object as a copy of the given one
		/// </summary>
		/// <param name="source">The image database to copy</param>
		public ImageDatabase(ImageDatabase source) : base(source)
		{
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="info">Serialization data</param>
		/// <param name="context">Streaming context</param>
		protected ImageDatabase(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
			// version number checked OnDeserialization
		}

        private const int DATABASE_SERIALIZE_VER = 10;

		/// <summary>
		/// Create a copy of this object
		/// </summary>
		/// <returns>New object as a copy of this object</returns>
		public override object Clone()
		{
            return new ImageDatabase(this);
 		}

		/// <summary>
		/// Serialization helper
		/// </summary>
		/// <param name="info">Serialization data</param>
		/// <param name="context">Streaming context</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            DataVersion = DATABASE_SERIALIZE_VER;
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Cleanup for (certain) older image database versions
		/// </summary>
		/// <param name="sender">The object that started the deserialization</param>
		public void OnDeserialization(Object sender)
		{
            if (DataVersion < DATABASE_SERIALIZE_VER)
            {
                // make a copy
                ImageDatabase Original = new ImageDatabase(this);
                Clear();
                // rewrite all keys as lower case names
                foreach (KeyValuePair<string, ImageData> kvp in Original)
                {
                    try
                    {
                        string KeyLower = kvp.Key.ToLower();
                        Add(KeyLower, kvp.Value);
                    }
                    catch(Exception Exc)
                    {
                        Logging.Log(this, "OnDeserialization", Exc, LoggingType.ExceptionCaught);
                    }
                }
            }
        }

		/// <summary>
		/// Check if the given name guid is associated with any database entry
		/// </summary>
		/// <param name="nameGuid">The name guid to check for</param>
		/// <returns>True if there's at least one entry in the image database referencing the given name guid, false if not</returns>
		public bool ContainsImageNameGuid(Guid nameGuid)
        {
            foreach (KeyValuePair<string, ImageData> Data in this)
            {
                if (Data.Value.NameGuid == nameGuid)
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Clean up all entries in this image database
		/// </summary>
		public void CleanUp()
		{
			foreach (KeyValuePair<string, ImageData> Entry in this)
			{
				Globalization.Dictionary.RemoveEntries(Entry.Value.NameGuid);
			}
			Clear();
		}
	}
}
