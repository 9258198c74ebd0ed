using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath {
    /// <summary>
    /// Class representing a 3d transformation as a matrix.
    /// </summary>
    [Serializable]
    public class Transform3D : ISerializable, ICloneable, ICopyable<Transform3D> {

        /* PRIVATE MEMBER */

        private bool _dirty;
        /// <summary>
        /// Set whenever the matrix changes through Dirty; InverseMatrix recomputes the inverse only
        /// while this is true, so every write to _matrix must go through Dirty = true or the cached
        /// inverse goes stale.
        /// </summary>
        private bool _dirtyInverse;
        private readonly Matrix4 _matrix = new Matrix4();
        /// <summary>
        /// Not readonly because InverseMatrix and the deserialization constructor replace it with a
        /// fresh result of Inverse() instead of copying into it.
        /// </summary>
        private Matrix4 _matrixInv = new Matrix4();

        /* CONSTRUCTOR */

        /// <summary>
        /// Initializes a new instance of the <see cref="Transform3D"/> class.
        /// An initially Transform3D is equal to its identity because the transform
        /// matrix and its inverse are also equal to identities.
        /// </summary>
        public Transform3D() {
            // Both matrices start as identity, which is its own inverse, so neither flag needs to
            // be set and the first InverseMatrix read costs nothing.
            _matrix.InitIdentity();
            _matrixInv.InitIdentity();
            _dirty = false;
            _dirtyInverse = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Transform3D"/> class by copying an other trafo3.
        /// </summary>
        /// <param name="source">The source trafo3.</param>
        public Transform3D(Transform3D source) {
            if (source == null) {
                throw new BaseArgumentNullException("source");
            }
            // CopyValuesFrom writes into _matrix and _matrixInv through their field initializers,
            // so they must already exist; the field initializers run before this constructor body.
            CopyValuesFrom(source);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Transform3D"/> class using serialized data.
        /// </summary>
        /// <param name="info">The serialized object data.</param>
        /// <param name="context">The context for serialization.</param>
        protected Transform3D(SerializationInfo info, StreamingContext context) {
            // Only the Matrix has to be set, because it fills the whole matrix with values.
            _matrix = (Matrix4)info.GetValue("Matrix", typeof(Matrix4));
            // The inverse is computed eagerly here because it is never serialized; GetObjectData
            // stores only "Matrix".
            _matrixInv = _matrix.Inverse();
            _dirty = false;
            _dirtyInverse = false;
        }

        /* EVENTS */

        /// <summary>A delegate for changed events.</summary>
        private EventHandler _changedDelegate;

        /// <summary>Event raised when the object's member is changed.</summary>
        public event EventHandler Changed {
            // Make thread safe.
            add {
                // Lock-free add: the swap only takes effect if _changedDelegate still equals the
                // value read at the start of this pass, otherwise the loop retries with the newer
                // delegate.
                EventHandler original;
                EventHandler newValue;
                do {
                    original = _changedDelegate;
                    newValue = (EventHandler)Delegate.Combine(original, value);
                    // CompareExchange returns the value it found; if that equals original the swap
                    // happened and the loop ends.
                    newValue = System.Threading.Interlocked.CompareExchange(ref _changedDelegate, newValue, original);
                } while (!ReferenceEquals(original, newValue));
            }
            remove {
                // This first read is overwritten at the start of each pass of the loop below.
                EventHandler original = _changedDelegate;
                EventHandler newValue;
                // Do the compare and exchange within a loop to prevent the case where two
                // threads invoke this method nearly simultaneously and look like they
                // succeeded when in fact they didn't because the second thread (the slower)
                // overwriting the result of the first (the faster).
                do {
                    original = _changedDelegate;
                    // Delegate.Remove returns null once the last handler is removed, which the
                    // null check in Dirty relies on.
                    newValue = (EventHandler)Delegate.Remove(original, value);
                    newValue = System.Threading.Interlocked.CompareExchange(ref _changedDelegate, newValue, original);
                } while (!ReferenceEquals(original, newValue));
            }
        }

        /* PROPERTIES */        

        /// <summary>
        /// Gets a value indicating whether this <see cref="CyMath.Transform3D"/> is dirty.
        /// </summary>
        /// <value><c>true</c> if dirty; otherwise, <c>false</c>.</value>
        public bool Dirty {
            get { return _dirty; }
            // Setting false only clears _dirty; it leaves _dirtyInverse alone so a pending inverse
            // recalculation is not lost.
            set {
                _dirty = value;
                if (value) {
                    _dirtyInverse = true;
                    // The delegate is read once into a local, so a handler removed on another
                    // thread may still be invoked once, but the call never sees null.
                    EventHandler handler = _changedDelegate;
                    if (handler != null) {
                        // Fire change event.
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets the trafo matrix.
        /// </summary>
        /// <value>The trafo matrix.</value>
        public Matrix4 Matrix {
            // Returns the live matrix, not a copy; writing into it directly bypasses Dirty,
            // leaving InverseMatrix stale and firing no Changed event.
            get { return _matrix; }
            set {
                if (value == null) {
                    throw new BaseArgumentNullException("value");
                }
                // Values are copied into the existing matrix so the reference handed out by the
                // getter stays the same object.
                _matrix.CopyValuesFrom(value);
                Dirty = true;
            }
        }

        /// <summary>
        /// Gets the trafo matrix inverse.
        /// </summary>
        /// <value>The trafo matrix inverse.</value>
        public Matrix4 InverseMatrix {
            // Lazily recomputes the inverse only after a change; repeated reads between changes
            // return the same cached instance.
            get {
                if (_dirtyInverse) {
                    _matrixInv = _matrix.Inverse();
                    _dirtyInverse = false;
                }
                return _matrixInv;
            }
        }

        /* PUBLIC METHOD */

        /// <summary>
        /// An object, which describes the default trafo3.
        /// </summary>
        public static readonly Transform3D Default = new Transform3D();

        /// <summary>
        /// Returns a copy of this instance.
        /// This method is required for the ICloneable interface.
        /// </summary>
        /// <returns>A copy of the instance.</returns>
        public virtual object Clone() {
            return new Transform3D(this);
        }

        /// <summary>
        /// Copies the values from another object to this object.
        /// </summary>
        /// <param name="source">The source object.</param>
        public void CopyValuesFrom(Transform3D source) {
            if (ReferenceEquals(source, null)) {
                throw new BaseArgumentNullException("source");
            }

            // Copying onto itself is a no-op, and it also fires no Changed event.
            if (ReferenceEquals(source, this)) {
                return;
            }

            _matrix.CopyValuesFrom(source._matrix);
            // The cached inverse and both flags are copied as they are, so a stale inverse in the
            // source stays flagged stale here.
            _matrixInv.CopyValuesFrom(source._matrixInv);            
            // Copying sets the fields directly and never raises Changed on this instance.
            _dirty = source._dirty;
            _dirtyInverse = source._dirtyInverse;
        }

        /// <summary>
        /// Copies the values from this object to another.
        /// </summary>
        /// <param name="target">The target object.</param>
        public void CopyValuesTo(Transform3D target) {
            if (ReferenceEquals(target, null)) {
                throw new BaseArgumentNullException("target");
            }

            if (ReferenceEquals(target, this)) {
                return;
            }

            target.CopyValuesFrom(this);
        }

        /// <summary>
        /// Move the trafo relative by x and y.
        /// </summary>
        /// <param name="dx">The x value.</param>
        /// <param name="dy">The y value.</param>
        public void Move(double dx, double dy) {
            Move(dx, dy, 0);
        }

        /// <summary>
        /// Move the trafo relative by the values of the given 2d vector.
        /// </summary>
        /// <param name="delta">The 2d vector.</param>
        public void Move(Vector2 delta) {
            if (delta == null) {
                throw new BaseArgumentNullException("delta");
            }
            Move(delta.x, delta.y, 0);
        }

        /// <summary>
        /// Moves the trafo relative by the given x, y and z values.
        /// </summary>
        /// <param name="dx">The x value.</param>
        /// <param name="dy">The y value.</param>
        /// <param name="dz">The z value.</param>
        public void Move(double dx, double dy, double dz) {
            Matrix4 m = new Matrix4();
            m.InitTranslated(dx, dy, dz);
            // PostConcat appends the translation after the existing transform, so it moves in
            // world coordinates regardless of earlier rotation or scale.
            _matrix.PostConcat(m);
            Dirty = true;
        }

        /// <summary>
        /// Moves the trafo relative by the values of the given 3d vector.
        /// </summary>
        /// <param name="delta">The 3d vector.</param>
        public void Move(Vector3 delta) {
            if (delta == null) {
                throw new BaseArgumentNullException("delta");
            }
            Move(delta.x, delta.y, delta.z);
        }

        /// <summary>
        /// Moves the trafo to a specific 2d position.
        /// Just the x and y translations of the transfo matrix are changed,
        /// the z translation will be unchanged.
        /// </summary>
        /// <param name="x">The x position.</param>
        /// <param name="y">The y position.</param>
        public void MoveTo(double x, double y) {
            Vector3 vec = ExtractTranslate();
            // Keeps the current z translation; only x and y are replaced.
            MoveTo(x, y, vec.z);
        }

        /// <summary>
        /// Moves the trafo to a specific 2d position.
        /// Just the x and y translations of the transfo matrix are changed,
        /// the z translation will be unchanged.
        /// </summary>
        /// <param name="pos">The 2d position.</param>
        public void MoveTo(Vector2 pos) {
            if (pos == null) {
                throw new BaseArgumentNullException("pos");
            }
            Vector3 vec = ExtractTranslate();
            MoveTo(pos.x, pos.y, vec.z);
        }

        /// <summary>
        /// Moves the trafo to a specific 3d position.
        /// The translations of the transfo matrix are changed.
        /// </summary>
        /// <param name="x">The x position.</param>
        /// <param name="y">The y position.</param>
        /// <param name="z">The z position.</param>
        public void MoveTo(double x, double y, double z) {
            Vector3 vec = ExtractTranslate();
            // The old translation is undone and the new one applied as two appended translations,
            // so the translation row ends at exactly (x, y, z); each Move raises Changed, so one
            // call fires it three times.
            Move(-vec.x, -vec.y, -vec.z);
            Move(x, y, z);
            Dirty = true;
        }

        /// <summary>
        /// Moves the trafo to a specific 3d position.
        /// The translations of the transfo matrix are changed.
        /// </summary>
        /// <param name="pos">The 3d position.</param>
        public void MoveTo(Vector3 pos) {
            if (pos == null) {
                throw new BaseArgumentNullException("pos");
            }
            MoveTo(pos.x, pos.y, pos.z);
        }

        /// <summary>
        /// Resets the translate.
        /// </summary>
        public void ResetTranslate() {
            // Row 3, columns 0 to 2 hold the translation, matching ExtractTranslate.
            _matrix[3, 0] = 0;
            _matrix[3, 1] = 0;
            _matrix[3, 2] = 0;
            Dirty = true;
        }

        /// <summary>
        /// Extracts the translate.
        /// </summary>
        /// <returns>The current translate in world coordinates.</returns>
        public Vector3 ExtractTranslate() {
            // Reads the translation from row 3, the same cells ResetTranslate clears.
            return new Vector3(_matrix[3, 0], _matrix[3, 1], _matrix[3, 2]);
        }

        /// <summary>
        /// Scale the trafo relative.
        /// </summary>
        /// <param name="sx">The relative value for x.</param>
        /// <param name="sy">The relative value for y.</param>
        public void Scale(double sx, double sy) {
            // A z factor of 1 leaves z unchanged.
            Scale(sx, sy, 1);
        }

        /// <summary>
        /// Scales the trafo relative.
        /// </summary>
        /// <param name="sv">The vector with relative values for x and y.</param>
        public void Scale(Vector2 sv) {
            if (sv == null) {
                throw new BaseArgumentNullException("sv");
            }
            Scale(sv.x, sv.y, 1);
        }

        /// <summary>
        /// Scales the trafo relative.
        /// </summary>
        /// <param name="sx">The relative value for x.</param>
        /// <param name="sy">The relative value for y.</param>
        /// <param name="sz">The relative value for z.</param>
        public void Scale(double sx, double sy, double sz) {
            Matrix4 m = new Matrix4();
            m.InitScaled(sx, sy, sz);
            // Appended after the current transform, so an existing translation is scaled too; for
            // example translation (2, 0, 0) scaled by 3 becomes (6, 0, 0).
            _matrix.PostConcat(m);
            Dirty = true;
        }

        /// <summary>
        /// Scales the trafo relative.
        /// </summary>
        /// <param name="sv">The vector with relative values for x, y and z.</param>
        public void Scale(Vector3 sv) {
            if (sv == null) {
                throw new BaseArgumentNullException("sv");
            }
            Scale(sv.x, sv.y, sv.z);
        }

        /// <summary>
        /// Prepends a relative 2d scaling to the trafo matrix.
        /// </summary>
        /// <param name="sx">The relative value for x.</param>
        /// <param name="sy">The relative value for y.</param>
        public void PreScale(double sx, double sy) {
            PreScale(sx, sy, 1);
        }

        /// <summary>
        /// Prepends a relative 2d scaling to the trafo matrix.
        /// </summary>
        /// <param name="sv">The vector with relative values for x and y.</param>
        public void PreScale(Vector2 sv) {
            if (sv == null) {
                throw new BaseArgumentNullException("sv");
            }
            PreScale(sv.x, sv.y, 1);
        }

        /// <summary>
        /// Prepends a relative 3d scaling to the trafo matrix.
        /// </summary>
        /// <param name="sx">The relative value for x.</param>
        /// <param name="sy">The relative value for y.</param>
        /// <param name="sz">The relative value for z.</param>
        public void PreScale(double sx, double sy, double sz) {
            Matrix4 m = new Matrix4();
            m.InitScaled(sx, sy, sz);
            // Prepending applies the scale before the current transform, so the existing
            // translation stays where it was, unlike Scale.
            m.PostConcat(_matrix);
            // The product is copied back rather than assigned because _matrix is readonly and its
            // reference is handed out by the Matrix getter.
            _matrix.CopyValuesFrom(m);
            Dirty = true;
        }

        /// <summary>
        /// Prepends a relative 3d scaling to the trafo matrix.
        /// </summary>
        /// <param name="sv">The vector with relative values for x, y and z.</param>
        public void PreScale(Vector3 sv) {
            if (sv == null) {
                throw new BaseArgumentNullException("sv");
            }
            PreScale(sv.x, sv.y, sv.z);
        }

        /// <summary>
        /// Resets all scales.
        /// </summary>
        public void ResetScale() {
            Vector3 scale = new Vector3();
            Vector3 trans = new Vector3();
            Vector3 skew = new Vector3();
            Vector3 rotate = new Vector3();
            // If the matrix cannot be decomposed the transform is left unchanged and no Changed
            // event fires.
            if (!Matrix4.Decompose(_matrix, scale, trans, skew, rotate)) {
                return;
            }
            // Appends the reciprocal of the extracted scale; a zero scale component gives an
            // infinite factor here.
            Scale(1 / scale.x, 1 / scale.y, 1 / scale.z);
        }

        /// <summary>
        /// Rotates the trafo relative around x axis.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        public void RotateX(double angle) {
            Matrix4 m = new Matrix4();
            m.InitXRotated(angle);
            _matrix.PostConcat(m);
            Dirty = true;
        }

        /// <summary>
        /// Rotates the trafo relative around y axis.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        public void RotateY(double angle) {
            Matrix4 m = new Matrix4();
            m.InitYRotated(angle);
            _matrix.PostConcat(m);
            Dirty = true;
        }

        /// <summary>
        /// Rotates the trafo relative around z axis.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        public void RotateZ(double angle) {
            Matrix4 m = new Matrix4();
            m.InitZRotated(angle);
            _matrix.PostConcat(m);
            Dirty = true;
        }

        /// <summary>
        /// Rotates the trafo relative around z axis.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        public void Rotate(double angle) {
            RotateZ(angle);
        }

        /// <summary>
        /// Rotates the trafo relative around x, y and z axis.
        /// </summary>
        /// <param name="rx">The angle, given in radians, around the x axis.</param>
        /// <param name="ry">The angle, given in radians, around the y axis.</param>
        /// <param name="rz">The angle, given in radians, around the z axis.</param>
        public void Rotate(double rx, double ry, double rz) {
            // The order is X, then Y, then Z, each appended after the last; changing the order
            // gives a different result for combined angles.
            RotateX(rx);
            RotateY(ry);
            RotateZ(rz);
        }

        /// <summary>
        /// Rotates the trafo relative around x, y and z axis.
        /// </summary>
        /// <param name="rot">The rotation relative to the x, y and z axisangles in radians,</param>
        public void Rotate(Vector3 rot) {
            if (rot == null) {
                throw new BaseArgumentNullException("rot");
            }
            RotateX(rot.x);
            RotateY(rot.y);
            RotateZ(rot.z);
        }

        /// <summary>
        /// Rotates the trafo relative around a arbitrary axis.
        /// angles in radians,
        /// </summary>
        /// <param name="center">The center of rotation.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="angle">The angle in radians.</param>
        public void Rotate(Vector3 center, Vector3 axis, double angle) {
            if (center == null) {
                throw new BaseArgumentNullException("center");
            }
            if (axis == null) {
                throw new BaseArgumentNullException("axis");
            }
            Matrix4 m = new Matrix4();
            m.InitAxisRotated(axis, angle);
            // Moves the center to the origin, rotates there, and moves back, so points on the axis
            // through the center stay fixed.
            _matrix.PostTranslate(center.Inverted());
            _matrix.PostConcat(m);
            _matrix.PostTranslate(center);
            Dirty = true;
        }

        /// <summary>
        /// Resets all rotations.
        /// </summary>
        public void ResetRotation() {
            Vector3 scale = new Vector3();
            Vector3 trans = new Vector3();
            Vector3 skew = new Vector3();
            Vector3 rotate = new Vector3();
            // If decomposition fails, the transform is left as it was.
            if (!Matrix4.Decompose(_matrix, scale, trans, skew, rotate)) {
                return;
            }
            // The matrix is rebuilt from identity with the extracted scale first and translation
            // second, so the translation is not scaled; skew and rotation are dropped.
            _matrix.InitIdentity();
            Scale(scale);
            Move(trans);
            Dirty = true;
        }

        /// <summary>
        /// Mirrors the trafo on the given axis.
        /// </summary>
        /// <param name="center">The center of mirroring.</param>
        /// <param name="axis">The axis of mirroring.</param> 
        public void Mirror(Vector3 center, Vector3 axis) {
            if (center == null) {
                throw new BaseArgumentNullException("center");
            }
            if (axis == null) {
                throw new BaseArgumentNullException("axis");
            }
            Matrix4 m = new Matrix4();
            m.InitMirrored(center, axis);
            _matrix.PostConcat(m);
            Dirty = true;
        }

        /// <summary>
        /// Mirrors the trafo on the given plane.
        /// </summary>
        /// <param name="plane">The plane of mirroring.</param>
        public void Mirror(Plane plane) {
            if (plane == null) {
                throw new BaseArgumentNullException("plane");
            }
            Matrix4 m = new Matrix4();
            m.InitMirrored(plane);
            _matrix.PostConcat(m);
            Dirty = true;
        }

        /// <summary>
        /// Transforms the trafo relative on the given matrix.
        /// </summary>
        /// <param name="mat">The 4x4 matrix.</param>
        public void Transform(Matrix4 mat) {
            if (ReferenceEquals(mat, null)) {
                throw new BaseArgumentNullException("mat");
            }
            // Appended after the current transform, like Move, Scale and the rotations.
            _matrix.PostConcat(mat);
            Dirty = true;
        }

        /// <summary>
        /// Transforms the trafo relative on the given other trafo.
        /// </summary>
        /// <param name="trans">The other Transform3D.</param>
        public void Transform(Transform3D trans) {
            if (trans == null) {
                throw new BaseArgumentNullException("trans");
            }
            // The other transform's own matrix is used directly, not its inverse or a copy.
            Transform(trans._matrix);
        }

        /// <summary>
        /// Reset the trafo to an empty (identity) trafo.
        /// </summary>
        /// <remarks>Scale = 1, Translate = 0 and Rotation = 0 .</remarks>
        public void Reset() {
            _matrix.InitIdentity();
            // Identity is its own inverse, so the inverse stays valid and _dirtyInverse can be
            // false.
            _matrixInv.InitIdentity();
            // Set through Dirty so Reset raises the Changed event.
            Dirty = true;
            _dirtyInverse = false;
        }

        /// <summary> 
        /// Populates a SerializationInfo with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">The target SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Only this value is read back by the deserialization constructor under the key
            // "Matrix"; renaming the key breaks loading saved data.
            info.AddValue("Matrix", _matrix);
            // Do not serialize changed event handling and inverse matrix. The changed event should create dependencies only with
            // non persistent objects and the inverse matrix get calculated in the deserialization constructor.
            // So only the Matrix have to be serialized.
        }

        /// <summary>
        /// Determines whether instance and the specified transform are near equal in sence of all internal matrix values.
        /// </summary>
        /// <param name="trans">The transformation.</param>
        /// <returns><c>true</c> if instances are near equal; otherwise, <c>false</c>.</returns>
        public bool NearEqual(Transform3D trans) {
            // Uses the 3d geometric tolerance 0.00001.
            return NearEqual(trans, Util.GeoEps3D);
        }

        /// <summary>
        /// Determines whether instance and the specified transform are near equal in sence of all internal matrix values.
        /// </summary>
        /// <param name="trans">The transformation.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns><c>true</c> if instances are near equal; otherwise, <c>false</c>.</returns>
        public bool NearEqual(Transform3D trans, double tolerance) {
            // Compares only the forward matrices; the cached inverse and the dirty flags are not
            // considered.
            return _matrix.NearEqual(trans._matrix, tolerance);
        }
    }
}
