/*
 * Keeps ISceneNode items in TypedListBase storage and returns enumerators typed as
 * ISceneNodeEnumerator.
 */
namespace Brivelin.CyVisu.Collections
{
	using System;
	using Brivelin.CyVisu.Public;

	/// <summary>
	/// Typed list of ISceneNode objects.
	/// </summary>
	[Serializable]
	public class SceneNodeList : TypedListBase<ISceneNode>, ISceneNodeList
	{
		/// <summary>
		/// Delegates to the base default, which reserves room for four items.
		/// </summary>
		public SceneNodeList() { }

		public SceneNodeList(int capacity) : base(capacity) { }

		public ISceneNodeEnumerator GetEnumerator()
		{
			return new TypedEnumerator(this);
		}

		private sealed class TypedEnumerator : Enumerator, ISceneNodeEnumerator
		{
			public TypedEnumerator(SceneNodeList list) : base(list) { }
		}
	}
}
