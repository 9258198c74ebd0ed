using System;
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// The items of one kind below a configuration item, in the order they were added, found by name
	/// (names compare without regard to case).
	/// </summary>
	public abstract class CyConfigItemCollection<T> : IEnumerable<T> where T : CyConfigBase
	{
		private readonly CyConfigBase owner;
		private readonly List<T> items = new List<T>();

		protected CyConfigItemCollection(CyConfigBase owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public T this[int index]
		{
			get { return items[index]; }
		}

		public T this[string name]
		{
			get { return this[name, false]; }
		}

		/// <summary>
		/// The item of this name; with appendAsRequired a missing item is created and added,
		/// otherwise null is returned for it.
		/// </summary>
		public virtual T this[string name, bool appendAsRequired]
		{
			get
			{
				T item = Find(name);
				if (item == null && appendAsRequired)
				{
					item = CreateItem(name);
					Add(item);
				}
				return item;
			}
		}

		protected abstract T CreateItem(string name);

		public T Find(string name)
		{
			foreach (T item in items)
			{
				if (string.Equals(item.ItemName, name, StringComparison.OrdinalIgnoreCase))
				{
					return item;
				}
			}
			return null;
		}

		public bool Contains(string name)
		{
			return Find(name) != null;
		}

		public void Add(T item)
		{
			if (item == null)
			{
				throw new BaseArgumentNullException("item");
			}
			item.Parent = owner;
			items.Add(item);
			owner.OnChanged(item, new CyConfigBaseEventArgs(item, CyConfigBaseAction.Added));
		}

		public bool Remove(T item)
		{
			if (!items.Remove(item))
			{
				return false;
			}
			item.Parent = null;
			owner.OnChanged(item, new CyConfigBaseEventArgs(item, CyConfigBaseAction.Removed));
			return true;
		}

		public void Clear()
		{
			if (items.Count == 0)
			{
				return;
			}
			foreach (T item in items)
			{
				item.Parent = null;
			}
			items.Clear();
			owner.OnChanged(owner, new CyConfigBaseEventArgs(owner, CyConfigBaseAction.Removed));
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public class CyConfigOptionCollection : CyConfigItemCollection<CyConfigOption>
	{
		public CyConfigOptionCollection(CyConfigBase owner)
			: base(owner)
		{
		}

		protected override CyConfigOption CreateItem(string name)
		{
			return new CyConfigOption(name);
		}
	}

	/// <summary>
	/// Categories below a configuration or category. A name may be a path of category names joined
	/// by CyConfig.DefaultPathSeparator, which is followed down the tree.
	/// </summary>
	public class CyConfigCategoryCollection : CyConfigItemCollection<CyConfigCategory>
	{
		public CyConfigCategoryCollection(CyConfigBase owner)
			: base(owner)
		{
		}

		public override CyConfigCategory this[string name, bool appendAsRequired]
		{
			get
			{
				if (name == null)
				{
					return null;
				}
				int separator = name.IndexOf(CyConfig.DefaultPathSeparator, StringComparison.Ordinal);
				if (separator < 0)
				{
					return base[name, appendAsRequired];
				}
				CyConfigCategory first = base[name.Substring(0, separator), appendAsRequired];
				if (first == null)
				{
					return null;
				}
				return first.Categories[name.Substring(separator + CyConfig.DefaultPathSeparator.Length), appendAsRequired];
			}
		}

		protected override CyConfigCategory CreateItem(string name)
		{
			return new CyConfigCategory(name);
		}
	}
}
