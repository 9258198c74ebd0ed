namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of Transform3D class objects.
  public interface ITransform3DCollection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when it is not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }
    
    // Methods
    void CopyTo(Brivelin.CyMath.Transform3D[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so no cast is needed.
    /// </summary>
    ITransform3DEnumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
