namespace Brivelin.CyGUI.Sketches
{
	using System;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Geo2D;
	using Brivelin.CyGUI;
	using Brivelin.PrilaZo;
	using Brivelin.CyGUI.Drawing;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A sketch primitive is a drawable open or closed polyline, e.g. line, circle or polygon. 
	/// </summary>
	public abstract class SketchPrimitive : ICloneable, IDisposable
	{
		#region Protected data
		string tooltipText;
		bool _isDisposed = false;
		/// <summary>
		/// Minus one marks an element that has been given no ID yet.
		/// </summary>
		int _elementID = -1;
		protected ISketchDynamic parent;
		protected SketchTransformation transformation = new SketchTransformation();
		protected LineProperties lineProps;
		protected bool selected;
		protected bool selectable = true;

		/// <summary>
		/// A polygon of three or more points with the point already existing closing the polygon.
		/// </summary>
		protected Brivelin.CyMath.Geo2D.Poly2 selectPoly = new Brivelin.CyMath.Geo2D.Poly2(4, true);
		#endregion
        
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SketchPrimitive"/> class.
		/// </summary>
		/// <param name="parentSketch">The parent sketch.</param>
		public SketchPrimitive(ISketchDynamic parentSketch)
		{
			this.parent = parentSketch;
			this.lineProps = new LineProperties();
		}
		#endregion


		#region Dispose
        /// <summary>
        /// Releases the resources used by the primitive.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
		protected virtual void Dispose(bool disposing)
		{
			if(!_isDisposed)
			{
				if(disposing)
				{
					if(this.lineProps != null)
						this.lineProps.Dispose();
				}	
			}

			// Set even when disposing is false, so a later Dispose(true) will not release the line
			// properties.
			_isDisposed = true;
		}

        /// <summary>
		/// Releases the resources used by the primitive.
		/// </summary>
		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing).
			Dispose(true);
		}
		#endregion


		#region Object Methods

        /// <summary>
        /// Gets the bounding box around the area of the object in world coordinates.
        /// </summary>
        public virtual BBox2 GetBox()
        {
            // Null means the primitive adds nothing to ZoomAll or GetZoomFactor; derived shapes
            // override this to take part.
            return null;
        }

        /// <summary>
        /// Draws the element out of a lower level if zoom is active.
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="scaleFactor">The scale factor.</param>
        /// <param name="pos">The center of the zoom.</param>
        public void DrawDetail(Graphics g, double scaleFactor, Vector2 pos)
        {
            // Works on a copy so the zoom never changes the shared transformation that the normal
            // view draws with.
            SketchTransformation trans = new SketchTransformation(this.transformation);
            trans.SetZoomFactor(pos, scaleFactor);
            this.Draw(g, trans);
        }

        /// <summary>
        /// Draws the elements in the graphics device.
        /// </summary>
        /// <param name="g">The graphics device to draw in.</param>
        /// <param name="trans">The transformation object.</param>
		public abstract void Draw(Graphics g, SketchTransformation trans);

        /// <summary>
        /// Copies the values of this instance to the destination.
        /// </summary>
        /// <param name="destination">The destination.</param>
		protected virtual void CopyValues(SketchPrimitive destination)
		{
            // Assumes the destination already owns its own line properties, which the base
            // constructor always creates.
            destination.lineProps.CopyValuesFrom(this.lineProps);
            destination.selected = this.selected;
            // The copy gets its own transformation, so a later zoom or move of one does not change
            // the other.
            destination.transformation = new SketchTransformation(this.transformation);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
		public abstract object Clone();
		#endregion


        #region Properties

        /// <summary>
        /// Gets or sets the cooedination transformator.
        /// </summary>
        /// <value>The transformation.</value>
        public SketchTransformation Transformation
        {
            get { return this.transformation; }
            // AddPrimitive assigns the base sketch's transformation object itself, so every
            // primitive on a sketch shares one instance.
            set { this.transformation = value; }
        }

        /// <summary>
        /// Gets the line properties.
        /// </summary>
        /// <value>The line properties.</value>
        public LineProperties LineProps
        {
            get { return this.lineProps; }
        }

        /// <summary>
        /// Gets or sets whether the primitive is drawn as selected.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        /// <summary>
        /// Specifies if the primitive can be selected by clicking on it.
        /// </summary>
        public bool Selectable
        {
            get { return this.selectable; }
            set { this.selectable = value; }
        }


		/// <summary>
		/// Polygon of three or more points with the point already existing closing the polygon.
		/// </summary>
		public Poly2 SelectPoly
		{
			get {return this.selectPoly; }
		}


        /// <summary>
        /// If not an empty string or null, the the tool tip is displayed if the mouse moves over the element.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return this.tooltipText;
            }
            set
            {
                this.tooltipText = value;
            }
        }		

        /// <summary>
        /// Gets or sets the element ID.
        /// </summary>
        /// <value>The element ID.</value>
        public int ElementID
        {
            get { return _elementID; }
            set { _elementID = value; }
        }
        #endregion
	}
}
