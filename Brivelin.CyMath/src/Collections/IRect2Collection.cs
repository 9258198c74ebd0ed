namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of Rect2 class objects.
  public interface IRect2Collection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when it is not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }
    
    // Methods        
    void CopyTo(Brivelin.CyMath.Geo2D.Rect2[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so no cast is needed.
    /// </summary>
    IRect2Enumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
