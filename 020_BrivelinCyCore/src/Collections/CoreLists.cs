using System;
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Sections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// Common base of CyCore's typed lists: a <see cref="TypedList{T}"/> that, when
	/// <see cref="IsUnique"/> is set, takes every item only once.
	/// </summary>
	[Serializable]
	public abstract class UniqueList<T> : TypedList<T>, IEnumerable<T>
	{
		private bool isUnique;

		protected UniqueList() { }
		protected UniqueList(int capacity) : base(capacity) { }
		protected UniqueList(IEnumerable source) : base(source) { }

		/// <summary>Typed enumeration, so <c>foreach (var item in list)</c> gets the item type.</summary>
		public new List<T>.Enumerator GetEnumerator() { return items.GetEnumerator(); }

		IEnumerator<T> IEnumerable<T>.GetEnumerator() { return items.GetEnumerator(); }

		/// <summary>When true, <see cref="Add"/> ignores an item that is already in the list.</summary>
		public bool IsUnique { get { return isUnique; } set { isUnique = value; } }

		/// <summary>Adds an item; in a unique list an item already present is not added again and its index is returned.</summary>
		public override int Add(T value)
		{
			if (isUnique)
			{
				int index = IndexOf(value);
				if (index >= 0) return index;
			}
			return base.Add(value);
		}
	}

	/// <summary>List of document objects (selections, children, copy buffer, ...).</summary>
	[Serializable]
	public class BaseObjectCollList : UniqueList<IBaseObject>
	{
		public BaseObjectCollList() { }
		public BaseObjectCollList(int capacity) : base(capacity) { }
		public BaseObjectCollList(IEnumerable source) : base(source) { }

		/// <summary>The object with the given identifier, or null.</summary>
		public IBaseObject this[Guid objectGuid]
		{
			get
			{
				foreach (IBaseObject baseObject in items)
				{
					if (baseObject != null && baseObject.ObjectGuid == objectGuid) return baseObject;
				}
				return null;
			}
		}

		/// <summary>A copy of the list that callers may go through while the original changes.</summary>
		public static BaseObjectCollList ReadOnly(BaseObjectCollList list)
		{
			if (list == null) throw new ArgumentNullException("list");
			return new BaseObjectCollList(list);
		}

		/// <summary>The view manager flags all objects of the list need when they change.</summary>
		public ViewManEnableToggleFlags ViewManUpdateFlags
		{
			get
			{
				ViewManEnableToggleFlags flags = 0;
				foreach (IBaseObject baseObject in items)
				{
					if (baseObject != null) flags |= baseObject.ViewManUpdateFlags;
				}
				return flags;
			}
		}

		/// <summary>A list of copies (clones) of the objects, e.g. to insert the copy buffer again.</summary>
		public BaseObjectCollList Copy()
		{
			BaseObjectCollList copy = new BaseObjectCollList(Count);
			foreach (IBaseObject baseObject in items) copy.Add((IBaseObject)baseObject.Clone());
			return copy;
		}

		/// <summary>The foils the objects lie on, each once.</summary>
		public BaseObjectCollList GetObjectFoils()
		{
			BaseObjectCollList foils = new BaseObjectCollList();
			foils.IsUnique = true;
			foreach (IBaseObject baseObject in items)
			{
				if (baseObject != null && baseObject.Foil != null) foils.Add(baseObject.Foil);
			}
			return foils;
		}

		/// <summary>Disposes the objects that can be disposed, then empties the list.</summary>
		public void ClearAndDispose()
		{
			foreach (IBaseObject baseObject in items)
			{
				IDisposable disposable = baseObject as IDisposable;
				if (disposable != null) disposable.Dispose();
			}
			Clear();
		}
	}

	/// <summary>List of object GUIDs (references kept by serialization).</summary>
	[Serializable]
	public class GuidCollList : UniqueList<Guid>
	{
		public GuidCollList() { }
		public GuidCollList(int capacity) : base(capacity) { }
		public GuidCollList(IEnumerable source) : base(source) { }

		public static GuidCollList ReadOnly(GuidCollList list) { return new GuidCollList(list); }
	}

	/// <summary>List of types (object categories, tool types).</summary>
	[Serializable]
	public class TypeList : UniqueList<Type>
	{
		public TypeList() { }
		public TypeList(int capacity) : base(capacity) { }
		public TypeList(IEnumerable source) : base(source) { }
	}

	/// <summary>List of 2D drawing objects.</summary>
	[Serializable]
	public class V2DObjectCollList : UniqueList<V2DObject>
	{
		public V2DObjectCollList() { }
		public V2DObjectCollList(int capacity) : base(capacity) { }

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
	}

	/// <summary>Per object type, the hidden sub types of a view.</summary>
	[Serializable]
	public class VisibilitySubTypeList : List<VisibilitySubType>, ICloneable
	{
		public VisibilitySubTypeList() { }
		public VisibilitySubTypeList(int capacity) : base(capacity) { }

		/// <summary>A deep copy: the sub type entries are cloned too.</summary>
		public object Clone()
		{
			VisibilitySubTypeList copy = new VisibilitySubTypeList(Count);
			foreach (VisibilitySubType subType in this) copy.Add((VisibilitySubType)subType.Clone());
			return copy;
		}

		public VisibilitySubType GetVisibilitySubType(Type baseObjectType)
		{
			foreach (VisibilitySubType subType in this)
			{
				if (subType.BaseObjectType == baseObjectType) return subType;
			}
			return null;
		}

		/// <summary>Whether sub type <paramref name="index"/> of a type is marked.</summary>
		public bool GetSubTypeChecked(Type baseObjectType, int index)
		{
			VisibilitySubType subType = GetVisibilitySubType(baseObjectType);
			return subType != null && index >= 0 && index < subType.Flags.Length && subType.Flags[index];
		}

		/// <summary>Whether both lists mark the same sub types of the same types.</summary>
		public bool HasEqualFlagsSet(VisibilitySubTypeList other)
		{
			if (other == null || other.Count != Count) return false;
			foreach (VisibilitySubType subType in this)
			{
				VisibilitySubType otherSubType = other.GetVisibilitySubType(subType.BaseObjectType);
				if (otherSubType == null || !subType.HasEqualFlags(otherSubType)) return false;
			}
			return true;
		}
	}

	/// <summary>The loaded plug-ins.</summary>
	public class PlugInDataList : UniqueList<Brivelin.CyCore.PlugIn.PlugInData> { }

	/// <summary>Objects found by a selection, each with its distance from the picked point.</summary>
	public class SelectionCollList : UniqueList<Selection> { }

	/// <summary>The dimension lines of a measure.</summary>
	public class MeasureLineList : UniqueList<Brivelin.CyCore.Measurement.BMeasureLine> { }

	[Serializable]
	public class CustomTaskList : UniqueList<CustomTask> { }

	[Serializable]
	public class SnapDataList : UniqueList<SnapData> { }

	/// <summary>The views of a document.</summary>
	[Serializable]
	public class ViewCollList : UniqueList<IView>, IIViewCollection
	{
		/// <summary>Enumerates the views as <see cref="IIViewEnumerator"/>.</summary>
		public new IIViewEnumerator GetEnumerator() { return new Enumerator(items); }

		public void CopyTo(IView[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }

		private sealed class Enumerator : IIViewEnumerator, IEnumerator
		{
			private readonly List<IView> views;
			private int index = -1;

			public Enumerator(List<IView> views) { this.views = views; }

			public IView Current { get { return views[index]; } }
			object IEnumerator.Current { get { return Current; } }
			public bool MoveNext() { return ++index < views.Count; }
			public void Reset() { index = -1; }
		}
	}

	[Serializable]
	public class V2DBoundingBoxCollList : UniqueList<V2DBoundingBox> { }

	[Serializable]
	public class SectionBoxList : UniqueList<SectionBox>
	{
		public SectionBoxList() { }
		public SectionBoxList(int capacity) : base(capacity) { }

		/// <summary>A list of copies of the section boxes.</summary>
		public SectionBoxList Copy()
		{
			SectionBoxList copy = new SectionBoxList(Count);
			foreach (SectionBox box in items) copy.Add((SectionBox)box.Clone());
			return copy;
		}
	}

	/// <summary>A type with a text (e.g. a type and its display name).</summary>
	[Serializable]
	public struct TypeStringPair
	{
		private readonly Type key;
		private readonly string value;

		public TypeStringPair(Type key, string value) { this.key = key; this.value = value; }

		public Type Key { get { return key; } }
		public string Value { get { return value; } }

		public static explicit operator TypeStringPair(DictionaryEntry entry) { return new TypeStringPair((Type)entry.Key, (string)entry.Value); }
		public static implicit operator DictionaryEntry(TypeStringPair pair) { return new DictionaryEntry(pair.key, pair.value); }
	}

	/// <summary>A name with an object (view points, cached meshes, ...).</summary>
	[Serializable]
	public struct StringObjectPair
	{
		private string key;
		private object value;

		public StringObjectPair(string key, object value) { this.key = key; this.value = value; }

		public string Key { get { return key; } set { key = value; } }
		public object Value { get { return value; } set { this.value = value; } }

		public static explicit operator StringObjectPair(DictionaryEntry entry) { return new StringObjectPair((string)entry.Key, entry.Value); }
		public static implicit operator DictionaryEntry(StringObjectPair pair) { return new DictionaryEntry(pair.key, pair.value); }
	}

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
			return new BaseObjectISceneNodePair((BaseObject)entry.Key, (Brivelin.CyVisu.Public.ISceneNode)entry.Value);
		}
		public static implicit operator DictionaryEntry(BaseObjectISceneNodePair pair) { return new DictionaryEntry(pair.key, pair.value); }
	}
}
