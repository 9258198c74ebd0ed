using System;
using System.Collections.Generic;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CySolid;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Interface that declares all public properties/methods common to every BaseObject class object.
    /// When the interface is referenced for writing, then all calls must be dispatched to the actual type's object.
    /// </summary>
    public interface IBaseObject : ICloneable, IComparable
    {
        /// <summary>
        /// Object's guid.
        /// </summary>
        Guid ObjectGuid { get; }

        /// <summary>
        /// Gets the base properties collection.
        /// </summary>
        BasePropertiesCollList Properties { get; }

        /// <summary>
        /// Sets/Gets the object's document.
        /// </summary>
        Document Document { get; set; }

        /// <summary>
        /// Gets the object's group.
        /// </summary>
        BGroup Group { get; }

        /// <summary>
        /// Gets the object's foil.
        /// </summary>
        BFoil Foil { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the object is selected or not.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the object is highlighted or not.
        /// </summary>
        bool IsHighlighted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the object is specific to its
        /// parent foil only, or global to its actual document.
        /// </summary>
        bool IsViewSpecific { get; set; }

        /// <summary>
        /// Gets or sets the drawing priority of the object, distinguished in
        /// different order levels which are handled by 2D / 3D view.
        /// Means that those objects will be drawn first which have a high
        /// priority and therefore get hidden by other objects which have
        /// a lower one. The DrawingPriorities class contains predefined
        /// settings and explains their usage more precisely.
        /// </summary>
        int DrawingPriority { get; set; }

        /// <summary>
        /// Gets the flags the view manager uses while updating this object.
        /// </summary>
        ViewManEnableToggleFlags ViewManUpdateFlags { get; }

        /// <summary>
        /// Overridden method called by base class BaseObject to indicate whether the
        /// object is mutable by the desired transformation.
        /// </summary>
        /// <param name="modification">Type of transformation to apply to the object.</param>
        /// <returns>True, when the object is mutable by the transformation, otherwise false.</returns>
        bool IsMutableBy(Modifications modification);

        /// <summary>
        /// Called by BaseObject when the interface's object is to delete itself from its document.
        /// </summary>
        /// <param name="createUndoEntry">True, when an undo entry is to be created, otherwise false.</param>
        void Delete(Boolean createUndoEntry);

        /// <summary>
        /// Method to notify a object about a pending remove operation.
        /// </summary>
        /// <param name="eventArgs">Information about the objects collected by CollectModifiedBaseObjects.</param>
        void UpdateModified(BaseObjectEventArgs eventArgs);

        /// <summary>
        /// Method to get the selectable object's type which can be different from the actual object's type.
        /// </summary>
        /// <returns>A type that shall be stored by the SelectionList to be retyped by BaseObject.ResolveSelectableType method.</returns>
        Type GetSelectableType();

        /// <summary>
        /// Method called by BaseObject to insert a two-dimensional representation of the object into the current view.
        /// </summary>
        /// <param name="viewMan">Reference to the view manager object.</param>
        void Insert2DRep(ViewMan2D viewMan);

        /// <summary>
        /// Method called by BaseObject to insert a three-dimensional representation of the object into the current view.
        /// </summary>
        /// <param name="viewMan">Reference to the view manager object.</param>
        void Insert3DRep(ViewMan3D viewMan);

        /// <summary>
        /// Called by BaseObject to remove an object's representation from the SceneGraph.
        /// </summary>
        /// <param name="viewMan">Reference to the view manager object.</param>
        /// <param name="updateOnly">True, when representation shall be removed but due to an update operation, otherwise false.</param>
        void RemoveRepresentation(ViewMan viewMan, bool updateOnly);

        /// <summary>
        /// Method returns an updated version of the two dimensional representation.
        /// </summary>
        /// <param name="viewMan">Reference to the view manager object.</param>
        /// <returns>Two dimensional representation of the object.</returns>
        Poly2 GetPoly2D(ViewMan2D viewMan);

        /// <summary>
        /// Method called by BaseObject to select the interface's object.
        /// </summary>
        /// <param name="viewMan">Reference to the view manager object.</param>
        void Select(ViewMan viewMan);

        /// <summary>
        /// Method called by BaseObject to deselect the interface's object.
        /// </summary>
        /// <param name="viewMan">Reference to the view manager object.</param>
        void Deselect(ViewMan viewMan);

        #region Undo/Redo

        /// <summary>
        /// Method to clone a shallow copy of the object.
        /// </summary>
        /// <returns>ICloneable object.</returns>
        Object CloneUndo();

        /// <summary>
        /// Method called by BaseObject to translate the interface's object (shallow translation without transform of underlaying subelements).
        /// </summary>
        /// <param name="translation">Translation vector.</param>
        /// <param name="createUndoEntry">True, when an undo entry is to be created, otherwise false.</param>
        void Move(Vector3 translation, Boolean createUndoEntry); 

        /// <summary>
        /// Method called by BaseObject to rotate the interface's object.
        /// </summary>
        /// <param name="center">Center point of rotation.</param>
        /// <param name="axis">Normal axis of the circular plane.</param>
        /// <param name="angle">Angle value in radian (positive angle in the mathematical sense i.e. in the counter-clockwise sense).</param>
        /// <param name="createUndoEntry">True, when an undo entry is to be created, otherwise false.</param>
        void Rotate(Vector3 center, Vector3 axis, double angle, Boolean createUndoEntry);

        /// <summary>
        /// Method called by BaseObject to mirror the interface's object about a fixed point and normal axis.
        /// </summary>
        /// <param name="center">Fixed point of mirroring.</param>
        /// <param name="axis">Normal axis defines the mirroring plane.</param>
        /// <param name="createUndoEntry">True, when an undo entry is to be created, otherwise false.</param>
        void Mirror(Vector3 center, Vector3 axis, Boolean createUndoEntry);

        /// <summary>
        /// Method called by BaseObject to mirror the interface's object about a CyMath.Plane object.
        /// </summary>
        /// <param name="plane">Mirroring plane.</param>
        /// <param name="createUndoEntry">True, when an undo entry is to be created, otherwise false.</param>
        void Mirror(Plane plane, Boolean createUndoEntry);

        /// <summary>
        /// Method called by BaseObject to transform the interface's object (subelements are translated too).
        /// </summary>
        /// <remarks>
        /// A 4x4 transformation matrix as created by one of the Matrix methods defines all necessary
        /// "delta" values for translation, rotation and scaling along a fixed direction in 3D space.
        /// </remarks>
        /// <param name="matrix">Matrix as defined by Brivelin.CyMath.Matrix4 class.</param>
        /// <param name="createUndoEntry">True, when an undo entry is to be created, otherwise false.</param>
        void Transform(Matrix4 matrix, Boolean createUndoEntry);

        #endregion // Undo/Redo

        /// <summary>
        /// Gets the title of the object's options dialog (its type name).
        /// </summary>
        string DialogTitle { get; }
    }

    /// <summary>
    /// Kinds of modifications an object may support.
    /// </summary>
    [Flags]
    public enum Modifications
    {
        /// <summary>
        /// Deletion.
        /// </summary>
        Delete = 0x0001,
        /// <summary>
        /// Copying.
        /// </summary>
        Copy = 0x0002,
        /// <summary>
        /// Moving along the x axis.
        /// </summary>
        MoveX = 0x0004,
        /// <summary>
        /// Moving along the y axis.
        /// </summary>
        MoveY = 0x0008,
        /// <summary>
        /// Moving along the z axis.
        /// </summary>
        MoveZ = 0x0010,
        /// <summary>
        /// Rotation about the x axis.
        /// </summary>
        RotateX = 0x0020,
        /// <summary>
        /// Rotation about the y axis.
        /// </summary>
        RotateY = 0x0040,
        /// <summary>
        /// Rotation about the z axis.
        /// </summary>
        RotateZ = 0x0080,
        /// <summary>
        /// Mirroring by an axis.
        /// </summary>
        MirrorByAxis = 0x0100,
        /// <summary>
        /// Mirroring by a plane.
        /// </summary>
        MirrorByPlane = 0x0200,
        /// <summary>
        /// Transformation by a matrix.
        /// </summary>
        Transform = 0x0400,
        /// <summary>
        /// Change of the drawing priority.
        /// </summary>
        ChangeDrawingPriority = 0x0800,
        /// <summary>
        /// Assignment of properties.
        /// </summary>
        AssignProperties = 0x1000,
        /// <summary>
        /// Rotation within the view plane.
        /// </summary>
        RotateInViewPlane = 0x2000,
        /// <summary>
        /// The solid tool's placing offsets: its moves. Each value here is one test of
        /// Document.GetSelectedObjectsModifications, so a value joining rotations with other flags,
        /// refused by a 2D object for its rotations, took all those flags from the selection.
        /// </summary>
        AllMods = Move,
        // Names the main window tests: any move axis, rotation in the view plane, drawing order, property sets.
        Move = MoveX | MoveY | MoveZ, RotateViewPlane = RotateInViewPlane, DrawingPriority = ChangeDrawingPriority,
        PropertySets = AssignProperties,
        CopiedByUser = Copy,
        // Names of the surface editor.
        Reshape = Transform, Array = Copy,
        // Names of the constructional parts (walls, openings, ceilings, building tools); a mirrored
        // copy is a copy (joined with MirrorByAxis, refused by a text, it took copying from its selection).
        EDITMODS_COORDINATE = Move, Mirror = MirrorByAxis, MirrorCopy = Copy, UpdateRepresentation = AssignProperties,
        UpdateProperties = AssignProperties, UpdateGeometry = Transform, Local = Move, New = Copy,
        // Names of the opening constructions: a part that may be deleted (a casement; joined with
        // AssignProperties, refused by a group or a child text for one of the two, it took the other
        // from its selection), one whose properties change, one that may only be deleted.
        Graphics = Delete, Properties = AssignProperties, selection = Delete,
        // Name of the start wizard's outline tool: its look.
        Appearance = AssignProperties,
        // Names of the roof elements (026 MelvaTix)
        ChangeParameters = AssignProperties, CreatedCopy = Copy, Erecting = RotateX, Erecting2 = RotateY, GlobalMaterialIDChanged = AssignProperties, Movability = Move, PositionX = MoveX, PositionY = MoveY, Rotate = RotateZ, Rotate3D = RotateX | RotateY | RotateZ, TransformObj = Transform,
        // Names of the beams and beam tools (FenviVan).
        MOVE = Move, DELETE = Delete, COPY = Copy, PASTE = Copy, MODIFY_GEOM = Transform, MODIFY_COMPONENT_PROPERTIES = AssignProperties,
        MODIFY_TEXTURE = AssignProperties, DragNDrop = Move, Select = selection, Scale = Transform, POINT = Transform,
        Translations = Move, Resize = Transform, AppliedData = AssignProperties, DataModified = AssignProperties, VisuMaterials = AssignProperties,
        PhysicalMaterials = AssignProperties, Style = AssignProperties, Geometry = Transform, GeometryIntern = Transform,
        // Names of the RoofConsEx plug-in (007 DortaRo)
        MoveObject = Move, RotateXObject = RotateX, RotateYObject = RotateY, RotateZObject = RotateZ, ScaleXObject = Transform, ScaleYObject = Transform, ScaleZObject = Transform, ChangeGeometry = Transform, SCALE = Transform, MIRROR = MirrorByAxis | MirrorByPlane, ROTATE = RotateX | RotateY | RotateZ, PLACE = Move, ATTACH = Move,
        // Name of the roof window tool.
        Position = Move
    }

    /// <summary>
    /// Kinds of reshape modifications an object may support.
    /// </summary>
    [Flags]
    public enum ReshapeModifications
    {
        /// <summary>
        /// Resizing.
        /// </summary>
        Resize = 0x0001,
        /// <summary>
        /// Translation of a point.
        /// </summary>
        PointTranslation = 0x0002,
        /// <summary>
        /// Insertion of a point.
        /// </summary>
        PointInsertion = 0x0004,
        /// <summary>
        /// Deletion of a point.
        /// </summary>
        PointDeletion = 0x0008,
        /// <summary>
        /// Translation of an edge.
        /// </summary>
        EdgeTranslation = 0x0010,
        /// <summary>
        /// Translation of several edges.
        /// </summary>
        EdgesTranslation = 0x0020,
        /// <summary>
        /// Compatible plane.
        /// </summary>
        CompatiblePlane = 0x0040,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        MODIFICATION_BY_USER = Resize,
        // Names of the roof elements (026 MelvaTix)
        PositionX = PointTranslation, PositionY = PointTranslation
    }

    /// <summary>
    /// Flags used by the view manager while updating objects.
    /// </summary>
    [Flags]
    public enum ViewManEnableToggleFlags : ushort
    {
        /// <summary>
        /// Show the wait cursor.
        /// </summary>
        WaitCursor = 0x0001,
        /// <summary>
        /// Accumulate updates.
        /// </summary>
        AccumulateUpdates = 0x0002,
        /// <summary>
        /// The name under which Document.DisableAllViewMans reads AccumulateUpdates: the bit it hands
        /// to the view managers as their accumulateUpdates, with which the 2D views collect the areas
        /// of the objects inserted, changed and removed while disabled and redraw them when enabled.
        /// </summary>
        ModifyConnection = AccumulateUpdates,
        /// <summary>
        /// Objects are rebuilt while the view managers are disabled: the views collect nothing and
        /// redraw whole when enabled.
        /// </summary>
        Rebuilt = WaitCursor,
        Object2DParallel = WaitCursor, ExcludeNavigateMode = WaitCursor, AlsoCursor = WaitCursor, Visible = WaitCursor,
        Snap = AccumulateUpdates, ViewManEnableToggleFlags1 = WaitCursor, ViewManEnableToggleFlags2 = AccumulateUpdates,
        /// <summary>
        /// The enabled state of the view managers is restored as it was (no further switches).
        /// </summary>
        PreserveStatus = 0x0000,
        /// <summary>
        /// Updates are collected while the view managers are disabled.
        /// </summary>
        AllowUpdate = AccumulateUpdates,
        /// <summary>
        /// All switches.
        /// </summary>
        All = WaitCursor | AccumulateUpdates,
        // Names callers use when they insert many objects at once.
        Area = WaitCursor, AnalyticalSelectMode = WaitCursor, Update = WaitCursor, Selection = WaitCursor,
        Ui2D = WaitCursor, UiPerspective = WaitCursor, Wfs = WaitCursor, Editor3D = WaitCursor, Viewer3D = WaitCursor,
        // Names the stair tools use.
        Back3D = WaitCursor, UpdateTool = WaitCursor, SetCrosshair = WaitCursor,
        // Names of the surface editor.
        RecreateModels = WaitCursor, OnlyBaseObjectsViewMans = WaitCursor,
        // Name of the diagnostics.
        AnyVisualisation = WaitCursor,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        WindowManager = WaitCursor, UIView = WaitCursor, Suppress2DObjectViewMan = WaitCursor, VIEWMAN_ENABLE_PAINT = WaitCursor,
        NotGeometrical = WaitCursor, TemporaryHideAndShow = WaitCursor, Voluntarily = WaitCursor, AUTO_INVALIDATE = WaitCursor,
        virtualElements = WaitCursor, Elements3D = WaitCursor, TriggeredDraw = WaitCursor, FoilUpdate = WaitCursor,
        InvertSeeThrough = WaitCursor, ClearVisibility = WaitCursor, Document = WaitCursor, View2D = WaitCursor, View3D = WaitCursor,
        ViewMans = WaitCursor,
        // Names of the opening constructions.
        Drawing = AccumulateUpdates, DrawingOnly = AccumulateUpdates, AllButFoils = All,
        // Names of the plan file exchange.
        Hatch = WaitCursor, Visual = WaitCursor,
        // Names of the quantities and the start wizard.
        EnableToggleViewsIfPossible = WaitCursor, DisableForAllStories = WaitCursor, Calibrate = WaitCursor,
        // Names of the roof elements (026 MelvaTix)
        AsIs = PreserveStatus, EnableCollect = AccumulateUpdates, Refresh = WaitCursor, ViewMan3D = WaitCursor, ViewManPersp = WaitCursor, VisibleOnly = Visible, eDisableOnlyCurrent = WaitCursor,
        // Names of the beams and beam tools (FenviVan).
        selectionCounter = WaitCursor, Insert = WaitCursor, SetCursorStyle0 = WaitCursor,
        // Names of the RoofConsEx plug-in (007 DortaRo)
        DisableButNotRedraw = WaitCursor, UpDateScreen = WaitCursor, DrawBackGround = WaitCursor, DrawGeometry = WaitCursor, Flush = WaitCursor, SDL_2 = WaitCursor, TManPerspective = WaitCursor, overView = WaitCursor,
        // Names of the roof construction's tools.
        Cursor = WaitCursor, DetectorState = WaitCursor, HandleWindows = WaitCursor, BaseCommands = WaitCursor, Roof = WaitCursor,
        FinalResize = WaitCursor
    }

    /// <summary>
    /// Interface to indicate that an object is able to deliver its material properties to a delegate.
    /// </summary>
    public interface IMaterialInfo
    {
        /// <summary>
        /// Gets the fill style of the object.
        /// </summary>
        FillProperties FillStyle { get; }
    }

    /// <summary>
    /// This interface handles the way how two-dimensional representation of docked objects
    /// are displayed and updated.
    /// </summary>
    public interface IChildObject : IBaseObject, ICloneable, IComparable
    {
        /// <summary>
        /// Gets the parent object of the child object.
        /// </summary>
        IBaseObject Parent { get;}
    }

    /// <summary>
    /// This interface is used to communicate with toggle offsets.
    /// </summary>
    public interface IToggleOffsetProvider
    {
        /// <summary>
        /// Gets a list of the objects's offsets.
        /// </summary>
        /// <remarks>Only the objects's center offset will be transformed by TransformToggleOffset method.
        /// For this reason the offset will be added to the resulting offsets collection as the last element.</remarks>
        /// <param name="toggleOffsets">List to append offsets to.</param>
        /// <param name="modification">Specifies the kind of modification for which to assign offsets.</param>
        /// <returns>A value indicating whether at least one offset has been added to the list.</returns>
        bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification);

        /// <summary>
        /// Transforms the objects's offset. This gets called while a modification dialog is open.
        /// </summary>
        /// <param name="toggleOffset">Offset to transform.</param>
        void TransformToggleOffset(Vector3 toggleOffset);
    }

    /// <summary>
    /// This interface is used to compare a targets current bounds to a mutator object's bounds.
    /// </summary>
    public interface IMutatorObject : IBaseObject, ICloneable, IComparable
    {
        /// <summary>
        /// Method to check if a target object can be mutated by this mutator object.
        /// </summary>
        /// <param name="mutatorTarget">Target object to check.</param>
        /// <returns>A value indicating whether the target object can be mutated by this mutator object.</returns>
        bool IsObjectInScope(IMutatorTarget mutatorTarget);

        /// <summary>
        /// Checks if the caller's bounds object intersects with this bounds object.
        /// </summary>
        /// <param name="targetBounds">Bounds object to check intersection with.</param>
        /// <returns>A value indicating whether the caller's bounds object intersects.</returns>
        BoundsIntersectionType CheckBounds(IBounds targetBounds);

        /// <summary>
        /// Method to create the solid that is going to be used for both mutating and display purposes.
        /// </summary>
        /// <returns>A solid.</returns>
        Solid GetSubtractionSolid();

        /// <summary>
        /// Method to create the plane that is going to be used for both mutating and display purposes.
        /// </summary>
        /// <returns>A plane.</returns>
        Plane GetSubtractionPlane();
    }

    /// <summary>
    /// This interface defines the methods the BaseObject class object needs to use for communcation with a mutator object.
    /// </summary>
    public interface IMutatorTarget : IBaseObject, ICloneable, IComparable
    {
        /// <summary>
        /// Indicates whether the object is going to be made invisible by a connected mutator object.
        /// </summary>
        bool HasBeenMutated { get; set; }

        /// <summary>
        /// This method is called by a mutator object during its mutation.
        /// </summary>
        /// <param name="mutatorObject">IMutatorObject support object.</param>
        void AddMutatorReference(IMutatorObject mutatorObject);

        /// <summary>
        /// Method to remove a mutator object reference.
        /// </summary>
        /// <param name="mutatorObject">Mutator object to remove from list.</param>
        void RemoveMutatorReference(IMutatorObject mutatorObject);

        /// <summary>
        /// Method to perform the object mutation. A mutator object is calling this method all mutator
        /// references the target object currently contains.
        /// The object mutation has to be done on a specified destinations frame. Therefore the target's subelements
        /// might be of type BasicModifyHelper that are going to be subtracted using Solid.Subtract routine.
        /// The method doesn't have to call Rebuild so a number of calls to DoMutation will only rebuild
        /// the object's destination frame. This is done by RebuildForMutation method.
        /// </summary>
        void DoMutation();

        /// <summary>
        /// Method to rebuild the object's destination frame. Typically this function doesn't have to
        /// rebuild any data frame but only the ones for the function that have been subtracted with
        /// Solid.Subtract routines.
        /// </summary>
        void RebuildForMutation();

        /// <summary>
        /// Gets the mutator objects referenced by this object.
        /// </summary>
        IList<IMutatorObject> MutatorReferences { get; }

        /// <summary>
        /// This method returns bounds of object within the scope of the document.
        /// </summary>
        /// <returns>Bounds object.</returns>
        IBounds GetBounds();

        /// <summary>
        /// Method to check if target object is made invisible by a mutator object.
        /// </summary>
        /// <returns>When true, the target object is made invisible by a mutator object, otherwiese flalse.</returns>
        Boolean IsInvisibleByMutator();

        /// <summary>
        /// Method to check if target object is intersected by a mutator object.
        /// </summary>
        /// <returns>When true, the target object is intersected by a mutator object, otherwiese flalse.</returns>
        Boolean IsIntersectedByMutator();
    }

    /// <summary>
    /// This interface is implemented by the BaseObject class and is used to request the object's points for measurement hits.
    /// </summary>
    public interface IMeasureIntersectionLinesProvider
    {
        /// <summary>
        /// Gets a value indicating whether the measure implementing object is expected
        /// to contain other objects by means of a true volume and possibly a true growing
        /// thickness.
        /// </summary>
        bool IsObjectContainer { get; }

        /// <summary>
        /// Gets a measure lines (offsets) of this object.
        /// </summary>
        Line3List MeasureIntersectionLines { get; }
    }

    /// <summary>
    /// This interface is implemented by the BaseObject class to allow for measurement of objects.
    /// </summary>
    public interface IMeasureHeightProvider
    {
        /// <summary>
        /// Gets the measure height of an object.
        /// </summary>
        Double MeasureHeight { get; }
    }

    /// <summary>
    /// This interface is implemented by the BaseObject class and is used to request lists of
    /// points for anchoring purposes.
    /// </summary>
    public interface IAnchorPointsProvider
    {
        /// <summary>
        /// Gets the object's anchor points, its center point and, if applicable, working plane related offsets.
        /// This list can be used during snap process. Only the objects's center point will be transformed by means of the Transform method that
        /// has been implemented by a derived input filter object. For this reason the offset has to be added to the resulting point collection as the last element.
        /// </summary>
        Vector3List AnchorPoints { get; }
    }


    /// <summary>
    /// Interface for all reshapeable objects.
    /// </summary>
    public interface IReshapeable
    {
        /// <summary>
        /// Method called by ReshapeTool to indicate whether the interface's object is modifiable by the desired reshape tool.
        /// </summary>
        /// <param name="modification">Type of desired modification.</param>
        /// <returns>True when object is modifiable with the desired type, otherwise false.</returns>
        bool IsModifiableBy(ReshapeModifications modification);

        /// <summary>
        /// Property returning a IReshapeData interface for the interface object.
        /// </summary>
        IGeo3D GeometricData { get; }

        /// <summary>
        /// Gets the object's reshape plane, that is the plane the reshaping is going to happen within.
        /// </summary>
        Plane ReshapePlane { get; }

    }

    /// <summary>
    /// This interface is implemented by the BaseObject class and is used to request a solid created
    /// using the objects's point list. The solid may be of type BBox, BBall, CSG etc. and defines
    /// the outside bound used during cursor updates.
    /// </summary>
    public interface ISolidCursorProvider
    {
        /// <summary>
        /// Creates cursor solid using the object's point list.
        /// </summary>
        /// <returns>Solid object containing bounding box, ball or CSG.</returns>
        Solid CreateSolid();
    }
}

