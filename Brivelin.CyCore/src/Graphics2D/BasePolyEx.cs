/*
 * Keeps a filled 2D drawing made of several contours, with the Poly3Ex geometry changed alongside
 * the base transformation on every move, rotate and transform. Width, Height and Angle are read
 * from the first contour, and the Filled2DProperties in the object's property list are seeded and
 * refreshed with those values. When the user applies new sizes, OnAppliedData scales every contour
 * and then moves the pivot to the first contour's centre. The contours are cloned for copies and
 * undo snapshots, and stored under the "Poly" key for serialization.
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

    /// <summary>
    /// A filled 2D drawing made of several contours. Size, pivot and toggle offsets all come from
    /// Contours[0], so it must contain at least one contour.
    /// </summary>
    [Serializable]
    [ClassVersionAttribute(1)]
    public class BasePolyEx : BaseObject, IGrapics2DElement, IToggleOffsetProvider
    {
        #region Class Members

        /// <summary>
        /// The live geometry; each transform override applies its change here after the base call,
        /// and size, angle, pivot and toggle offsets are all read from its Contours[0].
        /// </summary>
        protected Poly3Ex      poly                = null;

        #endregion
        
        #region Constructors

        /// <summary>
        /// poly and properties are used without null checks, and poly needs at least one contour
        /// because the pivot and the seeded sizes read Contours[0].
        /// </summary>
        public BasePolyEx(Document doc, bool viewSpecific, Poly3Ex poly, Filled2DProperties properties, bool cloneGeo, bool cloneProps)
            : base(doc)
        {
            this.ObjectVersion       = 1;
            // With cloneGeo false the caller's Poly3Ex is shared rather than copied.
            this.poly                = cloneGeo ? (Poly3Ex) poly.Clone() : poly;

            // The pivot is the centre of the first contour, not of the whole shape.
            this.transformation.Move(poly.Contours[0].GetCenter());

            var props               = cloneProps ? (Filled2DProperties) properties.Clone() : properties;

            // Width and Height read this.poly, so the field has to be assigned first; seeding them
            // makes a later OnAppliedData with unchanged values skip scaling.
            props.Width              = Width;
            props.Height             = Height;

            // With cloneProps false the caller's properties object becomes this object's live
            // properties, found later by type through Props2D.
            this.objectProps.Add(props);
            this.objectViewSpecific = viewSpecific;
        }

        public BasePolyEx(BasePolyEx source)
            : base(source)
        {
            // The contours are cloned so edits to the copy or to an undo snapshot never reach the
            // source's geometry.
            this.poly = (Poly3Ex) source.poly.Clone();
        }

        protected BasePolyEx(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the value GetObjectData writes, so the "Poly" key must stay the same in
            // both places.
            this.poly = (Poly3Ex) info.GetValue("Poly", typeof(Poly3Ex));
        }

        #endregion


        #region Overridden Methods

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
        }

        public override void Move(CyMath.Vector3 translation, bool createUndoEntry)
        {
            base.Move(translation, createUndoEntry);

            // The base call updates only the transformation and undo entry; the contours must be
            // moved here too.
            this.poly.Translate(translation);
        }

        public override void Rotate(CyMath.Vector3 center, CyMath.Vector3 axis, double angle, bool createUndoEntry)
        {
            // The contours turn about the same centre and axis as the transformation, so the pivot
            // stays on the geometry.
            base.Rotate(center, axis, angle, createUndoEntry);

            this.poly.Rotate(center, axis, angle);
        }

        public override void Transform(CyMath.Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            
            // The same matrix goes to the contours, keeping them in step with the transformation.
            this.poly.Transform(matrix);
        }

        public override bool IsMutableBy(Modifications modification)
        {
            // Rotation about any axis is refused, as for the single-outline kind.
            if(FlagSet.AnyFlagsSet(modification, Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ))
            {
                return(false);
            }
            
            return(true);
        }
        
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // A drawing that is not view specific appears only in the top view.
            if (!this.IsViewSpecific && !(viewMan is ViewManTopView))
            {
                return;
            }

            var props                   = this.Props2D;

            // Without Filled2DProperties there are no line or fill settings, so nothing is drawn.
            if (props == null)
            {
                return;
            }

            var viewManSection          = viewMan as ViewManSection;
            
            if (viewManSection != null)
            {
                // The shape is added as visible, selectable and snappable in both branches.
                viewManSection.InsertPoly3ExNoClip(this, this.poly, props.LineProps, props.FillProps, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable);
                return;
            }

            viewMan.InsertPoly3Ex       (this, this.poly, props.LineProps, props.FillProps, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable);
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }

        public override object Clone()
        {
            // The copy constructor already gives the new object its own cloned contours.
            var newObj                  = new BasePolyEx(this);

            // Clone gets a new GUID; CloneUndo keeps the same one.
            newObj.objectGuid           = Guid.NewGuid();

            return(newObj);
        }
        
        public override object CloneUndo()
        {
            // The GUID is left as copied, so restoring this snapshot refers to the same object.
            return(new BasePolyEx(this));
        }

        public override String GetTypeName(TypeNameCase nameCase)
        {
            // Singular, plural and genitive names come from resource strings; any other case falls
            // back to the base name.
            switch (nameCase)
            {
                default:
                    return base.GetTypeName(nameCase);
                case TypeNameCase.Singular:
                    return ResourceHelper.GetString("strPolyExSingular");
                case TypeNameCase.Plural:
                    return ResourceHelper.GetString("strPolyExPlural");
                case TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strPolyExGenitive");
            }
        }

        /// <summary>
        /// The size in the returned property list is rewritten from the first contour, so after a
        /// move or transform the editor shows the current size rather than the stored one.
        /// </summary>
        public override IList GetDataFromObject(bool deepCopyDataObjects)
        {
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

        /// <summary>
        /// The entered sizes in Props2D are compared with the first contour's size after the base
        /// applies the data.
        /// </summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);

            var props       = this.Props2D;
            if (props != null)
            {
                var w       = this.Width;
                var h       = this.Height;
                // Scaling runs only when a non-zero entered size differs from the first contour's
                // size. Every contour is then scaled by ratios taken from that first contour.
                if (!props.Width.NearZero() && !w.NearEqual(props.Width) || !props.Height.NearZero() && !h.NearEqual(props.Height))
                {
                    // For example, a first contour 2 wide and 3 high with an entered Width of 4
                    // and Height of 3 gives ratioW 2 and ratioH 1, so each contour doubles in X
                    // only; a zero entry gives a ratio of 1.
                    var ratioW      = props.Width.NearZero()  ? 1.0 : props.Width  / w;
                    var ratioH      = props.Height.NearZero() ? 1.0 : props.Height / h;
                    // Only a drawing whose foil is a section-view BView2D takes the plane-based
                    // branch; any other foil, or none, scales X and Y directly.
                    var view2d      = this.objectFoil as BView2D;

                    if (view2d != null)
                    {
                        if (view2d.IsSectionView)
                        {
                            var viewMan = view2d.View.ViewMap.ViewMan as ViewMan2D;
                            if (viewMan != null)
                            {
                                // For example, a view plane normal of (0.6, 0.8, 0), an entered
                                // Width of 10 and a box 4 wide and 3 deep give scaleW 10 * 0.8 / 4
                                // = 2 and scaleD 10 * 0.6 / 3 = 2.
                                var bbox        = this.poly.GetBBox();
                                // The section-view factors come from the bounding box of the whole
                                // shape, while ratioH comes from the first contour.
                                var scaleW      = props.Width.NearZero() || viewMan.ViewPlane.Normal.y.NearZero() || bbox.Width.NearZero() ? 1.0 : props.Width * viewMan.ViewPlane.Normal.y.Abs() / bbox.Width;
                                var scaleD      = props.Width.NearZero() || viewMan.ViewPlane.Normal.x.NearZero() || bbox.Depth.NearZero() ? 1.0 : props.Width * viewMan.ViewPlane.Normal.x.Abs() / bbox.Depth;

                                // Each contour is scaled about its own reference, and the shape is
                                // not recentred afterwards, unlike the single-outline kind.
                                foreach (var poly in this.poly.Contours)
                                {
                                    poly.Scale(scaleW, scaleD, ratioH);
                                }
                            }
                        }
                        else
                        {
                            // Outside a section view the entered width and height map to X and Y,
                            // and Z keeps a factor of 1.
                            foreach (var poly in this.poly.Contours)
                            {
                                poly.Scale(ratioW, ratioH, 1.0);
                            }
                        }
                    }
                    else
                    {
                        foreach (var poly in this.poly.Contours)
                        {
                            poly.Scale(ratioW, ratioH, 1.0);
                        }
                    }

                    // The pivot follows the first contour after scaling.
                    this.transformation.MoveTo(this.poly.Contours[0].GetCenter());
                }
            }
        }

        #endregion
        
        #region IToggleOffsetProvider Members

        /// <summary>
        /// The modification argument is not read and the result is true in every case; each offset
        /// runs from a vertex to the first contour's centre, so a vertex at (0, 0, 0) with centre
        /// (1, 1, 0) adds (1, 1, 0).
        /// </summary>
        public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            var center = this.poly.Contours[0].GetCenter();

            // Offsets are made only from the first contour's vertices.
            foreach(var point in this.poly.Contours[0].Points)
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

        /// <summary>
        /// Only the contours are added here; everything else is written by the base call.
        /// </summary>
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
        /// <summary>
        /// Returns null when no Filled2DProperties is in the property list; Insert2DRep and
        /// OnAppliedData check for that before use.
        /// </summary>
        [AssignablePropertyAttribute(typeof(ResourceHelper), "strProps2D")]
        public Filled2DProperties Props2D
        {
            get
            {
                return(this.objectProps.GetTypedObject(typeof(Filled2DProperties)) as Filled2DProperties);
            }
        }
        
        /// <summary>
        /// The live Poly3Ex is returned, not a copy, so changes made through it skip the Move and
        /// Transform overrides and leave the pivot where it was.
        /// </summary>
        public Poly3Ex Polygon
        {
            get
            {
                return this.poly;
            }
        }
        
        public double Width
        {
            // The value is read from the geometry on every call, so it follows moves and
            // transforms with no cached copy to update.
            get
            {
                // The size and angle reported for the whole drawing are those of the first
                // contour.
                return this.poly.Contours[0].FlatWidth;
            }
        }

        public double Height
        {
            get
            {
                return this.poly.Contours[0].FlatHeight;
            }
        }

        public double Angle
        {
            get
            {
                return this.poly.Contours[0].FlatAngle;
            }
        }
        #endregion
    }
}
