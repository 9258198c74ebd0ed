namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of Poly3Ex class objects.
  public interface IPoly3ExCollection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when it is not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }
    
    // Methods
    void CopyTo(Brivelin.CyMath.Geo3D.Poly3Ex[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so no cast is needed.
    /// </summary>
    IPoly3ExEnumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
