namespace Brivelin.CyGUI.Sketches
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Collections;
    using Brivelin.PrilaZo;

	/// <summary>
	/// The DynamicSketch class integrates the logic into a windows forms object.
	/// A DynamicSketch is corresponding with a 2D drawing.
	/// </summary>
	public class SketchDynamic : ScrollableControl, ISketchDynamic, ISketch
    {
        #region Constructors and Dispose

        /// <summary>
		/// Constructor.
		/// </summary>
		public SketchDynamic()
		{
            // Owner drawing with double buffering avoids flicker, and ResizeRedraw repaints the
            // whole surface when the size changes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Unit settings are read once here; later changes to the global units do not reach an
            // existing control.
            Unit unit = this.LoadUnit();
            this.decimalPlaces = unit.PresentationDescription.DecimalPlaces;
            this.unitName = unit.PresentationDescription.Token;
            this.unitFactor = unit.PresentationDescription.Factor;

            // Runs after the unit fields are set and creates the tooltip and mouse handlers; the
            // handlers use the tooltip, so it must exist first.
            InitializeComponent();
		}
		/// <summary>
		/// You have to release the memory.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (this.components != null)
					{
						this.components.Dispose();
					}

					if (this.drawingBitmap != null)
					{
						this.drawingBitmap.Dispose();
					}

					// free all resources, clone objects
					foreach(SketchItem item in this.sketchItemList)
					{
						if(item.Element != null)
						{
							item.Element.Dispose();
						}
					}

					// free all resources, clone objects
					foreach(SketchItem item in this.refSketchItemList)
					{
						if(item.Element != null)
						{
							item.Element.Dispose();
						}
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#endregion


        #region Private data
		
        
        /// <summary>
        /// Container for the tooltip.
        /// </summary>
		System.ComponentModel.IContainer components;

        /// <summary>
        /// This polygon creates the reference system to which all elements are linked.
        /// </summary>
		SketchPolygon baseSketch;

		/// <summary>
		/// The base sketch stuff is reference only. It's addition to the main part is done 
		/// by another list.
		/// </summary>
		SketchItemList refSketchItemList = new SketchItemList();
       
        /// <summary>
        /// A sketch item consisting of a primitive and an additional control.
        /// </summary>
		protected SketchItemList sketchItemList = new SketchItemList();

		/// <summary>
		/// The size of the virtual window.
		/// </summary>
		Size sketchSize;

		/// <summary>
		/// The width in world coordinates the control should show.
		/// </summary>
        Vector2 worldFramePc = new Vector2(1.0, 1.0);

        /// <summary>
        /// The origin of the view frame. Normally it's the center of the world frame.
        /// </summary>
        Vector2 worldOriginF;

        /// <summary>
        /// Bitmap drawing buffer.
        /// </summary>
        Bitmap drawingBitmap;

        /// <summary>
        /// The unit factor.
        /// </summary>
        double unitFactor;

        /// <summary>
        /// Init flag.
        /// </summary>
        bool bInitFinished = true;

        /// <summary>
        /// Last drawn position.
        /// </summary>
        Point lastPosDraw = new Point(0, 0);

        /// <summary>
        /// The unit name.
        /// </summary>
        string unitName = string.Empty;

        /// <summary>
        /// Needed for tooltip handling.
        /// </summary>
		ToolTip sketchToolTip;


        /// <summary>
        /// The deciaml places to show.
        /// </summary>
        int decimalPlaces = 2;
        #endregion


		#region Public methods

        /// <summary>
        /// Add a bitmap image to the sketch.
        /// </summary>
        /// <param name="image">The image to be added.</param>
        public void AddBitmap(Bitmap image)
        {
        }

        /// <summary>
		/// Add a line bend tabular to the sketch.
		/// </summary>	  
		/// <param name="primitive">The primitive to be added.</param>
        /// <param name="control">The control that may is connected to the primitive. Can be null. If not null and focused the line is highlighted.</param>
        /// <param name="controlListIndex">Each control the sketch contains has its own list index (2. parameter). If -1 it's not a listed control.</param>
        /// <returns>Count of elements.</returns>
		public int AddPrimitive(SketchPrimitive primitive, Control control, int controlListIndex)
		{
			return AddPrimitive(primitive, control, controlListIndex,null);
		}

		/// <summary>
		/// Add a line bend tabular to the sketch.
		/// </summary>
		/// <param name="primitive">The primitive to be added.</param>
        /// <param name="control">The control that may is connected to the primitive. Can be null. If not null and focused the line is highlighted.</param>
        /// <returns>Count of elements.</returns>
		public int AddPrimitive(SketchPrimitive primitive, Control control)
		{
			return AddPrimitive(primitive, control, -1, null);
        }

        /// <summary>
        /// Add a line bend tabular to the sketch.
        /// </summary>
        /// <param name="primitive">The primitive to be added.</param>
        /// <param name="tag">Any data you may want to add to the sketch.</param>
        /// <returns>Count of elements.</returns>
		public int AddPrimitive(SketchPrimitive primitive, Object tag)
		{
			return AddPrimitive(primitive, null, -1, tag);
		}

		/// <summary>
		/// Add a line bend tabular to the sketch.
		/// </summary>	  
		/// <param name="primitive">The primitive to be added.</param>
        /// <returns>Count of elements.</returns>
		public int AddPrimitive(SketchPrimitive primitive)
		{
			return AddPrimitive(primitive, null, -1,null);
		}
				
		/// <summary>
		/// Clear the sketch.
		/// </summary>
		/// <param name="includeBase">Clears that sketch also.</param>
		public void Clear(bool includeBase)
		{
			// Drops the items without disposing their elements; the caller keeps ownership of any
			// primitive it still holds.
			this.sketchItemList.Clear();
			this.Invalidate();
			if(includeBase) 
			{
				this.baseSketch = null;
			}
		}

        /// <summary>
		/// Removes the SketchItem with the index from the list.
		/// </summary>
		/// <param name="index">The index of the element to be removed.</param>
        /// <returns>False if index out of range.</returns>
        public bool RemovePrimitive(int index)
		{
			if(index < 0 || index >= this.sketchItemList.Count)
				return false;
            
			// The item is removed whether or not it has an element.
			this.sketchItemList.Remove(this.sketchItemList[index]);
			this.Invalidate();
			return true;
		}

        /// <summary>
        /// Removes the specified primitive.
        /// </summary>
        /// <param name="item">The item.</param>
        public bool RemovePrimitive(SketchPrimitive item)
        {
            if (item == null)
                return false;

            for (int i = 0; i < this.sketchItemList.Count; i++)
            {
                if (ReferenceEquals(this.sketchItemList[i].Element, item))
                {
                    // Removing here is safe because the method returns straight after, before the
                    // loop goes on.
                    this.sketchItemList.Remove(this.sketchItemList[i]);
                    this.Invalidate();
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Shows all sketch elements.
		/// </summary>
		public void ShowAll()
		{
			this.Invalidate();
		}

        /// <summary>
        /// Select the specified sketch item in the given color.
        /// </summary>
        /// <param name="control">The control or null.</param>
        /// <param name="color">The color to be exchanged.</param>
		public void SelectSketchItem(Control control, Color color)
		{
			foreach(SketchItem item in this.sketchItemList)
			{
				if(item.Element != null)
				{
					// Reference comparison, so passing null selects every item that has no
					// control.
					if (ReferenceEquals(item.Control, control))
						item.Element.Selected = true;
					else
						item.Element.Selected = false;
				}
			}
			this.Invalidate();
		}

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
		public SketchItem GetItem(int index)
		{
			if(index >= 0 && index < this.sketchItemList.Count)
				return this.sketchItemList[index];

			return null;
		}

        /// <summary>
        /// Zooms into the position where the mouse is.
        /// </summary>
        /// <param name="zoom">The zoom.</param>
        public void ZoomAt(SketchZoom zoom)
        {
            // A zoom with zero or negative radius is ignored.
            if (zoom.Radius > 0.0f)
            {
                // The zoom becomes an ordinary item with no control, so it is drawn and hit tested
                // like any other element.
                this.sketchItemList.Add(new SketchItem(zoom, null));
            }
        }

        /// <summary>
        /// Sets the world frame so that all elements are shown.
        /// </summary>
        /// <param name="border">The border in percent.</param>
        public void ZoomAll(double border)
        {
            // Start the min and max outside any real coordinate so the first box always replaces
            // them.
            Vector2 min = new Vector2(1e+99, 1e+99);
            Vector2 max = new Vector2(-1e+99, -1e+99);
            BBox2 box;

            foreach (SketchItem item in this.ItemList)
            {
                // Items without an element have no box and are skipped.
                box = item.Element != null ? item.Element.GetBox() : null;
                if (box != null)
                {
                    min.x = Math.Min(min.x, box.min.x);
                    min.y = Math.Min(min.y, box.min.y);

                    max.x = Math.Max(max.x, box.max.x);
                    max.y = Math.Max(max.y, box.max.y);
                }
            }

            double width = max.x - min.x;
            double height = max.y - min.y;

            // With no boxes the width stays near minus 2e99, which fails this test, so the frame
            // is left unchanged.
            if (Math.Abs(width) < 1e+99)
            {
                // Border is a percentage: a border of 10 with an extent of 200 gives a world width
                // of 220.
                double factor = 1 + border / 100.00;
                // Each setter calls RecalcFrame and rebuilds the base sketch, so the frame is
                // rebuilt three times.
                this.WorldWidth = width * factor;
                this.WorldHeight = height * factor;
                this.WorldOrigin = (min + max) * 0.5;
            }
        }

        /// <summary>
        /// Gets the mean extent of all elements.
        /// </summary>
        /// <returns>The mean of width and height.</returns>
        public double GetZoomFactor()
        {
            Vector2 min = new Vector2(1e+99, 1e+99);
            Vector2 max = new Vector2(-1e+99, -1e+99);
            BBox2 box;

            foreach (SketchItem item in this.ItemList)
            {
                box = item.Element != null ? item.Element.GetBox() : null;
                if (box != null)
                {
                    min.x = Math.Min(min.x, box.min.x);
                    min.y = Math.Min(min.y, box.min.y);

                    max.x = Math.Max(max.x, box.max.x);
                    max.y = Math.Max(max.y, box.max.y);
                }
            }

            double width = max.x - min.x;
            double height = max.y - min.y;

            // Mean of the combined extent: 100 wide and 60 high gives 80. With no boxes the result
            // is meaningless.
            return (width + height) * 0.5;
        }

        /// <summary>
        /// Creates the view by setting the frame size and origin of the world.
        /// </summary>
        /// <param name="originWC">The origin W C.</param>
        /// <param name="radiusWC">The radius W C.</param>
        public void CreateView(Vector2 originWC, double radiusWC)
        {
            // Square frame: a radius of 5 shows a world area 10 by 10 around the origin.
            this.WorldWidth = 2.0 * radiusWC;
            this.WorldHeight = 2.0 * radiusWC;
            this.WorldOrigin = new Vector2(originWC);
        }

		/// <summary>
		/// Gets the list of sketch primitives.
		/// </summary>
        /// <returns>List of primitives.</returns>
		public SketchItemList GetPrimitives()
		{
			return this.sketchItemList;
		}

		/// <summary>
		/// Find a sketchitem corresponding for this point.
		/// </summary>
		/// <param name="mouseX">Mouse client position.</param>
		/// <param name="mouseY">Mouse client position.</param>
        /// <returns>Null if not found or a SketchItem.</returns>
		public virtual SketchItem FindSketchItem(int mouseX, int mouseY)
        {
            // take the coordinates relative to the client area
            SketchItemList itemList = new SketchItemList();
            // AutoScrollPosition is zero or negative, so subtracting it turns a client point into
            // a point on the scrolled virtual surface where the hit boxes are stored.
            double x = (mouseX - this.AutoScrollPosition.X);
            double y = (mouseY - this.AutoScrollPosition.Y);

            // create a test vector
            Vector2 pos = new Vector2(x, y);

            // test your inside
            foreach (SketchItem item in this.sketchItemList)
            {
                // Hit boxes are only known after an item has been drawn at least once.
                if (item.Element != null && (item.Element.SelectPoly != null) 
                    && (item.Element.SelectPoly.PointCount > 0) 
                    && (item.Element.SelectPoly.IsPointInside(pos, true, true)))
                {
                    itemList.Add(item);
                }
            }

            // Returns the last match, which is drawn last and so lies on top.
            if (itemList.Count >= 1)
                return itemList[itemList.Count - 1];

            return null;
        }

        /// <summary>
        /// Creates a bitmap for the report.
        /// </summary>
        /// <param name="width">The width of the bitmap in pixel.</param>
        /// <param name="height">The height of the bitmap in pixel.</param>
        /// <returns>A bitmap object.</returns>
        public Bitmap CreateBitmap(int width, int height)
        {
            if (this.baseSketch == null)
                return null;

            // Draws at the report size, then restores the on-screen size and transformation so the
            // control keeps its own view.
            Size sizeTmp = this.sketchSize;
            this.sketchSize.Width = width;
            this.sketchSize.Height = height;
            this.baseSketch.SetTransformation(this.sketchSize, false);

            Bitmap imageTmp = new Bitmap(this.sketchSize.Width, this.sketchSize.Height);
            this.DoDraw(imageTmp);

            this.sketchSize = sizeTmp;
            this.baseSketch.SetTransformation(this.sketchSize, false);
            return imageTmp;
        }

        #endregion
		
		
        #region Methods
        /// <summary>
        /// Gets called after a click to an item. 
        /// </summary>
        /// <remarks>Overwrite to get your own actions on clicks.</remarks>
        /// <param name="item">The clicked item.</param>
        protected virtual void OnItemClicked(SketchItem item)
        {
            if (item == null)
                return;

            item.FireClickedEvent();
        }

        /// <summary>
        /// Add a line bend tabular to the sketch.
        /// </summary>	  
        /// <param name="primitive">The primitive to be added.</param>
        /// <param name="control">The control that may is connected to the primitive. Can be null. If not null and focused the line is highlighted.</param>
        /// <param name="controlListIndex">Each control the sketch contains has it's own list index (2. parameter). If -1 it's not a listed control.</param>
        /// <param name="tag">Any data you may want to add to the sketch.</param>
        /// <returns>Count of elements.</returns>
        int AddPrimitive(SketchPrimitive primitive, Control control, int controlListIndex, Object tag)
        {
            if (this.baseSketch != null)
            {
                // Every later primitive shares the base sketch's transformation object, so moving
                // the frame moves all of them.
                primitive.Transformation = this.baseSketch.Transformation;
            }
            else
            {
                // Only an exact SketchPolygon becomes the base; a derived type does not.
                if (primitive.GetType() == typeof(SketchPolygon))
                {
                    this.baseSketch = (SketchPolygon)primitive;
                    this.baseSketch.SetTransformation(this.Size);
                }
            }

            SketchItem item = new SketchItem(primitive, control, controlListIndex, tag);
            this.sketchItemList.Add(item);

            this.Invalidate();
            // Returns the number of items in the list.
            return this.sketchItemList.Count;
        }

        /// <summary>
        /// Draws the items into the drawing bitmap.
        /// </summary>
        void DrawBitmap()
        {
            // if we have no base sketch, there is nothing to draw
            if (this.baseSketch == null)
                return;

            // (re)create the tile
            if (this.drawingBitmap != null)
                this.drawingBitmap.Dispose();


            // A new bitmap is made on each paint at the virtual size and replaces the old one.
            this.drawingBitmap = new Bitmap(this.sketchSize.Width, this.sketchSize.Height);
            this.DoDraw(this.drawingBitmap);
        }

        /// <summary>
        /// Does the actual drawing.
        /// </summary>
        /// <param name="drawingBitmap">The drawing bitmap.</param>
        void DoDraw(Bitmap drawingBitmap)
        {
            if (drawingBitmap == null)
                return;

            // it's essential to make the pixel's transparent. this trick makes the whole stuff
            // clickable
            drawingBitmap.MakeTransparent(this.BackColor);

            // draw all the items into the tile
            Graphics g = System.Drawing.Graphics.FromImage(drawingBitmap);
            // Antialiasing for both shapes and text gives smooth lines in the screen view and in
            // the report image.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // copy the background picture it there is one
            if (this.BackgroundImage != null)
                g.DrawImage(this.BackgroundImage, 0, 0, this.sketchSize.Width, this.sketchSize.Height);

            // first the reference stuff
            foreach (SketchItem item in this.refSketchItemList)
            {
                // Reference items come first, so the main items are painted on top of them.
                item.Element.Draw(g, this.baseSketch.Transformation);
            }

            // now the main list
            foreach (SketchItem item in this.sketchItemList)
            {
                // if an element with the exception of text control
                if (item.Element != null)
                {
                    if (item.Control != null)
                    {
                        if (item.Element.Selectable)
                        {
                            // Listed controls share one control, and only the entry whose index
                            // matches the stored selected index is highlighted.
                            if (item.ControlListIndex < 0)
                            {
                                item.Element.Selected = item.Control.Focused;
                            }
                            else
                            {
                                item.Element.Selected = item.Control.Focused && (item.ControlListIndex == item.ControlSelectedIndex);
                            }
                        }
                    }
                    item.Element.Draw(g, this.baseSketch.Transformation);
                }
                else
                {
                    // if an enabled command button with text only
                    if (item.Control != null)
                    {
                        // show if the control is enabled or not
                        if (item.Control.Enabled)
                        {
                            // The position is cut to whole pixels before drawing.
                            g.DrawString(item.Text, item.Font, Brushes.Blue, (float)(int)item.Position.x, (float)(int)item.Position.y);
                        }
                        else
                        {
                            g.DrawString(item.Text, item.Font, Brushes.Gray, (float)(int)item.Position.x, (float)(int)item.Position.y);
                        }

                        SizeF size = g.MeasureString(item.Text, item.Font);
                        // The measured size is kept on the item for later hit tests.
                        item.Size = new Vector2(size.Width, size.Height);
                    }

                }
            }
            g.Dispose();
        }

        /// <summary>
        /// Recalculates the frame.
        /// </summary>
        void RecalcFrame()
        {
            // nothing to do before the layout has been initialised
            if (this.bInitFinished)
                return;

            // Builds a rectangle from (0,0) to (width, height) and then moves its centre onto the
            // world origin.
            Vector2List points = new Vector2List(4);

            //     max.x    |
            // min.y|--------
            //      | |     |
            // max.y|---------
            //      |    min.x
            points.Add(new Vector2(0.0, 0.0));
            points.Add(new Vector2(this.worldFramePc.x, 0.0));
            points.Add(new Vector2(this.worldFramePc.x, this.worldFramePc.y));
            points.Add(new Vector2(0.0, this.worldFramePc.y));

            Poly2 poly = new Poly2(points);

            // translate if nessecary
            if (this.worldOriginF != null)
            {
                // Moves the corner so the origin is the centre: origin (5,5) with a width and
                // height of 10 gives a shift of (0,0).
                double dx = this.worldOriginF.x - 0.5 * this.worldFramePc.x;
                double dy = this.worldOriginF.y - 0.5 * this.worldFramePc.y;

                poly.Translate(dx, dy);
            }

            // Replaces the base sketch, but primitives added earlier keep the old transformation
            // object.
            this.baseSketch = new SketchPolygon(this, poly);
            this.baseSketch.SetTransformation(this.sketchSize);
        }

        /// <summary>
        /// Gets the element unit.
        /// </summary>
        /// <returns></returns>
        Unit LoadUnit()
        {
            try
            {
                if (GlobalConfig.Units != null && GlobalConfig.Units.Length > 0 &&
                    GlobalConfig.Units.Length > 1)
                {
                    return (Unit)GlobalConfig.Units[1].Clone();
                }
                else
                {
                    return Unit.CreateDummyUnit();
                }
            }
            catch
            {
                return Unit.CreateDummyUnit();
            }
        }


        /// <summary>
        /// Initialises the layout.
        /// </summary>
		protected override void InitLayout()
        {
            // Records the size at layout time as the virtual size, unless one was set already, and
            // turns on frame recalculation.
            if (this.sketchSize.IsEmpty)
                this.sketchSize = this.Size;
            this.bInitFinished = false;

            // my new recalc will be called in the initialisation process
            Vector2List points = new Vector2List(4);

            //     max.x    |
            // min.y|--------
            //      | |     |
            // max.y|---------
            //      |    min.x
            points.Add(new Vector2(0.0, 0.0));
            points.Add(new Vector2(1.0, 0.0));
            points.Add(new Vector2(1.0, 1.0));
            points.Add(new Vector2(0.0, 1.0));

            Poly2 poly = new Poly2(points);

            // Goes through the property so the transformation is set from the virtual size just
            // stored.
            this.BaseSketch = new SketchPolygon(this, poly);
            base.InitLayout();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="pe">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
            pe.Graphics.Clear(this.BackColor);
            this.DrawBitmap();
            // Drawing at the negative scroll offset shifts the virtual surface to match the scroll
            // bars.
            if (this.baseSketch != null && this.drawingBitmap != null)
                pe.Graphics.DrawImage(this.drawingBitmap, this.AutoScrollPosition.X, this.AutoScrollPosition.Y);

            Rectangle rect;
			if(this.lastPosDraw == this.AutoScrollPosition)
			{
				rect = new Rectangle(0 , 0, this.Size.Width, this.Size.Height);
				ControlPaint.DrawBorder3D(pe.Graphics, rect, Border3DStyle.Flat);
			}
			this.lastPosDraw = this.AutoScrollPosition;
        }

        /// <summary>
        /// Handles the MouseDown event of the Sketch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        protected void Sketch_MouseDown(object sender, MouseEventArgs e)
        {
            SketchItem item = this.FindSketchItem(e.X, e.Y);
            if (item != null)
            {
                //
                // do nothing if the control and the tag is null => no element to click on
                //
                if (item.Control == null && item.Tag == null)
                    return;

                // if we have a headline colapse it
                if (item.Control is CyGUI.Base.CyUserDialogPage)
                {
                    try
                    {
                        CyGUI.Base.CyUserDialogPage uDialog = item.Control as CyGUI.Base.CyUserDialogPage;

                        if (uDialog != null)
                        {
                            CyGUI.Base.CyPageNode node = uDialog.PageNode;
                            if (node.Parent.DialogPage != null)
                            {
                                // A click on a dialog page item switches the page container to
                                // that page instead of focusing a field.
                                node.Parent.DialogPage.PageNode.DialogPageContainer.SelectedPageNode = node;
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        Logging.Log(this, "Sketch_MouseDown", ex, LoggingType.Error);
                    }
                    return;
                }
                else if (item.Control != null && item.Control.Parent is TabPage)
                {
                    TabPage page = item.Control.Parent as TabPage;
                    // Brings the tab that holds the control to the front before focusing, because
                    // a control on a hidden tab cannot take focus.
                    TabControl parent = page?.Parent as TabControl;

                    if (page != null && parent != null)
                        parent.SelectedTab = page;
                }

                // all other cases
                if (item.Control != null)
                {
                    item.Control.Focus();
                }

                if (item.ControlListIndex >= 0)
                {
                    // remember toggle info in item
                    item.ControlSelectedIndex = item.ControlListIndex;
                }

                this.OnItemClicked(item);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the Sketch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        protected void Sketch_MouseMove(object sender, MouseEventArgs e)
        {
            SketchItem item = this.FindSketchItem(e.X, e.Y);
            if (item != null)
            {
                // investigate is it is a dialog page
                if (item.Control is CyGUI.Base.CyUserDialogPage)
                {
                    try
                    {
                        CyGUI.Base.CyUserDialogPage uDialog = item.Control as CyGUI.Base.CyUserDialogPage;

                        if (uDialog != null)
                        {
                            sketchToolTip.SetToolTip(this, uDialog.Text);
                        }
                    }
                    catch(Exception ex)
                    {
                        Logging.Log(this, "Sketch_MouseMove", ex, LoggingType.Error);
                    }
                }

                // test if the mouse is over a selectable element
                if (item.Control != null || item.Tag != null)
                {
                    // Clickable items show a hand cursor; a tooltip is only set for items that
                    // cannot be clicked.
                    this.Cursor = Cursors.Hand;
                    return;
                }
                else
                {
                    // tooltips
                    if (item.Control == null && item.Element.ToolTipText != null)
                    {
                        sketchToolTip.SetToolTip(this, item.Element.ToolTipText);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
            }
            this.Cursor = Cursors.Default;
            // Nothing hit, so any shown tooltip is removed.
            sketchToolTip.RemoveAll();			
        }

        /// <summary>
        /// Initialises the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sketchToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // sketchToolTip
            // 
            this.sketchToolTip.AutoPopDelay = 5000;
            this.sketchToolTip.InitialDelay = 0;
            this.sketchToolTip.ReshowDelay = 100;
            // 
            // SketchDynamic
            // 
            this.BackColor = System.Drawing.Color.White;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Sketch_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Sketch_MouseMove);
            this.ResumeLayout(false);

        }
        #endregion


        #region Properties
        /// <summary>
        /// Sketch frame.
        /// </summary>
		[System.ComponentModel.Browsable(false)]
        public SketchPolygon BaseSketch
		{
			get
			{
				return this.baseSketch;
			}
			set
			{
				this.baseSketch = value;
                if (this.baseSketch != null)
                {
                    // A new base sketch is always sized to the current virtual size.
                    this.baseSketch.SetTransformation(this.sketchSize);
                }
			}
		}

        /// <summary>
		/// Count of the sketch items
		/// </summary>
		[System.ComponentModel.Browsable(false)]
        public int ItemCount
		{
			get
			{
				return this.sketchItemList.Count;
			}
		}

		/// <summary>
		/// Gets the item list.
		/// </summary>
		/// <value>The item list.</value>
		[System.ComponentModel.Browsable(false)]
        public SketchItemList ItemList
		{
			get {return this.sketchItemList; }
		}

        /// <summary>
        /// The virtual size of the control which may be larger than the Size of the control.
        /// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Sketch"), System.ComponentModel.Description("The virtual size of the control which may be larger than 'Size'.")]
        public Size VirtualSize
		{
			get
			{
				return this.sketchSize;
			}
			set
			{
				this.sketchSize = value;
				// Keeps the scroll range equal to the virtual size so the whole drawing can be
				// scrolled into view.
				this.AutoScrollMinSize = sketchSize;
			}
		}

		/// <summary>
		/// The width in world coordinates the control should show.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(1.0), System.ComponentModel.Description("The world width of the control."), System.ComponentModel.Category("Sketch")]
        public double WorldWidth
        {
            get
            {
                return this.worldFramePc.x;
            }
            set
            {
                this.worldFramePc.x = value;
                // Each world setter rebuilds the base sketch straight away.
                RecalcFrame();
            }
        }

        /// <summary>
        /// The height in world coordinates the control should show.
        /// </summary>
		[System.ComponentModel.DefaultValue(1.0), System.ComponentModel.Browsable(true), System.ComponentModel.Description("The world height of the control."), System.ComponentModel.Category("Sketch")]
        public double WorldHeight
        {
            get
            {
                return this.worldFramePc.y;
            }
            set
            {
                this.worldFramePc.y = value;
                this.RecalcFrame();
            }
        }

        /// <summary>
        /// The origin of the world. Normally it's the center.
        /// </summary>
		[System.ComponentModel.Description("The world origin of the control."), System.ComponentModel.Category("Sketch"), System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(null)]
        public Vector2 WorldOrigin
        {
            get
            {
                return this.worldOriginF;
            }
            set
            {
                this.worldOriginF = value;
                this.RecalcFrame();
            }
        }

        /// <summary>
        /// Unit name.
        /// </summary>
		[System.ComponentModel.Browsable(false)]
        public string UnitName
		{
			get
			{
				return this.unitName;
			}
		}

        /// <summary>
        /// Unit factor.
        /// </summary>
		[System.ComponentModel.Browsable(false)]
        public double UnitFactor
		{
			get
			{
				return this.unitFactor;
			}
		}

        /// <summary>
        /// The decimal places to show in calculations.
        /// </summary>
		[ System.ComponentModel.DefaultValue(2), System.ComponentModel.Description("The number of decimal places to be shown."), System.ComponentModel.Category("Sketch"), System.ComponentModel.Browsable(true)]
        public int DecimalPlaces
		{
			get
			{
				return this.decimalPlaces;
			}
			set
			{
				this.decimalPlaces = value;
			}
		}

        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <value>The size.</value>
        Size ISketchDynamic.Size
        {
            get
            {
                return this.Size;
            }
        }

        #endregion
    }
}
