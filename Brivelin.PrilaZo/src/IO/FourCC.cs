using System;
using System.IO;
using NineRays.Obfuscator;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// A four letter code is a standard-style code that can be used to
	/// identify different things in IFF files.
	/// </summary>
	public class FourCC
	{
		//===============================================
		//	Class data
		//===============================================
		private uint ourCodeValue = 0xFFFFFFFF;

		//===============================================
		// Properties
		//===============================================
		/// <summary>
		/// Gets or Sets the code value of this four cc
		/// </summary>
		public uint CodeValue
		{
			get
			{
				return ourCodeValue;
			}
			set
			{
				ourCodeValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of this FourCC as a string
		/// </summary>
		public string CodeString
		{
			get
			{
				return ToString();
			}
			set
			{
				// Encode throws for null or fewer than four characters. Characters past the fourth
				// are ignored.
				ourCodeValue = Encode(value);
			}
		}

		//===============================================
		// Constructor (s)/Destructor
		//===============================================
		/// <summary>
		/// Create the object from scratch
		/// </summary>
		public FourCC()
		{
		}

		/// <summary>
		/// Create this object from another one
		/// </summary>
		/// <param name="other">Object to copy from</param>
		public FourCC(FourCC other)
		{
			// other must not be null.
			ourCodeValue = other.ourCodeValue;
		}

		/// <summary>
		/// Create this FourCC from four char values
		/// </summary>
		/// <param name="c1">First 'character' of the ID string</param>
		/// <param name="c2">Second 'character' of the ID string</param>
		/// <param name="c3">Third 'character' of the ID string</param>
		/// <param name="c4">Fourth 'character' of the ID string</param>
		public FourCC(char c1, char c2, char c3, char c4)
		{
			ourCodeValue = Encode(c1, c2, c3, c4);
		}

		/// <summary>
		/// Creates this object from a four letter string
		/// </summary>
		/// <param name="id">The four character string to encode this with</param>
		public FourCC(string id)
		{
			ourCodeValue = Encode(id);
		}

		/// <summary>
		/// Creates this object from a 32 bit wide value
		/// </summary>
		/// <param name="id">32-bit value that is the code for this object</param>
		public FourCC(uint id)
		{
			ourCodeValue = id;
		}

		/// <summary>
		/// The constructor that reads this from a BinaryReader
		/// </summary>
		/// <param name="br">The reader to read this from</param>
		public FourCC(BinaryReader br)
		{
			// The result of Read is discarded. If reading fails, the code keeps its default
			// 0xFFFFFFFF.
			Read(br);
		}

		/// <summary>
		/// Create this object from a stream
		/// </summary>
		/// <param name="inStream">Stream to create this object from</param>
		public FourCC(Stream inStream)
		{
			// As with the BinaryReader constructor, a failed read leaves the default 0xFFFFFFFF.
			Read(inStream);
		}

		//===============================================
		// Miscellaneous
		//===============================================
		/// <summary>
		/// Converts this FourCC to a string representation of the
		/// code value that is within it
		/// </summary>
		/// <returns>The string representation of this thing</returns>
		public override string ToString()
		{
			string temp;
			// Always four characters. A zero byte decodes to '\0' and is kept, not trimmed.
			Decode(ourCodeValue, out temp);
			return temp;
		}

		/// <summary>
		/// Returns code that is somewhat based off our code value
		/// </summary>
		/// <returns>Hash code to use for this object</returns>
		public	override int GetHashCode()
		{
			// XOR with -1 is a bitwise NOT, so equal codes give equal hashes, consistent with
			// Equals. Example: the default 0xFFFFFFFF hashes to 0.
			return (int)ourCodeValue ^ -1;
		}

		/// <summary>
		/// Checks this four cc for code equality
		/// </summary>
		/// <param name="obj">Object to check against</param>
		/// <returns>Clearly returns true if both are equal, false otherwise</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			FourCC other = obj as FourCC;
			return ((other != null) && (other.ourCodeValue == ourCodeValue));
		}

		//===============================================
		//	I/O
		//===============================================

		/// <summary>
		/// Reads this object from a binary reader.
		/// </summary>
		/// <param name="br">The reader to read this object from.</param>
		/// <returns>False on an exception, true otherwise.</returns>
		public bool Read(BinaryReader br)
		{
			if (br == null)
			{
				throw new BaseArgumentNullException("FourCC.Read(): br parameter is null!");
			}
			// The position is taken before the try, so BaseStream must support Position. On
			// failure it is restored and CodeValue is left unchanged.
			long position = br.BaseStream.Position;

			try
			{
				// With fewer than four bytes left, ReadUInt32 throws EndOfStreamException, which
				// is logged and reported as false.
				uint value = br.ReadUInt32();
				ourCodeValue = value;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Read(BinaryReader)", ex, LoggingType.ExceptionCaught);
				br.BaseStream.Position = position;
				return (false);
			}
			return (true);
		}

		/// <summary>
		/// Reads this object from a stream.
		/// </summary>
		/// <param name="inStream">The stream to retrieve the information from.</param>
		/// <returns>False on an exception, true otherwise.</returns>
		public bool Read (Stream inStream)
		{
			if (inStream == null)
			{
				throw new BaseArgumentNullException("FourCC.Read(): inStream parameter is null!");
			}
			long position = inStream.Position;
			
			try
			{
				// The reader is not disposed, so inStream stays open and remains the caller's to
				// close.
				BinaryReader br = new BinaryReader (inStream);
				uint value = br.ReadUInt32();
				ourCodeValue = value;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Read(Stream)", ex, LoggingType.ExceptionCaught);
				inStream.Position = position;
				return (false);
			}
			return (true);
		}

		/// <summary>
		/// Writes this object to a binary writer.
		/// </summary>
		/// <param name="bw">The binary writer to write this object to.</param>
		/// <returns>False on an exception, true otherwise.</returns>
		public bool Write(BinaryWriter bw)
		{
			if (bw == null)
			{
				throw new BaseArgumentNullException("FourCC.Write(): bw parameter is null!");
			}
			long position = bw.BaseStream.Position;
			
			try
			{
				// BinaryWriter writes little-endian, so the code's first character is the first
				// byte in the stream.
				bw.Write(ourCodeValue);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Write(BinaryWriter)", ex, LoggingType.ExceptionCaught);
				bw.BaseStream.Position = position;
				return (false);
			}
			return (true);
		}

		/// <summary>
		/// Writes this object to a stream
		/// </summary>
		/// <param name="inStream">The stream to write this to</param>
		/// <returns>False on an error, true otherwise</returns>
		public bool Write (Stream inStream)
		{
			if (inStream == null)
			{
				throw new BaseArgumentNullException("FourCC.Write(): inStream parameter is null!");
			}
			long position = inStream.Position;
			
			try
			{
				// Not disposed, leaving inStream open for the caller.
				BinaryWriter bw = new BinaryWriter(inStream);
				bw.Write(ourCodeValue);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Write(Stream)", ex, LoggingType.ExceptionCaught);
				inStream.Position = position;
				return (false);
			}
			return (true);
		}

		/// <summary>
		/// Checks our object for code equality
		/// </summary>
		/// <param name="f1">First code to check</param>
		/// <param name="f2">Second code to check</param>
		/// <returns>True if codes are equal, false otherwise</returns>
		public static bool operator ==(FourCC f1, FourCC f2)
		{
			// ReferenceEquals avoids re-entering this operator. Two null references compare equal.
			if (object.ReferenceEquals(f1, f2))
			{
				return true;
			}
			if (object.ReferenceEquals(f1, null) || object.ReferenceEquals(f2, null))
			{
				return false;
			}
			return f1.Equals(f2);
		}

		/// <summary>
		/// Checks our object for code inequality
		/// </summary>
		/// <param name="f1">First code to check</param>
		/// <param name="f2">Second code to check</param>
		/// <returns>True if codes are not equal, false otherwise</returns>
		public static bool operator !=(FourCC f1, FourCC f2)
		{
			return !(f1 == f2);
		}

		/// <summary>
		/// Encodes the given four characters into a uint value
		/// </summary>
		/// <param name="c1">The first letter of the code</param>
		/// <param name="c2">The second letter of the code</param>
		/// <param name="c3">The third letter of the code</param>
		/// <param name="c4">The fourth letter of the code</param>
		/// <returns>An encoded value with the four letters embedded in it</returns>
		public static uint Encode(char c1, char c2, char c3, char c4)
		{
			// The first character goes in the lowest byte. Example: 'A','B','C','D' -> 0x44434241,
			// stored as bytes 41 42 43 44. Each char is cast whole, so above 0xFF c1 to c3 spill
			// into the next slot and c4 loses its upper bits. A round trip through Decode holds
			// only for chars up to 0xFF.
			return ((uint)c1 | ((uint)c2 << 8) | ((uint)c3 << 16) | ((uint)c4 << 24));
		}

		/// <summary>
		/// Encodes the first four characters in the given string into
		/// a 32-bit value based off each letter
		/// </summary>
		/// <param name="id">String to encode in a four-character manner</param>
		/// <returns>The encoded number based off the input string</returns>
		public static uint Encode(string id)
		{
			if ((id == null) || (id.Length < 4))
			{
				// Thrown for a short string as well as for null.
				throw new BaseArgumentNullException("FourCC.Encode(): id is not a valid string!");
			}
			return (Encode(id[0], id[1], id[2], id[3]));
		}

		/// <summary>
		/// Decodes the given integer value into the four letters it
		/// was originally encoded from
		/// </summary>
		/// <param name="ID">Integer to decode into four characters</param>
		/// <param name="c1">First character of the decoded value</param>
		/// <param name="c2">Second character of the decoded value</param>
		/// <param name="c3">Third character of the decoded value</param>
		/// <param name="c4">Fourth character of the decoded value</param>
		public static void Decode(uint ID, out char c1, out char c2, out char c3, out char c4)
		{
			// Inverse of Encode: byte 0 is c1 and byte 3 is c4.
			c4 = (char)((ID >> 24) & 0xFF);
			c3 = (char)((ID >> 16) & 0xFF);
			c2	= (char)((ID >> 8) & 0xFF);
			c1	= (char)(ID & 0xFF);
		}

		/// <summary>
		/// Decodes the given number into a string that represents
		/// the ID that is embedded within it
		/// </summary>
		/// <param name="ID">Number to decode into a readable four character ID</param>
		/// <param name="code">Four character string from decoding the given number</param>
		public static void Decode(uint ID, out string code)
		{
			char[] c = new char[4];

			Decode(ID, out c[0], out c[1], out c[2], out c[3]);
			code = "";

			code += c[0];
			code += c[1];
			code += c[2];
			code += c[3];
		}
	}
}
