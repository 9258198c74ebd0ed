namespace Brivelin.CyCore.Graphics2D
{
    #region Using directives

    using System;
    using System.Runtime.Serialization;
    using System.Collections;

    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Attributes;
    using Brivelin.PrilaZo.Serialization;

    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Geo3D;

    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;

    using Brivelin.CyCore.V2D;
    using Brivelin.CyCore.Collections;

    using System.Runtime.Serialization.Formatters;
    using CyUtil = Brivelin.PrilaZo;
    using ResourceHelper = Brivelin.CyCore.ResourceHelper;
    using Util = Brivelin.CyMath.Util;

    #endregion

    #region BaseArc

    /// <summary>
    /// A 2D arc graphics element.
    /// </summary>
    [Serializable()]
    [CyUtil.Attributes.ClassVersion(1)]
    public class BaseArc : BaseObject, IGrapics2DElement, IToggleOffsetProvider, IReshapeable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the BaseArc.
        /// </summary>
        public BaseArc(Document doc, bool viewSpecific, Arc3 arc,
            Filled2DProperties properties, bool cloneProps)
            : base(doc)
        {
            // Version 1 matches the ClassVersion(1) attribute on the class.
            this.ObjectVersion = 1;
            // The given Arc3 is stored, not copied, so later changes to it by the caller also
            // change this element.
            this.arc = arc;
            // The transformation starts at the arc centre; Reshape resets it to the centre in the
            // same way.
            this.transformation.MoveTo(arc.Center);

            // With cloneProps false the given properties object is shared, and the Width and
            // Height writes below change it for the caller too.
            Filled2DProperties usedProperties = cloneProps ?
                (Filled2DProperties) properties.Clone() : properties;
            // Width and Height are twice the radii, for example RadiusX 2.5 and RadiusY 1 give 5
            // and 2.
            usedProperties.Width = this.Width;
            usedProperties.Height = this.Height;
            this.objectProps.Add(usedProperties);
            this.objectViewSpecific = viewSpecific;
        }

        /// <summary>
        /// Initializes a new instance of the BaseArc.
        /// </summary>
        public BaseArc(BaseArc source) : base(source)
        {
            this.arc = (Arc3) source.arc.Clone();
        }

        /// <summary>
        /// Deserializes an instance.
        /// </summary>
        /// <param name="info">The serialization info holding the data.</param>
        /// <param name="context">Not used.</param>
        protected BaseArc(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            this.arc = (Arc3) info.GetValue("Arc3", typeof(Arc3));
        }
        #endregion

        #region BaseObject Members
        /// <summary>
        /// <para>
        /// Used by derived classes to determine if a modification is allowed for the instance.
        /// <para>This methods is NOT called <i>after</i> the modification, but BEFORE.</para>
        /// </para>
        /// </summary>
        /// <param name="modification">The performed modification.</param>
        /// <returns><b>true</b> if allowed, <b>false</b> otherwise.</returns>
        /// <remarks>
        /// The implementation in the base class returns <b>true</b> so that the return value
        /// needs not to be checked and the overriding is optional.
        /// </remarks>
        public override bool IsMutableBy(Modifications modification)
        {
            // Rotations about any of the three axes are refused, while moves and other
            // modifications are allowed.
            if (FlagSet.AnyFlagsSet(modification,
                Modifications.RotateX | Modifications.RotateY |
                Modifications.RotateZ))
                return false;
            return true;
        }

        /// <summary>
        /// Used by derived classes to hanlde update events.
        /// </summary>
        /// <param name="eventArgs">An argument that describes the action
        /// that trigerred the call.</param>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            // Empty implementation.
        }

        /// <summary>
        /// Moves an object by a given translation vector.
        /// <para>This function does NOT check for mutability by the performed modification, but
        /// expects that the caller has checked it</para>
        /// <para>The transformation is applied in local coordinates.</para>
        /// </summary>
        /// <param name="translation">The translation vector.</param>
        /// <param name="createUndoEntry">Create undo entry or not</param>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            base.Move(translation, createUndoEntry);
            // The base moves the transformation and this moves the geometry, so both must be
            // called to keep them in step.
            arc.Translate(translation);
        }

        /// <summary>
        /// Rotates the object around an axis with a certain angle and a given center position.
        /// <para>This function does NOT check for mutability by the performed modification, but
        /// expects that the caller has checked it</para>
        /// <para>The transformation is applied in global coordinates.</para>
        /// </summary>
        /// <param name="center">The rotation center position.</param>
        /// <param name="axis">The rotation axis.</param>
        /// <param name="angle">The rotation angle in radians.</param>
        /// <param name="createUndoEntry">Create undo entry or not</param>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            base.Rotate(center, axis, angle, createUndoEntry);
            arc.Rotate(center, axis, angle);
        }

        /// <summary>
        /// Transforms the object with a matrix.
        /// <para>This function does NOT check for mutability by the performed modification, but
        /// expects that the caller has checked it</para>
        /// <para>The transformation is applied in global coordinates.</para>
        /// </summary>
        /// <param name="matrix">A 4x4 transformation matrix.</param>
        /// <param name="createUndoEntry">New transformed object creates an undo entry to remove it</param>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            arc.Transform(matrix);
        }

        /// <summary>
        /// Reshape the object.
        /// </summary>
        /// <param name="reshapeData">The reshape arguments.</param>
        /// <param name="createUndoEntry">New transformed object creates an undo entry to remove it</param>
        public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
        {
            base.Reshape(reshapeData, createUndoEntry);

            // Only a Poly3 is accepted as new geometry; any other type leaves the arc unchanged
            // after the base call.
            if ((reshapeData != null) && (reshapeData.newGeo != null))
            {
                Poly3 poly = reshapeData.newGeo as Poly3;
                if (poly != null)
                {
                    // The points are expected in the order start, centre, end, as built by
                    // GeometricData; a poly with fewer than three points throws here.
                    this.arc.StartPoint.CopyValuesFrom(poly.Points[0]);
                    this.arc.Center.CopyValuesFrom(poly.Points[1]);
                    this.arc.EndPoint.CopyValuesFrom(poly.Points[2]);
                    // The transformation is rebuilt from the new centre rather than moved by a
                    // difference, so it cannot drift away from the geometry.
                    this.transformation.Reset();
                    this.transformation.Move(this.arc.Center);
                }
            }
        }

        /// <summary>
        /// Inserts 2d view representation.
        /// </summary>
        /// <param name="viewMan">Specifies the requesting view manager.</param>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // Elements that are not view specific are drawn only in the top view; view specific
            // ones are drawn in any 2D view.
            if (!IsViewSpecific && !(viewMan is ViewManTopView))
                return;

            Filled2DProperties props2D = this.Props2D;
            if (props2D == null)
                return;

            // The element itself is passed so the view can select and snap back to it.
            viewMan.InsertArc3(this, this.arc, props2D.NumSegments,
                props2D.LineProps, props2D.FillProps,
                V2DObjectBehaviorFlags.Visible |
                V2DObjectBehaviorFlags.Selectable |
                V2DObjectBehaviorFlags.Snapable);
        }

        /// <summary>
        /// Inserts 3d view representation.
        /// </summary>
        /// <param name="viewMan">Specifies the requesting view manager.</param>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }

        /// <summary>
        /// Returns the 2D representation's closed polygon.
        /// </summary>
        /// <param name="viewMan">The view manager, for which the call is done.</param>
        /// <returns>The polygon. It can be <b>null</b>, if there is no closed 2D representation.</returns>
        public override Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            // A null view manager is treated as the top view.
            if ((viewMan == null) || (viewMan is ViewManTopView))
            {
                Arc2 arc = new Arc2(new Vector2(this.Center),
                    this.RadiusX, this.RadiusY,
                    new Vector2(this.StartPoint),
                    new Vector2(this.EndPoint),
                    this.Angle);
                // Discretize(false) gives an open polyline along the arc.
                return arc.Discretize(false);
            }
            else
                return base.GetPoly2D(viewMan);
        }

        /// <summary>
        /// Creates a clone of this object.
        /// </summary>
        /// <returns>A reference to the cloned object.</returns>
        public override object Clone()
        {
            BaseArc clone = new BaseArc(this);
            // A plain clone gets a new identity; CloneUndo below keeps the original Guid so an
            // undo restores the same object.
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        /// <summary>
        /// Creates a clone of this object with all data required to restore it.
        /// </summary>
        /// <returns>A reference to the cloned object.</returns>
        public override object CloneUndo()
        {
            return new BaseArc(this);
        }

        /// <summary>
        /// When overriden in a derived class, gets the general type name or
        /// a more concrete specification in a specific case.
        /// </summary>
        /// <param name="nameCase">Specifies a concrete type name.</param>
        /// <returns>A string describing the object type in a specific case.</returns>
        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.Singluar:
                    return ResourceHelper.GetString("strArcSingular");
                case TypeNameCase.Plural:
                    return ResourceHelper.GetString("strArcPlural");
                case TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strArcGenitive");
            }
            return base.GetTypeName(nameCase);
        }

        /// <summary>
        /// Returns the data objects required to display and modify the object in a property grid.
        /// </summary>
        /// <param name="deepCopyDataObjects">Specifies if the objects required to edit
        /// can be used to directly access the members or if they are copies from the
        /// original members.</param>
        /// <returns>The data objects.</returns>
        public override IList GetDataFromObject(bool deepCopyDataObjects)
        {
            IList retVal = base.GetDataFromObject(deepCopyDataObjects);
            BasePropertiesCollList baseProps = retVal as BasePropertiesCollList;
            if (baseProps != null)
            {
                Filled2DProperties viewSpecificProps = baseProps.GetTypedObject(
                    typeof(Filled2DProperties)) as Filled2DProperties;
                if (viewSpecificProps != null)
                {
                    viewSpecificProps.Width = this.Width;
                    viewSpecificProps.Height = this.Height;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Called after the underlying data of the instance has been applied.
        /// </summary>
        /// <param name="eventArgs">An AppliedDataEventArgs instance
        /// with informations about the applied data.</param>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);
            Filled2DProperties prop2d = this.Props2D;
            if (prop2d != null)
            {
                double curWidth = this.Width;
                double curHeight = this.Height;

                // The radii change only when the applied size is non-zero and differs from the
                // current one; a zero width or height leaves the arc unchanged, and if either
                // differs both radii are set, for example Width 6 and Height 4 give radii 3 and 2.
                if ((!Util.NearZero(prop2d.Width) && !Util.NearEqual(curWidth, prop2d.Width)) ||
                    (!Util.NearZero(prop2d.Height) && !Util.NearEqual(curHeight, prop2d.Height)))
                {
                    this.arc.RadiusX = 0.5 * prop2d.Width;
                    this.arc.RadiusY = 0.5 * prop2d.Height;
                }
            }
        }

        /// <summary>
        /// Add toggle offsets to given list.
        /// </summary>
        /// <param name="toggleOffsets">List for toggle offsets. Has to be created by caller.</param>
        /// <param name="modification">The modification for which the toggle offsets are required.</param>
        /// <returns><b>True</b> if the offsets could be added, <b>false</b> if they are not supported.</returns>
        public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            // Offsets run from the first and last points of the discretised arc to the centre; an
            // arc giving fewer than two points adds nothing.
            Poly3 poly = this.arc.Discretize(false);
            if (poly.PointCount < 2)
                return false;

            toggleOffsets.Add(this.arc.Center - poly[0]);
            toggleOffsets.Add(this.arc.Center - poly[poly.PointCount - 1]);
            return true;
        }

        /// <summary>
        /// Transforms a given toggle offset using the current transformation.
        /// <para>Toggle offsets are used to draw boundary boxes or planes.
        /// For a plane, the toggle offset will be transformed using the planes
        /// transformation. For a curve e. g. the toggle offset will be ignored.
        /// The toggle offsets internaly created by the base implementation are already </para>
        /// </summary>
        /// <param name="toggleOffset">The toggle offset to transform.</param>
        public void TransformToggleOffset(Vector3 toggleOffset)
        {
        }

        /// <summary>
        ///  Implements the ISerializable interface. Serializes the object data
        /// into the provided SerializationInfo instance.
        /// </summary>
        /// <param name="info">The serialization info object.</param>
        /// <param name="context">The serialization context object.</param>
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The key "Arc3" must match the one read in the deserialising constructor.
            info.AddValue("Arc3", this.arc);
        }
        #endregion
        #region IVisible Members
        /// <summary>
        /// Rotates the point in the view plane around the given center.
        /// <para>The points are transformed to these coords:
        /// - Z-axis is aligned with the axis ins
        /// - the center is at the origin
        /// - the start point of the axis points to +X
        /// </para>
        /// </summary>
        /// <param name="center">The rotation center.</param>
        /// <param name="angle">The rotation angle in radians.</param>
        public void RotateInViewPlane(Vector3 center, double angle)
        {
        }
        #endregion

        #region IReshapeable Members
        /// <summary>
        /// Checks if the object is modifiable by a modification type.
        /// </summary>
        /// <param name="modification">The performed modification.</param>
        /// <returns><b>true</b> if the object is modifible, <b>false</b> otherwise.</returns>
        public bool IsModifiableBy(ReshapeModifications modification)
        {
            // Only point translation is supported, even if other flags are set as well.
            if ((modification & ReshapeModifications.PointTranslation) ==
                ReshapeModifications.PointTranslation)
                return true;
            return false;
        }

        /// <summary>
        /// Read only. The object's geometry could be one of <see cref="Poly2"/>,
        /// <see cref="Poly3"/>, <see cref="Rect2"/>, <see cref="Rect3"/>.
        /// </summary>
        /// <exception cref="BaseNotSupportedException">The <b>GeometricData</b>
        /// property is not supported.</exception>
        public IGeo3D GeometricData
        {
            get
            {
                Poly3 poly = new Poly3();
                Poly3 arcPoly = this.arc.Discretize(false);

                // Three points in the order start, centre, end, which is the layout Reshape reads
                // back; fewer than two arc points give an empty poly.
                if (arcPoly.PointCount >= 2)
                {
                    poly.Points.Add(arcPoly[0]);
                    poly.Points.Add(new Vector3(arc.Center));
                    poly.Points.Add(arcPoly[arcPoly.PointCount - 1]);
                }
                return poly;
            }
        }

        /// <summary>
        /// Read only. The object's reshape plane.
        /// </summary>
        /// <exception cref="BaseNotSupportedException">The <b>ReshapePlane</b>
        /// property is not supported.</exception>
        public Plane ReshapePlane
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Looked up by type in the property list, so this is null if no Filled2DProperties entry
        /// is present.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strProps2D",
             AssignablePropertyType.ViewSpecific)]
        public Filled2DProperties Props2D
        {
            get
            {
                return this.objectProps.GetTypedObject(
                    typeof(Filled2DProperties)) as Filled2DProperties;
            }
        }

        /// <summary>
        /// Gets the underlying arc (read only).
        /// </summary>
        public Arc3 Arc
        {
            get
            {
                // Returns the live instance; changes made through it bypass the transformation and
                // property updates.
                return this.arc;
            }
        }

        /// <summary>
        /// Gets the center point (read only).
        /// </summary>
        public Vector3 Center
        {
            get
            {
                return this.arc.Center;
            }
        }

        /// <summary>
        /// Gets the X radius (read only).
        /// </summary>
        public double RadiusX
        {
            get
            {
                return this.arc.RadiusX;
            }
        }

        /// <summary>
        /// Gets the Y radius (read only).
        /// </summary>
        public double RadiusY
        {
            get
            {
                return this.arc.RadiusY;
            }
        }

        /// <summary>
        /// Gets the start point (read only).
        /// </summary>
        public Vector3 StartPoint
        {
            get
            {
                return this.arc.StartPoint;
            }
        }

        /// <summary>
        /// Gets the end point (read only).
        /// </summary>
        public Vector3 EndPoint
        {
            get
            {
                return this.arc.EndPoint;
            }
        }

        /// <summary>
        /// Gets the angle. Will be positive for rotation from X to Y-axis
        /// (read only).
        /// </summary>
        public double Angle
        {
            get
            {
                return this.arc.Angle;
            }
        }

        /// <summary>
        /// Gets the bounding rect width (read only).
        /// </summary>
        public double Width
        {
            get
            {
                return this.arc.RadiusX * 2.0;
            }
        }

        /// <summary>
        /// Gets the bounding rect height (read only).
        /// </summary>
        public double Height
        {
            get
            {
                return this.arc.RadiusY * 2.0;
            }
        }
        #endregion

        #region Private members
        private readonly Arc3 arc;
        #endregion
    }
    #endregion
}
