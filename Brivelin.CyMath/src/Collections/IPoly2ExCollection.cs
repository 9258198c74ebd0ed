namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of Poly2Ex class objects.
  public interface IPoly2ExCollection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when it is not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }
    
    // Methods
    void CopyTo(Brivelin.CyMath.Geo2D.Poly2Ex[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so no cast is needed.
    /// </summary>
    IPoly2ExEnumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
