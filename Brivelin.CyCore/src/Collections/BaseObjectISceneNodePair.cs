/*
 * Pairs a document object with its 3D scene node and converts to and from the non-generic
 * DictionaryEntry, so entries of a non-generic dictionary can be read as typed pairs.
 */
using System.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>A document object with its scene node in a 3D view.</summary>
	public struct BaseObjectISceneNodePair
	{
		private readonly BaseObject key;
		private readonly Brivelin.CyVisu.Public.ISceneNode value;

		public BaseObjectISceneNodePair(BaseObject key, Brivelin.CyVisu.Public.ISceneNode value) { this.key = key; this.value = value; }

		public BaseObject Key { get { return key; } }
		public Brivelin.CyVisu.Public.ISceneNode Value { get { return value; } }

		public static explicit operator BaseObjectISceneNodePair(DictionaryEntry entry)
		{
			// Throws InvalidCastException when the entry's key or value has another type; a null
			// key or value passes through as null.
			return new BaseObjectISceneNodePair((BaseObject)entry.Key, (Brivelin.CyVisu.Public.ISceneNode)entry.Value);
		}
		public static implicit operator DictionaryEntry(BaseObjectISceneNodePair pair) { return new DictionaryEntry(pair.key, pair.value); }
	}
}
