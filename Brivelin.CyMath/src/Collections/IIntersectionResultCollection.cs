namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of IntersectionResult class objects.
  public interface IIntersectionResultCollection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when it is not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }
    
    // Methods
    void CopyTo(Brivelin.CyMath.IntersectionResult[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so IntersectionResult items need no cast.
    /// </summary>
    IIntersectionResultEnumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
