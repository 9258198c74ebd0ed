namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of IntersectionResult objects.
  public interface IIntersectionResultList : IIntersectionResultCollection, System.Collections.IList {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place without changing Count.
    /// </summary>
    Brivelin.CyMath.IntersectionResult this[int index] { get; set; }
    
    // Methods
    int Add(Brivelin.CyMath.IntersectionResult value);
    void Clear();
    bool Contains(Brivelin.CyMath.IntersectionResult value);
    int IndexOf(Brivelin.CyMath.IntersectionResult value);
    void Insert(int index, Brivelin.CyMath.IntersectionResult value);
    void Remove(Brivelin.CyMath.IntersectionResult value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
