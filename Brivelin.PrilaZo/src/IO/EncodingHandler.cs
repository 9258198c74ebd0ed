using System;

using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Class provides static functions to handle serialization/deserialization
	/// of and to base64 strings.
	/// </summary>
	public class EncodingHandler
	{
		#region Serialization/Deserialization into/from base64 strings

		/// <summary>
		///	Tests, whether type can be serialized
		///	</summary>
		///	<param name="type">type to be checked</param>
		/// <returns>yesno</returns>
		public static bool SupportsISerializableInterface(Type type)
		{
			return type.GetInterface(typeof(ISerializable).FullName) != null;
		}

		/// <summary>
		/// Serializes and encodes an object into a base64 string.
		/// </summary>
		/// <param name="instance">object to serialize</param>
		/// <param name="type">type of object (it must be serializable)</param>
		/// <param name="base64String">resulting base64 string</param>
		/// <returns>true on success</returns>
		public static bool Base64Encode(object instance, Type type, out string base64String)
		{
			base64String = null; // default

			// see whether type can be serialized:
			if (!(SupportsISerializableInterface(type) || type.IsSerializable))
				return false; // >>>

			BinaryFormatter bf = new BinaryFormatter();

			using (MemoryStream memoryStream = new MemoryStream())
			{
				// serialize into memory stream
				bf.Serialize(memoryStream, instance);
				// convert memory buffer to base64 string
				byte[] buffer = memoryStream.ToArray();

				return ((base64String = Convert.ToBase64String(buffer)) != null);
			}
		}

		/// <summary>
		/// Deserializes and decodes a base64 string into an object.
		/// </summary>
		/// <param name="base64String">base64 string</param>
		/// <param name="instance">decoded object</param>
		/// <returns>true on success</returns>
		public static bool Base64Decode(string base64String, out object instance)
		{
			instance = null; // default

			BinaryFormatter bf = new BinaryFormatter();

			// convert base64 string into memory buffer
			byte[] buffer = Convert.FromBase64String(base64String);

			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				return ((instance = bf.Deserialize(memoryStream)) != null); // deserialize from memory stream
			}
		}

		#endregion
	}
}
