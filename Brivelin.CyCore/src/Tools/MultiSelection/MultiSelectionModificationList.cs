using System;
using System.Collections;

namespace Brivelin.CyCore.Tools.MultiSelection
{
    /// <summary>
    /// Represents a strongly typed list of objects that can be accessed by index. Provides methods
    /// to search, sort, and manipulate lists.
    /// </summary>
    /// <remarks>
    /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> is the generic equivalent of the <see cref="ArrayList"/>
    /// class. It implements the <see cref="IList"/> generic interface using an array whose
    /// size is dynamically increased as required.
    /// • Elements in this collection can be accessed using an integer index. Indexes in this
    /// collection are zero-based.
    /// • <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts <see langword="null"/> as a valid value for
    /// reference types and allows duplicate elements.
    /// • The capacity of a <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> is the number of elements that the
    /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> can store. The default initial capacity is 16. As elements
    /// are added to a <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>, the capacity is automatically increased
    /// as required by reallocating the internal array. If the size of the collection can be estimated,
    /// the capacity can be set using the <see cref="Capacity"/> property.
    /// Reallocating the internal array is an expensive operation. The size of the internal array is
    /// doubled each time it must grow.
    /// </remarks>
    [Serializable()]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    public class MultiSelectionModificationList : IMultiSelectionModificationList,
        IMultiSelectionModificationCollection, IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Every list operation goes through this shared state object, so a read-only wrapper made
        /// by ReadOnly sees each later change made through the original list.
        /// </summary>
        [NineRays.Obfuscator.NotObfuscate] private readonly Data _data;

        /// <summary>
        /// Used only by ReadOnlyList, which wraps the same Data instance instead of copying it.
        /// </summary>
        private MultiSelectionModificationList(Data data)
        {
            _data = data;
        }

        /// <overloads>
        /// Initializes a new instance of the <see cref="MultiSelectionModificationList"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="MultiSelectionModificationList"/> class that
        /// is empty.
        /// </summary>
        /// <remarks>
        /// Use the <see cref="Capacity"/> property to set the capacity of the <b>List&lt;(Of
        /// &lt;(T&gt;)&gt;)</b> to accommodate a known number of elements.
        /// </remarks>
        public MultiSelectionModificationList()
        {
            _data = new Data();
            // The initial array always holds 16 slots, so the first 16 Adds never reallocate.
            _data.Items = new MultiSelectionModification[Data.DefaultCapacity];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiSelectionModificationList"/> class that
        /// is empty and has the specified initial capacity.
        /// </summary>
        /// <param name="capacity">The number of elements that the new list can initially store.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="capacity"/> is less
        /// than zero.</exception>
        public MultiSelectionModificationList(int capacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(capacity), capacity, "Argument cannot be negative.");
            }
            _data = new Data();
            // A capacity of zero is allowed here and gives an empty array; the first Add then
            // grows it to 16 through EnsureCapacity.
            _data.Items = new MultiSelectionModification[capacity];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiSelectionModificationList"/> class that
        /// contains elements copied from the specified collection.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="collection"/> is
        /// <see langword="null"/>.</exception>
        /// <remarks>
        /// The list is initially sized to have sufficient capacity for the elements copied from
        /// <i>collection</i>.
        /// </remarks>
        public MultiSelectionModificationList(MultiSelectionModificationList collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }
            _data = new Data();
            // The array is sized exactly to the source Count, so the copy below never triggers a
            // reallocation.
            _data.Items = new MultiSelectionModification[collection.Count];
            // Only the first Count slots of the source array are copied, because the slots after
            // Count are unused capacity.
            AddRange(collection._data.Items, collection.Count);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiSelectionModificationList"/> class that
        /// contains elements copied from the specified array.
        /// </summary>
        /// <param name="array">The array whose elements are copied to the new list.</param>
        /// <exception cref="ArgumentNullException"><paramref name="array"/> is <see langword=
        /// "null"/>.</exception>
        /// <remarks>
        /// The list is initially sized to have sufficient capacity for the elements copied from
        /// <i>array</i>.
        /// </remarks>
        public MultiSelectionModificationList(MultiSelectionModification[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }
            _data = new Data();
            // An empty array is allowed here; AddRange returns at once when length is zero, which
            // leaves a zero-length backing array.
            _data.Items = new MultiSelectionModification[array.Length];
            AddRange(array, array.Length);
        }


