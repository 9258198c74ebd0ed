/*
 * A mutable name and object pair that StringObjectDictionary returns by position and enumerates.
 */
using System;
using System.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>A name with an object (view points, cached meshes, ...).</summary>
	[Serializable]
	public struct StringObjectPair
	{
		private string key;
		private object value;

		public StringObjectPair(string key, object value) { this.key = key; this.value = value; }

		/// <summary>
		/// As a struct, a pair read from the dictionary is a copy: setting Key or Value changes
		/// only that copy, while the dictionary changes through its indexer setter.
		/// </summary>
		public string Key { get { return key; } set { key = value; } }
		public object Value { get { return value; } set { this.value = value; } }

		public static explicit operator StringObjectPair(DictionaryEntry entry) { return new StringObjectPair((string)entry.Key, entry.Value); }
		public static implicit operator DictionaryEntry(StringObjectPair pair) { return new DictionaryEntry(pair.key, pair.value); }
	}
}
