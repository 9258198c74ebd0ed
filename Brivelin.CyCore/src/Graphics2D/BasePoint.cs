using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.V2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;

namespace Brivelin.CyCore.Graphics2D
{
	/// <summary>
	/// This is a simple class implementing IGrapics2DElement interface that serves as a base for classes that
	/// just need to implement some position and to insert one marker into the view.
	/// </summary>
	[Serializable]
	public class BasePoint : BaseObject, IGrapics2DElement
	{
        #region Constants & fields
        /// <summary>
        /// Half the arm length of the cross marker; the cross spans 0.2 mm in x and y.
        /// </summary>
        private const double cPointSizeInMM = 0.1;            // size of a point in mm
		/// <summary>
		/// Kept alongside the transformation; Move, Rotate and Transform update both so they stay
		/// in agreement.
		/// </summary>
		protected Vector3 point = null;
		#endregion

	    #region Construction & destruction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="viewSpecific">Whether the object is view specific.</param>
        /// <param name="p">Point position</param>
        /// <param name="properties">Line properties.</param>
        /// <param name="cloneProps">Whether to clone the <paramref name="properties"/> or take a reference.</param>
        /// <exception cref="ArgumentNullException"><paramref name="doc"/> is <c>null</c>.</exception>
        public BasePoint(Document doc, bool viewSpecific, Vector3 p, Point2DProperties properties,
            bool cloneProps)
            : base(doc)
        {
            point = (Vector3)p.Clone();
            // The point's position is also applied to the transformation, so the point is stored
            // twice.
            transformation.Move(p);
            if (cloneProps)
            {
            	// Cloning gives the object its own properties; otherwise edits to the shared
            	// properties affect every object holding them.
            	objectProps.Add((Point2DProperties) properties.Clone());
            }
            else
            {
            	objectProps.Add(properties);
            }
            objectViewSpecific = viewSpecific;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <c>null</c>.</exception>
        public BasePoint(BasePoint source) :
            base(source)
        {
            // Deep copy so moving the copy does not move the source's point.
            point = (Vector3)source.point.Clone();
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
        protected BasePoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            point = (Vector3) info.GetValue("Point", typeof(Vector3));
        }
        #endregion
        
        #region IGrapics2DElement Members
        /// <summary>
        /// Get whether this object is mutable via certain operation.
        /// </summary>
        /// <param name="modification"></param>
        /// <returns>Returns <c>true/false</c> if object is / isn't mutable via this operation.</returns>
        public override bool IsMutableBy(Modifications modification)
        {
            // Points cannot be rotated about the X, Y or Z axes; every other modification is
            // allowed.
            if (FlagSet.AnyFlagsSet(modification, Modifications.RotateX |
                Modifications.RotateY | Modifications.RotateZ))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Update status data after the object has been modified.
        /// </summary>
        /// <param name="eventArgs">Event args.</param>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            // no prop update needed
        }
        
        /// <summary>
        /// Move this object. Also updates the bounding box.
        /// </summary>
        /// <param name="translation">Direction and distance of move.</param>
        /// <param name="createUndoEntry">Whether to create undo entry.</param>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            base.Move(translation, createUndoEntry);
            // The base call updates the transformation and bounding box; the stored point must
            // follow separately.
            this.point.Translate(translation);
        }
        
        /// <summary>
        /// Rotate this object. Also updates the bounding box.
        /// </summary>
        /// <param name="center">Center of rotation, if the axis is [0, 0, 1] then z is the important coordinate, otherwise
        /// only x and y are.</param>
        /// <param name="axis">Axis of rotation</param>
        /// <param name="angle">Angle in radians</param>
        /// <param name="createUndoEntry">Whether to create undo entry.</param>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            base.Rotate(center, axis, angle, createUndoEntry);
            this.point.Rotate(center, axis, angle);
        }
        
