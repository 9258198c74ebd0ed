namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of Line3 class objects.
  public interface ILine3Collection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when it is not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }
    
    // Methods
    void CopyTo(Brivelin.CyMath.Geo3D.Line3[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so no cast is needed.
    /// </summary>
    ILine3Enumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
