using System;
using System.Collections;
using System.ComponentModel;
using NineRays.Obfuscator;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// A strongly typed collection of <see cref="SketchItem"/> objects.
	/// </summary>
	[Serializable]
	public class SketchItemList : ISketchItemList, ISketchItemCollection, IList, ICollection, IEnumerable, ICloneable
	{
		/// <summary>
		/// Shared state holder. A read-only wrapper and any enumerators point at the same Data
		/// instance, so they see every later change to the list.
		/// </summary>
		[Serializable]
		[NotObfuscate]
		private sealed class Data
		{
			[NotObfuscate]
			public const int DefaultCapacity = 16;

			[NotObfuscate]
			public SketchItem[] Items;

			[NotObfuscate]
			public int Count;

			[NotObfuscate]
			public bool IsUnique;

			public void CheckTargetArray(Array array,
																	 int arrayIndex)
			{
				// The checks run in order. An empty collection copied at arrayIndex 0 passes even
				// into a zero-length array, which the arrayIndex >= Length check would otherwise
				// reject.
				if (array == null)
				{
					throw new BaseArgumentNullException("array");
				} // else if
				else if (array.Rank > 1)
				{
					throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
				} // else if
				else if ((arrayIndex == 0) &&
									(Count == 0))
				{
					// if the Collection is empty, it doesn't matter what
					// arrayIndex is passed in
				} // else if
				else if (arrayIndex < 0)
				{
					throw new BaseArgumentOutOfRangeException("arrayIndex",
																										arrayIndex,
																										"Argument cannot be negative.");
				} // else if
				else if (arrayIndex >= array.Length)
				{
					throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
				} // else if
				else if (Count > array.Length - arrayIndex)
				{
					throw new BaseArgumentException("Argument section must be large enough for collection.", "array");
				} // else if
			}

			/// <summary>
			/// The capacity doubles, starting at 16 when the array is empty, but never less than
			/// the minimum. For example, with 16 slots and a minimum of 40, 32 is raised to 40.
			/// </summary>
			public void EnsureCapacity(int minimum)
			{
				int desired = (Items.Length == 0 ? DefaultCapacity
											 : Items.Length * 2);

				if (desired < minimum)
					desired = minimum;
				SetCapacity(desired);
			}

			public void SetCapacity(int capacity)
			{
				if (capacity == Items.Length)
					return;

				// Trimming an empty list resets it to 16 slots rather than a zero-length array, so
				// growth never starts from a zero length.
				if (capacity == 0)
				{
					Items = new SketchItem[DefaultCapacity];
					return;
				} // if

				SketchItem[] array = new SketchItem[capacity];
				// Only the first Count entries are copied. Slots past Count are always null.
				Array.Copy(Items, array, Count);
				Items = array;
			}
		}

		#region Enumerator
		/// <summary>
		/// Supports a simple iteration over a <see cref="SketchItemList"/>.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : ISketchItemEnumerator, IEnumerator
		{
			private readonly Data _data;

			private int _remaining;
			private int _index;
			#region constructor
			internal Enumerator(Data data)
			{
				_data = data;
				// The count at creation serves as a cheap modification stamp. Only count-changing
				// edits are detected; replacing an element through the indexer, sorting or
				// reversing goes unnoticed.
				_remaining = data.Count;
				_index = -1;
			}
			#endregion
			#region public properties
			/// <summary>
      /// Gets the current <see cref = "Brivelin.CyGUI.Sketches.SketchItem" /> in the <see cref = "SketchItemList" />.
			/// </summary>
			/// <value>The current <see cref="SketchItem"/> in the
			/// <see cref="SketchItemList"/>.</value>
			/// <exception cref="InvalidOperationException">The enumerator is
			/// positioned before the first element of the collection or after
			/// the last element.</exception>
			public SketchItem Current
			{
				get
				{
						if ((_index < 0) ||
							(_index >= _data.Count))
					{
						throw new InvalidOperationException(
										"Enumerator is not on a collection element.");
					} // if

					return _data.Items[_index];
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
			#endregion
			#region public methods
			/// <summary>
      /// Advances the enumerator to the next <see cref = "Brivelin.CyGUI.Sketches.SketchItem" /> of the collection.
			/// </summary>
			/// <returns><see langword="true" /> if the enumerator was
			/// successfully advanced to the next element; <see langword="false" />
			/// if the enumerator has passed the end of the collection.</returns>
			/// <exception cref="InvalidOperationException">The collection was modified
			/// after the enumerator was created.</exception>
			public bool MoveNext()
			{
				// MoveNext throws once Count differs from the snapshot. Reset takes a new
				// snapshot.
				if (_remaining != _data.Count)
					throw new InvalidOperationException(
						"Enumerator invalidated by modification to collection.");

				return (++_index < _remaining);
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the
			/// first element in the collection.
			/// </summary>
			public void Reset()
			{
				_remaining = _data.Count;
				_index = -1;
			}
			#endregion
		}
		#endregion
		#region ReadOnlySketchItemList
		/// <summary>
		/// A view over the same Data as the source list. Mutators throw, but changes made through
		/// the source list stay visible here.
		/// </summary>
		private sealed class ReadOnlySketchItemList : SketchItemList
		{
			public ReadOnlySketchItemList(Data data)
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
					throw new BaseNotSupportedException(
						"Read-only collections cannot be modified.");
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
					throw new BaseNotSupportedException(
						"Read-only collections cannot be modified.");
				}
			}

			public override SketchItem this[int index]
			{
				get
				{
					return base[index];
				}
				set
				{
					throw new BaseNotSupportedException(
						"Read-only collections cannot be modified.");
				}
			}

			public override int Add(SketchItem value)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void AddRange(SketchItemList collection)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void AddRange(SketchItem[] array)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			/// <summary>
			/// The clone is taken through the base class, which yields an independent copy of the
			/// items, and is then wrapped as read-only again.
			/// </summary>
			public override object Clone()
			{
				SketchItemList clone = (SketchItemList)base.Clone();
				return new ReadOnlySketchItemList(clone._data);
			}

			public override void Insert(int index,
																	SketchItem value)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void RemoveAt(int index)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void RemoveRange(int index,
																			 int count)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Reverse()
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Reverse(int index,
																	 int count)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Sort()
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Sort(IComparer comparer)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Sort(int index,
																int count,
																IComparer comparer)
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void TrimToSize()
			{
				throw new BaseNotSupportedException(
					"Read-only collections cannot be modified.");
			}
		}
		#endregion
		[NotObfuscate]
		private readonly Data _data;

		/// <summary>
		/// Private constructor.
		/// </summary>
		private SketchItemList(Data data)
		{
			this._data = data;
		}

		#region public contructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SketchItemList"/>
		/// collection class.
		/// </summary>
		/// <remarks>
		/// The new collection is empty, has an initial capacity of sixteen
		/// elements, and uses the default equality comparison semantics for its
		/// elements.
		/// </remarks>
		public SketchItemList()
		{
			this._data = new Data();
			this._data.Items = new SketchItem[
				Data.DefaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SketchItemList"/>
		/// collection class with the specified capacity.
		/// </summary>
		/// <param name="capacity">The initial capacity of the collection.</param>
		/// <remarks>
		/// The new collection is empty and uses the default equality comparison
		/// semantics for its elements.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException"><i>capacity</i> is less
		/// than zero.</exception>
		public SketchItemList(int capacity)
		{
			if (capacity < 0)
			{
				throw new BaseArgumentOutOfRangeException("capacity",
																										capacity,
																										"Argument cannot be negative.");
			} // if

			this._data = new Data();
			this._data.Items = new SketchItem[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SketchItemList"/>
		/// collection class by copying elements from another
		/// <see cref="SketchItemList"/> collection.
		/// </summary>
		/// <param name="collection">The collection whose elements are copied to
		/// the new collection.
		/// </param>
		/// <remarks>
		/// The initial capacity of the new collection is equal to the number of
		/// elements copied from <i>collection</i>, and the new collection uses
		/// the default equality comparison semantics for its elements.
		/// </remarks>
		/// <exception cref="ArgumentNullException"><i>collection</i> is
		/// null.</exception>
		public SketchItemList(SketchItemList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			} // if

			this._data = new Data();
			this._data.Items = new SketchItem[collection.Count];
			// The capacity equals the source count. With an empty source the array has length 0,
			// and EnsureCapacity later grows it to 16.
			Insert(0, collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SketchItemList"/>
		/// collection class by copying elements from an array.
		/// </summary>
		/// <param name="array">The array whose elements are copied to the new
		/// collection.
		/// </param>
		/// <remarks>
		/// The initial capacity of the new collection is equal to the number of
		/// elements copied from <i>array</i>, and the new collection uses the
		/// default equality comparison semantics for its elements.
		/// </remarks>
		/// <exception cref="ArgumentNullException"><i>array</i> is null.
		/// </exception>
		public SketchItemList(SketchItem[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			} // if

			this._data = new Data();
			this._data.Items = new SketchItem[array.Length];
			Insert(0, array, array.Length);
		}
		#endregion
		#region properties
		/// <summary>
		/// Gets or sets the number of elements the <see cref="SketchItemList"/> can contain.
		/// </summary>
		/// <value>The number of elements the <see cref="SketchItemList"/> can contain.
		/// </value>
		/// <remarks>
		/// <para>
		/// Capacity represents the number of elements that the collection can hold
		/// before resizing must be performed.
		/// </para>
		/// <para>
		/// The capacity of a collection cannot be set less than the number of
		/// elements that the collection contains. If you attempt this, an
		/// ArgumentOutOfRangeException will be thrown.
		/// </para>
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The value is not valid.</exception >
		public virtual int Capacity
		{
			get
			{
				return _data.Items.Length;
			}
			set
			{
				if (value < _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("Capacity",
																										value,
																										"Value cannot be less than Count.");
				} // if

				_data.SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets the number of elements in the <see cref="SketchItemList"/>.
		/// </summary>
		/// <value>The number of elements in the <see cref="SketchItemList"/>.
		/// </value>
		public int Count
		{
			get
			{
				return _data.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="SketchItemList"/> has a fixed
		/// size.
		/// </summary>
		/// <value><see langword="true"/> if the <see cref="SketchItemList"/> has a
		/// fixed size; otherwise, <see langword="false"/>.
		/// </value>
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="SketchItemList"/> is read-only.
		/// </summary>
		/// <value><see langword="true"/> if the <see cref="SketchItemList"/> is
		/// read-only; otherwise, <see langword="false"/>.</value>
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the
		/// <see cref="ICollection"/> is synchronized (thread-safe).
		/// </summary>
		/// <value><see langword="true"/> if access to the
		/// <see cref="ICollection"/> is synchronized (thread-safe); otherwise,
		/// <see langword="false"/>.</value>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="SketchItemList"/>
		/// is unique.
		/// </summary>
		/// <value><see langword="true"/> if the <see cref="SketchItemList"/> is
		/// unique; otherwise, <see langword="false"/>.</value>
		/// <remarks>
		/// Unique collections do not allow duplicates.
		/// </remarks>
		/// <exception cref="InvalidOperationException">
		/// The value cannot be set to true because the collection contained duplicate
		/// elements.
		/// </exception>
		public virtual bool IsUnique
		{
			get
			{
				return _data.IsUnique;
			}
			set
			{
				// Setting the current value is a no-op. Turning uniqueness on scans the existing
				// items first and throws InvalidOperationException if any are duplicated.
				if (value == _data.IsUnique)
					return;

				if (value)
					AssertUnique();
				_data.IsUnique = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="SketchItemList"/> element at the specified index.
		/// </summary>
		/// <value>The element at the specified index.</value>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <i>index</i> is less than zero.-or-<i>index</i> is equal to or greater
		/// than <see cref="Count"/>.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The property is set and the <see cref="SketchItemList"/> is read only.-or-
		/// The property isset, the <see cref="SketchItemList"/> is unique, and <i>value</i>
		/// already exists in the collection at a different index.
		/// </exception>
		public virtual SketchItem this[int index]
		{
			get
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index",
																										index,
																										"Argument cannot be negative.");
				} // if
				else if (index >= _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index",
																										index,
																										"Argument must be less than Count.");
				} // else if

				return _data.Items[index];
			}
			set
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index",
																										index,
																										"Argument cannot be negative.");
				} // if
				else if (index >= _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index",
																										index,
																										"Argument must be less than Count.");
				} // else if

				// An element may be reassigned to its own slot. Only a match at a different index
				// counts as a duplicate.
				if (_data.IsUnique)
					AssertUnique(value, index);
				_data.Items[index] = value;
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
				this[index] = (SketchItem)value;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the
		/// <see cref="ICollection"/>.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the
		/// <see cref="ICollection"/>.</value>
		public object SyncRoot
		{
			get
			{
				// The shared Data is returned, so a read-only wrapper locks on the same object as
				// its source.
				return _data;
			}
		}
		#endregion
		#region public methods
		/// <summary>
		/// Adds an object to the end of the <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="value">The <see cref="SketchItem"/> to be added to the end of the
		/// <see cref="SketchItemList"/>.</param>
		/// <returns>The index at which the value has been added.</returns>
		/// <exception cref="NotSupportedException">The <see cref="SketchItemList"/> is
		/// read only, or the <see cref="SketchItemList"/> is unique
		/// and <i>value</i> already exists in the collection.</exception>
		public virtual int Add(SketchItem value)
		{
			if (_data.IsUnique)
				AssertUnique(value);

			int index = _data.Count;
			if (index == _data.Items.Length)
				_data.EnsureCapacity(index + 1);

			_data.Items[index] = value;
			// The post-increment returns the index just written and bumps Count after the item is
			// stored.
			return _data.Count++;
		}

		int IList.Add(object value)
		{
			return Add((SketchItem)value);
		}

		/// <summary>
		/// Adds the elements of a <see cref="SketchItemList"/> collection
		/// to the end of the <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="collection">The <see cref="SketchItemList"/> whose elements
		/// should be added to the end of the <see cref="SketchItemList"/>.
		/// </param>
		/// <exception cref="ArgumentNullException"><i>collection</i> is null.
		/// </exception>
		/// <exception cref="NotSupportedException">The collection is read only.-or-
		/// One or more elements in <i>collection</i> already exist in the
		/// <see cref="SketchItemList"/> and the collection is unique.
		/// </exception>
		public virtual void AddRange(SketchItemList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			} // if

			Insert(_data.Count, collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Adds the elements of a <see cref="SketchItem"/> array to the end of the
		/// <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="array">The <see cref="SketchItem"/> array whose elements should
		/// be added to the end of the <see cref="SketchItemList"/>.</param>
		/// <exception cref="ArgumentNullException">
		/// <i>array</i> is null.</exception>
		/// <exception cref="NotSupportedException">
		/// The <see cref="SketchItemList"/> is read only.-or-One or more elements in
		/// <i>collection</i> already exist in the <see cref="SketchItemList"/> and the
		/// collection is unique.</exception>
		public virtual void AddRange(SketchItem[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			} // if

			Insert(_data.Count, array, array.Length);
		}

		/// <summary>
		/// Searches the entire sorted <see cref="SketchItemList"/> for an element using
		/// the specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <param name="value">The <see cref="SketchItem"/> to search for.</param>
		/// <param name="comparer">The <see cref="IComparer"/> to use when comparing elements.
		/// -or- null to use the <see cref="Comparer.Default" />.</param>
		/// <returns>The zero-based index of <i>value</i> in the sorted
		/// <see cref="SketchItemList"/>, if <i>value</i> is found; otherwise, a
		/// negative number that is the bitwise complement of the index of the next
		/// element that is larger than <i>value</i> or, if there is no larger element,
		/// the bitwise complement of <see cref="Count" />.</returns>
		/// <exception cref="InvalidOperationException">
		/// <i>comparer</i> is null, and neither <i>value</i> nor the elements of the
		/// <see cref="SketchItemList"/> implement the <see cref="IComparable" /> interface.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <i>comparer</i> is null, and <i>value</i> is not the same type as the elements of
		/// the <see cref="SketchItemList"/>.-or-<i>comparer</i> is null, and neither
		/// <i>value</i> nor the elements of the <see cref="SketchItemList"/> implement
		/// the <see cref="IComparable"/> interface.-or-<i>comparer</i> is not null, and
		/// <i>value</i> is not the same type as the elements of the <see cref="SketchItemList"/>,
		/// and <i>comparer</i> cannot compare <i>value</i> and the elements of the
		/// <see cref="SketchItemList"/>.
		/// </exception>
		public int BinarySearch(SketchItem value,
														IComparer comparer)
		{
			// Only the live range [0, Count) is searched. The comparer must order the items, and a
			// null comparer needs IComparable elements.
			return Array.BinarySearch(_data.Items,
																0,
																_data.Count,
																value,
																comparer);
		}

		/// <summary>
		/// Searches a range of elements in the sorted <see cref="SketchItemList"/> for
		/// an element using the specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to search.</param>
		/// <param name="count">The length of the range to search.</param>
		/// <param name="value">The <see cref="SketchItem"/> to search for.</param>
		/// <param name="comparer">The <see cref="IComparer"/> to use when comparing elements,
		/// or null to use the <see cref="Comparer" />.<see cref="Comparer.Default"/></param>
		/// <returns>The zero-based index of <i>value</i> in the sorted <see cref="SketchItemList"/>,
		/// if <i>value</i> is found; otherwise, a negative number that is the bitwise
		/// complement of the index of the next element that is larger than <i>value</i>
		/// or, if there is no larger element, the bitwise complement of <see cref="Count" />.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-
		/// <i>count</i> is less than zero.
		/// </exception>
		/// <exception cref="InvalidOperationException"><i>comparer</i> is null, and neither
		/// <i>value</i> nor the elements of the <see cref="SketchItemList"/> implement the
		/// <see cref="IComparable" /> interface.
		/// </exception>
		/// <exception cref="ArgumentException"><i>index</i> and <i>length</i> do not denote
		/// a valid range in the <see cref="SketchItemList"/>.
		/// </exception>
		public int BinarySearch(int index,
														int count,
														SketchItem value,
														IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",
																									index,
																									"Argument cannot be negative.");
			} // if
			else if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count",
																									count,
																									"Argument cannot be negative.");
			} // else if
			else if (index + count > _data.Count)
			{
				throw new BaseArgumentException(
					"Arguments denote invalid range of elements.");
			} // else if

			return Array.BinarySearch(_data.Items,
																index,
																count,
																value,
																comparer);
		}

		/// <summary>
		/// Removes all elements from the <see cref="SketchItemList"/>.
		/// </summary>
		/// <exception cref="NotSupportedException">
		/// The <see cref="SketchItemList"/> is read only.</exception>
		public virtual void Clear()
		{
			if (_data.Count == 0)
				return;

			// Cleared slots release their references. The capacity is kept.
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the <see cref="SketchItemList"/>.
		/// </summary>
		/// <returns>A shallow copy of the <see cref="SketchItemList"/>.</returns>
		public virtual object Clone()
		{
			// The items are shared, not cloned. The clone also keeps the IsUnique setting.
			SketchItemList clone = new SketchItemList(_data.Count);
			Array.Copy(_data.Items, 0, clone._data.Items, 0, _data.Count);
			clone._data.Count = _data.Count;
			clone._data.IsUnique = _data.IsUnique;

			return clone;
		}

		/// <summary>
		/// Determines whether a <see cref="SketchItem"/> is in the
		/// <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="value">The <see cref="SketchItem"/> to locate in the
		/// <see cref="SketchItemList"/>.</param>
		/// <returns><see langword="true"/> if <i>value</i> is found in the
		/// <see cref="SketchItemList"/>; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Contains(SketchItem value)
		{
			return IndexOf(value) >= 0;
		}

		bool IList.Contains(object value)
		{
			return Contains((SketchItem)value);
		}

		/// <summary>
		/// Returns a new, empty <see cref="SketchItemList"/> whose capacity equals
		/// the number of elements in this instance.
		/// </summary>
		/// <returns>A new, empty <see cref="SketchItemList"/>.</returns>
		/// <seealso cref="Clone"/>
		public SketchItemList Copy()
		{
			int count = _data.Count;
			// Only capacity is carried over. The result holds no items and IsUnique is false.
			SketchItemList items = new SketchItemList(count);

			return items;
		}

		/// <overload>
    /// Copies elements from the <see cref = "SketchItemList" /> to another array.
		/// </overload>
		/// <summary>
		/// Copies the entire <see cref="SketchItemList"/> to a compatible
		/// one-dimensional <see cref="SketchItem"/> array, starting at the beginning
		/// of the array using the default utility function.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="SketchItem"/> array that
		/// is the destination of the elements copied from the
		/// <see cref="SketchItemList"/>. The array must have zero-based indexing.
		/// </param>
		public void CopyTo(SketchItem[] array)
		{
			((ICollection)this).CopyTo(array, 0);
		}

		/// <summary>
		/// Copies the entire <see cref="SketchItemList"/> to a compatible
		/// one-dimensional <see cref="SketchItem"/> array, starting at the specified index
		/// of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="SketchItem"/> array that is
		/// the destination of the elements copied from the <see cref="SketchItemList"/>.
		/// The array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <i>array</i> at which copying
		/// begins.</param>
		public void CopyTo(SketchItem[] array,
											 int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Copies the entire <see cref="SketchItemList"/> to a compatible one-dimensional
		/// <see cref="Array"/>, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the
		/// destination of the elements copied from the <see cref="SketchItemList"/>.
		/// The array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <i>array</i> at which
		/// copying begins.</param>
		/// <exception cref="ArgumentNullException"><i>array</i> is null.</exception>
		/// <exception cref="ArgumentException"><i>array</i> is multidimensional.-or-
		/// <i>arrayIndex</i> is equal to or greater than the length of <i>array</i>.
		/// -or-The number of elements in the source <see cref="SketchItemList"/> is
		/// greater than the number of elements that the destination <i>array</i>
		/// can contain.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException"><i>arrayIndex</i> is less
		/// than zero.</exception>
		void ICollection.CopyTo(Array array,
														int arrayIndex)
		{
			_data.CheckTargetArray(array, arrayIndex);
			// The cast lets the array be any compatible Array, not only SketchItem[].
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}

		/// <summary>
		/// Returns a <see cref="ISketchItemEnumerator"/> that can iterate through the
		/// <see cref="SketchItemList"/>.
		/// </summary>
		/// <returns>A <see cref="ISketchItemEnumerator"/> for the entire
		/// <see cref="SketchItemList"/>.</returns>
		/// <seealso cref="ISketchItemEnumerator"/>
		public ISketchItemEnumerator GetEnumerator()
		{
			return new Enumerator(_data);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}


		/// <summary>
		/// Searches for the specified <see cref="SketchItem"/> and returns the zero-based
		/// index of the first occurrence within the entire <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="value">The <see cref="SketchItem"/> to locate in the
		/// <see cref="SketchItemList"/>. The value can be null.</param>
		/// <returns>The zero-based index of the first occurrence of <i>value</i>
		/// within the entire <see cref="SketchItemList"/>, if found; otherwise, -1.
		/// </returns>
		public int IndexOf(SketchItem value)
		{
			int count = _data.Count;
			SketchItem[] data = this._data.Items;

			if (value == null)
			{
				for (int i = 0; i < count; ++i)
				{
					if (data[i] == null)
						return i;
				}
			}
			else
			{
				for (int i = 0; i < count; ++i)
				{
					// Matching is by reference only. Two items with equal content count as
					// different.
					if (value == data[i])
						return i;
				}
			}

			return -1;
		}

		int IList.IndexOf(object value)
		{
			return IndexOf((SketchItem)value);
		}

		/// <summary>
		/// Inserts an element into the <see cref="SketchItemList"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <i>value</i> should be inserted.
		/// </param>
		/// <param name="value">The <see cref="SketchItem"/> to insert.</param>
		/// <exception cref="NotSupportedException">The <see cref="SketchItemList"/> is
		/// read only.-or-The <see cref="SketchItemList"/> is unique and
		/// <i>value</i> already exists in the collection.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-
		/// <i>index</i> is greater than <see cref="Count"/>.</exception>
		public virtual void Insert(int index,
															 SketchItem value)
		{
			int count = _data.Count;

			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",
																									index,
																									"Argument cannot be negative.");
			} // if
			else if (index > count)
			{
				throw new BaseArgumentOutOfRangeException("index",
																									index,
																									"Argument cannot exceed Count.");
			} // else if

			if (_data.IsUnique)
				AssertUnique(value);

			// Growth comes before the shift, because the shift writes one slot past the current
			// count.
			if (count == _data.Items.Length)
				_data.EnsureCapacity(count + 1);

			if (index < count)
			{
				Array.Copy(_data.Items,
									 index,
									 _data.Items,
									 index + 1,
									 count - index);
			} // if

			_data.Items[index] = value;
			_data.Count++;
		}

		void IList.Insert(int index,
											object value)
		{
			Insert(index, (SketchItem)value);
		}

		/// <summary>
		/// Returns a read-only wrapper for the specified <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="collection">The <see cref="SketchItemList"/> to wrap.</param>
		/// <returns>A read-only wrapper around <i>collection</i>.</returns>
		public static SketchItemList ReadOnly(SketchItemList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			} // if

			return new ReadOnlySketchItemList(collection._data);
		}

		/// <summary>
		/// Removes the first occurrence of a <see cref="SketchItem"/> from the
		/// <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="value">The <see cref="SketchItem"/> to remove from the
		/// <see cref="SketchItemList"/>. The value can be null.</param>
		/// <remarks>
		/// If an element with the specified value does not exist in the collection, the
		/// collection is unchanged.
		/// </remarks>
		public void Remove(SketchItem value)
		{
			int index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value)
		{
			Remove((SketchItem)value);
		}

		/// <summary>
		/// Removes the element at the specified index of the <see cref="SketchItemList"/>.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-
		/// <i>index</i> is equal to or greater than <see cref="Count"/>.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The <see cref="SketchItemList"/> is read only.
		/// </exception>
		public virtual void RemoveAt(int index)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",
																									index,
																									"Argument cannot be negative.");
			} // if
			else if (index >= _data.Count)
			{
				throw new BaseArgumentOutOfRangeException("index",
																									index,
																									"Argument must be less than Count.");
			} // else if

			// Count drops first, so it becomes the index of the last slot, which is then cleared
			// after the shift.
			int count = --_data.Count;
			SketchItem[] data = _data.Items;
			if (index < count)
			{
				Array.Copy(data, index + 1, data, index, count - index);
			} // if

			data[count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements
		/// to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-
		/// <i>count</i> is less than zero.</exception>
		/// <exception cref="ArgumentException"><i>index</i> and <i>count</i> do not
		/// denote a valid range of elements in the <see cref="SketchItemList"/>.</exception>
		/// <exception cref="NotSupportedException">The <see cref="SketchItemList"/>
		/// is read only.</exception>
		public virtual void RemoveRange(int index,
																		int count)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",
																									index,
																									"Argument cannot be negative.");
			} // if
			else if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count",
																									count,
																									"Argument cannot be negative.");
			} // else if
			else if (index + count > _data.Count)
			{
				throw new BaseArgumentException(
					"Arguments denote invalid range of elements.");
			} // else if

			if (count == 0)
				return;

			// The tail after the removed block is moved down, and the vacated trailing slots are
			// cleared. For example, with Count 10, index 2 and count 3, 5 items move from 5 to 2,
			// then slots 7 to 9 are cleared.
			_data.Count -= count;
			if (index < _data.Count)
			{
				Array.Copy(_data.Items,
									 index + count,
									 _data.Items,
									 index,
									 _data.Count - index);
			} // if
			Array.Clear(_data.Items, _data.Count, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the <see cref="SketchItemList"/>.
		/// </summary>
		/// <exception cref="NotSupportedException">
		/// The <see cref="SketchItemList"/> is read only.
		/// </exception>
		public virtual void Reverse()
		{
			if (_data.Count > 1)
				Array.Reverse(_data.Items, 0, _data.Count);
		}

		/// <summary>
		/// Reverses the order of a range of elements in the <see cref="SketchItemList"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		/// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-
		/// <i>count</i> is less than zero.</exception>
		/// <exception cref="ArgumentException"><i>index</i> and <i>count</i> do not denote a
		/// valid range of elements in the <see cref="SketchItemList"/>.</exception>
		/// <exception cref="NotSupportedException">
		/// The <see cref="SketchItemList"/> is read only.
		/// </exception>
		public virtual void Reverse(int index,
																int count)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",
																									index,
																									"Argument cannot be negative.");
			} // if
			else if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count",
																									count,
																									"Argument cannot be negative.");
			} // else if
			else if (index + count > _data.Count)
			{
				throw new BaseArgumentException(
					"Arguments denote invalid range of elements.");
			} // else if

			if ((count > 1) &&
					(_data.Count > 1))
			{
				Array.Reverse(_data.Items, index, count);
			} // if
		}

		/// <summary>
		/// Sorts the elements in the <see cref="SketchItemList"/>.
		/// </summary>
		public virtual void Sort()
		{
			if (_data.Count > 1)
				Array.Sort(_data.Items, 0, _data.Count);
		}

		/// <summary>
		/// Sorts the elements in the <see cref="SketchItemList"/> using the specified comparer.
		/// </summary>
		/// <param name="comparer">The <see cref="IComparer"/> to use when comparing elements.
		/// -or- null to use the <see cref="Comparer" />.<see cref="Comparer.Default"/></param>
		/// <exception cref="InvalidOperationException"><i>comparer</i> is null, and one or more
		/// elements in the <see cref="SketchItemList"/> do not implement the
		/// <see cref="IComparable" /> interface.</exception>
		/// <exception cref="ArgumentException"><i>comparer</i> is not null, and one or more
		/// elements in the <see cref="SketchItemList"/> cannot be compared based on the
		/// specified <i>comparer</i>.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The <see cref="SketchItemList"/> is read only.
		/// </exception>
		public virtual void Sort(IComparer comparer)
		{
			if (_data.Count > 1)
				Array.Sort(_data.Items, 0, _data.Count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in a <see cref="SketchItemList"/>
		/// using the specified comparer.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The length of the range to sort.</param>
		/// <param name="comparer">The <see cref="IComparer"/> to use when comparing elements.
		/// -or- null to use the <see cref="Comparer" />.<see cref="Comparer.Default"/></param>
		/// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-
		/// <i>count</i> is less than zero.</exception>
		/// <exception cref="InvalidOperationException"><i>comparer</i> is null, and one or more
		/// elements in the <see cref="SketchItemList"/> do not implement the
		/// <see cref="IComparable" /> interface.</exception>
		/// <exception cref="ArgumentException"><i>index</i> and <i>count</i> do not denote
		/// a valid range of elements in the <see cref="SketchItemList"/>-or-<i>comparer</i>
		/// is not null, and one or more elements in the <see cref="SketchItemList"/> cannot
		/// be compared based on the specified <i>comparer</i>.</exception>
		/// <exception cref="NotSupportedException">
		/// The <see cref="SketchItemList"/> is read only.
		/// </exception>
		public virtual void Sort(int index,
														 int count,
														 IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",
																									index,
																									"Argument cannot be negative.");
			} // if
			else if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count",
																									count,
																									"Argument cannot be negative.");
			} // else if
			else if (index + count > _data.Count)
			{
				throw new BaseArgumentException(
					"Arguments denote invalid range of elements.");
			} // else if

			if ((count > 1) &&
					(_data.Count > 1))
			{
				Array.Sort(_data.Items, index, count, comparer);
			} // if
		}

		/// <summary>
		/// Copies the elements of the <see cref="SketchItemList"/> to a new
		/// <see cref="SketchItem"/> array.
		/// </summary>
		/// <returns>A <see cref="SketchItem"/> array containing copies of the
		/// elements of the <see cref="SketchItemList"/>.
		/// </returns>
		public SketchItem[] ToArray()
		{
			SketchItem[] array = new SketchItem[_data.Count];
			Array.Copy(_data.Items, array, _data.Count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the
		/// <see cref="SketchItemList"/>.
		/// </summary>
		/// <remarks>
		/// The main purpose of this method is to de-allocate memory.
		/// </remarks>
		/// <exception cref="NotSupportedException">
		/// The <see cref="SketchItemList"/> is read only.
		/// </exception>
		public virtual void TrimToSize()
		{
			_data.SetCapacity(_data.Count);
		}
		#endregion
		#region helpers
		private void Insert(int index,
												SketchItem[] array,
												int count)
		{
			// Bulk append used by the constructors and AddRange. Each of the first count entries
			// is checked for uniqueness against the list and the entries before it, and only
			// those are copied.
			if (count == 0)
				return;

			if (_data.IsUnique)
			{
				for (int i = 0; i < count; ++i)
				{
					AssertUnique(array[i]);
					for (int j = 0; j < i; ++j)
					{
						if (array[j] == array[i])
							throw new BaseNotSupportedException(
								"Unique collections cannot contain duplicate elements.");
					}
				}
			} // if

			// The list grows once to fit the whole block, rather than once per item.
			if (_data.Count + count > _data.Items.Length)
				_data.EnsureCapacity(_data.Count + count);

			Array.Copy(array, 0, _data.Items, _data.Count, count);

			_data.Count += count;
		}

		private void AssertUnique()
		{
			SketchItem[] data = this._data.Items;
			// An item is a duplicate when its first occurrence lies before its own index. Index 0
			// never needs checking.
			for (int i = _data.Count - 1; i > 0; --i)
			{
				if (IndexOf(data[i]) < i)
				{
					throw new InvalidOperationException(
						"Collection cannot contain duplicate elements.");
				} // if
			}
		}

		private void AssertUnique(SketchItem value)
		{
			if (IndexOf(value) >= 0)
			{
				throw new BaseNotSupportedException(
					"Unique collections cannot contain duplicate elements.");
			} // if
		}

		private void AssertUnique(SketchItem value,
															int index)
		{
			int foundIndex = IndexOf(value);
			if ((foundIndex >= 0) &&
					(foundIndex != index))
			{
				throw new BaseNotSupportedException(
					"Unique collections cannot contain duplicate elements.");
			} // if
		}
		#endregion
	}
}
