using System;
using System.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// Represents a key and value pair.
	/// </summary>
	[Serializable()]
	public struct BaseObjectV2DObjectListPair
	{
		#region BaseObjectV2DObjectListPair

		/// <summary>
		/// The constructor and the Key setter reject null, but a default instance of the struct
		/// still has a null key.
		/// </summary>
		private BaseObject _key;

		private Brivelin.CyCore.V2D.V2DObjectList _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseObjectV2DObjectListPair"/> class.
		/// </summary>
		public BaseObjectV2DObjectListPair(BaseObject key, Brivelin.CyCore.V2D.V2DObjectList value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			_key = key;
			_value = value;
		}
		
		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		public BaseObject Key
		{
			get
			{
				return _key;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_key = value;
			}
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		public Brivelin.CyCore.V2D.V2DObjectList Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// Determines whether the specified
		/// <see cref="BaseObjectV2DObjectListPair"/>
		/// objects are equal.
		/// </summary>
		/// <param name="obj">The object to compare with the active
		/// <see cref="BaseObjectV2DObjectListPair"/> object.</param>
		/// <returns>true if the specified objects are equal; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (!(obj is BaseObjectV2DObjectListPair))
			{
				return false;
			}
			return this.Equals((BaseObjectV2DObjectListPair)obj);
		}
		
		/// <summary>
		/// Indicates whether the current <see cref="BaseObjectV2DObjectListPair"/>
		/// object is equal to a specified
		/// <see cref="BaseObjectV2DObjectListPair"/> object.
		/// </summary>
		/// <param name="pair">The <see cref="BaseObjectV2DObjectListPair"/> object
		/// to compare with the active <see cref="BaseObjectV2DObjectListPair"/>
		/// object.</param>
		/// <returns>true if the current
		/// <see cref="BaseObjectV2DObjectListPair"/> object is equal to the
		/// specified <see cref="BaseObjectV2DObjectListPair"/> object; otherwise,
		/// false.</returns>
		public bool Equals(BaseObjectV2DObjectListPair pair)
		{
			// Throws NullReferenceException when this pair's key is null, which happens with a
			// default-constructed struct. The value may be null, and two null values count as
			// equal.
			if (!Key.Equals(pair.Key))
			{
				return false;
			}
			if (Value == null)
			{
				return pair.Value == null;
			}
			return Value.Equals(pair.Value);
		}

		/// <summary>
		/// Determines whether two specified<see cref="BaseObjectV2DObjectListPair"/>
		/// objects are equal.
		/// </summary>
		/// <param name="lhs">A <see cref="BaseObjectV2DObjectListPair"/> object.
		/// </param>
		/// <param name="rhs">A <see cref="BaseObjectV2DObjectListPair"/> object.
		/// </param>
		/// <returns>true if the two specified
		/// <see cref="BaseObjectV2DObjectListPair"/> objects are equal; otherwise,
		/// false.</returns>
		public static bool Equals(BaseObjectV2DObjectListPair lhs,
			BaseObjectV2DObjectListPair rhs)
		{
			return lhs.Equals(rhs);
		}

		/// <summary>
		/// Returns the hash code for the active
		/// <see cref="BaseObjectV2DObjectListPair"/> object.
		/// </summary>
		/// <returns>The hash code for the active
		/// <see cref="BaseObjectV2DObjectListPair"/> object.</returns>
		public override int GetHashCode()
		{
			// XOR combines the two hashes, so swapping the key and value hashes yields the same
			// code, and equal key and value hashes cancel to 0.
			int hashCode = 0;
			if (Key != null)
			{
				hashCode = Key.GetHashCode();
			}
			if (Value != null)
			{
				hashCode ^= Value.GetHashCode();
			}
			return hashCode;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="BaseObjectV2DObjectListPair"/>
		/// class from the specified
		/// <see cref="System.Collections.DictionaryEntry"/> instance.
		/// </summary>
		/// <param name="entry">The value to copy.</param>
		/// <returns>A new
		/// <see cref="BaseObjectV2DObjectListPair"/> instance.</returns>
		public static BaseObjectV2DObjectListPair FromDictionaryEntry(
			System.Collections.DictionaryEntry entry)
		{
			// Starts from the default struct, so a null entry key leaves the key null instead of
			// throwing. A non-null key or value of the wrong type throws InvalidCastException.
			BaseObjectV2DObjectListPair pair = new BaseObjectV2DObjectListPair();
			if (entry.Key != null)
			{
				pair.Key = (BaseObject)entry.Key;
			}
			if (entry.Value != null)
			{
				pair.Value = (Brivelin.CyCore.V2D.V2DObjectList)entry.Value;
			}
			return pair;
		}

		/// <summary>
		/// Converts the specified <see cref="BaseObjectV2DObjectListPair"/>
		/// instance to a <see cref="System.Collections.DictionaryEntry"/> instance.
		/// </summary>
		/// <param name="pair">The value to convert.</param>
		/// <returns>A new
		/// <see cref="System.Collections.DictionaryEntry"/> instance.</returns>
		public static DictionaryEntry ToDictionaryEntry(
			BaseObjectV2DObjectListPair pair)
		{
			// A null key is left unassigned and stays null in the entry.
			DictionaryEntry entry = new DictionaryEntry();
			if (pair.Key != null)
			{
				entry.Key = pair.Key;
			}
			entry.Value = pair.Value;
			return entry;
		}
		#endregion
		#region Operators

		/// <summary>
		/// Indicates whether two specified <see cref="BaseObjectV2DObjectListPair"/>
		/// objects are equal.
		/// </summary>
		/// <param name="lhs">A <see cref="BaseObjectV2DObjectListPair"/> structure.
		/// </param>
		/// <param name="rhs">A <see cref="BaseObjectV2DObjectListPair"/> structure.
		/// </param>
		/// <returns>true if the two specified
		/// <see cref="BaseObjectV2DObjectListPair"/> objects are equal; otherwise,
		/// false.</returns>
		public static bool operator==(BaseObjectV2DObjectListPair lhs,
			BaseObjectV2DObjectListPair rhs)
		{
			return lhs.Equals(rhs);
		}

		/// <summary>
		/// Indicates whether two specified <see cref="BaseObjectV2DObjectListPair"/>
		/// objects are not equal.
		/// </summary>
		/// <param name="lhs">A <see cref="BaseObjectV2DObjectListPair"/> structure.
		/// </param>
		/// <param name="rhs">A <see cref="BaseObjectV2DObjectListPair"/> structure.
		/// </param>
		/// <returns>true if the two specified
		/// <see cref="BaseObjectV2DObjectListPair"/> objects are not equal; otherwise,
		/// false.</returns>
		public static bool operator !=(BaseObjectV2DObjectListPair lhs,
			BaseObjectV2DObjectListPair rhs)
		{
			return !(lhs.Equals(rhs));
		}

		/// <summary>
		/// Creates a new instance of the <see cref="BaseObjectV2DObjectListPair"/>
		/// class from the specified
		/// <see cref="System.Collections.DictionaryEntry"/> instance.
		/// </summary>
		/// <param name="entry">The value to copy.</param>
		/// <returns>A new
		/// <see cref="BaseObjectV2DObjectListPair"/> instance.</returns>
		public static implicit operator BaseObjectV2DObjectListPair(
			DictionaryEntry entry)
		{
			return FromDictionaryEntry(entry);
		}

		/// <summary>
		/// Converts the specified <see cref="BaseObjectV2DObjectListPair"/>
		/// instance to a <see cref="System.Collections.DictionaryEntry"/> instance.
		/// </summary>
		/// <param name="pair">The value to convert.</param>
		/// <returns>A new
		/// <see cref="System.Collections.DictionaryEntry"/> instance.</returns>
		public static implicit operator DictionaryEntry(
			BaseObjectV2DObjectListPair pair)
		{
			return ToDictionaryEntry(pair);
		}
		#endregion
	}
}
