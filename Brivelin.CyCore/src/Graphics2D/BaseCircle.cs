namespace Brivelin.CyCore.Graphics2D
{
    #region Using directives

    using System;
    using System.Collections;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters;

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
    using CyUtil = Brivelin.PrilaZo;
    using ResourceHelper = Brivelin.CyCore.ResourceHelper;
    using Util = Brivelin.CyMath.Util;


    #endregion

    #region BaseCircle
    /// <summary>
    /// A 2D circle graphics element.
    /// </summary>
    [Serializable()]
    [CyUtil.Attributes.ClassVersion(1)]
    public class BaseCircle : BaseObject, ICustomTaskProvider, IGrapics2DElement, IToggleOffsetProvider, IReshapeable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCircle"/>.
        /// </summary>
        public BaseCircle(Document doc, bool viewSpecific, Circle3 circle,
            Filled2DProperties properties, bool cloneProps)
            : base(doc)
        {
            // Version 1 matches the ClassVersion(1) attribute on the class.
            this.ObjectVersion = 1;
            // The given Circle3 is stored, not copied, so the caller's later changes to it also
            // change this element.
            this.circle = circle;
            // Uses Move rather than the MoveTo used by BaseArc; the starting state of the
            // transformation before this call is not set here.
            this.transformation.Move(circle.Center);

            Filled2DProperties usedProperties = cloneProps ?
                (Filled2DProperties) properties.Clone() : properties;
            // Only Width is written here; Height is set to the same value later in
            // GetDataFromObject.
            usedProperties.Width = this.Width;
            this.objectProps.Add(usedProperties);
            this.objectViewSpecific = viewSpecific;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCircle"/> from another instance.
        /// </summary>
        /// <param name="source">Reference to the source instance.</param>
        public BaseCircle(BaseCircle source)
            : base(source)
        {
            this.circle = (Circle3) source.circle.Clone();
        }

        /// <summary>
        /// Deserializes an instance.
        /// </summary>
        /// <param name="info">The serialization info holding the data.</param>
        /// <param name="context">Not used.</param>
        protected BaseCircle(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            this.circle = (Circle3) info.GetValue("Circle3", typeof(Circle3));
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
            // Rotations about any axis are refused; all other modifications are allowed.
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
            // The base updates the transformation and this updates the geometry; both are needed
            // to keep them in step.
            circle.Translate(translation);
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
            circle.Rotate(center, axis, angle);
        }

        /// <summary>
        /// Transforms the object with a matrix.
        /// <para>This function does NOT check for mutability by the performed modification, but
        /// expects that the caller has checked it</para>
        /// <para>The transformation is applied in global coordinates.</para>
        /// </summary>
        /// <param name="matrix">A 4x4 transformation matrix.</param>
        /// <param name="createUndoEntry">Create undo entry or not</param>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            circle.Transform(matrix);
        }

        /// <summary>
        /// Reshape the object.
        /// </summary>
        /// <param name="reshapeData">The reshape arguments.</param>
        /// <param name="createUndoEntry">New transformed object creates an undo entry to remove it</param>
        public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
        {
            base.Reshape(reshapeData, createUndoEntry);

            if ((reshapeData != null) && (reshapeData.newGeo != null))
            {
                Rect3 rect = reshapeData.newGeo as Rect3;
                if (rect != null)
                {
                    // Only the rectangle's width is compared; a drag that changes only the height,
                    // or that only moves the rectangle, leaves the circle unchanged.
                    double width = rect.Width - this.Width;
                    if (!Util.NearZero(width))
                    {
                        // The radius is half the new width, for example a width of 8 gives a
                        // radius of 4, and the centre follows the rectangle.
                        this.circle.Radius = 0.5 * rect.Width;
                        this.circle.Center.CopyValuesFrom(rect.GetCenter());

                        // Rebuilt from the new centre rather than moved by a difference, so the
                        // transformation stays on the geometry.
                        this.transformation.Reset();
                        this.transformation.Move(this.circle.Center);
                    }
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

            Poly3 poly = this.circle.Discretize(props2D.NumSegments);
            ViewManSection vms = viewMan as ViewManSection;
            // Section views take the no-clip insert; every other view uses the normal insert with
            // the same flags.
            if (vms != null)
            {
                vms.InsertPoly3ExNoClip(this, new Poly3Ex(poly),
                    props2D.LineProps, props2D.FillProps,
                    V2DObjectBehaviorFlags.Visible |
                    V2DObjectBehaviorFlags.Selectable |
                    V2DObjectBehaviorFlags.Snapable);
            }
            else
            {
                viewMan.InsertPoly3Ex(this, new Poly3Ex(poly),
                    props2D.LineProps, props2D.FillProps,
                    V2DObjectBehaviorFlags.Visible |
                    V2DObjectBehaviorFlags.Selectable |
                    V2DObjectBehaviorFlags.Snapable);
            }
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
                return new Circle2(new Vector2(this.Center),
                    this.Radius).Discretize();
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
            BaseCircle clone = new BaseCircle(this);
            // A plain clone gets a new identity; CloneUndo keeps the Guid so an undo restores the
            // same object.
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        /// <summary>
        /// Creates a clone of this object with all data required to restore it.
        /// </summary>
        /// <returns>A reference to the cloned object.</returns>
        public override object CloneUndo()
        {
            return new BaseCircle(this);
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
                    return ResourceHelper.GetString("strCircleSingular");
                case TypeNameCase.Plural:
                    return ResourceHelper.GetString("strCirclePlural");
                case TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strCircleGenitive");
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
                    // A circle has equal extents, so Height is filled with the width.
                    viewSpecificProps.Height = this.Width;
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
                // Only Width drives the radius; an edited Height is ignored, and a zero width
                // leaves the radius unchanged.
                if (!Util.NearZero(prop2d.Width) && !Util.NearEqual(curWidth, prop2d.Width))
                {
                    this.circle.Radius = 0.5 * prop2d.Width;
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
            // Eight offsets, the four corners and four edge midpoints of the bounding rectangle,
            // each measured from the centre; this always succeeds.
            Rect3 rect = circle.GetBoundingRect();
            Vector3 leftMid = rect.leftTop.MidPoint(rect.leftBottom);
            Vector3 bottomMid = rect.leftBottom.MidPoint(rect.RightBottom);
            Vector3 rightMid = rect.RightBottom.MidPoint(rect.rightTop);
            Vector3 topMid = rect.rightTop.MidPoint(rect.leftTop);
            toggleOffsets.Add(circle.Center - rect.leftTop);
            toggleOffsets.Add(circle.Center - leftMid);
            toggleOffsets.Add(circle.Center - rect.leftBottom);
            toggleOffsets.Add(circle.Center - bottomMid);
            toggleOffsets.Add(circle.Center - rect.RightBottom);
            toggleOffsets.Add(circle.Center - rightMid);
            toggleOffsets.Add(circle.Center - rect.rightTop);
            toggleOffsets.Add(circle.Center - topMid);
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
        /// Implements the ISerializable interface. Serializes the object data
        /// into the provided SerializationInfo instance.
        /// </summary>
        /// <param name="info">The serialization info object.</param>
        /// <param name="context">The serialization context object.</param>
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The key "Circle3" must match the one read in the deserialising constructor.
            info.AddValue("Circle3", this.circle);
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
                // Reshape reads back a Rect3 of this shape and uses its width and centre.
                return this.circle.GetBoundingRect();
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

        #region ICustomTaskProvider Members
        /// <summary>
        /// Adds custom <see cref="CustomTask"/> to a list.
        /// </summary>
        /// <param name="customTasks">A valid reference to the list to add to.</param>
        /// <returns><b>True</b> if any tasks were added, <b>false</b> if none.</returns>
        /// <exception cref="BaseArgumentNullException"><i>customTasks</i> is <b>null</b>.</exception>
        public virtual bool AddCustomTasks(CustomTaskList customTasks)
        {
            if (customTasks == null)
                throw new BaseArgumentNullException("customTasks");
            // The task is offered only while a 2D view is active.
            ViewMan curViewMan = Application.ActiveViewMan;
            if ((curViewMan != null) && (curViewMan is ViewMan2D))
            {
                customTasks.Add(new CustomTask(
                    ResourceHelper.GetString("mnuSaveSelectionAsProfile"),
                    new EventHandler(OnSaveAsProfile), System.Windows.Forms.Shortcut.None));
                return true;
            }

            return false;
        }
        #endregion

        #region Public properties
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
        /// Gets the underlying circle (read only).
        /// </summary>
        public Circle3 Circle
        {
            get
            {
                return this.circle;
            }
        }

        /// <summary>
        /// Gets the center point (read only).
        /// </summary>
        public Vector3 Center
        {
            get
            {
                return this.circle.Center;
            }
        }

        /// <summary>
        /// Gets the radius (read only).
        /// </summary>
        public double Radius
        {
            get
            {
                return this.circle.Radius;
            }
        }

        /// <summary>
        /// Gets the bounding rect width (read only).
        /// </summary>
        public double Width
        {
            get
            {
                return this.circle.Radius * 2.0;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Invoked by the "Save selection as profile" menu item.
        /// </summary>
        private void OnSaveAsProfile(object source, EventArgs e)
        {
            // The active view is checked again when the task runs, since it may differ from the
            // one active when the task was added.
            ViewMan2D viewMan =
                Application.ActiveViewMan as ViewMan2D;

            if (viewMan == null)
                return;

            // Props2D is used without a null check; if the circle has no Filled2DProperties this
            // call fails.
            viewMan.SavePolygonAsProfile(this,
                this.circle.Discretize(Props2D.NumSegments));
        }
        #endregion

        #region Private members
        private readonly Circle3 circle;
        #endregion
    }
    #endregion
}
