/*
 * Typed list of 2D drawing objects with bulk operations: it copies the list, adds another list,
 * and applies a transform or a clip to every object in place. Translate turns a 2D offset into a
 * translation matrix and goes through Transform, so both paths move the objects the same way.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Collections
{
	/// <summary>List of 2D drawing objects.</summary>
	[Serializable]
	public class V2DObjectCollList : UniqueList<V2DObject>
	{
		public V2DObjectCollList() { }
		public V2DObjectCollList(int capacity) : base(capacity) { }
		/// <summary>
		/// The new list shares the source's objects, because AddRange adds them without cloning.
		/// </summary>
		public V2DObjectCollList(V2DObjectCollList collection) { AddRange(collection); }

		public virtual void AddRange(V2DObjectCollList collection)
		{
			foreach (V2DObject v2dObject in collection) Add(v2dObject);
		}

		/// <summary>A list of copies of the objects.</summary>
		public V2DObjectCollList Copy()
		{
			V2DObjectCollList copy = new V2DObjectCollList(Count);
			foreach (V2DObject v2dObject in items) copy.Add((V2DObject)v2dObject.Clone());
			return copy;
		}

		public void Transform(Matrix4 matrix)
		{
			foreach (V2DObject v2dObject in items) v2dObject.Transform(matrix);
		}

		public void Translate(Vector2 translation)
		{
			Transform(Matrix4.Translation(new Vector3(translation)));
		}

		public void ClipBounds(double minVal, double maxVal)
		{
			foreach (V2DObject v2dObject in items) v2dObject.ClipBounds(minVal, maxVal);
		}
	}
}
