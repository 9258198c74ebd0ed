namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of PathElement objects.
  public interface IPathElementList : IPathElementCollection {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place without changing Count.
    /// </summary>
    Brivelin.CyMath.Geo2D.PathElement this[int index] { get; set; }
    
    // Methods
    int Add(Brivelin.CyMath.Geo2D.PathElement value);
    void Clear();
    bool Contains(Brivelin.CyMath.Geo2D.PathElement value);
    int IndexOf(Brivelin.CyMath.Geo2D.PathElement value);
    void Insert(int index, Brivelin.CyMath.Geo2D.PathElement value);
    void Remove(Brivelin.CyMath.Geo2D.PathElement value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