namespace Brivelin.CyCore.Collections
{
    /// <summary>
    /// Implemented by BBaseSketch.
    /// </summary>
    public interface IBaseObjectCollList : IBaseObjectCollection
    {
        #region IBaseObjectList Members

        /// <summary>
        /// Gets an object at the specified position in the list.
        /// </summary>
        BaseObject this[int index] { get; set; }

        /// <summary>
        /// Adds specified object to the list.
        /// </summary>
        int Add(BaseObject value);

        /// <summary>
        /// Clears any contained objects from the list.
        /// </summary>
        void Clear();

        /// <summary>
        /// Returns whether the specified object is part of the list.
        /// </summary>
        bool Contains(BaseObject value);

        /// <summary>
        /// Returns the index of the specified object.
        /// </summary>
        int IndexOf(BaseObject value);

        /// <summary>
        /// Inserts the specified object, at the specified position, into the list.
        /// </summary>
        void Insert(int index, BaseObject value);

        /// <summary>
        /// Removes the specified object from the list.
        /// </summary>
        void Remove(BaseObject value);

        /// <summary>
        /// Removes from the list the object at a specified position.
        /// </summary>
        void RemoveAt(int index);

        /// <summary>
        /// Gets a value indicating whether the size of the list is fixed.
        /// </summary>
        bool IsFixedSize { get; }

