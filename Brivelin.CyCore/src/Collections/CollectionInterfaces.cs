using System;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Collections
{
    /// <summary>
    /// Interface for a collection of custom tasks.
    /// </summary>
    public interface ICustomTaskCollection
    {
        #region ICustomTaskCollection Members

        /// <summary>
        /// Returns the number of task collections in the collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Copies the collection objects to a one-dimensional Array instance
        /// beginning at the specified index.
        /// </summary>
        void CopyTo(CustomTask[] array, int arrayIndex);

        /// <summary>
        /// Returns an object that can be used to iterate through the collection.
        /// </summary>
        ICustomTaskEnumerator GetEnumerator();

        /// <summary>
        /// Returns whether access to the collection is synchronized.
        /// </summary>
        bool IsSynchronized { get; }

        /// <summary>
        /// Returns an object that can be used to synchronize access to the collection.
        /// </summary>
        object SyncRoot { get; }

        #endregion // ICustomTaskCollection Members
    }

    /// <summary>
    /// Interface for an enumerator of custom tasks.
    /// </summary>
    public interface ICustomTaskEnumerator
    {
        #region ICustomTaskEnumerator Members

        /// <summary>
        /// Gets the current CustomTask in the collection.
        /// </summary>
        CustomTask Current { get; }

        /// <summary>
        /// Advances the enumerator to the next item of the collection.
        /// </summary>
        bool MoveNext();

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first item in the collection.
        /// </summary>
        void Reset();

        #endregion // ICustomTaskEnumerator Members
    }

    /// <summary>
    /// Interface implemented by CustomTaskList.
    /// </summary>
    public interface ICustomTaskList : ICustomTaskCollection
    {
        #region ICustomTaskList Members

        /// <summary>
        /// Gets a task collection at the specified position in the list.
        /// </summary>
        CustomTask this[int index] { get; set; }

        /// <summary>
        /// Adds specified task collection to the list.
        /// </summary>
        int Add(CustomTask value);

        /// <summary>
        /// Clears any contained task collections from the list.
        /// </summary>
        void Clear();

        /// <summary>
        /// Returns whether the specified task collection is part of the list.
        /// </summary>
        bool Contains(CustomTask value);

        /// <summary>
        /// Returns the index of the specified task collection.
        /// </summary>
        int IndexOf(CustomTask value);

        /// <summary>
        /// Inserts the specified task collection, at the specified position, into the list.
        /// </summary>
        void Insert(int index, CustomTask value);

        /// <summary>
        /// Removes the specified task collection from the list.
        /// </summary>
        void Remove(CustomTask value);

        /// <summary>
        /// Removes from the list the task collection at a specified position.
        /// </summary>
        void RemoveAt(int index);

        /// <summary>
        /// Gets a value indicating whether the size of the list is fixed.
        /// </summary>
        bool IsFixedSize { get; }

        /// <summary>
        /// Gets a value indicating whether the list is read-only.
        /// </summary>
        bool IsReadOnly { get; }

        #endregion // ICustomTaskList Members
    }

    /// <summary>
    /// Interface for a list of base objects.
    /// </summary>
    public interface IBaseObjectList : IBaseObjectCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the object at the specified position.</summary>
        BaseObject this[int index] { get; set; }
        /// <summary>Adds the specified object to the list.</summary>
        int Add(BaseObject value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified object is part of the list.</summary>
        bool Contains(BaseObject value);
        /// <summary>Returns the index of the specified object.</summary>
        int IndexOf(BaseObject value);
        /// <summary>Inserts the specified object at the specified position.</summary>
        void Insert(int index, BaseObject value);
        /// <summary>Removes the specified object.</summary>
        void Remove(BaseObject value);
        /// <summary>Removes the object at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of base object / scene node pairs.
    /// </summary>
    public interface IBaseObjectISceneNodeCollection
    {
        /// <summary>Returns the number of entries in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the entries to an array beginning at the specified index.</summary>
        void CopyTo(BaseObjectISceneNodePair[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IBaseObjectISceneNodeEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for a dictionary that maps base objects to scene nodes.
    /// </summary>
    public interface IBaseObjectISceneNodeDictionary : IBaseObjectISceneNodeCollection
    {
        /// <summary>Gets a value indicating whether the size of the dictionary is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the dictionary is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the scene node of the specified key.</summary>
        ISceneNode this[BaseObject key] { get; set; }
        /// <summary>Gets the keys of the dictionary.</summary>
        IBaseObjectCollection Keys { get; }
        /// <summary>Gets the values of the dictionary.</summary>
        IISceneNodeCollection Values { get; }
        /// <summary>Adds an entry to the dictionary.</summary>
        void Add(BaseObject key, ISceneNode value);
        /// <summary>Clears the dictionary.</summary>
        void Clear();
        /// <summary>Returns whether the specified key is part of the dictionary.</summary>
        bool Contains(BaseObject key);
        /// <summary>Removes the entry of the specified key.</summary>
        void Remove(BaseObject key);
    }

    /// <summary>
    /// Interface for an enumerator of base object / scene node pairs.
    /// </summary>
    public interface IBaseObjectISceneNodeEnumerator
    {
        /// <summary>Gets the current entry.</summary>
        BaseObjectISceneNodePair Current { get; }
        /// <summary>Gets the current entry.</summary>
        BaseObjectISceneNodePair Entry { get; }
        /// <summary>Gets the key of the current entry.</summary>
        BaseObject Key { get; }
        /// <summary>Gets the value of the current entry.</summary>
        ISceneNode Value { get; }
        /// <summary>Advances the enumerator to the next entry.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of base object / scene node pairs.
    /// </summary>
    public interface IBaseObjectISceneNodeList : IBaseObjectISceneNodeCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the entry at the specified position.</summary>
        BaseObjectISceneNodePair this[int index] { get; set; }
        /// <summary>Adds the specified entry to the list.</summary>
        int Add(BaseObjectISceneNodePair entry);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified entry is part of the list.</summary>
        bool Contains(BaseObjectISceneNodePair entry);
        /// <summary>Returns the index of the specified entry.</summary>
        int IndexOf(BaseObjectISceneNodePair entry);
        /// <summary>Inserts the specified entry at the specified position.</summary>
        void Insert(int index, BaseObjectISceneNodePair entry);
        /// <summary>Removes the specified entry.</summary>
        void Remove(BaseObjectISceneNodePair entry);
        /// <summary>Removes the entry at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of base object / 2D object list pairs.
    /// </summary>
    public interface IBaseObjectV2DObjectListCollection
    {
        /// <summary>Returns the number of entries in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the entries to an array beginning at the specified index.</summary>
        void CopyTo(BaseObjectV2DObjectListPair[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IBaseObjectV2DObjectListEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for a dictionary that maps base objects to 2D object lists.
    /// </summary>
    public interface IBaseObjectV2DObjectListDictionary : IBaseObjectV2DObjectListCollection
    {
        /// <summary>Gets a value indicating whether the size of the dictionary is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the dictionary is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the 2D object list of the specified key.</summary>
        V2DObjectList this[BaseObject key] { get; set; }
        /// <summary>Gets the keys of the dictionary.</summary>
        IBaseObjectCollection Keys { get; }
        /// <summary>Gets the values of the dictionary.</summary>
        IV2DObjectListCollection Values { get; }
        /// <summary>Adds an entry to the dictionary.</summary>
        void Add(BaseObject key, V2DObjectList value);
        /// <summary>Clears the dictionary.</summary>
        void Clear();
        /// <summary>Returns whether the specified key is part of the dictionary.</summary>
        bool Contains(BaseObject key);
        /// <summary>Removes the entry of the specified key.</summary>
        void Remove(BaseObject key);
    }

    /// <summary>
    /// Interface for an enumerator of base object / 2D object list pairs.
    /// </summary>
    public interface IBaseObjectV2DObjectListEnumerator
    {
        /// <summary>Gets the current entry.</summary>
        BaseObjectV2DObjectListPair Current { get; }
        /// <summary>Gets the current entry.</summary>
        BaseObjectV2DObjectListPair Entry { get; }
        /// <summary>Gets the key of the current entry.</summary>
        BaseObject Key { get; }
        /// <summary>Gets the value of the current entry.</summary>
        V2DObjectList Value { get; }
        /// <summary>Advances the enumerator to the next entry.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of base object / 2D object list pairs.
    /// </summary>
    public interface IBaseObjectV2DObjectListList : IBaseObjectV2DObjectListCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the entry at the specified position.</summary>
        BaseObjectV2DObjectListPair this[int index] { get; set; }
        /// <summary>Adds the specified entry to the list.</summary>
        int Add(BaseObjectV2DObjectListPair entry);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified entry is part of the list.</summary>
        bool Contains(BaseObjectV2DObjectListPair entry);
        /// <summary>Returns the index of the specified entry.</summary>
        int IndexOf(BaseObjectV2DObjectListPair entry);
        /// <summary>Inserts the specified entry at the specified position.</summary>
        void Insert(int index, BaseObjectV2DObjectListPair entry);
        /// <summary>Removes the specified entry.</summary>
        void Remove(BaseObjectV2DObjectListPair entry);
        /// <summary>Removes the entry at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of base properties.
    /// </summary>
    public interface IBasePropertiesCollection
    {
        /// <summary>Returns the number of properties in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the properties to an array beginning at the specified index.</summary>
        void CopyTo(BaseProperties[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IBasePropertiesEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for an enumerator of base properties.
    /// </summary>
    public interface IBasePropertiesEnumerator
    {
        /// <summary>Gets the current properties.</summary>
        BaseProperties Current { get; }
        /// <summary>Advances the enumerator to the next item.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of base properties.
    /// </summary>
    public interface IBasePropertiesList : IBasePropertiesCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the properties at the specified position.</summary>
        BaseProperties this[int index] { get; set; }
        /// <summary>Adds the specified properties to the list.</summary>
        int Add(BaseProperties value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified properties are part of the list.</summary>
        bool Contains(BaseProperties value);
        /// <summary>Returns the index of the specified properties.</summary>
        int IndexOf(BaseProperties value);
        /// <summary>Inserts the specified properties at the specified position.</summary>
        void Insert(int index, BaseProperties value);
        /// <summary>Removes the specified properties.</summary>
        void Remove(BaseProperties value);
        /// <summary>Removes the properties at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of GUIDs.
    /// </summary>
    public interface IGuidCollection
    {
        /// <summary>Returns the number of GUIDs in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the GUIDs to an array beginning at the specified index.</summary>
        void CopyTo(Guid[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IGuidEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for an enumerator of GUIDs.
    /// </summary>
    public interface IGuidEnumerator
    {
        /// <summary>Gets the current GUID.</summary>
        Guid Current { get; }
        /// <summary>Advances the enumerator to the next item.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of GUIDs.
    /// </summary>
    public interface IGuidList : IGuidCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the GUID at the specified position.</summary>
        Guid this[int index] { get; set; }
        /// <summary>Adds the specified GUID to the list.</summary>
        int Add(Guid value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified GUID is part of the list.</summary>
        bool Contains(Guid value);
        /// <summary>Returns the index of the specified GUID.</summary>
        int IndexOf(Guid value);
        /// <summary>Inserts the specified GUID at the specified position.</summary>
        void Insert(int index, Guid value);
        /// <summary>Removes the specified GUID.</summary>
        void Remove(Guid value);
        /// <summary>Removes the GUID at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of base object interfaces.
    /// </summary>
    public interface IIBaseObjectCollection
    {
        /// <summary>Returns the number of objects in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the objects to an array beginning at the specified index.</summary>
        void CopyTo(IBaseObject[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IIBaseObjectEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for an enumerator of base object interfaces.
    /// </summary>
    public interface IIBaseObjectEnumerator
    {
        /// <summary>Gets the current object.</summary>
        IBaseObject Current { get; }
        /// <summary>Advances the enumerator to the next item.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of base object interfaces.
    /// </summary>
    public interface IIBaseObjectList : IIBaseObjectCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the object at the specified position.</summary>
        IBaseObject this[int index] { get; set; }
        /// <summary>Adds the specified object to the list.</summary>
        int Add(IBaseObject value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified object is part of the list.</summary>
        bool Contains(IBaseObject value);
        /// <summary>Returns the index of the specified object.</summary>
        int IndexOf(IBaseObject value);
        /// <summary>Inserts the specified object at the specified position.</summary>
        void Insert(int index, IBaseObject value);
        /// <summary>Removes the specified object.</summary>
        void Remove(IBaseObject value);
        /// <summary>Removes the object at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of scene nodes.
    /// </summary>
    public interface IISceneNodeCollection
    {
        /// <summary>Returns the number of scene nodes in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the scene nodes to an array beginning at the specified index.</summary>
        void CopyTo(ISceneNode[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IISceneNodeEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for an enumerator of scene nodes.
    /// </summary>
    public interface IISceneNodeEnumerator
    {
        /// <summary>Gets the current scene node.</summary>
        ISceneNode Current { get; }
        /// <summary>Advances the enumerator to the next item.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of scene nodes.
    /// </summary>
    public interface IISceneNodeList : IISceneNodeCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the scene node at the specified position.</summary>
        ISceneNode this[int index] { get; set; }
        /// <summary>Adds the specified scene node to the list.</summary>
        int Add(ISceneNode value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified scene node is part of the list.</summary>
        bool Contains(ISceneNode value);
        /// <summary>Returns the index of the specified scene node.</summary>
        int IndexOf(ISceneNode value);
        /// <summary>Inserts the specified scene node at the specified position.</summary>
        void Insert(int index, ISceneNode value);
        /// <summary>Removes the specified scene node.</summary>
        void Remove(ISceneNode value);
        /// <summary>Removes the scene node at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a list of views.
    /// </summary>
    public interface IIViewCollList : IIViewCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the view at the specified position.</summary>
        IView this[int index] { get; set; }
        /// <summary>Adds the specified view to the list.</summary>
        int Add(IView value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified view is part of the list.</summary>
        bool Contains(IView value);
        /// <summary>Returns the index of the specified view.</summary>
        int IndexOf(IView value);
        /// <summary>Inserts the specified view at the specified position.</summary>
        void Insert(int index, IView value);
        /// <summary>Removes the specified view.</summary>
        void Remove(IView value);
        /// <summary>Removes the view at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of views.
    /// </summary>
    public interface IIViewCollection
    {
        /// <summary>Returns the number of views in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the views to an array beginning at the specified index.</summary>
        void CopyTo(IView[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IIViewEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for an enumerator of views.
    /// </summary>
    public interface IIViewEnumerator
    {
        /// <summary>Gets the current view.</summary>
        IView Current { get; }
        /// <summary>Advances the enumerator to the next item.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of view maps.
    /// </summary>
    public interface IIViewMapCollList : IIViewMapCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the view map at the specified position.</summary>
        IViewMap this[int index] { get; set; }
        /// <summary>Adds the specified view map to the list.</summary>
        int Add(IViewMap value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified view map is part of the list.</summary>
        bool Contains(IViewMap value);
        /// <summary>Returns the index of the specified view map.</summary>
        int IndexOf(IViewMap value);
        /// <summary>Inserts the specified view map at the specified position.</summary>
        void Insert(int index, IViewMap value);
        /// <summary>Removes the specified view map.</summary>
        void Remove(IViewMap value);
        /// <summary>Removes the view map at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of view maps.
    /// </summary>
    public interface IIViewMapCollection
    {
        /// <summary>Returns the number of view maps in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the view maps to an array beginning at the specified index.</summary>
        void CopyTo(IViewMap[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IIViewMapEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for an enumerator of view maps.
    /// </summary>
    public interface IIViewMapEnumerator
    {
        /// <summary>Gets the current view map.</summary>
        IViewMap Current { get; }
        /// <summary>Advances the enumerator to the next item.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a collection of measure lines.
    /// </summary>
    public interface IMeasureLineCollection
    {
        /// <summary>Returns the number of measure lines in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the measure lines to an array beginning at the specified index.</summary>
        void CopyTo(BMeasureLine[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IMeasureLineEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for an enumerator of measure lines.
    /// </summary>
    public interface IMeasureLineEnumerator
    {
        /// <summary>Gets the current measure line.</summary>
        BMeasureLine Current { get; }
        /// <summary>Advances the enumerator to the next item.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of measure lines.
    /// </summary>
    public interface IMeasureLineList : IMeasureLineCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the measure line at the specified position.</summary>
        BMeasureLine this[int index] { get; set; }
        /// <summary>Adds the specified measure line to the list.</summary>
        int Add(BMeasureLine value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified measure line is part of the list.</summary>
        bool Contains(BMeasureLine value);
        /// <summary>Returns the index of the specified measure line.</summary>
        int IndexOf(BMeasureLine value);
        /// <summary>Inserts the specified measure line at the specified position.</summary>
        void Insert(int index, BMeasureLine value);
        /// <summary>Removes the specified measure line.</summary>
        void Remove(BMeasureLine value);
        /// <summary>Removes the measure line at the specified position.</summary>
        void RemoveAt(int index);
    }

    /// <summary>
    /// Interface for a collection of objects.
    /// </summary>
    public interface IObjectCollection
    {
        /// <summary>Returns the number of objects in the collection.</summary>
        int Count { get; }
        /// <summary>Returns whether access to the collection is synchronized.</summary>
        bool IsSynchronized { get; }
        /// <summary>Returns an object that can be used to synchronize access to the collection.</summary>
        object SyncRoot { get; }
        /// <summary>Copies the objects to an array beginning at the specified index.</summary>
        void CopyTo(object[] array, int arrayIndex);
        /// <summary>Returns an enumerator of the collection.</summary>
        IObjectEnumerator GetEnumerator();
    }

    /// <summary>
    /// Interface for an enumerator of objects.
    /// </summary>
    public interface IObjectEnumerator
    {
        /// <summary>Gets the current object.</summary>
        object Current { get; }
        /// <summary>Advances the enumerator to the next item.</summary>
        bool MoveNext();
        /// <summary>Sets the enumerator to its initial position.</summary>
        void Reset();
    }

    /// <summary>
    /// Interface for a list of objects.
    /// </summary>
    public interface IObjectList : IObjectCollection
    {
        /// <summary>Gets a value indicating whether the size of the list is fixed.</summary>
        bool IsFixedSize { get; }
        /// <summary>Gets a value indicating whether the list is read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Gets or sets the object at the specified position.</summary>
        object this[int index] { get; set; }
        /// <summary>Adds the specified object to the list.</summary>
        int Add(object value);
        /// <summary>Clears the list.</summary>
        void Clear();
        /// <summary>Returns whether the specified object is part of the list.</summary>
        bool Contains(object value);
        /// <summary>Returns the index of the specified object.</summary>
        int IndexOf(object value);
        /// <summary>Inserts the specified object at the specified position.</summary>
        void Insert(int index, object value);
        /// <summary>Removes the specified object.</summary>
        void Remove(object value);
        /// <summary>Removes the object at the specified position.</summary>
        void RemoveAt(int index);
    }
}
