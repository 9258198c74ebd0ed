namespace Brivelin.CyGUI.Base {
	#region Interfaces

/// <summary>
/// Interface provides functionality of dialog fellow object container
/// to support object enumeration.
/// </summary>
public interface ICyDialogFellowObjectEnumerator 
{
  /// <summary>
  /// Current fellow object
  /// </summary>
	ICyDialogFellowObject Current { get;}

  /// <summary>
  /// Reset container to first element.
  /// </summary>
	void Reset();

  /// <summary>
  /// Get next element.
  /// </summary>
	bool MoveNext();
} // interface ICyDialogFellowObjectEnumerator

/// <summary>
/// Interface provides functionality of dialog fellow object container
/// to support object enumeration.
/// </summary>
public interface ICyDialogFellowObjectCollection
{
  /// <summary>
  /// Get enumerator of this container.
  /// </summary>
	ICyDialogFellowObjectEnumerator GetEnumerator();

  /// <summary>
  /// Fellow object count.
  /// </summary>
	int Count { get;}

  /// <summary>
  /// Thread save support.
  /// </summary>
	bool IsSynchronized { get;}

  /// <summary>
  /// Thread save support.
  /// </summary>
	object SyncRoot { get;}

  /// <summary>
  /// Copy all fellow objects in destination array.
  /// </summary>
	void  CopyTo(ICyDialogFellowObject[] array, int arrayIndex);

} // interface ICyDialogFellowObjectCollection

/// <summary>
/// Specialized interface providing functionality of a list container.
/// </summary>
public interface ICyDialogFellowObjectList : ICyDialogFellowObjectCollection
{
  /// <summary>
  /// Gets or sets the fellow object at the specified index.
  /// </summary>
	ICyDialogFellowObject this[int index]
   {
	   // Index access follows the usual list rules; the indexer, Insert and RemoveAt take
	   // zero-based positions.
	   get;
	   set;
   }

  /// <summary>
  /// Clear container.
  /// </summary>
	void Clear();

  /// <summary>
  /// Append a new fellow object.
  /// </summary>
	int Add(ICyDialogFellowObject value);

  /// <summary>
  /// Remove the specified fellow object.
  /// </summary>
	void Remove(ICyDialogFellowObject value);

  /// <summary>
  /// Tells if collection is read only.
  /// </summary>
	bool IsReadOnly { get;}

  /// <summary>
  /// Tells if collection is fixed size.
  /// </summary>
	bool IsFixedSize { get;}
  
  /// <summary>
  /// Returns the index of the specified fellow object.
  /// </summary>
	int IndexOf(ICyDialogFellowObject value);

  /// <summary>
  /// Put the specified fellow object at specified position.
  /// </summary>
	void Insert(int index, ICyDialogFellowObject value);

  /// <summary>
  /// Remove fellow object.
  /// </summary>
	void RemoveAt(int index);

  /// <summary>
  /// Check that fellow object does exist.
  /// </summary>
	bool Contains(ICyDialogFellowObject value);
} // interface ICyDialogFellowObjectList
#endregion Interfaces

} // namespace Brivelin.CyGUI.Base

//end
