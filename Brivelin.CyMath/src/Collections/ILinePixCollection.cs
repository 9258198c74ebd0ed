namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of LinePix class objects.
  public interface ILinePixCollection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when it is not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }

    // Methods
    void CopyTo(Brivelin.CyMath.Geo2D.LinePix[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so no cast is needed.
    /// </summary>
    ILinePixEnumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