        /// <summary>
        /// Gets or sets the number of elements that the <see cref="MultiSelectionModificationList"
        /// />" can contain.
        /// </summary>
        /// <value>The current number of elements that the <see cref="MultiSelectionModificationList"
        /// /> can contain.</value>
        /// <exception cref="ArgumentOutOfRangeException">The value specified for a set operation is
        /// less than <see cref="Count"/>.</exception>
        /// <remarks>
        /// <b>Capacity</b> is the number of elements that the <see cref="MultiSelectionModificationList"/
        /// /> can store before resizing is required, whereas <see cref="Count"/> is the number of elements
        /// that are actually in the <see cref="MultiSelectionModificationList"/>.
        /// <b>Capacity</b> is always greater than or equal to <see cref="Count"/>. If <b>Count</b>
        /// exceeds <b>Capacity</b> while adding elements, the capacity is increased by automatically
        /// reallocating the internal array before copying the old elements and adding the new elements.
        /// If the capacity is significantly larger than <see cref="Count"/> and you want to reduce the
        /// memory used by the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b>, you can decrease
        /// capacity by calling <see cref="TrimToSize"/> or by explicitly setting the <b>Capacity</b>
        /// property.
        /// You can also reset the value of the <b>Capacity</b> property to its default, which is 16.</remarks>
        public virtual int Capacity
        {
            get { return _data.Items.Length; }
            set
            {
                // Shrinking below Count would lose elements, so that is rejected before
                // SetCapacity copies Count items into the new array.
                if (value < _data.Count)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(Capacity), value, "Value cannot be less than Count.");
                }
                // Setting the capacity to 0 while the list is empty actually allocates 16 slots,
                // because SetCapacity treats 0 as a reset to the default.
                _data.SetCapacity(value);
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="MultiSelectionModificationList"/>".
        /// </summary>
        /// <value>The number of elements contained in the <see cref="MultiSelectionModificationList"
        /// />".</value>
        /// <remarks>
        /// <b>Count</b> is the number of elements that are actually in the <see
        /// cref="MultiSelectionModificationList"/>, whereas <see cref="Capacity"/> is the number of
        /// elements that the <b>MultiSelectionModificationList</b> can store before resizing is required.
        /// <b>Count</b> is always less than or equal to <b>Capacity</b>.
        /// </remarks>
        public int Count
        {
            // Enumerator uses this same Count as its version stamp, so a change in Count is what
            // invalidates a running enumeration.
            get { return _data.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="MultiSelectionModificationList"/> has a fixed
        /// size.
        /// </summary>
        /// <value><see langword="true"/> if the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b>
        /// has a fixed size; otherwise, <see langword="false"/>.</value>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> objects can either have a fixed size or can be read-only.
        /// • If a <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> is read-only or has a
        /// fixed size, no elements can be added, removed, or modified.
        /// The capacity of collection with a fixed size cannot be modified, but its elements can be
        /// modified.
        /// </remarks>
        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="MultiSelectionModificationList"/> is read-only.
        /// </summary>
        /// <value><see langword="true"/> if the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)
        /// </b> is read-only; otherwise, <see langword="false"/>.</value>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> objects can either have a fixed size or can be read-only.
        /// • If a <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> is read-only or is fixed
        /// size, no elements can be added, removed, or modified.
        /// • A collection that is read-only is simply a wrapper around a MultiSelectionModificationList&lt;
        /// (Of &lt;(T&gt;)&gt;), so if changes are made to the underlying collection, the read-only collection
        /// reflects those changes.
        /// </remarks>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether access to the <see cref="MultiSelectionModificationList"/> is
        /// synchronized (thread safe).
        /// </summary>
        /// <value><see langword="true"/> if access to the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> is
        /// synchronized; otherwise, <see langword="false"/>. For <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>, this
        /// property always returns <see langword="false"/>.</value>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="MultiSelectionModificationList"/> is
        /// allowed to contain duplicate elements.
        /// </summary>
        /// <value><see langword="true"/> if the the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)
        /// </b> cannot contain duplicate elements; otherwise, <see langword="false"/>.</value>
        /// <exception cref="InvalidOperationException">The value is <see langword="true"/> and the
        /// <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> contains duplicate references.
        /// </exception>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts <see langword="null"/> as a valid value for
        /// reference types and allows duplicate elements. Setting the <b>MultiSelectionModificationList
        /// &lt;(Of &lt;(T&gt;)&gt;)</b> to forbid duplicates will prevent the addition of duplicate
        /// elements beyond this operation. Changing this property has no effect on existing elements in
        /// the list.
        /// </remarks>
        public virtual bool IsUnique
        {
            get { return _data.IsUnique; }
            set
            {
                // Setting the same value again does nothing, which also avoids an O(n²) duplicate
                // scan when IsUnique is set to true twice.
                if (value == _data.IsUnique)
                {
                    return;
                }
                if (value)
                {
                    // The existing elements are checked before the flag changes; if a duplicate is
                    // found, the exception leaves IsUnique false.
                    VerifyUnique();
                }
                _data.IsUnique = value;
            }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <value>The element at the specified index.</value>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-<i>index
        /// </i> is equal to or greater than <see cref="Count"/>.</exception>
        /// <exception cref="InvalidOperationException"><see cref="IsUnique"/> is <see langword="true"/>
        /// and the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> already contains the
        /// element.</exception>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts <see langword="null"/> as a valid value for
        /// reference types and allows duplicate elements.
        /// • This property provides the ability to access a specific element in the collection by using
        /// the following syntax: <i>myCollection</i>[<i>index</i>].
        /// • Using the property’s get accessor with a <i>index</i> value equal to or greater than the
        /// value of the <see cref="Count"/> property is an error.
        /// • Using the property’s set accessor with a <i>index</i> value equal to or greater than the
        /// value of the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> Count property does
        /// not actually set the element value, and is an error.
        /// </remarks>
        public virtual MultiSelectionModification this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(index), index, "Argument cannot be negative.");
                }
                // Index is checked against Count rather than against the array length, because
                // slots past Count are unused capacity that holds null.
                if (index >= _data.Count)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(index), index, "Argument must be less than Count.");
                }
                return _data.Items[index];
            }
            set
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(index), index, "Argument cannot be negative.");
                }
                if (index >= _data.Count)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(index), index, "Argument must be less than Count.");
                }
                if (_data.IsUnique)
                {
                    // The element at index itself is skipped during the check, so assigning an
                    // element back into its own slot is allowed.
                    VerifyUnique(value, index);
                }
                _data.Items[index] = value;
            }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <value>The element at the specified index.</value>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts a <see langword="null"/> reference (<b>Nothing</b>
        /// in Visual Basic) as a valid value for reference types and allows duplicate elements.
        /// • This property provides the ability to access a specific element in the collection by using
        /// the following syntax: <i>myCollection</i>[<i>index</i>].
        /// • Using the property’s get accessor with a <i>index</i> value equal to or greater than the
        /// value of the <see cref="Count"/> property is an error.
        /// • Using the property’s set accessor with a <i>index</i> value equal to or greater than the
        /// value of the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> Count property does
        /// not actually set the element value, and is an error.
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-<i>index</i
        /// > is equal to or greater than <see cref="Count"/>.</exception>
        /// <exception cref="InvalidCastException"><i>value</i> is not compatible with the <see
        /// cref="Object"/>.</exception>
        /// <exception cref="InvalidOperationException"><see cref="IsUnique"/> is <see langword="true"/>
        /// and the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> already contains the
        /// element.</exception>
        object IList.this[int index]
        {
            get { return this[index]; }
            // A value of the wrong type fails this cast with InvalidCastException before any index
            // check is made.
            set { this[index] = (MultiSelectionModification)value; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the
        /// <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        public object SyncRoot
        {
            // The shared Data object is used as the lock, so a ReadOnly wrapper and its source
            // list lock on the same object.
            get { return _data; }
        }


        /// <summary>
        /// Adds an object to the end of the <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <param name="value">The object to be added to the end of the <b>List&lt;(Of &lt;(T&gt;)&gt;)
        /// </b>. The value can be <see langword="null"/>.</param>
        /// <returns>The <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> index at which the <i>value</i> has been added.
        /// </returns>
        /// <exception cref="InvalidOperationException"><see cref="IsUnique"/> is <see langword="true"/>
        /// and the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> already contains the
        /// element.</exception>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts <see langword="null"/> as a valid value for
        /// reference types and allows duplicate elements.
        /// If <see cref="Count"/> already equals <see cref="Capacity"/>, the capacity of the list is
        /// increased by automatically reallocating the internal array, and the existing elements are
        /// copied to the new array before the new element is added.
        /// If <see cref="Count"/> is less than <see cref="Capacity"/>, this method is an O(1) operation.
        /// If the capacity needs to be increased to accommodate the new element, this method becomes an
        /// O(n) operation, where <i>n</i> is <see cref="Count"/>
        /// </remarks>
        public virtual int Add(MultiSelectionModification value)
        {
            if (_data.IsUnique)
            {
                // The duplicate check runs before any state changes, so a rejected Add leaves the
                // list untouched.
                VerifyUnique(value);
            }

            int count = _data.Count;

            if (count == _data.Items.Length)
            {
                // Growth doubles the current array. For example, 16 full slots become 32, and an
                // empty zero-length array becomes 16.
                _data.EnsureCapacity(count + 1);
            }

            _data.Items[count] = value;
            // The post-increment returns the old Count, which is the index the value was just
            // stored at.
            return _data.Count++;
        }

        /// <summary>
        /// Adds an object to the end of the <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <param name="value">The object to be added to the end of the <b>List&lt;(Of &lt;(T&gt;)&gt;)
        /// </b>. The value can be <see langword="null"/> for reference types.</param>
        /// <returns>The <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> index at which the <i>value</i> has been added.
        /// </returns>
        /// <exception cref="InvalidCastException"><i>value</i> is not compatible with the <see
        /// cref="Object"/>.</exception>
        /// <exception cref="InvalidOperationException"><see cref="IsUnique"/> is <see langword="true"/>
        /// and the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> already contains the
        /// element.</exception>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts a <see langword="null"/> reference (<b>Nothing</b>
        /// in Visual Basic) as a valid value for reference types and allows duplicate elements.
        /// If <see cref="Count"/> already equals <see cref="Capacity"/>, the capacity of the list is
        /// increased by automatically reallocating the internal array, and the existing elements are
        /// copied to the new array before the new element is added.
        /// If <see cref="Count"/> is less than <see cref="Capacity"/>, this method is an O(1) operation.
        /// If the capacity needs to be increased to accommodate the new element, this method becomes an
        /// O(n) operation, where <i>n</i> is <see cref="Count"/>
        /// </remarks>
        int IList.Add(object value)
        {
            return Add((MultiSelectionModification)value);
        }

        /// <overloads>
        /// Adds the elements of a collection to the end of the
        /// <see cref="MultiSelectionModificationList"/>.
        /// </overloads>
        /// <summary>
        /// Adds the elements of the specified <see cref="MultiSelectionModificationList"/> to the end
        /// of the current <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <param name="collection">The collection whose elements should be added to the end of the
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>. The collection itself cannot be <see langword="null"
        /// /> (<b>Nothing</b> in Visual Basic), but it can contain elements that are <see langword=
        /// "null"/>, if type <b>T</b> is a reference type.</param>
        /// <exception cref="ArgumentNullException"><i>collection</i> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidOperationException"><see cref="IsUnique"/> is <see langword="true"/>
        /// and the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> already contains a
        /// listed element.</exception>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts <see langword="null"/> as a valid value for
        /// reference types and allows duplicate elements.
        /// If the new <see cref="Count"/> (the current <b>Count</b> plus the size of <i>collection</i>)
        /// would exceed <see cref="Capacity"/>, the capacity of the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>
        /// is increased by automatically reallocating the internal array, and the existing elements are
        /// copied to the new array before the new elements are added.
        /// If the new <b>Count</b> would be less than the <b>Capacity</b>, this method is an O(<i>n</i>)
        /// operation, where <i>n</i> is the number of elements to be added. If the capacity needs to be
        /// increased to accommodate the new element, this method becomes an O(<i>n</i> + <i>m</i>)
        /// operation, where <i>n</i> is <see cref="Count"/> and <i>m</i> is the number of elements to
        /// be added.
        /// </remarks>
        public virtual void AddRange(MultiSelectionModificationList collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            // Passing this list to its own AddRange reads its own Items array, which may be
            // reallocated by EnsureCapacity. The length is taken before anything is changed.
            AddRange(collection._data.Items, collection.Count);
        }

        /// <summary>
        /// Adds the elements of the specified <see cref="MultiSelectionModificationList"/> to the end
        /// of the current <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <param name="array">The array whose elements should be added to the end of the
        /// <see cref="MultiSelectionModificationList"/>. The array itself cannot be <see langword="null"
        /// /> (<b>Nothing</b> in Visual Basic), but it can contain elements that are <see langword="null"/
        /// >, if type <b>T</b> is a reference type.</param>
        /// <exception cref="ArgumentNullException"><i>array</i> is <see langword="null"/>.</exception>
        /// <exception cref="InvalidOperationException"><see cref="IsUnique"/> is <see langword="true"/>
        /// and the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> already contains a listed
        /// element.</exception>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts <see langword="null"/> as a valid value for
        /// reference types and allows duplicate elements.
        /// If the new <see cref="Count"/> (the current <b>Count</b> plus the size of <i>array</i>) would
        /// exceed <see cref="Capacity"/>, the capacity of the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> is
        /// increased by automatically reallocating the internal array, and the existing elements are
        /// copied to the new array before the new elements are added.
        /// If the new <b>Count</b> would be less than the <b>Capacity</b>, this method is an O(<i>n</i>)
        /// operation, where <i>n</i> is the number of elements to be added. If the capacity needs to be
        /// increased to accommodate the new element, this method becomes an O(<i>n</i> + <i>m</i>)
        /// operation, where <i>n</i> is <see cref="Count"/> and <i>m</i> is the number of elements to
        /// be added.
        /// </remarks>
        public virtual void AddRange(MultiSelectionModification[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }

            AddRange(array, array.Length);
        }

        private void AddRange(MultiSelectionModification[] array, int length)
        {
            // Returning here also skips the uniqueness loop when nothing is to be added.
            if (length == 0)
            {
                return;
            }
            if (_data.IsUnique)
            {
                // Only the first length slots of the array are checked; capacity slots past length
                // are skipped.
                // Each is checked against the list and against the earlier incoming items, because
                // nothing is added until after the loop.
                for (int i = 0; i < length; i++)
                {
                    VerifyUnique(array[i]);
                    for (int j = 0; j < i; j++)
                    {
                        if (Equals(array[i], array[j]))
                        {
                            throw new NotSupportedException(
                                "Unique collections cannot contain duplicate elements.");
                        }
                    }
                }
            }
            // Growth happens only when the new total would exceed the array. For example, with
            // Count 10, 20 items to add and 16 slots, EnsureCapacity(30) picks 32.
            if (_data.Count + length > _data.Items.Length)
            {
                _data.EnsureCapacity(_data.Count + length);
            }
            // Array.Copy handles this list being its own source after the array has been
            // reallocated, because only the first length elements of the source are read.
            Array.Copy(array, 0, _data.Items, _data.Count, length);
            _data.Count += length;
        }

        /// <summary>
        /// Removes all elements from the <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <remarks>
        /// <b>Count</b> is set to zero, and references to other objects from elements of the collection
        /// are also released.
        /// </remarks>
        public virtual void Clear()
        {
            if (_data.Count == 0)
            {
                return;
            }
            // Slots are cleared to null so that removed elements are no longer referenced from the
            // unused capacity.
            Array.Clear(_data.Items, 0, _data.Count);
            _data.Count = 0;
        }

        /// <summary>
        /// Creates a shallow copy of the <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <returns>A shallow copy of the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>.</returns>
        /// <remarks>
        /// A shallow copy of a collection copies only the references to the elements of the collection,
        /// whereas a deep copy of a collection duplicates the elements as well.
        /// The capacity of the new <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> is set to the value of the
        /// <see cref="Count"/> property of the original list. As a result, the clone has no excess
        /// capacity.
        /// </remarks>
        public virtual object Clone()
        {
            // The clone is sized exactly to Count. An empty source gives a zero-length array,
            // which grows to 16 on the first Add.
            var list = new MultiSelectionModificationList(_data.Count);
            Array.Copy(_data.Items, 0, list._data.Items, 0, _data.Count);
            list._data.Count = _data.Count;
            // The unique flag is copied as well, so the clone enforces the same duplicate rule as
            // the source.
            list._data.IsUnique = _data.IsUnique;
            return list;
        }

        /// <summary>
        /// Determines whether the <see cref="MultiSelectionModificationList"/> contains a specific
        /// element.
        /// </summary>
        /// <param name="value">The object to find in the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>. The
        /// value can be <see langword="null"/> for reference types.</param>
        /// <returns><see langword="true"/> if <i>value</i> is found in the <b>List&lt;(Of &lt;(T&gt;)
        /// &gt;)</b>; otherwise, <see langword="false"/>.</returns>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts a <see langword="null"/> reference (<b>Nothing
        /// </b> in Visual Basic) as a valid value for reference types and allows duplicate elements.
        /// This method determines equality by calling <i>item</i>.Equals.
        /// The elements of the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> are examined in order, starting at
        /// the beginning and ending at the end. The method returns <see langword="true"/> as soon as
        /// a matching element is found. If no matching element is found, the method returns
        /// <see langword="false"/>.
        /// </remarks>
        public bool Contains(MultiSelectionModification value)
        {
            return IndexOf(value) >= 0;
        }

        /// <summary>
        /// Determines whether the <see cref="MultiSelectionModificationList"/> contains a specific
        /// element.
        /// </summary>
        /// <param name="value">The object to find in the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>. The
        /// value can be <see langword="null"/> for reference types.</param>
        /// <returns><see langword="true"/> if <i>value</i> is found in the <b>List&lt;(Of &lt;(T&gt;)
        /// &gt;)</b>; otherwise, <see langword="false"/>.</returns>
        /// <exception cref="InvalidCastException"><i>value</i> is not compatible with the <see
        /// cref="Object"/>.</exception>
        /// <remarks>
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> accepts a <see langword="null"/> reference (<b>Nothing</b>
        /// in Visual Basic) as a valid value for reference types and allows duplicate elements.
        /// This method determines equality by calling <i>item</i>.Equals.
        /// The elements of the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> are examined in order, starting at
        /// the beginning and ending at the end. The method returns <see langword="true"/> as soon as
        /// a matching element is found. If no matching element is found, the method returns
        /// <see langword="false"/>.
        /// </remarks>
        bool IList.Contains(object value)
        {
            return Contains((MultiSelectionModification)value);
        }

        /// <overloads>
        /// Copies the entire <see cref="MultiSelectionModificationList"/> to a compatible one-dimensional
        /// array, starting at the specified index of the target array.
        /// </overloads>
        /// <summary>
        /// Copies the entire <see cref="MultiSelectionModificationList"/> to a compatible one-dimensional
        /// array, starting at the beginning of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="MultiSelectionModification"/> array that is
        /// the destination of the elements copied from <see cref="MultiSelectionModificationList"/>.</param>
        /// <exception cref="ArgumentNullException"><i>array</i> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">The number of available elements in the destination array
        /// is less than the number of elements in the source <see cref="MultiSelectionModificationList"/>.
        /// </exception>
        public void CopyTo(MultiSelectionModification[] array)
        {
            ((ICollection)this).CopyTo(array, 0);
        }

        /// <summary>
        /// Copies the entire <see cref="MultiSelectionModificationList"/> to a compatible one-dimensional
        /// array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="MultiSelectionModification"/> array that is
        /// the destination of the elements copied from the <see cref="MultiSelectionModificationList"/>.</param>
        /// <param name="arrayIndex">The zero-based index in <i>array</i> at which copying begins.</param>
        /// <exception cref="ArgumentNullException"><i>array</i> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><i>arrayIndex</i> is less than zero.</exception>
        /// <exception cref="ArgumentException"><i>arrayIndex</i> is equal to or greater than the length
        /// of the <i>array</i>.-or-The number of elements in the source <b>List&lt;(Of &lt;(T&gt;)&gt;)
        /// </b> is greater than the available space from the index to the end of the destination array.
        /// </exception>
        public void CopyTo(MultiSelectionModification[] array, int arrayIndex)
        {
            ((ICollection)this).CopyTo(array, arrayIndex);
        }


        /// <summary>
        /// Copies the entire <see cref="MultiSelectionModificationList"/> to a compatible one-dimensional
        /// array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the
        /// elements copied from the <see cref="MultiSelectionModificationList"/>.</param>
        /// <param name="arrayIndex">The zero-based index in <i>array</i> at which copying begins.</param>
        /// <exception cref="ArgumentNullException"><i>array</i> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><i>array</i> is multidimensional.-or-<i>arrayIndex</i>
        /// is equal to or greater than the <i>array</i> length.-or-The number of elements in the
        /// source <see cref="MultiSelectionModificationList"/> is greater than the available space
        /// from <i>arrayIndex</i> to the end of the destination array.-or-The type of the source
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> cannot be assigned to the type of the destination
        /// <i>array</i>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><i>arrayIndex</i> is less than zero.
        /// </exception>
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            //
            // Delegate rest of error checking to Array.Copy.
            //
            _data.CheckTargetArray(array, arrayIndex);
            // Only the first Count elements are copied; capacity slots past Count are never
            // exposed.
            Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> for the entire <see cref="MultiSelectionModificationList"
        /// />.</returns>
        public IMultiSelectionModificationEnumerator GetEnumerator()
        {
            // The enumerator shares the live Data object, so it sees element changes and stops
            // when Count changes.
            return new Enumerator(_data);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // This cast succeeds because Enumerator implements both interfaces.
            return (IEnumerator)GetEnumerator();
        }

        /// <overloads>
        /// Searches for the specified object and returns the index of the first occurrence
        /// within the entire <see cref="MultiSelectionModificationList"/>.
        /// </overloads>
        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence
        /// within the entire <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="MultiSelectionModificationList"/
        /// >. The value can be <see langword="null"/> for reference types.</param>
        /// <returns>The zero-based index of the first occurrence of value within the entire the <b>List
        /// &lt;(Of &lt;(T&gt;)&gt;)</b>, if found; otherwise, –1.</returns>
        /// <remarks>
        /// Uses the default comparer.
        /// This method determines equality by calling <i>item</i>.Equals.
        /// The <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> is searched forwards, starting at the first element
        /// and ending at the last element.
        /// </remarks>
        public int IndexOf(MultiSelectionModification value)
        {
            int count = _data.Count;
            MultiSelectionModification[] items = _data.Items;
            //
            // Special case: equality on null must use reference equality.
            //
            if (value == null)
            {
                for (int i = 0; i < count; i++)
                {
                    if (items[i] == null)
                    {
                        return i;
                    }
                }
                return -1;
            }
            //
            // Otherwise, null can never equal a value, thus it suffices
            // to use the regular equality comparer.
            //
            for (int i = 0; i < count; i++)
            {
                // Equals is called on the searched value, not on the stored items, so stored nulls
                // are safe to compare against.
                if (value.Equals(items[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence
        /// within the entire <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="MultiSelectionModificationList"
        /// />. The value can be <see langword="null"/> for reference types.</param>
        /// <returns>The zero-based index of the first occurrence of <i>value</i> within the entire the <b>
        /// MultiSelectionModificationList</b>, if found; otherwise, –1.</returns>
        /// <exception cref="InvalidCastException"><i>value</i> is not compatible with the <see cref=
        /// "Object"/>.</exception>
        /// <remarks>
        /// Uses the default comparer.
        /// This method determines equality by calling <i>item</i>.Equals.
        /// The <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> is searched forwards, starting at the first element and
        /// ending at the last element.
        /// </remarks>
        int IList.IndexOf(object value)
        {
            return IndexOf((MultiSelectionModification)value);
        }


        /// <summary>
        /// Inserts an element into the <see cref="MultiSelectionModificationList"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <i>item</i> should be inserted.</param>
        /// <param name="value">The object to insert. The value can be <see langword="null"/></param>.
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-<i>index</i> is
        /// greater than <see cref="Count"/> </exception>
        /// <exception cref="InvalidOperationException"><see cref="IsUnique"/> is <see langword="true"/>
        /// and the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> already contains the element.
        /// </exception>
        /// <remarks>
        /// If <see cref="Count"/> already equals <see cref="Capacity"/>, the capacity of the <b>List&lt;(Of
        /// &lt;(T&gt;)&gt;)</b> is increased by automatically reallocating the internal array, and the
        /// existing elements are copied to the new array before the new element is added.
        /// If <i>index</i> is equal to <b>Count</b>, <i>item</i> is added to the end of <b>List&lt;(Of
        /// &lt;(T&gt;)&gt;)</b>.
        /// This method is an O(<i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        public virtual void Insert(int index, MultiSelectionModification value)
        {
            int count = _data.Count;
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index), index, "Argument cannot be negative.");
            }
            if (index > count)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index), index, "Argument cannot exceed Count.");
            }
            if (_data.IsUnique)
            {
                VerifyUnique(value);
            }
            // The array grows before the shift, so moving the elements one slot to the right
            // always has room for the last element.
            if (count == _data.Items.Length)
            {
                _data.EnsureCapacity(count + 1);
            }
            if (index < count)
            {
                // Array.Copy handles overlapping ranges within the same array. For example,
                // inserting at index 1 with Count 4 moves items 1..3 to 2..4.
                Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
            }
            _data.Items[index] = value;
            _data.Count++;
        }

        /// <summary>
        /// Inserts an element into the <see cref="MultiSelectionModificationList"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <i>item</i> should be inserted.</param>
        /// <param name="value">The object to insert. The value can be <see langword="null"/>.</param>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-<i>index</i> is
        /// greater than <see cref="Count"/>.</exception>
        /// <exception cref="InvalidOperationException"><see cref="IsUnique"/> is <see langword="true"/>
        /// and the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b> already contains the
        /// element.</exception>
        /// <exception cref="InvalidCastException"><i>value</i> is not compatible with the <see cref=
        /// "Object"/>.</exception>
        /// <remarks>
        /// If <see cref="Count"/> already equals <see cref="Capacity"/>, the capacity of the <b>List&lt;(Of
        /// &lt;(T&gt;)&gt;)</b> is increased by automatically reallocating the internal array, and the
        /// existing elements are copied to the new array before the new element is added.
        /// If <i>index</i> is equal to <b>Count</b>, <i>item</i> is added to the end of <b>List&lt;(Of
        /// &lt;(T&gt;)&gt;)</b>.
        /// This method is an O(<i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        void IList.Insert(int index, object value)
        {
            Insert(index, (MultiSelectionModification)value);
        }

        /// <summary>
        /// Returns a read-only wrapper for the specified <see cref="MultiSelectionModificationList"
        /// />.
        /// </summary>
        /// <param name="collection">The <see cref="MultiSelectionModificationList"/> to wrap.</param>
        /// <returns>A read-only wrapper around <i>collection</i>.</returns>
        /// <exception cref="ArgumentNullException"><i>collection</i> is <see langword="null"/>.
        /// </exception>
        /// <remarks>
        /// A read-only <see cref="MultiSelectionModificationList"/> collection is simply a
        /// <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> wrapped in a <see cref="MultiSelectionModificationList"/>
        /// object. As long as other references to the underlying <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> exist,
        /// the collection can be modified through those references.
        /// </remarks>
        public static MultiSelectionModificationList ReadOnly(
            MultiSelectionModificationList collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }
            // The wrapper shares the Data object instead of copying it, so changes made through
            // the original list show through the wrapper.
            return new ReadOnlyList(collection._data);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="MultiSelectionModificationList"
        /// />.
        /// </summary>
        /// <param name="value">The object to remove from the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>. The
        /// value can be <see langword="null"/> for reference types.</param>
        /// <remarks>
        /// This method determines equality by calling <i>item</i>.Equals.
        /// If there is more than one such element in the list, removes only the first occurrence.
        /// The elements that follow the removed element move up to occupy the vacated spot. The <see
        /// cref="Count"/> is decreased by 1.
        /// This method is an O(<i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        public void Remove(MultiSelectionModification value)
        {
            int index = IndexOf(value);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="MultiSelectionModificationList"
        /// />.
        /// </summary>
        /// <param name="value">The object to remove from the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>. The
        /// value can be <see langword="null"/> for reference types.</param>
        /// <exception cref="InvalidCastException"><i>value</i> is not compatible with the <see cref=
        /// "Object"/>.</exception>
        /// <remarks>
        /// This method determines equality by calling <i>item</i>.Equals.
        /// If there is more than one such element in the list, removes only the first occurrence.
        /// The elements that follow the removed element move up to occupy the vacated spot. The <see
        /// cref="Count"/> is decreased by 1.
        /// This method is an O(<i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        void IList.Remove(object value)
        {
            Remove((MultiSelectionModification)value);
        }


        /// <summary>
        /// Removes the element at the specified index from the <see cref="MultiSelectionModificationList"
        /// />.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-<i>index</i> is
        /// equal to or greater than <see cref="Count"/>.</exception>
        /// <remarks>
        /// The elements that follow the removed element move up to occupy the vacated spot.
        /// <b>Count</b> is decreased by 1.
        /// This method is an O(<i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        public virtual void RemoveAt(int index)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index), index, "Argument cannot be negative.");
            }
            if (index >= _data.Count)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index), index, "Argument must be less than Count.");
            }
            MultiSelectionModification[] items = _data.Items;
            // Count is decremented before the shift, so lastElementIndex is the old last index.
            // That slot is nulled afterwards to release the duplicated reference.
            int lastElementIndex = --_data.Count;
            if (index < lastElementIndex)
            {
                Array.Copy(items, index + 1, items, index, lastElementIndex - index);
            }
            items[lastElementIndex] = null;
        }

        /// <summary>
        /// Removes a range of elements from the <see cref="MultiSelectionModificationList"/>.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
        /// <param name="count">The number of elements to remove.</param>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-<i>count</i>
        /// is less than zero.</exception>
        /// <exception cref="ArgumentException"><i>index</i> and <i>count</i> do not denote a valid range
        /// of elements in the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b>.</exception>
        /// <remarks>
        /// The elements that follow the removed range move up to occupy the vacated range.
        /// <b>Count</b> is decreased by <i>count</i>.
        /// This method is an O(<i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index), index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(count), count, "Argument cannot be negative.");
            }
            // The check uses plain int addition, so an index plus count above int.MaxValue wraps
            // to a negative number and is not caught here.
            if (index + count > _data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            if (count == 0)
            {
                return;
            }
            // Count is reduced first, so the new Count minus index is the number of trailing
            // elements to shift. For example, with Count 10, index 2 and count 3, Count becomes 7
            // and 5 elements move from 5 to 2.
            _data.Count -= count;
            if (index < _data.Count)
            {
                Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
            }
            // The count slots freed at the end are nulled so that removed elements are no longer
            // referenced.
            Array.Clear(_data.Items, _data.Count, count);
        }

        /// <overloads>
        /// Reverses the order of the elements in the entire <see cref="MultiSelectionModificationList"
        /// />.
        /// </overloads>
        /// <summary>
        /// Reverses the order of the elements in the entire <see cref="MultiSelectionModificationList"
        /// />.
        /// </summary>
        /// <remarks>
        /// The first element becomes the last element, and the last element becomes the first element.
        /// This method is an O(<i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        public virtual void Reverse()
        {
            if (_data.Count > 1)
            {
                Array.Reverse(_data.Items, 0, _data.Count);
            }
        }

        /// <summary>
        /// Reverses the order of the elements in the specified range.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range to reverse.</param>
        /// <param name="count">The number of elements in the range to reverse.</param>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-<i>count</i>
        /// is less than zero.</exception>
        /// <exception cref="ArgumentException"><i>index</i> and <i>count</i> do not denote a valid range
        /// of elements in the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b>.</exception>
        /// <remarks>
        /// The first element in the range becomes the last element, and the last element in the range
        /// becomes the first element.
        /// This method is an O(<i>n</i>) operation, where <i>n</i> is <i>count</i>.
        /// </remarks>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index), index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(count), count, "Argument cannot be negative.");
            }
            if (index + count > _data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }

            // Reversing zero or one element would change nothing, so the call is skipped.
            if (count > 1 && _data.Count > 1)
            {
                Array.Reverse(_data.Items, index, count);
            }
        }

        /// <overloads>
        /// Sorts the elements in the entire <see cref="MultiSelectionModificationList"/> using the
        /// <see cref="IComparer"/> generic interface.
        /// </overloads>
        /// <summary>
        /// Sorts the elements in the entire <see cref="MultiSelectionModificationList"/> using the
        /// default comparer.
        /// </summary>
        /// <remarks>
        /// If type <b>T</b> does not implement <see cref="IComparer"/>, this method tests whether type
        /// <b>T</b> implements the <see cref="IComparer"/> generic interface, and if so, uses that
        /// implementation.
        /// This method uses <see cref="Array.Sort(Array)"/>, which is an introspective sort, as follows:
        /// • If the partition size is fewer than 16 elements, it uses an insertion sort algorithm.
        /// • If the number of partitions exceeds 2 log <i>n</i>, where <i>n</i> is the range of the input
        /// array, it uses a Heapsort algorithm.
        /// • Otherwise, it uses a Quicksort algorithm.
        /// This implementation performs an unstable sort; that is, if two elements are equal, their order
        /// might not be preserved. In contrast, a stable sort preserves the order of elements that are equal.
        /// This method is an O(<i>n</i> log <i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        public virtual void Sort()
        {
            if (_data.Count > 1)
            {
                // With no comparer given, each element must implement IComparable, or Array.Sort
                // throws InvalidOperationException.
                Array.Sort(_data.Items, 0, _data.Count);
            }
        }

        /// <summary>
        /// Sorts the elements in the entire <see cref="MultiSelectionModificationList"/> using the
        /// specified comparer.
        /// </summary>
        /// <param name="comparer">The <see cref="IComparer"/> implementation to use when comparing
        /// elements, or <see langword="null"/> to use the default comparer.</param>
        /// <exception cref="ArgumentException">The implementation of <i>comparer</i> caused an error
        /// during the sort. For example, <i>comparer</i> might not return 0 when comparing an item with
        /// itself.</exception>
        /// <remarks>
        /// If <i>comparer</i> is null, the default comparer <see cref="IComparer.Compare(Object,
        /// Object)"/> is used to compare two elements.
        /// This method uses <see cref="Array.Sort(Array)"/>, which is an introspective sort, as follows:
        /// • If the partition size is fewer than 16 elements, it uses an insertion sort algorithm.
        /// • If the number of partitions exceeds 2 log <i>n</i>, where <i>n</i> is the range of the input
        /// array, it uses a Heapsort algorithm.
        /// • Otherwise, it uses a Quicksort algorithm.
        /// This implementation performs an unstable sort; that is, if two elements are equal, their order
        /// might not be preserved. In contrast, a stable sort preserves the order of elements that are equal.
        /// This method is an O(<i>n</i> log <i>n</i>) operation, where <i>n</i> is <see cref="Count"/>.
        /// </remarks>
        public virtual void Sort(IComparer comparer)
        {
            if (_data.Count > 1)
            {
                Array.Sort(_data.Items, 0, _data.Count, comparer);
            }
        }

        /// <summary>
        /// Sorts the elements in a range of elements in the <see cref="MultiSelectionModificationList"
        /// /> using the specified comparer.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range to sort.</param>
        /// <param name="count">The length of the range to sort.</param>
        /// <param name="comparer">The <see cref="IComparer"/> implementation to use when comparing
        /// elements, or <see langword="null"/> to use the default comparer.</param>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is less than zero.-or-<i>count</i>
        /// is less than zero.</exception>
        /// <exception cref="ArgumentException"><i>index</i> and <i>count</i> do not specify a valid range
        /// in the <b>MultiSelectionModificationList&lt;(Of &lt;(T&gt;)&gt;)</b>.- or -The implementation
        /// of <i>comparer</i> caused an error during the sort. For example, <i>comparer</i> might not
        /// return 0 when comparing an item with itself.</exception>
        /// <remarks>
        /// If <i>comparer</i> is null, the default comparer <see cref="IComparer.Compare(Object,
        /// Object)"/> is used to compare two elements.
        /// This method uses <see cref="Array.Sort(Array)"/>, which is an introspective sort, as follows:
        /// • If the partition size is fewer than 16 elements, it uses an insertion sort algorithm.
        /// • If the number of partitions exceeds 2 log <i>n</i>, where <i>n</i> is the range of the input
        /// array, it uses a Heapsort algorithm.
        /// • Otherwise, it uses a Quicksort algorithm.
        /// This implementation performs an unstable sort; that is, if two elements are equal, their order
        /// might not be preserved. In contrast, a stable sort preserves the order of elements that are equal.
        /// This method is an O(<i>n</i> log <i>n</i>) operation, where <i>n</i> is <i>count</i>.
        /// </remarks>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index), index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(count), count, "Argument cannot be negative.");
            }
            if (index + count > _data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            if (count > 1 && _data.Count > 1)
            {
                Array.Sort(_data.Items, index, count, comparer);
            }
        }

        /// <summary>
        /// Copies the elements of the <see cref="MultiSelectionModificationList"/> to a new array.
        /// </summary>
        /// <returns>An array containing copies of the elements of the <b>List&lt;(Of &lt;(T&gt;)&gt;)</b>.
        /// </returns>
        /// <remarks>
        /// Because this method creates a new <see cref="Array"/>, modifying the new array does not affect
        /// the original list.
        /// </remarks>
        public MultiSelectionModification[] ToArray()
        {
            var array = new MultiSelectionModification[_data.Count];
            Array.Copy(_data.Items, array, _data.Count);
            return array;
        }

        /// <summary>
        /// Sets the capacity to the actual number of elements in the <see cref="MultiSelectionModificationList" />.
        /// </summary>
        /// <remarks>
        /// To reduce the memory used by the MultiSelectionModificationList may that have a larger
        /// capacity compared to elements, call <b>TrimToSize</b> or by explicitly
        /// setting the <see cref="Capacity" /> property.
        /// The capacity of an empty list is reset to the default, which is 16.
        /// </remarks>
        public virtual void TrimToSize()
        {
            // Trimming an empty list gives 16 slots rather than zero, because SetCapacity treats 0
            // as a reset to the default.
            _data.SetCapacity(_data.Count);
        }

        /// <summary>
        /// Serializable object that we use as the set property data for <see cref="MultiSelectionModificationList" />.
        /// </summary>
        /// <remarks>
        /// As an implementation detail, we keep all our key state data in this serializable
        /// object.  MultiSelectionModificationList is serialized by virtue of serializing this object.
        /// We use this design of using two objects for improved code readability and
        /// so that other collection classes can easily reference this object as well.
        /// </remarks>
        [Serializable()]
        [NineRays.Obfuscator.NotObfuscate]
        private sealed class Data
        {
            [NineRays.Obfuscator.NotObfuscate] public const int DefaultCapacity = 16;
            [NineRays.Obfuscator.NotObfuscate] public MultiSelectionModification[] Items;
            [NineRays.Obfuscator.NotObfuscate] public int Count;
            [NineRays.Obfuscator.NotObfuscate] public bool IsUnique;

            public void CheckTargetArray(Array array, int arrayIndex)
            {
                if (array == null)
                {
                    throw new ArgumentNullException(nameof(array));
                }
                if (array.Rank > 1)
                {
                    throw new ArgumentException("Argument cannot be multidimensional.", nameof(array));
                }
                // Copying an empty list to index 0 is accepted even for a zero-length target
                // array, which the length check below would otherwise reject.
                if (arrayIndex == 0 && Count == 0)
                {
                    return;
                }
                if (arrayIndex < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(arrayIndex), arrayIndex, "Argument cannot be negative.");
                }
                // A non-empty copy must start inside the target array, and the remaining room from
                // arrayIndex must hold all Count elements.
                if (arrayIndex >= array.Length)
                {
                    throw new ArgumentException(
                        "Argument must be less than array length.", nameof(arrayIndex));
                }
                if (Count > array.Length - arrayIndex)
                {
                    throw new ArgumentException(
                        "Argument section must be large enough for collection.", nameof(array));
                }
            }


            public void EnsureCapacity(int minimum)
            {
                // This doubles the current length, or starts at 16 when the array is zero-length;
                // if that is still too small, the requested minimum is used instead.
                int capacity = (Items.Length == 0) ? DefaultCapacity : Items.Length * 2;
                if (capacity < minimum)
                {
                    capacity = minimum;
                }
                SetCapacity(capacity);
            }


            public void SetCapacity(int capacity)
            {
                if (capacity == Items.Length)
                {
                    return;
                }
                if (capacity == 0)
                {
                    // A request for zero slots allocates the default 16 rather than an empty
                    // array.
                    Items = new MultiSelectionModification[DefaultCapacity];
                    return;
                }
                var items = new MultiSelectionModification[capacity];
                // Only the first Count elements are carried over; callers must never pass a
                // capacity below Count.
                Array.Copy(Items, items, Count);
                Items = items;
            }
        }

        /// <summary>
        /// Enumerates the <see cref="MultiSelectionModificationList"/> instance over the lifetime of
        /// the instance.
        /// </summary>
        /// <remarks>
        /// The enumerator is a nested, private, serializable class. It is initialized with the
        /// <see cref="Data"/> object of the list.
        /// </remarks>
        [Serializable]
        private sealed class Enumerator : IMultiSelectionModificationEnumerator, IEnumerator
        {
            private readonly Data _data;
            private int _version;
            private int _index;

            internal Enumerator(Data data)
            {
                _data = data;
                // Count stands in for a version number, so an Add followed by a Remove, or an
                // indexer set, does not invalidate the enumerator.
                _version = data.Count;
                _index = -1;
            }

            /// <summary>
            /// Gets the current element for the enumerator.
            /// </summary>
            public MultiSelectionModification Current
            {
                get
                {
                    // Before the first MoveNext, and after the last one, index lies outside
                    // 0..Count-1, so reading Current there throws.
                    if (_index < 0 || _index >= _data.Count)
                    {
                        throw new InvalidOperationException(
                            "Enumerator is not on a collection element.");
                    }
                    return _data.Items[_index];
                }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// Advances the enumerator to the next element of the collection.
            /// </summary>
            /// <returns><see langword="true"/> if the enumerator was successfully advanced to the next
            /// element; <see langword="false"/> if the enumerator has passed the end of the collection.
            /// </returns>
            /// <exception cref="InvalidOperationException">The <see cref="MultiSelectionModification
            /// List"/>'s version while enumerating changed, which occurs with insertions or deletions.
            /// </exception>
            public bool MoveNext()
            {
                if (_version != _data.Count)
                {
                    throw new InvalidOperationException(
                        "Enumerator invalidated by modification to collection.");
                }
                // The index keeps increasing past the end on each call, so Current stays invalid
                // after enumeration finishes.
                return ++_index < _version;
            }

            /// <summary>
            /// Sets the enumerator to its initial position, which is before the first element in the collection.
            /// </summary>
            /// <exception cref="InvalidOperationException">The collection was modified after the enumerator
            /// was created.</exception>
            /// <remarks>
            /// This method is provided for COM support. It is not intended to be used directly from your code.
            /// </remarks>
            public void Reset()
            {
                // Reset adopts the current Count instead of throwing, so it also clears a pending
                // invalidation.
                _version = _data.Count;
                _index = -1;
            }
        }

        /// <summary>
        /// Implements a read-only wrapper around a strongly typed <see cref="MultiSelectionModificationList"
        /// />.
        /// </summary>
        /// <remarks>
        /// Create a <see cref="ReadOnlyList"/> by calling <see cref="MultiSelectionModificationList.ReadOnly"
        /// />.
        /// The read-only collection returned by the <b>MultiSelectionModificationList.ReadOnly</b> method is
        /// simply a <see cref="MultiSelectionModificationList"/> wrapped in a <b>ReadOnlyList</b> object.
        /// The read-only collection is a view of the original <b>List&lt;(Of &lt;(T&gt;)&gt;)</b> that does
        /// not allow changes to the list. If changes are made to the underlying <b>List&lt;(Of &lt;(T&gt;
        /// )&gt;)</b>, the read-only collection reflects those changes. If there are no references to the
        /// underlying list outside the <b>ReadOnlyList</b>, the read-only list cannot change.
        /// Although a read-only collection is not inherently thread safe, the underlying <b>List&lt;(Of
        /// &lt;(T&gt;)&gt;)</b> might be accessed safely by multiple threads, provided that 1) there are
        /// no references to the underlying list outside the read-only collection, and 2) there are no
        /// accesses to the underlying list.
        /// </remarks>
        private sealed class ReadOnlyList : MultiSelectionModificationList
        {
            public ReadOnlyList(Data data)
                : base(data)
            {
            }

            public override int Capacity
            {
                get { return base.Capacity; }
                set { throw new NotSupportedException("Read-only collections cannot be modified."); }
            }

            public override bool IsFixedSize
            {
                get { return true; }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override bool IsUnique
            {
                get { return base.IsUnique; }
                set { throw new NotSupportedException("Read-only collections cannot be modified."); }
            }

            public override MultiSelectionModification this[int index]
            {
                get { return base[index]; }
                set { throw new NotSupportedException("Read-only collections cannot be modified."); }
            }

            public override int Add(MultiSelectionModification value)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void AddRange(MultiSelectionModificationList collection)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void AddRange(MultiSelectionModification[] array)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Clear()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override object Clone()
            {
                var myList = (MultiSelectionModificationList)base.Clone();
                // The result is a read-only wrapper over a fresh copy, so it no longer follows
                // changes to the original list.
                return new ReadOnlyList(myList._data);
            }

            public override void Insert(int index, MultiSelectionModification value)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void RemoveAt(int index)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void RemoveRange(int index, int count)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Reverse()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Reverse(int index, int count)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort(IComparer comparer)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort(int index, int count, IComparer comparer)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void TrimToSize()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
        }

        private void VerifyUnique()
        {
            MultiSelectionModification[] items = _data.Items;
            // Each element except the first is checked for an earlier equal element. Index 0 needs
            // no check, and each IndexOf call makes the whole scan O(n²).
            for (int index = _data.Count - 1; index > 0; --index)
            {
                // IndexOf returns the first match, so a result below index means an equal element
                // appears earlier in the list.
                if (IndexOf(items[index]) < index)
                {
                    throw new InvalidOperationException(
                        "Collection cannot contain duplicate elements.");
                }
            }
        }

        private void VerifyUnique(MultiSelectionModification value)
        {
            int index = IndexOf(value);
            if (index >= 0)
            {
                // This throws NotSupportedException, not the InvalidOperationException that the
                // setter check throws.
                throw new NotSupportedException(
                    "Unique collections cannot contain duplicate elements.");
            }
        }

        private void VerifyUnique(MultiSelectionModification value, int valueIndex)
        {
            int index = IndexOf(value);
            // A match at valueIndex is the slot being overwritten, so it does not count as a
            // duplicate.
            if (index >= 0 && index != valueIndex)
            {
                throw new NotSupportedException(
                    "Unique collections cannot contain duplicate elements.");
            }
        }
    }
}
