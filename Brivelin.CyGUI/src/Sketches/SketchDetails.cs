/*
 * Shows an enlarged detail of another sketch. CreateView copies the source sketch's items into
 * this control's own list. The zoom overload then derives a scale factor from a SketchZoom, while
 * the other overload sets a world frame through the base class and clears the zoom. Painting
 * redraws each copied element through DrawDetail with that scale and the zoom position, and
 * hit-testing reuses the selection polygons the elements filled during their last draw.
 */
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;


namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// Zoomable sketelon.
	/// </summary>
	public class SketchDetails : SketchDynamic
	{
		#region Protected data
		SketchDynamic sketchItemSource;
		/// <summary>
		/// Pixels per unit of zoom radius; only the SketchZoom overload of CreateView changes it
		/// from 1.0.
		/// </summary>
		double scaleFactor = 1.0;
		/// <summary>
		/// Set by the SketchZoom overload of CreateView and reset to null by the other overload;
		/// OnPaint draws details only while it is set.
		/// </summary>
		SketchZoom zoom;
		Vector2 origin = new Vector2(0.0, 0.0);
		#endregion
		 

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public SketchDetails()
		{
			this.MouseMove += new MouseEventHandler(Sketch_MouseMove);
			this.MouseDown += new MouseEventHandler(Sketch_MouseDown);
			this.BackColor = System.Drawing.Color.White;
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Creates a view of the sketch by copying the relevant items onto this sketch.
		/// </summary>
		/// <param name="sourceSketch">The sketch that has to be zoomed.</param>
		/// <param name="zoom">The viereck to be used for zoom center.</param>
        public void CreateView(SketchDynamic sourceSketch, SketchZoom zoom)
        {
            Size s = this.Size;
            // The shorter side decides the scale so the radius fits both ways, e.g. a 300 x 200
            // control with radius 50 takes 200 / 50 = 4.
            if (s.Height < this.Size.Width)
                this.scaleFactor = this.Size.Height / zoom.Radius;
            else
                this.scaleFactor = this.Size.Width / zoom.Radius;

            // A fresh list replaces any earlier view and every source item goes into a new
            // SketchItem, so adding or removing entries here leaves the source list unchanged.
            this.sketchItemList = new SketchItemList();
            foreach (SketchItem us in sourceSketch.ItemList)
            {
                this.sketchItemList.Add(new SketchItem(us));
            }

            this.sketchItemSource = sourceSketch;

            this.origin.x = (double)zoom.Position.X * this.scaleFactor;
            this.origin.y = (double)zoom.Position.Y * this.scaleFactor;

            this.zoom = zoom;
        }

		/// <summary>
		/// Creates a view of the sketch by copying the relevant items onto this sketch.
		/// </summary>
		/// <param name="sourceSketch">The sketch that has to be zoomed.</param>
		/// <param name="originWC">The origin of the zoom view in world coordinates.</param>
		/// <param name="radiusWC">The radius to the origin in world coordinates.</param>
		public void CreateView(SketchDynamic sourceSketch, Vector2 originWC, double radiusWC)
        {
            this.sketchItemList = new SketchItemList();
            foreach (SketchItem us in sourceSketch.ItemList)
            {
                this.sketchItemList.Add(new SketchItem(us));
            }

            this.sketchItemSource = sourceSketch;

            // Without a zoom, OnPaint falls back to the base drawing, which uses the frame that
            // the base CreateView sets: width and height twice the radius around the origin.
            this.zoom = null;
            this.CreateView(originWC, radiusWC);
        }

        /// <summary>
        /// Find a sketchitem corresponding for this point.
        /// </summary>
        /// <param name="mouseX"></param>
        /// <param name="mouseY"></param>
		/// <returns>Null if not found or a SketchItem.</returns>
        public override SketchItem FindSketchItem(int mouseX, int mouseY)
        {
            double x = (double)mouseX;
            double y = (double)mouseY;

            Vector2 point = new Vector2(x,y);

            // Unlike the base version, the mouse position is used without the scroll offset and
            // the first hit in list order wins instead of the last; the polygons hold device
            // coordinates from the most recent paint.
            foreach(SketchItem item in this.sketchItemList)
            {
                if ((item.Element.SelectPoly != null) 
                    && (item.Element.SelectPoly.PointCount > 0) 
                    && (item.Element.SelectPoly.IsPointInside(point, true, true)))
                {
                    return item;
                }
            }
			return null;
        }
		#endregion

		
		#region Event processing
		/// <summary>
		/// Paints the surface of the control.
		/// </summary>
		/// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (this.sketchItemList == null || this.zoom == null)
            {
                base.OnPaint(pe);
                return;
            }
            Rectangle rect = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
            // Limits all element drawing to the control's area.
            pe.Graphics.SetClip(rect);

            foreach (SketchItem item in this.sketchItemList)
            {
                if (item.Element != null)
                {
                    // Selection follows the linked control's focus; unlike the base class, the
                    // control list index is not considered here.
                    if (item.Control != null && item.Element.Selectable)
                    {
                        item.Element.Selected = item.Control.Focused;
                    }

                    // Types are compared exactly, so only these six types are drawn and subclasses
                    // of them are skipped; DrawDetail draws through a new transformation built
                    // from the element's own and zoomed around the zoom position.
                    if (item.Element.GetType() == typeof(SketchPolygon))
                    {
                        SketchPolygon zp = (SketchPolygon)item.Element;
                        zp.DrawDetail(pe.Graphics, this.scaleFactor, new Vector2(this.zoom.Position.X, this.zoom.Position.Y));
                    }

                    if (item.Element.GetType() == typeof(SketchLine))
                    {
                        SketchLine line = (SketchLine)item.Element;
                        line.DrawDetail(pe.Graphics, this.scaleFactor, new Vector2(this.zoom.Position.X, this.zoom.Position.Y));
                    }

                    if (item.Element.GetType() == typeof(SketchMeasureLength))
                    {
                        SketchMeasureLength measureLength = (SketchMeasureLength)item.Element;
                        measureLength.DrawDetail(pe.Graphics, this.scaleFactor, new Vector2(this.zoom.Position.X, this.zoom.Position.Y));
                    }

                    if (item.Element.GetType() == typeof(SketchMeasureAngle))
                    {
                        SketchMeasureAngle measureAngle = (SketchMeasureAngle)item.Element;
                        measureAngle.DrawDetail(pe.Graphics, this.scaleFactor, new Vector2(this.zoom.Position.X, this.zoom.Position.Y));
                    }

                    if (item.Element.GetType() == typeof(SketchMeasureHeight))
                    {
                        SketchMeasureHeight height = (SketchMeasureHeight)item.Element;
                        height.DrawDetail(pe.Graphics, this.scaleFactor, new Vector2(this.zoom.Position.X, this.zoom.Position.Y));
                    }

                    if (item.Element.GetType() == typeof(SketchControl))
                    {
                        SketchControl control = (SketchControl)item.Element;
                        control.DrawDetail(pe.Graphics, this.scaleFactor, new Vector2(this.zoom.Position.X, this.zoom.Position.Y));
                    }
                }
            }
        }
        #endregion
    }
}
