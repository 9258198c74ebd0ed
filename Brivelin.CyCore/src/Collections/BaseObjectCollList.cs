using System;
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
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
				int index = IndexOfKey(objectGuid);
				return index < 0 ? null : items[index];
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
	
		/// <summary>The object with the given identifier, or null.</summary>
		public IBaseObject GetByKey(Guid objectGuid)
		{
			return this[objectGuid];
		}

		/// <summary>The index of the object with the given identifier, or -1.</summary>
		public int IndexOfKey(Guid objectGuid)
		{
			for (int i = 0; i < Count; i++)
			{
				if (items[i] != null && items[i].ObjectGuid == objectGuid) return i;
			}
			return -1;
		}
	
		/// <summary>
		/// Enumerates the objects as the base object collections do (IIBaseObjectEnumerator), so
		/// callers can walk the list by hand as well as with foreach.
		/// </summary>
		public new IIBaseObjectEnumerator GetEnumerator()
		{
			return new Enumerator(items.GetEnumerator());
		}

		private sealed class Enumerator : IIBaseObjectEnumerator, IEnumerator<IBaseObject>
		{
			private readonly IEnumerator<IBaseObject> inner;

			public Enumerator(IEnumerator<IBaseObject> inner)
			{
				this.inner = inner;
			}

			public IBaseObject Current { get { return inner.Current; } }
			object IEnumerator.Current { get { return inner.Current; } }
			public bool MoveNext() { return inner.MoveNext(); }
			public void Reset() { inner.Reset(); }
			public void Dispose() { inner.Dispose(); }
		}
	}
}
