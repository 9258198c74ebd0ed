namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of Rect3 class objects.
  public interface IRect3Collection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }

    // Methods
    void CopyTo(Brivelin.CyMath.Geo3D.Rect3[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so no cast is needed.
    /// </summary>
    IRect3Enumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
