namespace Brivelin.CyGUI.Base {
#region Interfaces

/// <summary>
/// Provides just enough functionality to support object enumeration.
/// </summary>
public interface ICyDialogDataEnumerator 
{
    #region Properties

    /// <summary>
    /// Dialog data element
    /// </summary>
	CyDialogData Current { get;}

    #endregion Properties

    #region Internal - Functions

    /// <summary>
    /// Reset container to first element.
    /// </summary>
	void Reset();

    /// <summary>
    /// Specifiy next element.
    /// </summary>
	bool MoveNext();

    #endregion Internal - Functions

} 

/// <summary>
/// Provides just enough functionality to support object enumeration.
/// </summary>
public interface ICyDialogDataCollection
{
    #region Properties

    /// <summary>
    /// Dialog data element count.
    /// </summary>
	int Count { get;}

    /// <summary>
    /// Thread save support property.
    /// </summary>
	bool IsSynchronized { get;}

    /// <summary>
    /// Thread save support property.
    /// </summary>
	object SyncRoot { get;}

    #endregion Properties

    #region Internal - Functions

    /// <summary>
    /// Get a enumerator interface for this container.
    /// </summary>
    /// <returns>Enumerator over the data elements.</returns>
	ICyDialogDataEnumerator GetEnumerator();

    /// <summary>
    /// Return all data elements in destination array
    /// </summary>
	void CopyTo(CyDialogData[] array, int arrayIndex);
    #endregion Internal - Functions

} 

/// <summary>
/// Generic container interface.
/// </summary>
public interface ICyDialogDataList : ICyDialogDataCollection
{
    #region Properties

    /// <summary>
    /// Gets or sets the data element at the specified index.
    /// </summary>
    CyDialogData this[int index] { get; set; }

    /// <summary>
    /// Indicates if the collection is read only.
    /// </summary>
	bool IsReadOnly { get;}

    /// <summary>
    /// Indicates if the collection is fixed size.
    /// </summary>
	bool IsFixedSize { get;}

    #endregion Properties

    #region Internal - Functions

    /// <summary>
    /// Container is emtpy.
    /// </summary>
	void Clear();

    /// <summary>
    /// Append a data element.
    /// </summary>
	int Add(CyDialogData value);

    /// <summary>
    /// Returns the index of the specified element.
    /// </summary>
	int IndexOf(CyDialogData value);

    /// <summary>
    /// Put a element at the specified position.
    /// </summary>
	void Insert(int index, CyDialogData value);

    /// <summary>
    /// Remove the specified element.
    /// </summary>
    void Remove(CyDialogData value);

    /// <summary>
    /// Remove element containing index
    /// </summary>
	void RemoveAt(int index);

    /// <summary>
    /// Data element containing check.
    /// </summary>
	bool Contains(CyDialogData value);

    #endregion Internal - Functions

} 
#endregion Interfaces
} // namespace Brivelin.CyGUI.Base