        /// <summary>
        /// Perform transformation of the base object.
        /// </summary>
        /// <param name="matrix">Transformation</param>
        /// <param name="createUndoEntry">Whether to create undo entry.</param>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            this.point.Transform(matrix);
        }
        
        /// <summary>
        /// Insert 2D view-specific representation of the object.
        /// </summary>
        /// <param name="viewMan">2D view.</param>
        /// <remarks>If the object is not view specific to the provided view manager then call should do nothing.</remarks>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // Non view specific points are drawn only in the top view; other views get nothing.
            if (false == this.IsViewSpecific && (false == (viewMan is ViewManTopView)))
            {
                return;
            }
            if (false == this.IsViewSpecific && (false == (viewMan is ViewManTopView)))
            {
                return;
            }

            // get the drawing properties
            Point2DProperties pointProps = this.PointProps;

            if (PointDrawingType.Circle == pointProps.DrawingType)
            {
                // Temporary properties used only to draw the filled circle, with the default
                // segment count of 32.
                Filled2DProperties fp2d = new Filled2DProperties(typeof(BasePoint), 0);
                fp2d.Filled2DType = Filled2DType.Circle;

                Circle2 circle = new Circle2(new Vector2(this.point), this.PointProps.Diameter);
                Poly2 poly = circle.Discretize(fp2d.NumSegments);

                // The marker color fills and outlines the circle so it appears as a solid dot.
                fp2d.FillProps.FillStyle = CyGUI.Drawing.FillStyle.Solid;
                fp2d.FillProps.FillColor = this.PointProps.MarkerProps.MarkerColor;
                fp2d.LineProps.LineColor = this.PointProps.MarkerProps.MarkerColor;
                // Section views take the NoClip insert so the dot is not cut away by the section
                // clipping.
                if (viewMan is ViewManSection)
                {
                    ViewManSection vs = viewMan as ViewManSection;
                    vs.InsertPoly2ExNoClip(this, new Poly2Ex(poly), fp2d.LineProps, fp2d.FillProps,
                        V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable |
                        V2DObjectBehaviorFlags.Snapable);
                }
                else
                {
                    viewMan.InsertPoly2Ex(this, new Poly2Ex(poly), fp2d.LineProps, fp2d.FillProps,
                        V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable |
                        V2DObjectBehaviorFlags.Snapable);
                }
            }
            else if (pointProps.DrawingType == PointDrawingType.Cross)
            {
                // A copy of the default line style so this marker never changes the shared
                // default.
                CyGUI.Drawing.LineProperties lineProps = new CyGUI.Drawing.LineProperties(
                    CyGUI.Drawing.LineProperties.Default);
                // The two diagonals cross at the point; with a point at (5, 5) the first runs from
                // (4.9, 4.9) to (5.1, 5.1).
                viewMan.InsertLineSegment(this, new Vector3(this.point.x - cPointSizeInMM,
                    this.point.y - cPointSizeInMM, this.point.z), new Vector3(this.point.x + cPointSizeInMM,
                    this.point.y + cPointSizeInMM, this.point.z), lineProps,
                    V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
                viewMan.InsertLineSegment(this, new Vector3(this.point.x + cPointSizeInMM,
                    this.point.y - cPointSizeInMM, this.point.z), new Vector3(this.point.x - cPointSizeInMM,
                    this.point.y + cPointSizeInMM, this.point.z), lineProps,
                    V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
            }
            else
            {
                // standard drawing
                viewMan.InsertPoint(this, this.point, this.PointProps.MarkerProps,
                    V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable |
                    V2DObjectBehaviorFlags.Snapable);
            }
        }

        /// <summary>
        /// Insert 3D view-specific representation of the object.
        /// </summary>
        /// <param name="viewMan">3D view.</param>
        /// <remarks>Call should do nothing if the object is not view specific to the provided view manager.</remarks>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
            return;
        }

        /// <summary>
        /// Get 2D representation of the object as <c>Poly2</c> object.
        /// </summary>
        /// <param name="viewMan">2D view.</param>
        /// <returns>Polyline / polygon for the given view manager.</returns>
        public override Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            // if objects are to be inserted everywhere then insert all view-specific parts
            Point2DProperties pointProps = this.PointProps;
            Poly2 res = new Poly2();
            if ((null == viewMan || (viewMan is ViewManTopView)))
            {
                if (pointProps.DrawingType == PointDrawingType.Cross)
                {
                    // A cross is reported as the square around its arms: for (5, 5) the corners
                    // run from (4.9, 4.9) to (5.1, 5.1).
                    res.Points.Add(new Vector2(this.point.x - cPointSizeInMM, this.point.y - cPointSizeInMM));
                    res.Points.Add(new Vector2(this.point.x + cPointSizeInMM, this.point.y - cPointSizeInMM));
                    res.Points.Add(new Vector2(this.point.x + cPointSizeInMM, this.point.y + cPointSizeInMM));
                    res.Points.Add(new Vector2(this.point.x - cPointSizeInMM, this.point.y + cPointSizeInMM));
                    return res;
                }
                // Non-cross points in the top view or with no view return the circle outline,
                // using the default discretization.
                return (new Circle2(new Vector2(this.point), pointProps.Diameter)).Discretize();
            }

            return base.GetPoly2D(viewMan);
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// IClonable interface implementation.
        /// </summary>
        /// <returns>A clone of this object.</returns>
        public override object Clone()
        {
            BasePoint o = new BasePoint(this);
            // A user clone gets a new identity, whereas CloneUndo keeps the GUID so undo can match
            // the restored object.
            o.objectGuid = Guid.NewGuid();
            return o;
        }
        #endregion

        #region Public members
        /// <summary>
        /// Clone object.
        /// </summary>
        /// <returns>A clone of this object.</returns>
        public override object CloneUndo()
        {
            return new BasePoint(this);
        }
        #endregion

	    #region Overrides
        /// <summary>
        /// Get type name.
        /// </summary>
        /// <param name="nameCase">How to format the name.</param>
        /// <returns>Type name.</returns>
        public override string GetTypeName(CyGUI.Base.TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case CyGUI.Base.TypeNameCase.Singular:
                    return ResourceHelper.GetString("strPointSingular");
                case CyGUI.Base.TypeNameCase.Plural:
                    return ResourceHelper.GetString("strPointPlural");
                case CyGUI.Base.TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strPointGenitive");
            }

            return base.GetTypeName(nameCase);
        }

        /// <summary>
        /// Serialization.
        /// </summary>
        /// <param name="info">Serialization info object.</param>
        /// <param name="context">Serialization context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Point", point);
        }
	    #endregion

		#region Manipulation
		/// <summary>
		/// Rotate the marker in the screen plane (z is the view direction).
		/// </summary>
		/// <param name="center">Center of rotation.</param>
		/// <param name="angle">Angle in radians.</param>
		public void RotateInViewPlane(Vector3 center, double angle)
		{
		}
		#endregion

		#region Properties
		public Vector3 Point
		{
			get { return point; }
		}

        /// <summary>
        /// Properties.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strCommonProps")]
        public CyCore.Graphics2D.Point2DProperties PointProps
        {
            // Null if no Point2DProperties was added to objectProps; Insert2DRep and GetPoly2D
            // read it without checking.
            get { return this.objectProps.GetTypedObject(typeof(CyCore.Graphics2D.Point2DProperties)) as CyCore.Graphics2D.Point2DProperties; }
        }
		#endregion
	}
}
