/*
 * A 2D polygon drawing element that keeps its own Poly3 geometry in step with the base object's
 * transformation and reports the polygon's flat width and height through a Filled2DProperties
 * entry. Moves, rotations, transforms and reshapes go to the base first and are then applied to
 * the polygon in place. When properties are applied, a changed width or height rescales the
 * polygon about its old center and moves the transformation to the new center. Context tasks
 * appear only while a 2D view manager is active: they open a scaling tool, split the polygon into
 * line objects under one undo entry, or save a closed polygon as a profile.
 */
namespace Brivelin.CyCore.Graphics2D
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using CyGUI.Base;
    using CyMath;
    using CyMath.Collections;
    using CyMath.Geo2D;
    using CyMath.Geo3D;
    using UndoRedo;
    using V2D;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Attributes;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Serialization;
    using Brivelin.CyCore.Tools;
    using ResourceHelper = Brivelin.CyCore.ResourceHelper;

    #endregion

    [Serializable]
    [ClassVersionAttribute(1)]
    public class BasePoly : BaseObject, ICustomTaskProvider, IGrapics2DElement, IToggleOffsetProvider, IReshapeable
    {
        #region Class Members

        /// <summary>
        /// The polygon in world coordinates. This object owns it, transforms and scaling change it
        /// in place, and it is serialized under the key "Poly".
        /// </summary>
        protected Poly3         poly                = null;

        #endregion


        #region Constructors

        /// <summary>
        /// When cloneGeo is false the caller's polygon instance is stored as is, so the caller and
        /// this object share it. The transformation starts at the polygon center.
        /// </summary>
        public BasePoly(Document doc, bool viewSpecific, Poly3 poly, Filled2DProperties properties, bool cloneGeo, bool cloneProps)
            : base(doc)
        {
            this.ObjectVersion       = 1;
            this.poly                = cloneGeo ? (Poly3) poly.Clone() : poly;

            this.transformation.Move(poly.GetCenter());

            var props               = cloneProps ? (Filled2DProperties) properties.Clone() : properties;

            // Width and Height are measured from this.poly, so the polygon must already be
            // assigned here. Any size the caller put into the properties is replaced by the
            // measured size.
            props.Width              = Width;
            props.Height             = Height;

            this.objectProps.Add(props);
            this.objectViewSpecific = viewSpecific;
        }

        /// <summary>
        /// Copies the polygon with Clone so the copy never shares geometry with its source. Clone
        /// and CloneUndo both build on this constructor.
        /// </summary>
        public BasePoly(BasePoly source)
            : base(source)
        {
            this.poly = (Poly3) source.poly.Clone();
        }

        protected BasePoly(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the same "Poly" key that GetObjectData writes.
            this.poly = (Poly3) info.GetValue("Poly", typeof(Poly3));
        }

        #endregion


        #region Overridden Methods

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
        }

        public override void Move(CyMath.Vector3 translation, bool createUndoEntry)
        {
            // The base moves the transformation and the polygon is then translated by the same
            // vector, so the two stay aligned.
            base.Move(translation, createUndoEntry);

            this.poly.Translate(translation);
        }

        public override void Rotate(CyMath.Vector3 center, CyMath.Vector3 axis, double angle, bool createUndoEntry)
        {
            base.Rotate(center, axis, angle, createUndoEntry);

            this.poly.Rotate(center, axis, angle);
        }

        public override void Transform(CyMath.Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            
            this.poly.Transform(matrix);
        }

        public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
        {
            // Only a new geometry that is a Poly3 is copied into the existing polygon instance.
            // Null data or any other geometry type leaves the polygon unchanged.
            base.Reshape(reshapeData, createUndoEntry);

            if (reshapeData != null && reshapeData.newGeo != null)
            {
                var geo = reshapeData.newGeo as Poly3;
                
                if (geo != null)
                {
                    this.poly.CopyValuesFrom(geo);
                }
            }
        }

        public override bool IsMutableBy(Modifications modification)
        {
            // Rotations about the X, Y or Z axis are refused. Any other set of modifications,
            // including an empty one, is accepted.
            if(FlagSet.AnyFlagsSet(modification, Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ))
            {
                return(false);
            }
            
            return(true);
        }
        
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // A polygon that is not view specific is drawn only in the top view. A view-specific
            // polygon is drawn in any 2D view.
            if (!this.IsViewSpecific && !(viewMan is ViewManTopView))
            {
                return;
            }

            var props                   = this.Props2D;

            if (props == null)
            {
                return;
            }

            // Section views insert the polygon without clipping. Every other view uses the regular
            // insert with the same flags.
            var viewManSection          = viewMan as ViewManSection;
            
            if (viewManSection != null)
            {
                viewManSection.InsertPoly3NoClip(this, this.poly, props.LineProps, props.FillProps, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable);
                return;
            }

            viewMan.InsertPoly3         (this, this.poly, props.LineProps, props.FillProps, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable);
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }

        public override Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            // A null view manager or the top view gets the world coordinates directly. Section
            // views convert the points into view coordinates first. All other views fall back to
            // the base.
            if (viewMan == null || viewMan is ViewManTopView)
            {
                return new Poly2(this.poly);
            }

            if (viewMan is ViewManSection)
            {
                return new Poly2(viewMan.WCtoViewManC(this.poly));
            }

            return base.GetPoly2D(viewMan);
        }
        
        public override object Clone()
        {
            var newObj                  = new BasePoly(this);

            // A clone gets a fresh Guid and so counts as a new object. CloneUndo keeps the Guid,
            // so its snapshot still identifies this object.
            newObj.objectGuid           = Guid.NewGuid();

            return(newObj);
        }
        
        public override object CloneUndo()
        {
            return(new BasePoly(this));
        }

        public override String GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                // Cases other than singular, plural and genitive defer to the base.
                default:
                    return base.GetTypeName(nameCase);
                case TypeNameCase.Singular:
                    return ResourceHelper.GetString("strPolySingular");
                case TypeNameCase.Plural:
                    return ResourceHelper.GetString("strPolyPlural");
                case TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strPolyGenitive");
            }
        }

        public override IList GetDataFromObject(bool deepCopyDataObjects)
        {
            // The Filled2DProperties in the returned list get the current measured width and
            // height. An editor therefore starts from the real size, which OnAppliedData compares
            // against.
            var retVal = base.GetDataFromObject(deepCopyDataObjects);
            
            var list                    = retVal as BasePropertiesCollList;

            if (list != null)
            {
                var  props1                 = list.GetTypedObject(typeof(Filled2DProperties)) as Filled2DProperties;

                if (props1 != null)
                {
                    props1.Width            = this.Width;
                    props1.Height           = this.Height;
                }
            }

            return(retVal);
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);

            var props       = this.Props2D;
            if (props != null)
            {
                var w       = this.Width;
                var h       = this.Height;
                // && binds tighter than ||, so a rescale happens when a nonzero width differs from
                // the current width or a nonzero height differs from the current height. A zero
                // entry means "keep this dimension".
                if (!props.Width.NearZero() && !w.NearEqual(props.Width) || !props.Height.NearZero() && !h.NearEqual(props.Height))
                {
                    var oldCenter   = this.poly.GetCenter();
                    // Example: a current width of 2 and an entered width of 4, with an entered
                    // height of 0, give ratioW 2 and ratioH 1.
                    var ratioW      = props.Width.NearZero()  ? 1.0 : props.Width  / w;
                    var ratioH      = props.Height.NearZero() ? 1.0 : props.Height / h;
                    var view2d      = this.objectFoil as BView2D;

                    if (view2d != null)
                    {
                        if (view2d.IsSectionView)
                        {
                            var viewMan = view2d.View.ViewMap.ViewMan as ViewMan2D;
                            if (viewMan != null)
                            {
                                var bbox        = this.poly.GetBBox();
                                // In a section view the entered width runs along the view plane,
                                // so it is split into world X and Y by the plane normal. For
                                // example, with a normal of (0, 1, 0), X scales to props.Width /
                                // bbox.Width and Y keeps a factor of 1. The entered height scales
                                // Z.
                                var scaleW      = props.Width.NearZero() || viewMan.ViewPlane.Normal.y.NearZero() || bbox.Width.NearZero() ? 1.0 : props.Width * viewMan.ViewPlane.Normal.y.Abs() / bbox.Width;
                                // This is the depth counterpart of scaleW. With a normal of (1, 0,
                                // 0), Y scales to props.Width / bbox.Depth and X keeps a factor of
                                // 1. A zero normal component or a zero extent gives a factor of 1.
                                var scaleD      = props.Width.NearZero() || viewMan.ViewPlane.Normal.x.NearZero() || bbox.Depth.NearZero() ? 1.0 : props.Width * viewMan.ViewPlane.Normal.x.Abs() / bbox.Depth;

                                this.poly.Scale(scaleW, scaleD, ratioH);
                            }
                        }
                        else
                        {
                            // Outside section views the ratios scale X and Y, and Z is left alone.
                            this.poly.Scale(ratioW, ratioH, 1.0);
                        }
                    }
                    else
                    {
                        this.poly.Scale(ratioW, ratioH, 1.0);
                    }

                    // Scaling may shift the center. Translating by the old center minus the new
                    // one puts it back, and then the transformation is moved onto the restored
                    // center.
                    var center      = this.poly.GetCenter();
                                  
                    this.poly.Translate(oldCenter - center);
                    this.transformation.MoveTo(this.poly.GetCenter());
                }
            }
        }

        public virtual bool AddCustomTasks(CustomTaskList customTasks)
        {
            // A null list throws. Tasks are added, and true is returned, only while the active
            // view manager is a ViewMan2D. Otherwise the list is left untouched and the method
            // returns false.
            if (customTasks == null)
            {
                throw new BaseArgumentNullException("customTasks");
            }

            var viewMan                 = Brivelin.CyCore.Application.ActiveViewMan;
            if (viewMan != null && viewMan is ViewMan2D)
            {
                customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuAdjustScaling"), OnAdjustScaling, Shortcut.None));

                var separateName        = string.Format("{0} {1}...", GetTypeName(TypeNameCase.Singular), ResourceHelper.GetString("strSeparateToLineSegments"));
                customTasks.Add(new CustomTask(separateName, OnSeparateToLineSegments, Shortcut.None));

                // Only a closed polygon can be saved as a profile.
                if (this.poly.Closed)
                {
                    customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuSaveSelectionAsProfile"), OnSaveAsProfile, Shortcut.None));
                }

                return true;
            }
            
            return(false);
        }

        public bool IsModifiableBy(ReshapeModifications modification)
        {
            // Reshapes that include Resize are refused. All other reshape kinds are accepted.
            if(FlagSet.AnyFlagsSet(modification, ReshapeModifications.Resize))
            {
                return(false);
            }
            
            return(true);
        }
        
        #endregion
        
        
        #region IPoly3Provider implementation
        
        public CyMath.IGeo3D GeometricData
        {
            get
            {
                // Returns a new Poly3 built from the polygon rather than the stored field.
                return new Poly3(this.Polygon);
            }
        }

        #endregion

        #region IReshapeable implementation

        public CyMath.Plane     ReshapePlane
        {
            get
            {
                // With fewer than three points there is no plane, so null is returned.
                if (this.poly.PointCount < 3)
                {
                    return null;
                }
                
                return this.poly.GetPolygonPlane();
            }
        }

        #endregion

        #region IToggleOffsetProvider Members

        /// <summary>
        /// Adds one offset per polygon point, computed as center minus point, whatever the
        /// modification is. The method always reports true.
        /// </summary>
        public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            var center = this.poly.GetCenter();

            foreach(var point in this.poly.Points)
            {
                toggleOffsets.Add(center - point);
            }

            return true;
        }

        public void TransformToggleOffset(Vector3 toggleOffset)
        {
        }

        #endregion

        #region ISerializable implementation

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Poly", this.poly);
        }

        #endregion

        #region IRotatable implementation

        public void RotateInViewPlane(Vector3 center, double angle)
        {
        }
        #endregion

        #region Properties
        [AssignablePropertyAttribute(typeof(ResourceHelper), "strProps2D")]
        public Filled2DProperties Props2D
        {
            get
            {
                // This is null when the object has no Filled2DProperties entry, and Insert2DRep
                // and OnAppliedData check for that.
                return(this.objectProps.GetTypedObject(typeof(Filled2DProperties)) as Filled2DProperties);
            }
        }
        
        public Poly3 Polygon
        {
            get
            {
                return this.poly;
            }
        }
        
        /// <summary>
        /// Width, Height and Angle are all read from the polygon's flat measures, so any transform
        /// or scale of the polygon changes them at once.
        /// </summary>
        public double Width
        {
            get
            {
                return this.poly.FlatWidth;
            }
        }

        public double Height
        {
            get
            {
                return this.poly.FlatHeight;
            }
        }

        public double Angle
        {
            get
            {
                return this.poly.FlatAngle;
            }
        }
        #endregion

        
        #region Event Handlers

        void OnAdjustScaling(object sender, EventArgs args)
        {
            var tool                    = new ToolScaleGraphics2D(this, ResourceHelper.GetString("mnuAdjustScaling"));
            
            // Pushes an interactive scaling tool for this object onto the document's tool stack.
            this.objectDocument.ToolStack.Push(tool, true);
        }

        void OnSeparateToLineSegments(object sender, EventArgs args)
        {
            var viewMan                 = Brivelin.CyCore.Application.ActiveViewMan as ViewMan2D;
            var viewMap                 = Brivelin.CyCore.Application.ActiveViewMap;

            // Without a 2D view manager, a view map or a document, the method returns before any
            // undo entry is opened.
            if (viewMan == null || viewMap == null)
            {
                return;
            }

            var doc                     = this.objectDocument;

            if (doc == null)
            {
                return;
            }

            var undoName                = string.Format("{0} {1}", GetTypeName(TypeNameCase.Singular), ResourceHelper.GetString("strSeparateToLineSegments"));
            doc.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted, undoName);

            // This flag is passed to each line's constructor, but the lines below then set
            // IsViewSpecific to this object's own flag.
            var isViewSpecific          = viewMan is ViewManSection;

            var lines   = this.poly.GetEdges();
            
            var list            = new BaseObjectCollList      (lines.Count);

            foreach(var line in lines)
            {
                try
                {
                    // Zero-length edges, such as those from repeated points, produce no line.
                    if (line.p1.NearEqual(line.p2))
                    {
                        continue;
                    }

                    var bline           = new BaseLine(viewMan.ViewManDoc, isViewSpecific, line.p1, line.p2, new Line2DProperties(typeof(BaseLine), 0, this.Props2D.LineProps), false);
                    // Each line's transformation is placed at the midpoint of its edge.
                    bline.Transformation.MoveTo(line.p1.MidPoint(line.p2));
                    bline.IsViewSpecific        = this.IsViewSpecific;

                    list.Add(bline);
                }
                catch(Exception ex)
                {
                    Logging.Log(this, ex);
                }
            }

            var inserted        = false;
            if (list.Count > 0)
            {
                try
                {
                    // View-specific lines are inserted only into the active view map. Other lines
                    // go onto this object's foil.
                    if (this.IsViewSpecific)
                    {
                        doc.InsertExclusively(list, viewMap, Document.UndoMode.CreateItem, true);
                    }
                    else
                    {
                        doc.Insert(list, objectFoil, Document.UndoMode.CreateItem, true);
                    }

                    inserted = true;
                }
                catch(Exception ex)
                {
                    Logging.Log(this, ex);
                }
            }

            // The entry is closed before removal, and this object is removed only once its lines
            // were inserted.
            doc.DocUndoManager.CloseEntry();
            if (inserted)
            {
                doc.Remove(this);
            }
        }
        
        void OnSaveAsProfile(object sender, EventArgs args)
        {
            var viewMan                 = Brivelin.CyCore.Application.ActiveViewMan as ViewMan2D;

            if (viewMan == null)
            {
                return;
            }

            // The view manager receives both this object and its polygon.
            viewMan.SavePolygonAsProfile(this, this.poly);
        }

        #endregion
    }
}
