namespace Brivelin.CyMath.Collections {
  
  // Interface for a list of Transform3D objects.
  public interface ITransform3DList : ITransform3DCollection {
    // Properties
    bool IsFixedSize { get; }
    bool IsReadOnly { get; }
    /// <summary>
    /// The index is zero-based; the setter replaces the element in place.
    /// </summary>
    Brivelin.CyMath.Transform3D this[int index] { get; set; }
    
    // Methods
    int Add(Brivelin.CyMath.Transform3D value);
    void Clear();
    bool Contains(Brivelin.CyMath.Transform3D value);
    int IndexOf(Brivelin.CyMath.Transform3D value);
    void Insert(int index, Brivelin.CyMath.Transform3D value);
    void Remove(Brivelin.CyMath.Transform3D value);
    void RemoveAt(int index);
  } // End Of Interface
} // End Of Namespace
