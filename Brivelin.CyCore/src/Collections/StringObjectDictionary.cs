using System;
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// Ordered dictionary of names and objects (view points, cached meshes, catalog lists): keys
	/// are unique, entries keep the order they were added in and can be reached by position
	/// as <see cref="StringObjectPair"/>.
	/// </summary>
	[Serializable]
	public class StringObjectDictionary : IEnumerable, ICloneable
	{
		private List<string> keys = new List<string>();
		private List<object> values = new List<object>();

		public int Count { get { return keys.Count; } }

		/// <summary>The entry at a position; setting it replaces key and object there.</summary>
		public StringObjectPair this[int index]
		{
			get { return new StringObjectPair(keys[index], values[index]); }
			set
			{
				int other = keys.IndexOf(value.Key);
				if (other >= 0 && other != index) throw new ArgumentException("An entry with this key already exists.", "value");
				keys[index] = value.Key;
				values[index] = value.Value;
			}
		}

		public IList<string> Keys { get { return keys.AsReadOnly(); } }

		public IList<object> Values { get { return values.AsReadOnly(); } }

		/// <summary>Adds an entry; a key that is already present is rejected.</summary>
		public int Add(string key, object value)
		{
			if (key == null) throw new ArgumentNullException("key");
			if (keys.Contains(key)) throw new ArgumentException("An entry with this key already exists.", "key");
			keys.Add(key);
			values.Add(value);
			return keys.Count - 1;
		}

		public int Add(StringObjectPair entry) { return Add(entry.Key, entry.Value); }

		public bool ContainsKey(string key) { return keys.Contains(key); }

		public bool ContainsValue(object value) { return values.Contains(value); }

		public int IndexOfKey(string key) { return keys.IndexOf(key); }

		public int IndexOfValue(object value) { return values.IndexOf(value); }

		/// <summary>The key at an index.</summary>
		public string GetKey(int index) { return keys[index]; }

		/// <summary>The object stored under a key, or null.</summary>
		public object GetByKey(string key)
		{
			int index = keys.IndexOf(key);
			return index < 0 ? null : values[index];
		}

		public void Remove(string key)
		{
			int index = keys.IndexOf(key);
			if (index >= 0) RemoveAt(index);
		}

		public void Remove(StringObjectPair entry) { Remove(entry.Key); }

		public void RemoveAt(int index)
		{
			keys.RemoveAt(index);
			values.RemoveAt(index);
		}

		public void Clear()
		{
			keys.Clear();
			values.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < keys.Count; i++) yield return new StringObjectPair(keys[i], values[i]);
		}

		/// <summary>A copy holding the same objects.</summary>
		public object Clone()
		{
			StringObjectDictionary copy = new StringObjectDictionary();
			copy.keys = new List<string>(keys);
			copy.values = new List<object>(values);
			return copy;
		}
	}
}
