namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of BBox2 objects.
  public interface IBBox2List : IBBox2Collection {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place.
    /// </summary>
    Brivelin.CyMath.Geo2D.BBox2 this[int index] { get; set; }
    
    // Methods
    int Add(Brivelin.CyMath.Geo2D.BBox2 value);
    void Clear();
    bool Contains(Brivelin.CyMath.Geo2D.BBox2 value);
    int IndexOf(Brivelin.CyMath.Geo2D.BBox2 value);
    void Insert(int index, Brivelin.CyMath.Geo2D.BBox2 value);
    void Remove(Brivelin.CyMath.Geo2D.BBox2 value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
