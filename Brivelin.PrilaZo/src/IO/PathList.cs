using System;
using System.IO;
using System.Collections;
using NineRays.Obfuscator;
namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Ordered list of PathListItem entries backed by a shared Data object, so a ReadOnly wrapper
	/// sees every later change made through the original list. Equality for Contains, IndexOf and
	/// the unique check is by reference, not by path text.
	/// </summary>
	[Serializable]
	public class PathList : IPathList, IPathCollection, IList, ICollection, IEnumerable, ICloneable
	{	
		/// <summary>
		/// Reading gives the array length, not Count. Setting to zero still leaves DefaultCapacity
		/// slots, because SetCapacity swaps zero for 16.
		/// </summary>
		public virtual int Capacity
		{
			get
			{
				return this._data.Items.Length;
			}
			set
			{
				if (value < this._data.Count)
				{
					throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				}
				this._data.SetCapacity(value);
			}
		}
		public int Count
		{
			get
			{
				return this._data.Count;
			}
		}
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Turning uniqueness on first checks the current items and throws if duplicates are
		/// present, so the flag is never set on a list that already breaks it.
		/// </summary>
		public virtual bool IsUnique
		{
			get
			{
				return this._data.IsUnique;
			}
			set
			{
				if (value == this._data.IsUnique)
				{
					return;
				}
				if (value)
				{
					this.VerifyValues();
				}
				this._data.IsUnique = value;
			}
		}
		public virtual PathListItem this[int index]
		{
			get
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if (index >= this._data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				return this._data.Items[index];
			}
			set
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if (index >= this._data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				// The slot being replaced is skipped by the duplicate check, so writing an item
				// back to its own index is allowed.
				if (this._data.IsUnique)
				{
					this.VerifyValue(value, index);
				}
				this._data.Items[index] = value;
			}
		}
		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = (PathListItem)value;
			}
		}
		/// <summary>
		/// The lock object is the shared Data, so a read-only wrapper and its source list lock on
		/// the same object.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this._data;
			}
		}
		/// <summary>
		/// Returns or sets the user path
		/// </summary>
		public string UserPath
		{
			get
			{
				return this._userPath;
			}
			set
			{
				this._userPath = value;
			}
		}
		/// <summary>
		/// Returns or sets the last used path in this list
		/// </summary>
		public string LastUsedPath
		{
			get
			{
				return this._lastUsedPath;
			}
			set
			{
				this._lastUsedPath = value;
			}
		}

		// The member variable that stores the data for this list instance.
		[NotObfuscate] readonly Data _data;
		/// <summary>
		/// Not serialized, so after deserialization GetUserPath falls back to the local storage
		/// path and GetLastUsedPath falls back to the first entry.
		/// </summary>
		[NonSerialized] string _userPath;
		[NonSerialized] string _lastUsedPath;
		/// <summary>
		/// PathList constructor with an initial <see cref="PathList.Data"/>
		/// </summary>
		private PathList(Data data)
		{
			this._data = data;
		}
		/// <summary>
		/// Initializes a new instance of PathList that is empty.
		/// </summary>
		public PathList()
		{
			this._data = new Data();
			this._data.Items = new PathListItem[Data.DefaultCapacity];
		}
		/// <summary>
		/// Initializes a new instance of PathList that is empty and has the specified initial capacity.
		/// </summary>
		public PathList(int capacity)
		{
			if (capacity < 0)
			{
				throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}
			this._data = new Data();
			this._data.Items = new PathListItem[capacity];
		}
		/// <summary>
		/// Initializes a new instance of PathList that contains elements copied from the specified List.
		/// </summary>
		public PathList(PathList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			this._data = new Data();
			this._data.Items = new PathListItem[collection.Count];
			// Only the first Count slots of the source array are copied; the spare capacity beyond
			// Count is never read.
			AddItems(collection._data.Items, collection.Count);
		}
		/// <summary>
		/// Initializes a new instance of List that contains elements copied from the specified array.
		/// </summary>
		public PathList(PathListItem[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}
			this._data = new Data();
			this._data.Items = new PathListItem[array.Length];
			AddItems(array, array.Length);
		}
		/// <summary>
		/// Adds an object to the end of this list.
		/// </summary>
		public virtual int Add(PathListItem value)
		{
			if (this._data.IsUnique)
			{
				this.VerifyValue(value);
			}
			// The returned index is the old Count, i.e. the slot just filled. Adding to a full
			// list of 16 grows it to 32.
			int count = this._data.Count;
			if (count == this._data.Items.Length)
			{
				this._data.EnsureCapacity(count + 1);
			}
			this._data.Items[count] = value;
			return this._data.Count++;
		}
		int IList.Add(object value)
		{
			return this.Add((PathListItem)value);
		}
		/// <summary>
		/// Adds the elements of another collection to the end of this list.
		/// </summary>
		public virtual void AddRange(PathList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			this.AddItems(collection._data.Items, collection.Count);
		}
		/// <summary>
		/// Adds the elements of a PathListItem array to the end of this list.
		/// </summary>
		public virtual void AddRange(PathListItem[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}
			this.AddItems(array, array.Length);
		}
		/// <summary>
		/// Searches a section of the list for a given element using a binary search algorithm.
		/// </summary>
		public int BinarySearch(PathListItem value, IComparer comparer)
		{
			// Only the used part of the array is searched; the items must already be sorted by the
			// same comparer or the result is undefined.
			return Array.BinarySearch(this._data.Items, 0, this._data.Count, value, comparer);
		}
		/// <summary>
		/// Searches a section of the list for a given element using a binary search algorithm.
		/// </summary>
		public int BinarySearch(int index, int count, PathListItem value, IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this._data.Count)
			{
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}
			return Array.BinarySearch(this._data.Items, index, count, value, comparer);
		}
		/// <summary>
		/// Removes all elements from the list.
		/// </summary>
		public virtual void Clear()
		{
			if (this._data.Count == 0)
			{
				return;
			}
			// The used slots are nulled so the list no longer holds references to removed items;
			// capacity is left unchanged.
			Array.Clear(this._data.Items, 0, this._data.Count);
			this._data.Count = 0;
		}
		/// <summary>
		/// Creates a shallow copy of the list.
		/// </summary>
		public virtual object Clone()
		{
			// The clone starts with capacity equal to Count, and it gets its own Data, so it is
			// not shared with any read-only wrapper. Items themselves are not cloned.
			PathList clone = new PathList(this._data.Count);
			Array.Copy(this._data.Items, 0, clone._data.Items, 0, this._data.Count);
			clone._data.Count = this._data.Count;
			clone._data.IsUnique = this._data.IsUnique;
			return clone;
		}
		/// <summary>
		/// Determines whether an element is in the list.
		/// </summary>
		public bool Contains(PathListItem value)
		{
			return this.IndexOf(value) >= 0;
		}
		bool IList.Contains(object value)
		{
			return this.Contains((PathListItem)value);
		}
		/// <summary>
		/// Copies the list to an array.
		/// </summary>
		public void CopyTo(PathListItem[] array)
		{
			((ICollection)this).CopyTo(array, 0);
		}
		/// <summary>
		/// Copies the list to an array, starting at a particular array index.
		/// </summary>
		public void CopyTo(PathListItem[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			// CheckTargetArray runs before the copy, so a target that is too small throws without
			// writing anything.
			this._data.CheckTargetArray(array, arrayIndex);
			Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
		}
		/// <summary>
		/// Returns an enumerator that can iterate through the list.
		/// </summary>
		public IPathEnumerator GetEnumerator()
		{
			// The enumerator detects changes by watching Count, so any change that keeps Count the
			// same, such as a set or Sort, is not detected.
			return new PathEnumerator(_data);
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)this.GetEnumerator();
		}
		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire list.
		/// </summary>
		public int IndexOf(PathListItem value)
		{
			int count = this._data.Count;
			PathListItem[] items = this._data.Items;
			// Null is matched by a separate loop because ReferenceEquals alone cannot tell a null
			// slot from an empty value.
			if (value == null)
			{
				for (int i = 0; i < count; ++i)
				{
					if (items[i] == null)
					{
						return i;
					}
				}
				return -1;
			}
			// Matching is by reference, so a different PathListItem with the same path is not
			// found; use IndexOfPath to match by path text.
			for (int i = 0; i < count; ++i)
			{
				if (object.ReferenceEquals(value, items[i]))
				{
					return i;
				}
			}
			return -1;
		}
		int IList.IndexOf(object value)
		{
			return this.IndexOf((PathListItem)value);
		}
		/// <summary>
		/// Inserts an element into the list at the specified index.
		/// </summary>
		public virtual void Insert(int index, PathListItem value)
		{
			int count = this._data.Count;
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index > count)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			}
			if (this._data.IsUnique)
			{
				this.VerifyValue(value);
			}
			if (count == this._data.Items.Length)
			{
				this._data.EnsureCapacity(count + 1);
			}
			if (index < count)
			{
				// Items from index onward move one slot to the right before the new value is
				// written, e.g. inserting at 1 into [a,b,c] gives [a,x,b,c].
				Array.Copy(this._data.Items, index, this._data.Items, index + 1, count - index);
			}
			this._data.Items[index] = value;
			this._data.Count++;
		}
		void IList.Insert(int index, object value)
		{
			this.Insert(index, (PathListItem)value);
		}
		/// <summary>
		/// Returns a read-only IList wrapper for the specified list.
		/// </summary>
		public static PathList ReadOnly(PathList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			// The wrapper shares this list's Data, so it reflects later changes made through the
			// original list but cannot make changes itself.
			return new ReadOnlyPathList(collection._data);
		}
		/// <summary>
		/// Removes the first occurrence of a specific object from the list.
		/// </summary>
		public void Remove(PathListItem value)
		{
			int index = this.IndexOf(value);
			if (index >= 0)
			{
				this.RemoveAt(index);
			}
		}
		void IList.Remove(object value)
		{
			this.Remove((PathListItem)value);
		}
		/// <summary>
		/// Removes the element at the specified index of the list.
		/// </summary>
		public virtual void RemoveAt(int index)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index >= this._data.Count)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}
			// Count is lowered first; newCount is then both the new Count and the index of the last
			// slot, which is nulled after the shift.
			int newCount = this._data.Count = this._data.Count - 1;
			PathListItem[] items = this._data.Items;
			if (index < newCount)
			{
				Array.Copy(items, index + 1, items, index, newCount - index);
			}
			items[newCount] = null;
		}
		/// <summary>
		/// Removes a range of elements from the list.
		/// </summary>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this._data.Count)
			{
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}
			if (count == 0)
			{
				return;
			}
			// After the tail moves left by count, the freed count slots at the end are cleared.
			// Removing 2 at index 1 from [a,b,c,d] leaves [a,d].
			this._data.Count -= count;
			if (index < this._data.Count)
			{
				Array.Copy(this._data.Items, index + count, this._data.Items, index, this._data.Count - index);
			}
			Array.Clear(this._data.Items, this._data.Count, count);
		}
		/// <summary>
		/// Reverses the elements in this list.
		/// </summary>
		public virtual void Reverse()
		{
			if (this._data.Count > 1)
			{
				Array.Reverse(this._data.Items, 0, this._data.Count);
			}
		}
		/// <summary>
		/// Reverses the elements in a range of this list.
		/// </summary>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this._data.Count)
			{
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}
			if (count > 1 && this._data.Count > 1)
			{
				Array.Reverse(this._data.Items, index, count);
			}
		}
		/// <summary>
		/// Sorts the elements in this list.
		/// </summary>
		public virtual void Sort()
		{
			if (this._data.Count > 1)
			{
				// Uses the items' default comparison, which requires PathListItem to be
				// comparable, or Array.Sort throws.
				Array.Sort<PathListItem>(this._data.Items, 0, this._data.Count);
			}
		}
		/// <summary>
		/// Sorts the elements in this list.
		/// </summary>
		public virtual void Sort(IComparer comparer)
		{
			if (this._data.Count > 1)
			{
				Array.Sort(this._data.Items, 0, this._data.Count, comparer);
			}
		}
		/// <summary>
		/// Sorts the elements in a range of this list.
		/// </summary>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this._data.Count)
			{
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}
			if (count > 1 && this._data.Count > 1)
			{
				Array.Sort(this._data.Items, index, count, comparer);
			}
		}
		/// <summary>
		/// Copies the elements of the list to a new array.
		/// </summary>
		public PathListItem[] ToArray()
		{
			PathListItem[] items = new PathListItem[this._data.Count];
			Array.Copy(this._data.Items, items, this._data.Count);
			return items;
		}
		/// <summary>
		/// Sets the capacity to the actual number of elements.
		/// </summary>
		public virtual void TrimToSize()
		{
			this._data.SetCapacity(this._data.Count);
		}
		/// <summary>
		/// Returns the user path of the list
		/// </summary>
		/// <returns>The user path or the local storage path in case of no user path is defined</returns>
		public string GetUserPath()
		{
			// Null or empty both fall back to the local storage path.
			if (string.IsNullOrEmpty(this._userPath))
			{
				return GlobalConfig.GetLocalStoragePath(true);
			}
			else
			{
				return this._userPath;
			}
		}
		/// <summary>
		/// Returns the last used path in the list, if defined, otherwise the DefaultPath
		/// </summary>
		/// <returns>The last used PathListItem</returns>
		public string GetLastUsedPath()
		{
			if (String.IsNullOrEmpty(this._lastUsedPath))
				return this.GetDefaultPath();
			else
				return this._lastUsedPath;
		}
		/// <summary>
		/// Returns the default path, which is simply the first entry in this list.
		/// </summary>
		/// <returns>The default path or null in case of an empty list</returns>
		public string GetDefaultPath()
		{
			if (this.Count < 1)
			{
				return null;
			}
			return this[0].Path;
		}
		/// <summary>
		/// Returns the default PathListItem, which is simply the first entry in this list.
		/// </summary>
		/// <returns>The default PathListItem or null in case of an empty list</returns>
		public PathListItem GetDefaultPathListItem()
		{
			if (this.Count < 1)
				return null;
			return this[0];
		}

		/// <summary>
		/// Returns an absolute path using this list to expand a relative path
		/// </summary>
		/// <param name="relativePath">The relative path</param>
		/// <returns>The absolute path or null if the relative path couldn't be expanded</returns>
		public string GetAbsolutePath(string relativePath)
		{
			if (this.Count < 1)
			{
				return null;
			}
			// Entries are tried in list order and the first non-null result wins, so the order of
			// the list sets the priority when bases overlap.
			IPathEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string absolutePath = enumerator.Current.GetAbsolutePath(relativePath);
				
				if (absolutePath != null)
				{
					return absolutePath;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the relative path to this <see cref="PathList"/> using the absolute path
		/// </summary>
		/// <param name="path">Absolute path</param>
		/// <returns>Relative path or null in case this list doesn't include the absolute path as base</returns>
		public string GetRelativePath(string filePath)
		{
			if (this.Count < 1)
			{
				return null;
			}
			IPathEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string path = enumerator.Current.GetRelativePath(filePath);
				if (path != null)
				{
					return path;
				}
			}
			return null;
		}
		/// <summary>
		/// Adds an object to the end of this list.
		/// </summary>
		/// <param name="path">The path to the entry</param>
		/// <returns>The index at which the value has been added.</returns>
		public int AddPath(string path)
		{
			return AddPath(path, PathFlags.None);
		}
		/// <summary>
		/// Adds an object to the end of this list.
		/// </summary>
		/// <param name="path">The path to the entry</param>
		/// <param name="pathFlags">The path flags to the entry</param>
		/// <returns>The index at which the value has been added.</returns>
		public int AddPath(string path, PathFlags pathFlags)
		{
			PathListItem listItem = new PathListItem(path, pathFlags);
			return this.Add(listItem);
		}
		/// <summary>
		/// Adds the splitted path to the list
		/// </summary>
		/// <param name="basePath">The base path</param>
		/// <param name="subPath">The sub path</param>
		/// <returns>The index at which the value has been added.</returns>
		public int AddSplittedPath(string basePath, string subPath)
		{
			return AddSplittedPath(basePath, subPath, PathFlags.None);
		}
		/// <summary>
		/// Adds the splitted path to the list
		/// </summary>
		/// <param name="basePath">The base path</param>
		/// <param name="subPath">The sub path</param>
		/// <param name="pathFlags">The path flags</param>
		/// <returns>The index at which the value has been added.</returns>
		public int AddSplittedPath(string basePath, string subPath, PathFlags pathFlags)
		{
			// A null part returns -1 instead of throwing, the same value IndexOf uses for not
			// found.
			if (basePath == null || subPath == null)
			{
				return -1;
			}
			PathListItem listItem = new PathListItem(System.IO.Path.Combine(basePath, subPath), pathFlags);
			return this.Add(listItem);
		}
		/// <summary>
		/// Returns true if the PathList contains a matching PathListItem to the path argument.
		/// </summary>
		/// <param name="path">The path of a PathListItem</param>
		/// <returns>True if the PathList contains a matching PathListItem to the path argument, otherwise false</returns>
		public bool ContainsPath(string path)
		{
			return IndexOfPath(path) >= 0;
		}
		/// <summary>
		/// Performs a case insensitive search over the path members of the PathListItems
		/// </summary>
		/// <param name="path">The path to be searched for</param>
		/// <returns>The index or -1 if the path is not included in the PathList</returns>
		public int IndexOfPath(string path)
		{
			if (String.IsNullOrEmpty(path))
				return -1;
			for (int i = 0; i < this.Count; i++)
			{
				PathListItem item = this[i];
				// Case-insensitive compare of the raw strings; no trimming of separators, so
				// "C:\a" and "C:\a\" do not match.
				if (String.Compare(item.Path, path, true) == 0)
					return i;
			}
			return -1;
		}
		/// <summary>
		/// Removes the first occurrence of a specific object from the list.
		/// </summary>
		/// <param name="path">The path to be removed</param>
		/// <returns>True if successful or false</returns>
		public bool RemovePath(string path)
		{
			int index = IndexOfPath(path);
			if (index >= 0)
			{
				this.RemoveAt(index);
				return true;
			}
			return false;
		}
		public delegate void RecursiveSearchStatus(string currentPath);

		/// <summary>
		/// Counts each existing list entry plus all folders below it, and finally the user path
		/// itself without its subfolders. The status callback may fire twice for each entry, here
		/// and again in the recursive overload.
		/// </summary>
		public int RecursiveCountFolders(RecursiveSearchStatus statusDelegate)
		{
			int result = 0;
			foreach (PathListItem item in this)
			{
				if (Directory.Exists(item.Path))
				{
					if (statusDelegate != null)
						statusDelegate(item.Path);
					result++;
					result += RecursiveCountFolders(item.Path, statusDelegate);
				}
			}

			if (!String.IsNullOrEmpty(_userPath) && Directory.Exists(_userPath))
			{
				if (statusDelegate != null)
					statusDelegate(_userPath);
				result++;
			}
			return result;
		}
		/// <summary>
		/// Searches recursively all PathListItem entries in this list for the given fileName in the sub folders
		/// </summary>
		/// <param name="fileName">The name of the file to be searched for</param>
		/// <param name="statusDelegate">A delegate to a method taking on string as argument for when the current path is processed</param>
		/// <returns>The path to the file or null if not available</returns>
		public string RecursiveSearchFile(string fileName, RecursiveSearchStatus statusDelegate)
		{
			if (String.IsNullOrEmpty(fileName))
				return null;
			string extension = Path.GetExtension(fileName);
			// The filter is narrowed to the extension of fileName, so "a.txt" scans "*.txt"; a
			// name with no extension scans every file.
			string searchFilter = String.IsNullOrEmpty(extension) ? "*.*" : "*" + extension;
			foreach (PathListItem item in this)
			{
				if (Directory.Exists(item.Path))
				{
					if (statusDelegate != null)
						statusDelegate(item.Path);
					// List entries are searched before the user path, depth first, and the first
					// match is returned.
					string result = RecursiveSearchFile(item.Path, fileName, searchFilter, statusDelegate);
					if (!String.IsNullOrEmpty(result))
						return result;
				}
			}
			if (!String.IsNullOrEmpty(_userPath) && Directory.Exists(_userPath))
			{
				if (statusDelegate != null)
					statusDelegate(_userPath);
				string result = RecursiveSearchFile(_userPath, fileName, searchFilter, statusDelegate);
				if (!String.IsNullOrEmpty(result))
					return result;
			}
			return null;
		}

		/// <summary>
		/// With uniqueness on, each incoming item is compared against what is already stored and
		/// against the earlier incoming items. The loop walks only the first count slots of the
		/// array.
		/// </summary>
		void AddItems(PathListItem[] items, int count)
		{
			if (count == 0)
				return;
			if (_data.IsUnique)
			{
				for (int i = 0; i < count; i++)
				{
					VerifyValue(items[i]);
					for (int j = 0; j < i; j++)
					{
						if (object.ReferenceEquals(items[j], items[i]))
						{
							throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
						}
					}
				}
			}
			if (_data.Count + count > _data.Items.Length)
			{
				_data.EnsureCapacity(_data.Count + count);
			}
			Array.Copy(items, 0, _data.Items, _data.Count, count);
			_data.Count += count;
		}

		void VerifyValues()
		{
			PathListItem[] items = _data.Items;
			// Walks back from the end; any item whose first occurrence is earlier than its own
			// index is a duplicate. Index 0 needs no check.
			for (int i = _data.Count - 1; i > 0; i--)
			{
				if (IndexOf(items[i]) < i)
				{
					throw new System.InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}

		void VerifyValue(PathListItem value)
		{
			if (IndexOf(value) >= 0)
			{
				throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		void VerifyValue(PathListItem value, int index)
		{
			int cur = IndexOf(value);
			if (cur >= 0 && cur != index)
			{
				throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		static int RecursiveCountFolders(string path, RecursiveSearchStatus statusDelegate)
		{
			if (!Directory.Exists(path))
				return 0;
			if (statusDelegate != null)
				statusDelegate(path);
			string[] directories = Directory.GetDirectories(path);
			// The direct subfolders are counted here, and each recursive call adds the subfolders
			// below that one.
			int result = directories.Length;
			foreach (string dir in directories)
			{
				result += RecursiveCountFolders(dir, statusDelegate);
			}
			return result;
		}

		/// <summary>
		/// Searches recursively for the given filename
		/// </summary>
		/// <param name="path">The path to start the search</param>
		/// <param name="fileName">The given file name to search for</param>
		/// <returns>The path to the file or string.empty/null</returns>
		static string RecursiveSearchFile(string path, string fileName, string searchFilter, RecursiveSearchStatus statusDelegate)
		{
			if (!Directory.Exists(path))
				return null;
			if (statusDelegate != null)
				statusDelegate(path);
			string[] files = Directory.GetFiles(path, searchFilter);
			foreach (string file in files)
			{
				// EndsWith on the full path, matched only at a separator boundary, so "a.txt" does
				// not match "data.txt"; the first file found in listing order wins.
				int start = file.Length - fileName.Length;
				if (file.EndsWith(fileName, StringComparison.OrdinalIgnoreCase)
					&& (start == 0 || file[start - 1] == Path.DirectorySeparatorChar || file[start - 1] == Path.AltDirectorySeparatorChar
						|| fileName[0] == Path.DirectorySeparatorChar || fileName[0] == Path.AltDirectorySeparatorChar))
				{
					return file;
				}
			}
			string[] dirs = Directory.GetDirectories(path);
			foreach (string dir2 in dirs)
			{
				string file = RecursiveSearchFile(dir2, fileName, searchFilter, statusDelegate);
				if (!String.IsNullOrEmpty(file))
					return file;
			}
			return null;
		}
		[Serializable]
		[NotObfuscate]
		sealed class Data
		{
			[NotObfuscate]
			public const int DefaultCapacity = 16;

			[NotObfuscate]
			public PathListItem[] Items;
			[NotObfuscate]
			public int Count;
			[NotObfuscate]
			public bool IsUnique;

			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null)
				{
					throw new BaseArgumentNullException("array");
				}
				if (array.Rank > 1)
				{
					throw new System.ArgumentException("Argument cannot be multidimensional.", "array");
				}
				if ((arrayIndex == 0) && (this.Count == 0))
				{
					return;
				}
				if (arrayIndex < 0)
				{
					throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}
				if (arrayIndex >= array.Length)
				{
					throw new System.ArgumentException("Argument must be less than array length.", "arrayIndex");
				}
				if (this.Count > (array.Length - arrayIndex))
				{
					throw new System.ArgumentException("Argument section must be large enough for collection.", "array");
				}
			}

			public void EnsureCapacity(int minimum)
			{
				// Growth doubles the array, or starts at 16 when it is empty, but never goes below
				// the requested minimum: a full list of 16 needing 17 grows to 32.
				int newCapacity = (this.Items.Length == 0) ? DefaultCapacity : (this.Items.Length * 2);
				if (newCapacity < minimum)
				{
					newCapacity = minimum;
				}
				this.SetCapacity(newCapacity);
			}

			public void SetCapacity(int capacity)
			{
				if (capacity == this.Items.Length)
				{
					return;
				}
				// A request for zero capacity gives DefaultCapacity, so the array is never left
				// with length zero.
				if (capacity == 0)
				{
					this.Items = new PathListItem[DefaultCapacity];
					return;
				}
				PathListItem[] objArray = new PathListItem[capacity];
				Array.Copy(this.Items, objArray, this.Count);
				this.Items = objArray;
			}
		}
		[Serializable]
		sealed class PathEnumerator : IPathEnumerator, IEnumerator
		{
			readonly Data _listData;
			int _version;
			int _index;

			internal PathEnumerator(Data listData)
			{
				this._listData = listData;
				// Stores Count as the version; MoveNext throws if Count changes while enumerating.
				this._version = listData.Count;
				this._index = -1;
			}

			public PathListItem Current
			{
				get
				{
					if ((this._index < 0) || (this._index >= this._listData.Count))
					{
						throw new System.InvalidOperationException("Enumerator is not on a collection element.");
					}
					return this._listData.Items[this._index];
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			public bool MoveNext()
			{
				if (this._version != this._listData.Count)
				{
					throw new System.InvalidOperationException("Enumerator invalidated by modification to collection.");
				}
				// The stop point is the Count captured at the start, which MoveNext has just
				// checked against the current Count.
				return (++this._index < this._version);
			}

			public void Reset()
			{
				this._version = this._listData.Count;
				this._index = -1;
			}
		}
		sealed class ReadOnlyPathList : PathList
		{
			public ReadOnlyPathList(Data data)
				: base(data)
			{
			}

			public override int Capacity
			{
				get
				{
					return base.Capacity;
				}
				set
				{
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override bool IsFixedSize
			{
				get
				{
					return true;
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override bool IsUnique
			{
				get
				{
					return base.IsUnique;
				}
				set
				{
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override PathListItem this[int index]
			{
				get
				{
					return base[index];
				}
				set
				{
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override int Add(PathListItem value)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(PathList collection)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(PathListItem[] array)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override object Clone()
			{
				// The base clone copies the items into new Data, so the read-only clone no longer
				// follows changes to the original list.
				PathList collection = (PathList)base.Clone();
				return new ReadOnlyPathList(collection._data);
			}

			public override void Insert(int index, PathListItem value)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveAt(int index)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveRange(int index, int count)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Reverse()
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Reverse(int index, int count)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort()
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(IComparer comparer)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(int index, int count, IComparer comparer)
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void TrimToSize()
			{
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
		}
	}
}
