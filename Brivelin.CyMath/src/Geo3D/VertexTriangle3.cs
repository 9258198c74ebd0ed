/*
 * Holds a triangle as three vertex objects and builds it from vertices, 2D or 3D points, another
 * triangle or a plain triangle. Point and plain-triangle inputs become new vertices holding only
 * the coordinates, with z set to 0 for 2D sources and zeros in every remaining constructor
 * argument. Cloning, the copy constructor and the serialization pair go through the three fields,
 * and the CopyValuesTo overloads write positions back out into other shapes. CalcNormal derives a
 * unit normal whose direction follows the p1, p2, p3 order.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;

using Geo2D = Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Geo3D
{
  [Serializable()]
  public class VertexTriangle3 : ICloneable, ISerializable
  {
    /// <summary>
    /// The fields are public and can be reassigned, even to null, after any constructor's null
    /// checks have run.
    /// </summary>
    public Vertex3 p1;
    public Vertex3 p2;
    public Vertex3 p3;
    
    /// <summary>
    /// Starts with three separate default vertices, so CopyValuesTo can write into them without
    /// null checks.
    /// </summary>
    public VertexTriangle3()
    {
      this.p1 = new Vertex3();
      this.p2 = new Vertex3();
      this.p3 = new Vertex3();
    }
    
    /// <summary>
    /// Stores the caller's vertex objects as they are, so later changes to them show in this
    /// triangle and the reverse.
    /// </summary>
    public VertexTriangle3(Vertex3 p1, Vertex3 p2, Vertex3 p3)
    {
      if (p1 == null) { throw new BaseArgumentNullException("p1", "trying to initialize a 'VertexTriangle3' object");}
      if (p2 == null) { throw new BaseArgumentNullException("p2", "trying to initialize a 'VertexTriangle3' object");}
      if (p3 == null) { throw new BaseArgumentNullException("p3", "trying to initialize a 'VertexTriangle3' object");}
      this.p1 = p1;
      this.p2 = p2;
      this.p3 = p3;
    }

    /// <summary>
    /// The 2D points give x and y only, and z becomes 0.
    /// </summary>
    public VertexTriangle3(Vector2 p1, Vector2 p2, Vector2 p3)
    {
      if (p1 == null) { throw new BaseArgumentNullException("p1", "trying to initialize a 'VertexTriangle3' object");}
      if (p2 == null) { throw new BaseArgumentNullException("p2", "trying to initialize a 'VertexTriangle3' object");}
      if (p3 == null) { throw new BaseArgumentNullException("p3", "trying to initialize a 'VertexTriangle3' object");}
      this.p1 = new Vertex3(p1.x, p1.y, 0, 0, 0, 0, 0, 0);
      this.p2 = new Vertex3(p2.x, p2.y, 0, 0, 0, 0, 0, 0);
      this.p3 = new Vertex3(p3.x, p3.y, 0, 0, 0, 0, 0, 0);
    }

    public VertexTriangle3(Vector3 p1, Vector3 p2, Vector3 p3)
    {
      if (p1 == null) { throw new BaseArgumentNullException("p1", "trying to initialize a 'VertexTriangle3' object");}
      if (p2 == null) { throw new BaseArgumentNullException("p2", "trying to initialize a 'VertexTriangle3' object");}
      if (p3 == null) { throw new BaseArgumentNullException("p3", "trying to initialize a 'VertexTriangle3' object");}
      this.p1 = new Vertex3(p1.x, p1.y, p1.z, 0, 0, 0, 0, 0);
      this.p2 = new Vertex3(p2.x, p2.y, p2.z, 0, 0, 0, 0, 0);
      this.p3 = new Vertex3(p3.x, p3.y, p3.z, 0, 0, 0, 0, 0);
    }

    /// <summary>
    /// Clones each vertex, so the new triangle shares no vertex objects with t2. Clone relies on
    /// this deep copy.
    /// </summary>
    public VertexTriangle3(VertexTriangle3 t2)
    {
      if (t2 == null) { throw new BaseArgumentNullException("t2", "trying to initialize a 'Triangle3' object");}
			p1 = (Vertex3)t2.p1.Clone();
			p2 = (Vertex3)t2.p2.Clone();
			p3 = (Vertex3)t2.p3.Clone();
    }

    public VertexTriangle3(Geo2D.Triangle2 t2)
    {
      if (t2 == null) { throw new BaseArgumentNullException("t2", "trying to initialize a 'VertexTriangle3' object");}
      p1 = new Vertex3(t2.p1.x, t2.p1.y, 0, 0, 0, 0, 0, 0);
      p2 = new Vertex3(t2.p2.x, t2.p2.y, 0, 0, 0, 0, 0, 0);
      p3 = new Vertex3(t2.p3.x, t2.p3.y, 0, 0, 0, 0, 0, 0);
    }

    public VertexTriangle3(Triangle3 t2)
    {
      if (t2 == null) { throw new BaseArgumentNullException("t2", "trying to initialize a 'VertexTriangle3' object");}
      p1 = new Vertex3(t2.p1.x, t2.p1.y, t2.p1.z, 0, 0, 0, 0, 0);
      p2 = new Vertex3(t2.p2.x, t2.p2.y, t2.p2.z, 0, 0, 0, 0, 0);
      p3 = new Vertex3(t2.p3.x, t2.p3.y, t2.p3.z, 0, 0, 0, 0, 0);
    }

    #region Serialization

    /// <summary>
    /// The keys "P1", "P2" and "P3" must match the ones GetObjectData writes, or the values will
    /// not be found.
    /// </summary>
    protected VertexTriangle3(SerializationInfo info, StreamingContext context)
    {
      p1 = (Vertex3)info.GetValue("P1", typeof(Vertex3));
      p2 = (Vertex3)info.GetValue("P2", typeof(Vertex3));
      p3 = (Vertex3)info.GetValue("P3", typeof(Vertex3));
    }

    #endregion

    #region ICloneable Members

    public object Clone()
    {
      return new VertexTriangle3(this);
    }

    #endregion

    #region ISerializable Members

    /// <summary>
    /// Each vertex is written as an object, so Vertex3 must itself be serializable.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("P1", p1);
      info.AddValue("P2", p2);
      info.AddValue("P3", p3);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies into the destination's existing vertices rather than replacing them, so those
    /// vertices must not be null.
    /// </summary>
    public void CopyValuesTo(VertexTriangle3 destination)
    {
      if (destination == null) { throw new BaseArgumentNullException("destination"); }
      p1.CopyValuesTo(destination.p1);
      p2.CopyValuesTo(destination.p2);
      p3.CopyValuesTo(destination.p3);
    }

    /// <summary>
    /// Keeps only the x and y of each position. z and any other vertex data are lost.
    /// </summary>
    public void CopyValuesTo(Geo2D.Triangle2 destination)
    {
      if (destination == null) { throw new BaseArgumentNullException("destination"); }
      destination.p1.SetValues(p1.Position.x, p1.Position.y);
      destination.p2.SetValues(p2.Position.x, p2.Position.y);
      destination.p3.SetValues(p3.Position.x, p3.Position.y);
    }

    public void CopyValuesTo(Triangle3 destination)
    {
      if (destination == null) { throw new BaseArgumentNullException("destination"); }
      destination.p1.SetValues(p1.Position.x, p1.Position.y, p1.Position.z);
      destination.p2.SetValues(p2.Position.x, p2.Position.y, p2.Position.z);
      destination.p3.SetValues(p3.Position.x, p3.Position.y, p3.Position.z);
    }

    public Vector3 CalcNormal()
    {
      // Both edges start at p1, so the normal depends on winding. For p1=(0,0,0), p2=(1,0,0) and
      // p3=(0,1,0), u=(1,0,0) and v=(0,1,0), which gives n=(0,0,1). Swapping p2 and p3 gives
      // (0,0,-1).
      Vector3 u = p2.Position - p1.Position;
      Vector3 v = p3.Position - p1.Position;
      
      Vector3 n = u.CrossProduct(v);
      // The result is not assigned, so this scales n in place to unit length.
      n.Normalize();
      return n;
    }

    #endregion
  }

}
