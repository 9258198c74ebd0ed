namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of BBox3 objects.
  public interface IBBox3List : IBBox3Collection, System.Collections.IList {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place.
    /// </summary>
    Brivelin.CyMath.Geo3D.BBox3 this[int index] { get; set; }

    // Methods
    int Add(Brivelin.CyMath.Geo3D.BBox3 value);
    void Clear();
    bool Contains(Brivelin.CyMath.Geo3D.BBox3 value);
    int IndexOf(Brivelin.CyMath.Geo3D.BBox3 value);
    void Insert(int index, Brivelin.CyMath.Geo3D.BBox3 value);
    void Remove(Brivelin.CyMath.Geo3D.BBox3 value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