        /// <summary>
        /// Gets a value indicating whether the list is read-only.
        /// </summary>
        bool IsReadOnly { get; }

        #endregion // IBaseObjectList Members
    }

    /// <summary>
    /// Implemented by BBaseSketchCollection.
    /// </summary>
    public interface IBaseObjectCollection
    {
        #region IIBaseObjectCollection Members
 
        /// <summary>
        /// Returns the number of objects in the collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Copies the collection objects to a one-dimensional Array instance
        /// beginning at the specified index.
        /// </summary>
        void CopyTo(BaseObject[] array, int arrayIndex);

        /// <summary>
        /// Returns an object that can be used to iterate through the collection.
        /// </summary>
        IBaseObjectEnumerator GetEnumerator();
     
        /// <summary>
        /// Returns whether access to the collection is synchronized.
        /// </summary>
        bool IsSynchronized { get; }

        /// <summary>
        /// Returns an object that can be used to synchronize access to the collection.
        /// </summary>
        object SyncRoot { get; }

        #endregion // IIBaseObjectCollection Members
    }

    /// <summary>
    /// Implemented by BaseObjectCollEnumerator.
    /// </summary>
    public interface IBaseObjectEnumerator
    {
        #region IIBaseObjectEnumerator Members

        /// <summary>
        /// Gets the current object in the collection.
        /// </summary>
        BaseObject Current { get; }

        /// <summary>
        /// Advances the enumerator to the next item of the collection.
        /// </summary>
        bool MoveNext();

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first item in the collection.
        /// </summary>
        void Reset();

        #endregion // IIBaseObjectEnumerator Members
    }
}
