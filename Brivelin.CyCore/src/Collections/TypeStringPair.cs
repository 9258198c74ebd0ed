/*
 * An immutable pair of a type and a text that converts to and from DictionaryEntry, so entries of
 * non-generic dictionaries can be read as typed pairs.
 */
using System;
using System.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>A type with a text (e.g. a type and its display name).</summary>
	[Serializable]
	public struct TypeStringPair
	{
		private readonly Type key;
		private readonly string value;

		public TypeStringPair(Type key, string value) { this.key = key; this.value = value; }

		public Type Key { get { return key; } }
		public string Value { get { return value; } }

		/// <summary>
		/// Throws InvalidCastException when the entry's key is not a Type or its value is not a
		/// string.
		/// </summary>
		public static explicit operator TypeStringPair(DictionaryEntry entry) { return new TypeStringPair((Type)entry.Key, (string)entry.Value); }
		public static implicit operator DictionaryEntry(TypeStringPair pair) { return new DictionaryEntry(pair.key, pair.value); }
	}
}
