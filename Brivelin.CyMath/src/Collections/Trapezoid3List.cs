using System;
using System.Collections;
using NineRays.Obfuscator;
using Brivelin.CyMath.Geo3D;
using CyU = Brivelin.PrilaZo;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A strongly-typed collection of <see cref="Trapezoid3"/> objects.
	/// </summary>
	[Serializable()]
	[NotObfuscate()]
	public class Trapezoid3List : ITrapezoid3List, ITrapezoid3Collection, IList, ICollection, IEnumerable, ICloneable
	{
		[NotObfuscate()] private readonly Data	_data;

		/// <summary>
		/// Shares the given Data rather than copying it. ReadOnlyList relies on this to act as a
		/// live view.
		/// </summary>
		private Trapezoid3List(Data data) {
			this._data = data;
		}

		/// <summary>
		/// Initializes a new instance of the Trapezoid3List class that is empty and has the default initial capacity.
		/// </summary>
		public Trapezoid3List() {
			this._data	= new Data();
			this._data.Items	= new Trapezoid3[Data.DefaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the Trapezoid3List class that is empty and has the specified initial capacity.
		/// </summary>
		/// <param name="capacity">
		/// The number of elements that the new list can initially store.
		/// </param>
		public Trapezoid3List(int capacity) {
			if (capacity < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}

			this._data	= new Data();
			this._data.Items	= new Trapezoid3[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the Trapezoid3List class that contains elements copied from the specified list.
		/// </summary>
		/// <param name="collection">The <see cref="Trapezoid3List"/> whose elements are copied to the new list.</param>
		public Trapezoid3List(Trapezoid3List collection) {
			if (collection == null) {
				throw new CyU.BaseArgumentNullException("collection");
			}

			this._data	= new Data();
			this._data.Items	= new Trapezoid3[collection.Count];
			// Passes the source's backing array with its Count, so unused capacity slots in the
			// source are never copied. The new list is not unique, so no duplicate check runs
			// here.
			this.AddRange(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Initializes a new instance of the Trapezoid3List class that contains elements copied from the specified array.
		/// </summary>
		/// <param name="array">The <see cref="Trapezoid3"/> array whose elements are copied to the new list.</param>
		public Trapezoid3List(Trapezoid3[] array) {
			if (array == null) {
				throw new CyU.BaseArgumentNullException("array");
			}

			this._data	= new Data();
			this._data.Items	= new Trapezoid3[array.Length];
			this.AddRange(array, array.Length);
		}

		/// <summary>
		/// <para>
		/// Gets or sets the number of elements that the Trapezoid3List can contain.
		/// </para>
		/// </summary>
		/// <value>
		/// <para>
		/// The number of elements that the Trapezoid3List can contain.
		/// </para>
		/// </value>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <para>
		/// Value cannot be negative.
		/// </para>
		/// <para>- or -</para>
		/// <para>
		/// Value cannot be less than <see cref="Count"/>.
		/// </para>
		/// </exception>
		public virtual int Capacity {
			get {
				return this._data.Items.Length;
			}
			set {
				// A value below Count would drop live elements during the copy, so it is rejected.
				// Setting it to 0 on an empty list still yields DefaultCapacity slots.
				if (value < this._data.Count) {
					throw new CyU.BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				}
				this._data.SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets the number of elements actually contained in the Trapezoid3List.
		/// </summary>
		/// <value>
		/// The number of elements actually contained in the Trapezoid3List.
		/// </value>
		public int Count {
			get {
				return this._data.Count;
			}
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see <see cref="IList.IsFixedSize"/>.
		/// </para>
		/// </summary>
		public virtual bool IsFixedSize {
			get {
				return false;
			}
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see <see cref="IList.IsReadOnly"/>.
		/// </para>
		/// </summary>
		public virtual bool IsReadOnly {
			get {
				return false;
			}
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see <see cref="ICollection.IsSynchronized"/>.
		/// </para>
		/// </summary>
		public bool IsSynchronized {
			get {
				return false;
			}
		}

		/// <summary>
		/// <para>Gets or sets a value indicating whether the <see cref="Trapezoid3List"/>
		/// contains only unique elements. The default is <see langword="false"/>.</para>
		/// </summary>
		/// <value>
		/// <para><see langword="true"/> if the Trapezoid3List contains
		/// only unique elements; otherwise <see langword="false"/>.</para>
		/// </value>
		/// <exception cref="InvalidOperationException">
		/// The current list contains duplicate elements because the
		/// Trapezoid3List contains duplicate elements.
		/// </exception>
		public virtual bool IsUnique {
			get {
				return this._data.IsUnique;
			}
			set {
				if (value == this._data.IsUnique) {
					return;
				}

				if (value == true) {
					// Existing contents are verified before the flag is set, so a failed check
					// leaves IsUnique false.
					this.InsureUnique();
				}

				this._data.IsUnique	= value;
			}
		}

		/// <summary>
		/// <para>
		/// Gets or sets the element at the specified index.
		/// </para>
		/// </summary>
		/// <param name="index">
		/// <para>
		/// The zero-based index of the element to get or set.
		/// </para>
		/// </param>
		/// <value>
		/// <para>
		/// The element at the specified index.
		/// </para>
		/// </value>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <para>Index is less than zero.</para>
		/// <para>- or -</para>
		/// <para>
		/// Index is equal to or greater than <see cref="Count"/>.
		/// </para>
		/// </exception>
		/// <exception cref="CyU.BaseNotSupportedException">
		/// <para>
		/// The current list contains duplicate elements and the value
		/// being assigned is a duplicate element because the
		/// Trapezoid3List contains duplicate elements.
		/// </para>
		/// </exception>
		public virtual Trapezoid3 this[int index] {
			get {
				if (index < 0) {
					throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if (index >= this._data.Count) {
					throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				return this._data.Items[index];
			}
			set {
				if (index < 0) {
					throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if (index >= this._data.Count) {
					throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				if (this._data.IsUnique) {
					this.InsureUnique(value, index);
				}
				this._data.Items[index]	= value;
			}
		}

		/// <summary>
		/// <para>For a description of this member, see <see cref="IList.this"/>.</para>
		/// </summary>
		/// <param name="index">
		/// <para>
		/// The zero-based index of the element to get or set.
		/// </para>
		/// </param>
		object IList.this[int index] {
			get {
				return this[index];
			}
			set {
				// A value that is not a Trapezoid3 throws from the cast before any index checks
				// run.
				this[index] = (Trapezoid3)value;
			}
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see <see cref="ICollection.SyncRoot"/>.
		/// </para>
		/// </summary>
		public object SyncRoot {
			get {
				// The shared Data object serves as the sync root, so a read-only wrapper and its
				// source lock on the same object.
				return this._data;
			}
		}

		/// <summary>
		/// Get total area of the trapezoid list
		/// </summary>
		public double Area {
			get {
				// An empty list sums to 0.
				double r = 0;
				// A null element makes this throw when its Area is read, because nulls are
				// permitted in the list.
				foreach (Trapezoid3 t in this) {
					r += t.Area;
				}
				return r;
			}
		}

		/// <summary>
		/// Adds an object to the end of the Trapezoid3List.
		/// </summary>
		/// <param name="value">
		/// The Trapezoid3 to be added to the end of the Trapezoid3List.
		/// The value can be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// The Trapezoid3List index at which the value has been added.
		/// </returns>
		/// <exception cref="CyU.BaseNotSupportedException">
		/// The current list contains duplicate elements and the value
		/// being assigned is a duplicate element because the
		/// Trapezoid3List contains duplicate elements.
		/// </exception>
		public virtual int Add(Trapezoid3 value) {
			if (this._data.IsUnique) {
				// The duplicate check runs before any growth or write, so a rejected value changes
				// nothing.
				this.InsureUnique(value);
			}

			int	count	= this._data.Count;
			if (count	== this._data.Items.Length) {
				this._data.EnsureCapacity(count + 1);
			}
			this._data.Items[count]	= value;
			// Post-increment returns the old Count, which is the index the value was just written
			// to.
			return this._data.Count++;
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see <see cref="IList.Add"/>.
		/// </para>
		/// </summary>
		/// <param name="value">
		/// <para>
		/// The <see cref="Object"/> to be added to the end of the Trapezoid3List.
		/// The value can be <see langword="null"/>.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		/// The Trapezoid3List index at which the <paramref name="value"/> has been added.
		/// </para>
		/// </returns>
		int IList.Add(object value) {
			return this.Add((Trapezoid3)value);
		}

		/// <summary>
		/// Adds the elements of a Trapezoid3List to the end of the Trapezoid3List.
		/// </summary>
		/// <param name="collection">
		/// The Trapezoid3List whose elements should be added to the end of the Trapezoid3List.
		/// The collection itself cannot be <see langword="null"/>,
		/// but it can contain elements that are <see langword="null"/>.
		/// </param>
		/// <exception cref="CyU.BaseArgumentNullException">
		/// <paramref name="collection"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="CyU.BaseNotSupportedException">
		/// The current list contains duplicate elements and an element has to be added
		/// from the Trapezoid3List and it is a duplicate element because
		/// the Trapezoid3List contains duplicate elements.
		/// </exception>
		public virtual void AddRange(Trapezoid3List collection) {
			if (collection == null) {
				throw new CyU.BaseArgumentNullException("collection");
			}

			this.AddRange(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Adds the elements of a Trapezoid3 array to the end of the Trapezoid3List.
		/// </summary>
		/// <param name="array">
		/// The Trapezoid3 array whose elements should be added to the end of the Trapezoid3List.
		/// The array cannot be <see langword="null"/>, but it can contain elements
		/// that are <see langword="null"/>.
		/// </param>
		/// <exception cref="CyU.BaseArgumentNullException">
		/// <paramref name="array"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="CyU.BaseNotSupportedException">
		/// The current list contains duplicate elements and an element has to be added
		/// from the Trapezoid3List and it is a duplicate element because
		/// the Trapezoid3List contains duplicate elements.
		/// </exception>
		public virtual void AddRange(Trapezoid3[] array) {
			if (array == null) {
				throw new CyU.BaseArgumentNullException("array");
			}

			this.AddRange(array, array.Length);
		}

		/// <summary>
		/// Searches a range of elements in a sorted Trapezoid3List for an element using the
		/// specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <param name="value">
		/// The Trapezoid3 to locate. The value can be <see langword="null"/>.
		/// </param>
		/// <param name="comparer">
		/// The <see cref="IComparer"/> implementation to use when comparing elements, or
		/// <see langword="null"/> to use the default comparer that is the
		/// <see cref="IComparable"/> implementation of each element.
		/// </param>
		/// <returns>
		/// The zero-based index of <paramref name="value"/> in the sorted Trapezoid3List, if
		/// <paramref name="value"/> is found; otherwise, a negative number that is the bitwise complement of
		/// the index of the next element that is larger than <paramref name="value"/> or, if there is no
		/// larger element, the bitwise complement of <see cref="Count"/>.
		/// </returns>
		/// <exception cref="InvalidOperationException">
		/// <paramref name="comparer"/> is <see langword="null"/>, and the default comparer cannot
		/// find an implementation of the <see cref="IComparable"/> interface for type Trapezoid3.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <paramref name="comparer"/> is <see langword="null"/> and <paramref name="value"/> is
		/// not of type Trapezoid3.
		/// </exception>
		public int BinarySearch(Trapezoid3 value, IComparer comparer) {
			// Searches only the live elements. The result is meaningful only if those elements are
			// sorted with the same comparer.
			return Array.BinarySearch(this._data.Items, 0, this._data.Count, value, comparer);
		}

		/// <summary>
		/// Searches a range of elements in a sorted Trapezoid3List for an element using the
		/// specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <param name="index">
		/// The zero-based index of the range to search.
		/// </param>
		/// <param name="count">
		/// The length of the range to search.
		/// </param>
		/// <param name="value">
		/// The Trapezoid3 to locate. The value can be <see langword="null"/>.
		/// </param>
		/// <param name="comparer">
		/// The <see cref="IComparer"/> implementation to use when comparing elements, or
		/// <see langword="null"/> to use the default comparer that is the
		/// <see cref="IComparable"/> implementation of each element.
		/// </param>
		/// <returns>
		/// The zero-based index of <paramref name="value"/> in the sorted Trapezoid3List, if
		/// <paramref name="value"/> is found; otherwise, a negative number that is the bitwise complement of
		/// the index of the next element that is larger than <paramref name="value"/> or, if there is no
		/// larger element, the bitwise complement of <see cref="Count"/>.
		/// </returns>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <para><paramref name="index"/> is less than zero.</para>
		/// <para>- or -</para>
		/// <para><paramref name="count"/> is less than zero.</para>
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// <paramref name="index"/> and <paramref name="count"/> do not denote a valid range of
		/// elements in the Trapezoid3List.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// <paramref name="comparer"/> is <see langword="null"/>, and the default comparer cannot
		/// find an implementation of the <see cref="IComparable"/> interface for type Trapezoid3.
		/// </exception>
		public int BinarySearch(int index, int count, Trapezoid3 value, IComparer comparer) {
			if (index < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			// Together with the non-negative checks, this keeps the range inside the live
			// elements, never in unused capacity.
			if (index + count > this._data.Count) {
				throw new CyU.BaseArgumentException("Arguments denote invalid range of elements.");
			}

			return Array.BinarySearch(this._data.Items, index, count, value, comparer);
		}

		/// <summary>
		/// Removes all elements from the Trapezoid3List.
		/// </summary>
		public virtual void Clear() {
			if (this._data.Count	== 0) {
				return;
			}
			// Clears the references so removed elements are not held by the backing array.
			// Capacity is kept.
			Array.Clear(this._data.Items, 0, this._data.Count);
			this._data.Count	= 0;
		}

		/// <summary>
		/// Creates a shallow copy of the Trapezoid3List.
		/// </summary>
		/// <returns>A new Trapezoid3List with a shallow copy of the collection data.</returns>
		public virtual object Clone() {
			Trapezoid3List	clone	= new Trapezoid3List(this._data.Count);
			// Shallow copy: the clone shares the Trapezoid3 references but has its own backing
			// array, sized exactly to Count.
			Array.Copy(this._data.Items, 0, clone._data.Items, 0, this._data.Count);
			clone._data.Count		= this._data.Count;
			clone._data.IsUnique	= this._data.IsUnique;
			return clone;
		}

		/// <summary>
		/// Determines whether a given Trapezoid3 is in the Trapezoid3List.
		/// </summary>
		/// <param name="value">
		/// The Trapezoid3 to check for. The value can be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// Returns <see langword="true"/> if <paramref name="value"/> is found in the Trapezoid3List;
		/// otherwise, returns <see langword="false"/>.
		/// </returns>
		public bool Contains(Trapezoid3 value) {
			return this.IndexOf(value)	>= 0;
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see
		/// <see cref="IList.Contains"/>.
		/// </para>
		/// </summary>
		/// <param name="value">
		/// <para>
		/// The object to locate in the Trapezoid3List.
		/// The value can be <see langword="null"/>.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		/// <see langword="true"/> if the <paramref name="value"/> is found
		/// in the Trapezoid3List; otherwise, <see langword="false"/>.
		/// </para>
		/// </returns>
		bool IList.Contains(object value) {
			return this.Contains((Trapezoid3)value);
		}

		/// <summary>
		/// Creates a new Trapezoid3List containing clones of the elements in the Trapezoid3List.
		/// </summary>
		/// <returns>
		/// A new Trapezoid3List containing a copy of each element in the Trapezoid3List.
		/// </returns>
		public Trapezoid3List Copy() {
			int	count	= this._data.Count;
			// With Count 0 the constructor allocates a zero-length backing array, and the first
			// Add then grows it to DefaultCapacity.
			Trapezoid3List	clone	= new Trapezoid3List(count);
			Trapezoid3[]	src		= this._data.Items;
			Trapezoid3[]	dest	= clone._data.Items;

			for (int i = 0; i < count; ++i) {
				if (src[i] != null) {
					// Null entries stay null. Every other element is cloned, so the copy does not
					// share Trapezoid3 instances with this list. IsUnique is not carried over,
					// unlike in Clone.
					dest[i]	= (Trapezoid3)src[i].Clone();
				}
			}
			clone._data.Count		= count;
			return clone;
		}

		/// <summary>
		/// Copies the entire Trapezoid3List to a one-dimensional Trapezoid3 array.
		/// </summary>
		/// <param name="array">
		/// The one-dimensional Trapezoid3 array to copy to.
		/// </param>
		/// <exception cref="CyU.BaseArgumentNullException">
		/// <paramref name="array"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// <paramref name="array"/> is multidimensional.
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// The number of elements in the source Trapezoid3List is
		/// greater than the number of elements that the destination <paramref name="array"/> can contain.
		/// </exception>
		public void CopyTo(Trapezoid3[] array) {
			((ICollection)this).CopyTo(array, 0);
		}

		/// <summary>
		/// Copies the entire Trapezoid3List to a one-dimensional Trapezoid3 array, starting at the
		/// specified index of the target array.
		/// </summary>
		/// <param name="array">
		/// The one-dimensional Trapezoid3 array to copy to.
		/// </param>
		/// <param name="arrayIndex">
		/// The zero-based index in <paramref name="array"/> at which copying begins.
		/// </param>
		/// <exception cref="CyU.BaseArgumentNullException">
		/// <paramref name="array"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// <paramref name="array"/> is multidimensional.
		/// </exception>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <paramref name="arrayIndex"/> is less than zero.
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// <paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>.
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// The number of elements in the source Trapezoid3List is
		/// greater than the available space from <paramref name="arrayIndex"/> to the end of the
		/// destination <paramref name="array"/>.
		/// </exception>
		public void CopyTo(Trapezoid3[] array, int arrayIndex) {
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see <see cref="ICollection.CopyTo"/>.
		/// </para>
		/// </summary>
		void ICollection.CopyTo(Array array, int arrayIndex) {
			this._data.CheckTargetArray(array, arrayIndex);
			Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the Trapezoid3List.
		/// </summary>
		/// <returns>An <see cref="ITrapezoid3Enumerator"/> for the entire Trapezoid3List.</returns>
		public ITrapezoid3Enumerator GetEnumerator() {
			return new Enumerator(this._data);
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see <see cref="IEnumerable.GetEnumerator"/>.
		/// </para>
		/// </summary>
		/// <returns>
		/// <para>
		/// An <see cref="IEnumerator"/> for the entire Trapezoid3List.
		/// </para>
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator() {
			return (IEnumerator)this.GetEnumerator();
		}

		/// <summary>
		/// Searches for the specified Trapezoid3 and returns the index of the first
		/// occurrence within the entire Trapezoid3List.
		/// </summary>
		/// <param name="value">
		/// The Trapezoid3 to locate in the Trapezoid3List.
		/// The value can be <see langword="null"/>.
		/// </param>
		/// <returns>
		/// The zero-based index of the first occurrence of <paramref name="value"/>
		/// within the entire Trapezoid3List, if found; otherwise, -1.
		/// </returns>
		public int IndexOf(Trapezoid3 value) {
			int	count	= this._data.Count;
			Trapezoid3[]	items	= this._data.Items;
			if (value == null) {
				for (int i = 0; i < count; ++i) {
					// Null is searched for separately so that a null entry can be found, and so
					// the list can hold at most one null when IsUnique is set.
					if (items[i] == null) {
						return i;
					}
				}
				return -1;
			}
			else {
				for (int i = 0; i < count; ++i) {
					// Equality is by reference only, so two distinct Trapezoid3 objects with equal
					// geometry are not duplicates, and uniqueness checks treat them as different
					// elements.
					if ((object)value == (object)items[i]) {
						return i;
					}
				}
				return -1;
			}
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see <see cref="IList.IndexOf"/>.
		/// </para>
		/// </summary>
		/// <param name="value">
		/// <para>
		/// The object to locate in the Trapezoid3List.
		/// The value can be <see langword="null"/>.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		/// The index of <paramref name="value"/> if found in the list; otherwise, -1.
		/// </para>
		/// </returns>
		int IList.IndexOf(object value) {
			return this.IndexOf((Trapezoid3)value);
		}

		/// <summary>
		/// Inserts an element into the Trapezoid3List at the specified index.
		/// </summary>
		/// <param name="index">
		/// The zero-based index at which <paramref name="value"/> should be inserted.
		/// </param>
		/// <param name="value">
		/// The Trapezoid3 to insert. The value can be <see langword="null"/>.
		/// </param>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <para><paramref name="index"/> is less than zero.</para>
		/// <para>- or -</para>
		/// <para><paramref name="index"/> is greater than <see cref="Count"/>.</para>
		/// </exception>
		/// <exception cref="CyU.BaseNotSupportedException">
		/// The current list contains duplicate elements and the value
		/// being assigned is a duplicate element because the
		/// Trapezoid3List contains duplicate elements.
		/// </exception>
		public virtual void Insert(int index, Trapezoid3 value) {
			int	count	= this._data.Count;
			if (index < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index > count) {
				throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			}
			if (this._data.IsUnique) {
				// Checked before any shifting, so a rejected duplicate leaves the list unchanged.
				this.InsureUnique(value);
			}

			if (count	== this._data.Items.Length) {
				this._data.EnsureCapacity(count + 1);
			}
			// Inserting at index equal to Count appends, with nothing to shift.
			if (index < count) {
				// Opens a gap by shifting index through Count minus 1 right by one. Capacity has
				// already been grown, so slot Count exists.
				Array.Copy(this._data.Items, index, this._data.Items, index + 1, count - index);
			}
			this._data.Items[index]	= value;
			this._data.Count++;
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see
		/// <see cref="IList.Insert"/>.
		/// </para>
		/// </summary>
		/// <param name="index">
		/// <para>
		/// The zero-based index at which <paramref name="value"/> should be inserted.
		/// </para>
		/// </param>
		/// <param name="value">
		/// <para>
		/// The <see cref="Object"/> to insert. The value can be <see langword="null"/>.
		/// </para>
		/// </param>
		void IList.Insert(int index, object value) {
			this.Insert(index, (Trapezoid3)value);
		}

		/// <summary>
		/// Returns a read-only <see cref="Trapezoid3List"/> wrapper for the
		/// specified list.
		/// </summary>
		/// <param name="collection">Trapezoid3List to create a read-only wrapper around.</param>
		/// <returns>
		/// A read-only <see cref="Trapezoid3List"/> wrapper around
		/// <paramref name="collection"/>.
		/// </returns>
		/// <exception cref="CyU.BaseArgumentNullException">
		/// <paramref name="collection"/> is <see langword="null"/>.
		/// </exception>
		public static Trapezoid3List ReadOnly(Trapezoid3List collection) {
			if (collection == null) {
				throw new CyU.BaseArgumentNullException("collection");
			}

			// The wrapper shares the same Data instance, so changes made through the original list
			// are visible through the read-only view.
			return new ReadOnlyList(collection._data);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the Trapezoid3List.
		/// </summary>
		/// <param name="value">
		/// The Trapezoid3 to remove from the Trapezoid3List.
		/// The value can be <see langword="null"/>.
		/// </param>
		public void Remove(Trapezoid3 value) {
			int	index	= this.IndexOf(value);
			if (index >= 0) {
				this.RemoveAt(index);
			}
		}

		/// <summary>
		/// <para>
		/// For a description of this member, see
		/// <see cref="IList.Remove"/>.
		/// </para>
		/// </summary>
		/// <param name="value">
		/// <para>
		/// The <see cref="Object"/> to remove from the Trapezoid3List.
		/// The value can be <see langword="null"/>.
		/// </para>
		/// </param>
		void IList.Remove(object value) {
			this.Remove((Trapezoid3)value);
		}

		/// <summary>
		/// Removes the element at the specified index of the Trapezoid3List.
		/// </summary>
		/// <param name="index">
		/// <para>
		/// The zero-based index of the element to remove.
		/// </para>
		/// </param>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <para>Index is less than zero.</para>
		/// <para>- or -</para>
		/// <para>
		/// Index is equal to or greater than <see cref="Count"/>.
		/// </para>
		/// </exception>
		public virtual void RemoveAt(int index) {
			if (index < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index >= this._data.Count) {
				throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}

			// Count is decremented first, so it now indexes the last used slot. That slot is
			// nulled after the shift so the backing array holds no stale reference.
			int	count	= --this._data.Count;
			Trapezoid3[]	items	= this._data.Items;
			if (index < count) {
				// Shifts the tail left by one. Removing index 1 from 5 items copies indexes 2 to 4
				// down into 1 to 3.
				Array.Copy(items, index + 1, items, index, count - index);
			}
			items[count]	= null;
		}

		/// <summary>
		/// Removes a range of elements from the Trapezoid3List.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <para><paramref name="index"/> is less than zero.</para>
		/// <para>- or -</para>
		/// <para><paramref name="count"/> is less than zero.</para>
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// <paramref name="index"/> and <paramref name="count"/> do not denote a valid range
		/// of elements in the Trapezoid3List.
		/// </exception>
		public virtual void RemoveRange(int index, int count) {
			if (index < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this._data.Count) {
				throw new CyU.BaseArgumentException("Arguments denote invalid range of elements.");
			}

			if (count == 0) {
				return;
			}

			// Count already excludes the removed range here. With 10 items, index 2 and count 3,
			// Count becomes 7, indexes 5 to 9 move to 2 to 6, and slots 7 to 9 are cleared.
			this._data.Count	-= count;
			if (index < this._data.Count) {
				Array.Copy(this._data.Items, index + count, this._data.Items, index, this._data.Count - index);
			}
			// Clears the vacated tail so that removed elements are no longer referenced by the
			// backing array.
			Array.Clear(this._data.Items, this._data.Count, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the Trapezoid3List.
		/// </summary>
		public virtual void Reverse() {
			if (this._data.Count	> 1) {
				Array.Reverse(this._data.Items, 0, this._data.Count);
			}
		}

		/// <summary>
		/// Reverses the order of the elements in the specified range.
		/// </summary>
		/// <param name="index">
		/// The zero-based starting index of the range to reverse.
		/// </param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <para><paramref name="index"/> is less than zero.</para>
		/// <para>- or -</para>
		/// <para><paramref name="count"/> is less than zero.</para>
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// <paramref name="index"/> and <paramref name="count"/> do not denote a valid range
		/// of elements in the Trapezoid3List.
		/// </exception>
		public virtual void Reverse(int index, int count) {
			if (index < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this._data.Count) {
				throw new CyU.BaseArgumentException("Arguments denote invalid range of elements.");
			}

			// Fewer than two elements need no reordering, so the call is skipped.
			if (count > 1 && this._data.Count > 1) {
				Array.Reverse(this._data.Items, index, count);
			}
		}

		/// <summary>
		/// Sorts the elements in the entire Trapezoid3List using the <see cref="IComparable{T}"/>
		/// generic interface implementation of each element of the Trapezoid3List.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// <para>One or more elements in the Trapezoid3List do not implement the
		/// <see cref="IComparable{T}"/> generic interface.</para>
		/// <para>- or -</para>
		/// <para>One or more elements in the Trapezoid3List do not implement the
		/// <see cref="IComparable"/> interface.</para>
		/// </exception>
		public virtual void Sort() {
			if (this._data.Count	> 1) {
				// Limited to the first Count slots so that null capacity slots do not take part in
				// the sort.
				Array.Sort(this._data.Items, 0, this._data.Count);
			}
		}

		/// <summary>
		/// Sorts the elements in the entire Trapezoid3List using the specified comparer.
		/// </summary>
		/// <param name="comparer">
		/// The <see cref="IComparer"/> implementation to use when comparing elements, or
		/// <see langword="null"/> to use the <see cref="IComparable"/> implementation of each element.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// <paramref name="comparer"/> is <see langword="null"/>, and one or more elements in
		/// the Trapezoid3List do not implement the <see cref="IComparable"/> interface.
		/// </exception>
		public virtual void Sort(IComparer comparer) {
			if (this._data.Count > 1) {
				Array.Sort(this._data.Items, 0, this._data.Count, comparer);
			}
		}

		/// <summary>
		/// Sorts the elements in a range of elements in Trapezoid3List using the
		/// specified comparer.
		/// </summary>
		/// <param name="index">
		/// The zero-based starting index of the range to sort.
		/// </param>
		/// <param name="count">
		/// The length of the range to sort.
		/// </param>
		/// <param name="comparer">
		/// The <see cref="IComparer"/> implementation to use when comparing elements, or
		/// <see langword="null"/> to use the <see cref="IComparable"/> implementation of each element.
		/// </param>
		/// <exception cref="CyU.BaseArgumentOutOfRangeException">
		/// <para><paramref name="index"/> is less than zero.</para>
		/// <para>- or -</para>
		/// <para><paramref name="count"/> is less than zero.</para>
		/// </exception>
		/// <exception cref="CyU.BaseArgumentException">
		/// <paramref name="index"/> and <paramref name="count"/> do not specify a valid range
		/// in the Trapezoid3List.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// <paramref name="comparer"/> is <see langword="null"/>, and one or more elements in
		/// the Trapezoid3List do not implement the <see cref="IComparable"/> interface.
		/// </exception>
		public virtual void Sort(int index, int count, IComparer comparer) {
			if (index < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0) {
				throw new CyU.BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this._data.Count) {
				throw new CyU.BaseArgumentException("Arguments denote invalid range of elements.");
			}

			if (count > 1 && this._data.Count > 1) {
				Array.Sort(this._data.Items, index, count, comparer);
			}
		}

		/// <summary>
		/// Copies the elements of the Trapezoid3List to a new Trapezoid3 array.
		/// </summary>
		/// <returns>
		/// A Trapezoid3 array containing copies of the elements of the Trapezoid3List.
		/// </returns>
		public Trapezoid3[] ToArray() {
			Trapezoid3[]	array	= new Trapezoid3[this._data.Count];
			// The result is exactly Count long, with no trailing capacity slots.
			Array.Copy(this._data.Items, array, this._data.Count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the Trapezoid3List.
		/// </summary>
		public virtual void TrimToSize() {
			this._data.SetCapacity(this._data.Count);
		}

		/// <summary>
		/// Adds the elements of a Trapezoid3 array to the end of the Trapezoid3List.
		/// </summary>
		private void AddRange(Trapezoid3[] collection, int count) {
			if (count == 0) {
				return;
			}
			if (this._data.IsUnique) {
				// Only the first count entries are copied below, and only they are checked, both
				// against the existing list and against the earlier values in the same batch.
				for (int i = 0; i < count; i++) {
					this.InsureUnique(collection[i]);
					for (int j = 0; j < i; j++) {
						if ((object)collection[j] == (object)collection[i]) {
							throw new CyU.BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
						}
					}
				}
			}

			if (this._data.Count + count > this._data.Items.Length) {
				this._data.EnsureCapacity(this._data.Count + count);
			}
			// Elements go directly into the backing array, bypassing Add, so uniqueness is
			// enforced only by the check above.
			Array.Copy(collection, 0, this._data.Items, this._data.Count, count);
			this._data.Count	+= count;
		}

		/// <summary>
		/// Verifies that there are no duplicate elements in the collection.
		/// </summary>
		private void InsureUnique() {
			Trapezoid3[]	items	= this._data.Items;
			for (int i = this._data.Count - 1; i > 0; --i) {
				// Reports a duplicate only when an earlier slot holds the same value. Walking down
				// from the end to index 1 covers every pair, since index 0 has nothing before it.
				// Each step is a linear IndexOf, so the whole check is quadratic in Count.
				if (this.IndexOf(items[i]) < i) {
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}

		/// <summary>
		/// Verifies that a value is not a duplicate.  Collections are not typically
		/// required to insure this, but some specific cases do require it.
		/// </summary>
		private void InsureUnique(Trapezoid3 newValue) {
			if (this.IndexOf(newValue)	>= 0) {
				throw new CyU.BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		/// <summary>
		/// Verifies that a value is not a duplicate.  Collections are typically required
		/// to insure this.
		/// </summary>
		private void InsureUnique(Trapezoid3 newValue, int index) {
			int	count	= this.IndexOf(newValue);
			// The slot being overwritten may already hold the same reference, so assigning a value
			// back to its own index is allowed. A match at any other index is a duplicate.
			if (count >= 0 && count != index) {
				throw new CyU.BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		/// <summary>
		/// Holds the backing array, the element count and the uniqueness flag together so that a
		/// read-only wrapper can share all three with its source list.
		/// </summary>
		[Serializable()]
		private sealed class Data
		{
			[NotObfuscate()] public const int	DefaultCapacity		= 16;

			[NotObfuscate()] public Trapezoid3[]	Items;
			/// <summary>
			/// Only Items[0] to Items[Count-1] are live. Slots from Count up to the end are unused
			/// capacity.
			/// </summary>
			[NotObfuscate()] public int			Count;
			[NotObfuscate()] public bool		IsUnique;

			public void CheckTargetArray(Array array, int arrayIndex) {
				if (array == null) {
					throw new CyU.BaseArgumentNullException("array");
				}
				if (array.Rank > 1) {
					throw new CyU.BaseArgumentException("Argument cannot be multidimensional.", "array");
				}

				// Copying an empty list to index 0 is allowed even for a zero-length target array,
				// which the arrayIndex >= array.Length check below would otherwise reject.
				if (arrayIndex == 0 && this.Count == 0) {
					return;
				}

				if (arrayIndex < 0) {
					throw new CyU.BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}
				if (arrayIndex >= array.Length) {
					throw new CyU.BaseArgumentException("Argument must be less than array length.", "arrayIndex");
				}
				// The target must have room for all Count elements from arrayIndex on. A length-10
				// array at index 7 holds at most 3.
				if (this.Count > array.Length - arrayIndex) {
					throw new CyU.BaseArgumentException("Argument section must be large enough for collection.", "array");
				}
			}

			public void EnsureCapacity(int minimum) {
				// Capacity doubles each time it grows, for example 16 to 32 to 64, which keeps
				// repeated Add calls amortised constant. An empty backing array grows straight to
				// DefaultCapacity.
				int	capacity	= (this.Items.Length == 0 ? Data.DefaultCapacity : this.Items.Length * 2);
				// A bulk add can need more than double. Adding 40 items to a full 16-slot list
				// gives 40, not 32.
				if (capacity < minimum) {
					capacity	= minimum;
				}
				this.SetCapacity(capacity);
			}

			public void SetCapacity(int capacity) {
				if (capacity	== this.Items.Length) {
					return;
				}

				if (capacity	== 0) {
					// A requested capacity of 0 still allocates DefaultCapacity slots, so
					// TrimToSize on an empty list leaves 16 slots rather than 0.
					this.Items	= new Trapezoid3[Data.DefaultCapacity];
					return;
				}
				Trapezoid3[]	destination	= new Trapezoid3[capacity];
				// Only the first Count slots are copied, so callers must never pass a capacity
				// below Count. The Capacity setter guards against that.
				Array.Copy(this.Items, destination, this.Count);
				this.Items	= destination;
			}
		}

		[Serializable()]
		private sealed class Enumerator : ITrapezoid3Enumerator, IEnumerator
		{
			private readonly Data	_data;
			private int		_count;
			private int		_index;

			internal Enumerator(Data data) {
				this._data		= data;
				this._count		= data.Count;
				this._index		= -1;
			}

			public Trapezoid3 Current {
				get {
					// Compared with the live Count, not the snapshot, so Current throws after a
					// removal even before MoveNext runs again.
					if (this._index < 0 || this._index >= this._data.Count) {
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return this._data.Items[this._index];
				}
			}

			object IEnumerator.Current {
				get {
					return this.Current;
				}
			}

			public bool MoveNext() {
				// The enumerator detects modification only through a change in Count. Setting an
				// element, sorting or reversing leaves Count unchanged and does not invalidate it.
				if (this._count != this._data.Count) {
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}
				// With Count 3, MoveNext returns true for indexes 0, 1 and 2. It returns false
				// once the index reaches 3, and the index stays past the end.
				return ++this._index	< this._count;
			}

			public void Reset() {
				// Reset re-captures Count, so after a Reset an enumerator accepts the list's new
				// size instead of reporting it as modified.
				this._count		= this._data.Count;
				this._index		= -1;
			}
		}

		/// <summary>
		/// A read-only view over another list's Data. Every mutating override throws, while reads
		/// pass through to the shared state.
		/// </summary>
		private sealed class ReadOnlyList : Trapezoid3List
		{
			public ReadOnlyList(Data data)
				: base(data) {
			}

			public override int Capacity {
				get {
					return base.Capacity;
				}
				set {
					throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
				}
			}

			/// <summary>
			/// Reported as fixed size because Add, Insert and removal all throw on this wrapper.
			/// </summary>
			public override bool IsFixedSize {
				get {
					return true;
				}
			}

			public override bool IsReadOnly {
				get {
					return true;
				}
			}

			public override bool IsUnique {
				get {
					return base.IsUnique;
				}
				set {
					throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override Trapezoid3 this[int index] {
				get {
					return base[index];
				}
				set {
					throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override int Add(Trapezoid3 value) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(Trapezoid3List collection) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(Trapezoid3[] array) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear() {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override object Clone() {
				// The wrapped data is shallow-copied first. The result is a read-only view of an
				// independent copy, not of the original list.
				Trapezoid3List	clone	= (Trapezoid3List)base.Clone();
				return new ReadOnlyList(clone._data);
			}

			public override void Insert(int index, Trapezoid3 value) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveAt(int index) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveRange(int index, int count) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Reverse() {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Reverse(int index, int count) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort() {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(IComparer comparer) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(int index, int count, IComparer comparer) {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void TrimToSize() {
				throw new CyU.BaseNotSupportedException("Read-only collections cannot be modified.");
			}
		}
	}
}
