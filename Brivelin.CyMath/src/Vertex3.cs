namespace Brivelin.CyMath {
  ///<summary>
  ///'Vertex3' is a data structure that contains various information of vertex in 3D.
  ///（version 2011.08.06）
  ///</summary>
  [System.Serializable()]
  public class Vertex3 : System.ICloneable, System.IComparable, System.Collections.IComparer {
    /// <summary>
    /// Position, texture coordinate and normal are each created once here and never replaced: the
    /// property setters copy values into them, so a reference taken from a getter stays live and
    /// sees later changes.
    /// </summary>
    private Vector3 wi = new Vector3();
    private Vector2 wj = new Vector2();
    private Vector3 wk = new Vector3();
    /// <summary>
    /// User data carried along by copies and clones by reference only; it takes no part in
    /// comparison, equality, hashing or ToString.
    /// </summary>
    private object wl;

    ///<summary>Initializes a new instance of the 'Vertex3' class with default values.</summary>
    public Vertex3() {}

    ///<summary>Initializes a new instance of the 'Vertex3' class with the specified axis values.</summary>
    ///<param name="x">The value of the 'x'.</param>
    ///<param name="y">The value of the 'y'.</param>
    ///<param name="z">The value of the 'z'.</param>
    ///<param name="u">The value of the 'u'.</param>
    ///<param name="v">The value of the 'v'.</param>
    ///<param name="nx">The value of the 'nx'.</param>
    ///<param name="ny">The value of the 'ny'.</param>
    ///<param name="nz">The value of the 'nz'.</param>
    public Vertex3(double x, double y, double z, double u, double v, double nx, double ny, double nz) {
      this.wi.x = x;
      this.wi.y = y;
      this.wi.z = z;
      this.wj.x = u;
      this.wj.y = v;
      this.wk.x = nx;
      this.wk.y = ny;
      this.wk.z = nz;
      // The tag starts as null; the constructor that takes a tag overwrites it after this chained
      // call runs.
      this.wl = null;
    }

    ///<summary>Initializes a new instance of the 'Vertex3' class with the specified axis values and tag.</summary>
    ///<param name="tag">The tag of the 'Vertes3' object.</param>
    ///<param name="x">The value of the 'x'.</param>
    ///<param name="y">The value of the 'y'.</param>
    ///<param name="z">The value of the 'z'.</param>
    ///<param name="u">The value of the 'u'.</param>
    ///<param name="v">The value of the 'v'.</param>
    ///<param name="nx">The value of the 'nx'.</param>
    ///<param name="ny">The value of the 'ny'.</param>
    ///<param name="nz">The value of the 'nz'.</param>
    public Vertex3(double x, double y, double z, double u, double v, double nx, double ny, double nz, object tag) : this(x, y, z, u, v, nx, ny, nz) {
      this.wl = tag;
    }

    ///<summary>Initializes a new instance of the 'Vertex3' class with the specified 'Vertex3' object.</summary>
    ///<param name="vSrc">The 'Vertex3' object to copy.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when one the arguments is null.</exception>
    public Vertex3(Vertex3 vSrc) {
      // Every component is copied by value into this instance's own vectors, so the new vertex
      // shares no vector with the source, but the tag object is shared.
      if (vSrc == null) throw new Brivelin.PrilaZo.BaseArgumentNullException("vSrc", "Trying to initialize a 'Vertex3' object with null.");
      this.wi.x = vSrc.wi.x;
      this.wi.y = vSrc.wi.y;
      this.wi.z = vSrc.wi.z;
      this.wj.x = vSrc.wj.x;
      this.wj.y = vSrc.wj.y;
      this.wk.x = vSrc.wk.x;
      this.wk.y = vSrc.wk.y;
      this.wk.z = vSrc.wk.z;
      this.wl = vSrc.wl;
    }

    ///<summary>Clone this object.</summary>
    public virtual object Clone() {
      // Builds the clone with the copy constructor, so the clone gets its own vectors and keeps
      // the same tag reference.
      return new Vertex3(this);
    }

    ///<summary>Compares this instance to a specified object and returns an indication of their relative values.</summary>
    ///<param name="obj">The object to compare this instance with.</param>
    ///<returns>A 32 bit signed integer that indicates the relative value of this instance to 'obj'.</returns>
    public int CompareTo(object obj) {
      // Comparison order is position first, then texture coordinate, then normal; the first
      // component that differs decides. A null or non-Vertex3 argument throws instead of sorting
      // first.
      if (obj is Vertex3) {
        Vertex3 v = (Vertex3)obj;
        int temp;
        temp = this.wi.CompareTo(v.wi);
        if (temp != 0) return temp;
        temp = this.wj.CompareTo(v.wj);
        if (temp != 0) return temp;
        return this.wk.CompareTo(v.wk);
      } else {
        throw new Brivelin.PrilaZo.BaseArgumentException("obj is not a Vertex3!");
      }
    }

    ///<summary>Compare two specified objects and returns an indication of their relative values.</summary>
    ///<param name="a">The first object to compare.</param>
    ///<param name="b">The second object to compare.</param>
    ///<returns>A 32 bit signed integer that indicates the relative order of the objects being compared.</returns>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentException">Thrown when 'a' is not a 'Vertex3'.</exception>
    public int Compare(object a, object b) {
      // Only 'a' is checked here; when 'b' is not a Vertex3, CompareTo on 'a' throws instead.
      if (!(a is Vertex3)) throw new Brivelin.PrilaZo.BaseArgumentException("a is not a Vertex3!");
      return ((Vertex3)a).CompareTo(b);
    }

    ///<summary>Determines if two 'Vertex3' objects is nearly equal.</summary>
    ///<param name="vl">The first object to compare.</param>
    ///<param name="vr">The second object to compare.</param>
    public static bool NearEqual(Vertex3 vl, Vertex3 vr) {
      // Uses a fixed tolerance of 1e-05 for all three vectors; neither argument may be null.
      return vl.wi.NearEqual(vr.wi, 1e-05) && vl.wk.NearEqual(vr.wk, 1e-05) && vl.wj.NearEqual(vr.wj, 1e-05);
    }

    ///<summary>Determines if two 'Vertex3' objects is nearly equal with the specified tolerance.</summary>
    ///<param name="vl">The first object to compare.</param>
    ///<param name="vr">The second object to compare.</param>
    ///<param name="tolerance">The tolerance of precision.</param>
    public static bool NearEqual(Vertex3 vl, Vertex3 vr, double tolerance) {
      // The same tolerance applies to position, normal and texture coordinate alike; neither
      // argument may be null.
      return vl.wi.NearEqual(vr.wi, tolerance) && vl.wk.NearEqual(vr.wk, tolerance) && vl.wj.NearEqual(vr.wj, tolerance);
    }

    ///<summary>Determines if the specified 'Vertex3' objects are collinear.</summary>
    ///<param name="p1">The first object to compare.</param>
    ///<param name="p2">The second object to compare.</param>
    ///<param name="p3">The third object to compare.</param>
    public static bool Collinear(Vertex3 p1, Vertex3 p2, Vertex3 p3) {
      // Only positions count: the cross product of the two edges from p1 has zero length when the
      // three points lie on one line. For example (0,0,0), (1,1,0) and (2,2,0) give edges (1,1,0)
      // and (2,2,0), whose cross product is (0,0,0).
      Vector3 cp = Vector3.CrossProduct(p2.wi - p1.wi, p3.wi - p1.wi);
      // Compares the squared length, so no square root is taken; the tolerance belongs to
      // Util.NearEqual.
      return Util.NearEqual(cp.x*cp.x + cp.y*cp.y + cp.z*cp.z, 0.0);
    }

    ///<summary>Determines whether the specified object is equal to this instance.</summary>
    ///<param name="obj">The object to compare with this instance.</param>
    ///<returns>true if the specified object is equal to this instance, otherwise false.</returns>
    public override bool Equals(object obj) {
      if (obj is Vertex3) {
        Vertex3 v = (Vertex3)obj;
        // Equality is exact and follows CompareTo, so it ignores the tag and the tolerance that
        // NearEqual allows.
        return v.CompareTo(this) == 0;
      }
      return false;
    }

    ///<summary>Returns the hash code for this <see cref="Vertex3"/>.</summary>
    ///<returns>A 32 bit signed integer hash code.</returns>
    public override int GetHashCode() {
      // The hash combines the same three vectors that Equals compares, so vertices that are equal
      // also hash the same.
      return this.wi.GetHashCode() ^ this.wj.GetHashCode() ^ this.wk.GetHashCode();
    }

    ///<summary>Returns a string that represents this instance.</summary>
    ///<returns>A <see cref="System.String"/> containing the values of this 'Vertex3'.</returns>
    public override string ToString() {
      return string.Format("Vertex3({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})", this.wi.x, this.wi.y, this.wi.z, this.wj.x, this.wj.y, this.wk.x, this.wk.y, this.wk.z);
    }

    ///<summary>Tests whether two specified 'Vertex3' objects are equal.</summary>
    ///<param name="vl">The first object to compare.</param>
    ///<param name="vr">The second object to compare.</param>
    ///<returns>'true' if the 'vl' and 'vr' parameters are equal; otherwise, 'false'.</returns>
    public static bool operator ==(Vertex3 vl, Vertex3 vr) {
      // The reference checks come first so that comparing with null never reaches Equals on a null
      // instance.
      if (System.Object.ReferenceEquals(vl, vr)) return true;
      if (System.Object.ReferenceEquals(vl, null) || System.Object.ReferenceEquals(vr, null)) return false;
      return vl.Equals(vr);
    }

    ///<summary>Tests whether two specified 'Vertex3' objects are different.</summary>
    ///<param name="vl">The first object to compare.</param>
    ///<param name="vr">The second object to compare.</param>
    ///<returns>'true' if 'vl' and 'vr' are different; otherwise, 'false'.</returns>
    public static bool operator !=(Vertex3 vl, Vertex3 vr) {
      return !(vl == vr);
    }

    ///<summary>Compares two specified 'Vertex3' objects.</summary>
    ///<param name="vl">The first object to compare.</param>
    ///<param name="vr">The Second object to compare.</param>
    ///<returns>'true' if 'vl' is larger than 'vr'; otherwise, 'false'.</returns>
    public static bool operator >(Vertex3 vl, Vertex3 vr) {
      // The ordering operators call CompareTo on 'vl', so a null left operand throws, and a null
      // right operand throws through the type check.
      return vl.CompareTo(vr) > 0;
    }

    ///<summary>Compares two specified 'Vertex3' objects.</summary>
    ///<param name="vl">The first object to compare.</param>
    ///<param name="vr">The Second object to compare.</param>
    ///<returns>'true' if 'vl' is smaller than 'vr'; otherwise, 'false'.</returns>
    public static bool operator <(Vertex3 vl, Vertex3 vr) {
      return vl.CompareTo(vr) < 0;
    }

    ///<summary>Compares two specified 'Vertex3' objects.</summary>
    ///<param name="vl">The first object to compare.</param>
    ///<param name="vr">The Second object to compare.</param>
    ///<returns>'true' if 'vl' is larger than or equal to 'vr'; otherwise, 'false'.</returns>
    public static bool operator >=(Vertex3 vl, Vertex3 vr) {
      return vl.CompareTo(vr) >= 0;
    }

    ///<summary>Compares two specified 'Vertex3' objects.</summary>
    ///<param name="vl">The first object to compare.</param>
    ///<param name="vr">The Second object to compare.</param>
    ///<returns>'true' if 'vl' is smaller than or equal to 'vr'; otherwise, 'false'.</returns>
    public static bool operator <=(Vertex3 vl, Vertex3 vr) {
      return vl.CompareTo(vr) <= 0;
    }

    ///<summary>Gets or sets a value by the axis specified.</summary>
    ///<param name="index">The axis where the value will be set or received.</param>
    ///<returns>The value.</returns>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentOutOfRangeException">Thrown when the 'index' is out of range.</exception>
    public double this[int index] { 
      // Indices 0 to 2 are position x, y, z; 3 and 4 are texture u, v; 5 to 7 are normal x, y, z.
      get {
        switch(index) {
          case 0: return this.wi.x;
          case 1: return this.wi.y;
          case 2: return this.wi.z;
          case 3: return this.wj.x;
          case 4: return this.wj.y;
          case 5: return this.wk.x;
          case 6: return this.wk.y;
          case 7: return this.wk.z;
          // Valid indices are 0 to 7 inclusive; anything else throws.
          default: throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument has to be between 0 and 8.");
        }
      }
      set {
        switch(index) {
          case 0: this.wi.x = value; break;
          case 1: this.wi.y = value; break;
          case 2: this.wi.z = value; break;
          case 3: this.wj.x = value; break;
          case 4: this.wj.y = value; break;
          case 5: this.wk.x = value; break;
          case 6: this.wk.y = value; break;
          case 7: this.wk.z = value; break;
          default: throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument has to be between 0 and 8.");
        }
      }
    }

    ///<summary>Copy values to another 'Vertex3' object.</summary>
    ///<param name="destination">The destination.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the 'destination' is null.</exception>
    public void CopyValuesTo(Vertex3 destination) {
      if (destination == null) throw new Brivelin.PrilaZo.BaseArgumentNullException("destination");
      // Copying onto itself has no effect, so it returns at once. The tag is never copied by this
      // method.
      if (destination == this) return;
      this.wi.CopyValuesTo(destination.wi);
      this.wj.CopyValuesTo(destination.wj);
      this.wk.CopyValuesTo(destination.wk);
    }

    ///<summary>Copy values from another 'Vertex3' object.</summary>
    ///<param name="source">The source.</param>
    ///<exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown when the 'source' is null.</exception>
    public void CopyValuesFrom(Vertex3 source) {
      if (source == null) throw new Brivelin.PrilaZo.BaseArgumentNullException("source");
      // Delegates to CopyValuesTo, so the tag on this instance is left unchanged.
      source.CopyValuesTo(this);
    }

    ///<summary>Set the values in the current instance</summary>
    ///<param name="x">The value of the 'x'.</param>
    ///<param name="y">The value of the 'y'.</param>
    ///<param name="z">The value of the 'z'.</param>
    ///<param name="u">The value of the 'u'.</param>
    ///<param name="v">The value of the 'v'.</param>
    ///<param name="nx">The value of the 'nx'.</param>
    ///<param name="ny">The value of the 'ny'.</param>
    ///<param name="nz">The value of the 'nz'.</param>
    public void SetValues(double x, double y, double z, double u, double v, double nx, double ny, double nz) {
      // Unlike the constructor, this leaves the tag unchanged.
      this.wi.x = x;
      this.wi.y = y;
      this.wi.z = z;
      this.wj.x = u;
      this.wj.y = v;
      this.wk.x = nx;
      this.wk.y = ny;
      this.wk.z = nz;
    }

    ///<summary>Gets or sets the user data attached with this 'Vertex3' object.</summary>
    public object Tag {
      get { return this.wl; }
      set { this.wl = value; }
    }

    ///<summary>Gets or sets the vector specifying the position.</summary>
    public Vector3 Position {
      get { return this.wi; }
      // Copies the values into the existing vector instead of replacing it, so references taken
      // earlier from the getter stay valid.
      set { this.wi.CopyValuesFrom(value); }
    }

    ///<summary>Gets or sets the vector specifying the texture coordinate.</summary>
    public Vector2 TextureCoordinate {
      get { return this.wj; }
      // Copies the values into the existing vector, keeping the same instance.
      set { this.wj.CopyValuesFrom(value); }
    }

    ///<summary>Gets or sets the vector specifying the normal.</summary>
    public Vector3 Normal {
      get { return this.wk; }
      // Copies the values into the existing vector, keeping the same instance.
      set { this.wk.CopyValuesFrom(value); }
    }

  } // End Of Class
} // End Of Namespace
