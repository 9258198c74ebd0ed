namespace Brivelin.CyMath.Collections {
  
  // Interface for a collection of DissectionResult3 class objects.
  public interface IDissectionResult3Collection {
    // Properties
    int Count { get; }
    /// <summary>
    /// Tells whether access is thread-safe; callers lock on SyncRoot when it is not.
    /// </summary>
    bool IsSynchronized { get; }
    object SyncRoot { get; }
    
    // Methods
    void CopyTo(Brivelin.CyMath.Geo3D.DissectionResult3[] array, int arrayIndex);
    /// <summary>
    /// Returns a typed enumerator, so DissectionResult3 items need no cast.
    /// </summary>
    IDissectionResult3Enumerator GetEnumerator();
    
  } // End Of Interface
} // End Of Namespace
