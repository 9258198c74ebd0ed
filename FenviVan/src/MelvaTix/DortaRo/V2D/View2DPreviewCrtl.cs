/*
 * Hosts a small 2D preview in a WinForms user control. A V2DPreview is built only once the control
 * has a size of at least 1x1 pixels, and its view manager, view map and foil document then do all
 * the drawing. Callers fill the preview through the Add methods, which wrap lines, polygons and
 * measures as base objects and insert them into the foil document without an undo entry; they
 * remove or redraw objects through the view manager. The last zoom box is kept in rect so that a
 * resize or rebuild can restore it. Wheel, key and mouse input goes to the view map: a left drag
 * starts a rectangle zoom tool, and any view move schedules a refresh through a one-millisecond
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;

using System.Drawing;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.Graphics2D;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Drawing;

namespace FenviVan.MelvaTix.DortaRo.V2D
{
    public partial class View2DPreviewCrtl : UserControl
    {
        /// <summary>
        /// Raised by InitView after every type of the new view has been hidden, with the view's
        /// visibilities and a null sender, so handlers choose which types the preview shows.
        /// </summary>
        public delegate void OnInitDrawingEventHandler(Visibility visi , object sender);
        public event OnInitDrawingEventHandler OnInitDrawing;

        /// <summary>
        /// The preview view, null until InitView succeeds; most public methods return early or
        /// yield null while it is null.
        /// </summary>
        FenviVan.MelvaTix.Stuff.V2DPreview m_eView = null;
        /// <summary>
        /// Set by the control's focus Enter event and cleared by Leave, not by the mouse enter or
        /// leave events; it gates the drag zoom in ERoundCtrl_MouseMove.
        /// </summary>
        bool blnMouseEnter = false;
        /// <summary>
        /// Set on mouse down and cleared on mouse up, on focus Leave, or once a drag has pushed the
        /// zoom tool, so one press starts at most one tool.
        /// </summary>
        bool blnMouseDown = false;
        /// <summary>
        /// The last box passed to ZoomRect; null before any zoom or after ZoomAll, in which case
        /// InitDrawing shows all objects.
        /// </summary>
        BBox2 rect;

        int iMeasureIDCount = 0;

        public View2DPreviewCrtl()
        {
            InitializeComponent();
            // InitializeComponent wires the click, focus and size events; the remaining input
            // handlers are attached here.
            this.MouseWheel += new MouseEventHandler(ERoundCtrl_MouseWheel);
            this.KeyDown += new KeyEventHandler(ERoundCtrl_KeyDown);
            this.KeyUp += new KeyEventHandler(ERoundCtrl_KeyUp);
            this.MouseDown += new MouseEventHandler(ERoundCtrl_MouseDown);
            this.MouseUp += new MouseEventHandler(ERoundCtrl_MouseUp);
            this.MouseEnter += new EventHandler(ERoundCtrl_MouseEnter);
            this.MouseLeave += new EventHandler(ERoundCtrl_MouseLeave);
            this.MouseMove += new MouseEventHandler(ERoundCtrl_MouseMove);
        }

        /// <summary>
        /// OnPaint
        /// </summary> 
        protected override void OnPaint(PaintEventArgs e)
        {
            // Any exception while painting, including one from base.OnPaint, is logged with its
            // stack trace and not rethrown.
            try
            {
                if (e == null)
                {
                    return;
                }
                base.OnPaint(e);

                // Building the view here covers the case where InitLayout ran while the control
                // still had no size; InitView keeps returning false until both dimensions reach 1.
                if (m_eView == null)
                {
                    InitView();
                }
                if (this.ViewMap != null)
                {
                    this.ViewMap.OnPaint(this, e);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }        

        /// <summary>
        /// initLayout
        /// </summary>
        protected override void InitLayout()
        {            
            // Called before base.InitLayout; if the control has no size yet, no view is built and
            // OnPaint tries again.
            InitView();
            base.InitLayout();
        }
  #region "View Einrichtung"
        /// <summary>
        /// ViewMan
        /// </summary>
        public ViewMan ViewMan
        {
            // Both ViewMan and ViewMap return null until the view exists, and the input handlers
            // check for this before forwarding.
            get
            {
                if (this.m_eView == null)
                {
                    return null;
                }
                return this.m_eView.ViewMan;
            }
        }

        /// <summary>
        /// ViewMap
        /// </summary>
        public ViewMapGeo ViewMap
        {
            get
            {
                if (this.m_eView == null)
                {
                    return null;
                }
                return this.m_eView.ViewMap;
            }
        }
        
        /// <summary>
        /// InitView
        /// </summary> 
        public bool InitView()
        {
            int width = 0;
            int height = 0;
            Visibility visi;

            try
            {
                // A control 0 pixels wide or high gets no view, and the method reports false.
                if (this.Size == null || this.Size.Width < 1 || this.Size.Height < 1)
                {
                    return false;
                }

                if (this.m_eView != null)
                {
                    // An existing view is kept only when both dimensions are within one pixel of
                    // the control, so a change in either direction rebuilds it.
                    if (Math.Abs(this.m_eView.ClientRectangle.Width - this.Size.Width) < 1 && Math.Abs(this.m_eView.ClientRectangle.Height - this.Size.Height) < 1)
                    {
                        return false;
                    }
                }

                width = this.Size.Width;
                height = this.Size.Height;

                if (width < 1 || height < 1)
                {
                    return false;
                }
                // Each rebuild replaces m_eView with a new view whose device rectangle is the
                // control's size; for example, a 300x200 control gives Rectangle(0, 0, 300, 200).
                this.m_eView = new FenviVan.MelvaTix.Stuff.V2DPreview(this,
                    new Brivelin.CyMath.Geo3D.BBox3(0, 1),
                    new Rectangle(0, 0, width, height));
                // The preview's own document is not embedded, so its undo manager cleared the
                // application's undo and redo lists: the active document lists its entries again.
                if (Brivelin.CyCore.Application.ActiveDocument != null)
                    Brivelin.CyCore.Application.ActiveDocument.DocUndoManager.Activate();
                // m_eView keeps the new view even when one of the following checks fails and false
                // is returned.
                if (this.m_eView.ViewMan == null)
                {
                    return false;
                }
                if (this.m_eView.ViewMan.ViewVisibilities == null)
                {
                    return false;
                }
                if (this.m_eView.ViewMap == null)
                {
                    return false;
                }
                // The view manager starts at a fixed scale of 20.
                this.m_eView.ViewMan.Scale = 20;
                visi = this.m_eView.ViewMan.ViewVisibilities;
                // Every type starts hidden, so the visible types come from the OnInitDrawing
                // handlers.
                visi.SetNoTypesVisible();

                if (OnInitDrawing != null)
                {
                    OnInitDrawing(visi, null);
                }

                // Reapplies the stored zoom box, or shows everything when no box is stored.
                InitDrawing();
            }
            catch
            {
                // Any exception while building returns false; by then m_eView may already hold the
                // new view.
                return false;
            }
            return true;
        }

        /// <summary>
        /// InitDrawing
        /// </summary> 
        private void InitDrawing()
        {
            if (this.m_eView == null)
            {
                return;
            }
            
            // With no stored box the whole drawing is shown. A stored box is zoomed to whatever
            // its size, so a box 0.5 wide reaches ZoomRect just as a 10x5 box does.
            if (this.rect == null)
            {
                this.m_eView.ViewMap.ShowAll();
                return;
            }                
            if (this.rect.Width < 1 || this.rect.Height < 1)
            {
                this.m_eView.ViewMap.ZoomRect(this.rect);
                return;
            }            
            this.m_eView.ViewMap.ZoomRect(this.rect);
        }

        /// <summary>
        /// Select a BaseObject Object
        /// </summary>  
        /// <param name="obj"></param>
        /// <returns></returns>
        public BaseObject SelectObj(BaseObject obj)
        {
            if (this.m_eView == null)
            {
                return null;
            }
            // Returns the same object it was given, or null when there is no view; obj must not be
            // null, since Select is called on it directly.
            obj.Select(this.m_eView.ViewMan);
            return obj;
        }

        /// <summary>
        /// Deselect a BaseObject Object
        /// </summary>  
        /// <param name="obj"></param>
        public void DeselectObj(BaseObject obj)
        {
            if (this.m_eView == null)
            {
                return;
            }
            obj.Deselect(this.m_eView.ViewMan);
        }

        /// <summary>
        /// 2DView neu Darstellen
        /// </summary>  
        /// <param name="obj"></param>
        public void ReDraw(BaseObject obj)
        {
            if (this.m_eView == null)
            {
                return;
            }
            // The old representation is removed before a new one is inserted through the view
            // manager. ReDrawDirectly instead lets the object insert its own representation with
            // Insert2DRep, and it also ignores a null object.
            this.m_eView.ViewMan.RemoveBaseObject(obj, false);
            this.m_eView.ViewMan.InsertRepresentation(obj);
        }

        public void ReDrawDirectly(BaseObject obj)
        {
            if (this.m_eView == null)
            {
                return;
            }
            if (obj == null)
            {
                return;
            }
            
            this.m_eView.ViewMan.RemoveBaseObject(obj, false);
            obj.Insert2DRep(this.m_eView.ViewMan);
        }

        /// <summary>
        /// 2DView loeschen
        /// </summary>  
        /// <param name="obj"></param>
        public void RemoveDraw(BaseObject obj)
        {
            if (this.m_eView == null)
            {
                return;
            }
            if (obj == null)
            {
                return;
            }
            // Unlike RemoveDrawDirectly, this also takes the object out of the foil document
            // without undo. Any error from that removal is swallowed after the view has already
            // dropped the object.
            this.m_eView.ViewMan.RemoveBaseObject(obj, false);
            try
            {
                this.m_eView.ViewFoil.Document.Remove(obj, Brivelin.CyCore.Document.UndoMode.NoUndo, false);
            }
            catch { }
        }

        public void RemoveDrawDirectly(BaseObject obj)
        {
            if (this.m_eView == null)
            {
                return;
            }
            if (obj == null)
            {
                return;
            }
            this.m_eView.ViewMan.RemoveBaseObject(obj, false);            
        }

        /// <summary>
        /// Löschen aller Objekten von ObjektliestMan
        /// </summary>
        public void ClearObjectList()
        {
            // Requires a built view. The view manager's representations are cleared before the
            // foil's objects are disposed.
            this.m_eView.ViewMan.RemoveAllObjects(false);
            this.m_eView.ViewFoil.BaseObjectList.ClearAndDispose();
        }

        /// <summary>
        /// BaseObject einfuegen
        /// </summary>
        /// <param name="obj"></param>
        public void AddBaseObject(BaseObject obj)
        {
            if (this.m_eView == null)
            {
                return;
            }
            if (obj == null)
            {
                return;
            }
            // The object is bound to the foil document and then inserted exclusively into it for
            // this view map, with UndoMode.NoUndo.
            obj.Document = this.m_eView.ViewFoil.Document;
            this.m_eView.ViewFoil.Document.InsertExclusively(obj, this.ViewMap, Document.UndoMode.NoUndo);
        }

        public void AddPoly(Poly2 poly, int drawingPriority, Filled2DType fillType, LineProperties lineProps, FillProperties fillProps)
        {
            if (this.m_eView == null)
            {
                return;
            }

            // The 2D polygon is wrapped as a Poly3 in a BasePoly. Its Tag is taken from the
            // polygon's first point, so poly needs at least one point.
            Filled2DProperties filledProps = new Filled2DProperties(typeof(BasePoly), 0, fillType, lineProps, fillProps);
            BasePoly obj = new BasePoly(this.m_eView.ViewFoil.Document, true, new Brivelin.CyMath.Geo3D.Poly3(poly), filledProps, false, false);
            obj.DrawingPriority = drawingPriority;
            obj.Tag = poly.Points[0].Tag;
            AddBaseObject(obj);
        }

        public void AddLine(Line2 line, LineProperties lineProps)
        {
            if (this.m_eView == null)
            {
                return;
            }

            // The two 2D endpoints become 3D vectors of a BaseLine drawn with the given line
            // properties.
            Line2DProperties lineDrawProps = new Line2DProperties(typeof(BaseLine), 0, lineProps);
            BaseLine obj = new BaseLine(this.m_eView.ViewFoil.Document, true, new Vector3(line.p1), new Vector3(line.p2), lineDrawProps, false);
            AddBaseObject(obj);
        }

        public BMeasure AddMeasure(Line2 line, double distance, Control control)
        {
            if (this.m_eView == null)
            {
                return null;
            }

            // Length measures get a text height of 10 before the general overload adds them.
            MeasureProperties props = new MeasureProperties(MeasureType.Length);
            props.TextProps.TextData.Height = 10;
            return AddMeasure(line, distance, props, control);
        }

        public BMeasure AddMeasure(Line2 line, double distance, MeasureProperties props, Control control)
        {
            if (this.m_eView == null)
            {
                return null;
            }

            iMeasureIDCount++;
            // Both endpoints are placed at z = 0, and the distance is passed negated, so a
            // distance of 0.5 reaches BMeasure as -0.5. The returned measure carries the given
            // control in its Tag.
            Vector3List points = new Vector3List();
            points.Add(new Vector3(line.p1, 0));
            points.Add(new Vector3(line.p2, 0));

            BMeasure measure = new BMeasure(this.m_eView.ViewFoil.Document, this.m_eView.ViewMan.View, true, points, -distance, false, MeasureType.Length, props);
            measure.Tag = control;            
            AddBaseObject(measure);

            return measure;
        }

        public BMeasure AddMeasureHeight(Line2 line, bool onLeftSide, double val, Control control)
        {
            if (this.m_eView == null)
            {
                return null;
            }

            // The text is formatted from val, and both endpoints are lifted to z = val; for
            // example, val 2.5 places the points at (x, y, 2.5).
            MeasureProperties props = new MeasureProperties(MeasureType.Elevation);
            props.TextProps.TextData.Height = 10;
            props.TextProps.Text = props.GetFormatedText(val);

            BMeasure measure = new BMeasure(this.m_eView.ViewFoil.Document, this.m_eView.ViewMan.View, true,
                new Vector3(line.p1.x, line.p1.y, val),  new Vector3(line.p2.x, line.p2.y, val), 0, onLeftSide, MeasureType.Elevation, props);
            measure.Tag = control;            
            AddBaseObject(measure);

            return measure;
        }

        public BMeasure AddMeasureAngle(double pitch, Vector2 pos, bool mirrow, Control control)
        {
            if (this.m_eView == null)
            {
                return null;
            }
        
            MeasureProperties props = new MeasureProperties(MeasureType.Elevation);
            props.TextProps.TextData.Height = 10;
            props.TextProps.Text = props.GetFormatedText(pitch);           

            // The angle is drawn from a ray of length 0.3 at pitch radians, since Math.Cos and
            // Math.Sin take radians. For example, pitch 0.5236 (30 degrees) gives heightB 0.26 and
            // heightA 0.15.
            double cathetus = 0.3;
            
            double heightB = Math.Cos(pitch) * cathetus;
            double heightA = Math.Sin(pitch) * cathetus;
                  
            // The points in order are (0.5, 0) on the x axis, the origin, the end of the pitched
            // ray, and pos, all at z = 0.
            Vector3List points = new Vector3List();
            points.Add(new Vector3(0.5, 0, 0));
            points.Add(new Vector3(0, 0, 0));
            points.Add(new Vector3(heightB, heightA, 0));
            points.Add(new Vector3(pos.x, pos.y, 0));            

            BMeasure measure = new BMeasure(this.m_eView.ViewFoil.Document, this.m_eView.ViewMan.View, true, points, 0, true, MeasureType.Angle, props);
            
            measure.Tag = control;            
            AddBaseObject(measure);

            return measure;
        }
        

        /// <summary>
        /// 2DView neu darstellen
        /// </summary>        
        public void InsertRepresentation()
        {
            if (this.m_eView == null)
            {
                return;
            }
        }

        /// <summary>
        /// BBox einzoomen
        /// </summary>
        /// <param name="rect"></param>
        public void ZoomRect(BBox2 rect)
        {
            if (this.m_eView == null)
            {
                return;
            }
            // The box is stored before zooming so that InitDrawing can restore it after a resize
            // or rebuild; with no view, nothing is stored.
            this.rect = new BBox2(rect);
            this.m_eView.ViewMap.ZoomRect(rect);
        }

        /// <summary>
        /// Fenstern anpassen
        /// </summary>
        public void ZoomAll()
        {
            // Cleared even when there is no view, so the next InitDrawing shows everything.
            this.rect = null;
            if (this.m_eView == null)
            {
                return;
            }
            this.m_eView.ViewMap.ZoomAll();
        }

        /// <summary>
        /// Zeichnung aktualisieren
        /// </summary>
        public void UpdateDrawing()
        {
            // Errors from updating the drawing are swallowed.
            try
            {
                if (this.m_eView == null)
                {
                    return;
                }
                this.m_eView.ViewMap.UpdateDrawing();
            }
            catch
            {
            }
        }

    #region "Properties"     
        public double GraphicsScale
        {
            get
            {
                // A missing view, or a view manager that is not a ViewManGraphics, lands in the
                // catch: the getter then returns 0 and the setter does nothing.
                try
                {
                    ViewManGraphics man = this.m_eView.ViewMan as ViewManGraphics;
                    return man.Scale;
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                try
                {
                    ViewManGraphics man = this.m_eView.ViewMan as ViewManGraphics;
                    man.Scale = value;
                }
                catch
                {                    
                }
            }
        }

        public Brivelin.CyCore.Collections.BaseObjectCollList BaseObjectList
        {
            get
            {
                // Requires a built view; with m_eView null, this access throws
                // NullReferenceException.
                return this.m_eView.ViewFoil.BaseObjectList;
            }
        }
    #endregion
        #endregion

    #region "Events"

        private void InsertedRep2D(object sender, EventArgs e)
        {
        }

        private void SizeViewChanged(object sender, EventArgs e)
        {
            // The view follows the control's size only when it has a view form. The view map is
            // told of the change, the stored zoom is reapplied and the control repaints at once.
            if (this.m_eView != null && this.m_eView.ViewForm != null)
            {
                this.m_eView.ViewForm.ClientSize = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height);
                if (this.m_eView.ViewMap != null)
                {
                    this.m_eView.ViewMap.OnSizeChanged(this, e);
                    this.InitDrawing();
                    this.Refresh();
                }
            }
        }

        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            // Keys go to the view map first. Only when the view map handles a key is the control
            // refreshed and the key reported as processed; otherwise normal dialog key handling
            // applies.
            if (ViewMap == null)
            {
                return base.ProcessDialogKey(keyData);
            }
            if (!ViewMap.ProcessDialogKey(keyData))
            {
                return base.ProcessDialogKey(keyData);
            }

            this.Refresh();
            return true;
        }

        private void ERoundCtrl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ViewMap != null)
            {
                // The device position of the world origin is taken before and after the view map
                // handles the wheel. If it moved, for example from (120, 80) to (110, 80), the
                // view panned or zoomed and a redraw is scheduled.
                Point center = ViewMap.WCtoDC(new Vector3(0, 0, 0));

                ViewMap.OnMouseWheel(sender, e);

                Point centerNew = ViewMap.WCtoDC(new Vector3(0, 0, 0));

                if (Math.Abs(center.X - centerNew.X) > 0 || Math.Abs(center.Y - centerNew.Y) > 0)
                {
                    ReDrawTimer();
                }
            }
        }

        private void ERoundCtrl_KeyDown(object sender, KeyEventArgs e)
        {
            if (ViewMap != null)
            {
                // Uses the same origin check as the wheel: a key that moves the view schedules a
                // redraw.
                Point center = ViewMap.WCtoDC(new Vector3(0, 0, 0));

                ViewMap.OnKeyDown(sender, e);

                Point centerNew = ViewMap.WCtoDC(new Vector3(0, 0, 0));

                if (Math.Abs(center.X - centerNew.X) > 0 || Math.Abs(center.Y - centerNew.Y) > 0)
                {
                    ReDrawTimer();
                }
            }
        }

        private void ERoundCtrl_Leave(object sender, EventArgs e)
        {
            // Losing focus clears both states, so a press made before leaving cannot start a drag
            // zoom later.
            blnMouseEnter = false;
            blnMouseDown = false;            
        }
        
        private void ERoundCtrl_Enter(object sender, EventArgs e)
        {   
            blnMouseEnter = true;
        }

        private void ERoundCtrl_Click(object sender, EventArgs e)
        {
        }

        private void ERoundCtrl_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void ERoundCtrl_MouseLeave(object sender, EventArgs e)
        {
        }

        private void ERoundCtrl_MouseEnter(object sender, EventArgs e)
        {
        }

        private void ERoundCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (ViewMap == null)
            {
                return;
            }
            // A left-button move while pressed and focused starts a rectangle zoom. The tool is
            // pushed on the document's tool stack and receives this move as its mouse down, so the
            // zoom box begins at the current pointer position, not where the button went down.
            if (blnMouseDown && blnMouseEnter && e.Button == MouseButtons.Left)
            {
                ToolRectZoom tool = new ToolRectZoom(ViewMan.View.Document, ViewMap.ViewFoil);
                ViewMan.View.Document.ToolStack.Push(tool, true);
                ViewMap.OnMouseDown(sender, e);

                // Reset so that further moves in the same drag only forward the move and push no
                // second tool.
                blnMouseDown = false;                
            }            
            // The move is forwarded to the view map.
            ViewMap.OnMouseMove(sender, e);
        }

        private void ERoundCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            // Cleared before forwarding, so the next move cannot start a new zoom without a new
            // press.
            blnMouseDown = false;
            if (ViewMap != null)
            {
                ViewMap.OnMouseUp(sender, e, null);
            }
        }

        private void ERoundCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                blnMouseDown = true;
            }
            catch
            { }
        }

        private void ERoundCtrl_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Stop and then Start restarts the 1 ms countdown. Because the tick stops the timer after
        /// refreshing, several calls before a tick lead to a single Refresh.
        /// </summary>
        private void ReDrawTimer()
        {
            m_reDrawTimer.Interval = 1;
            m_reDrawTimer.Stop();
            m_reDrawTimer.Start();
        }
        private void ReDrawTimer_Tick(object sender, EventArgs e)
        {
            this.Refresh();            
            m_reDrawTimer.Stop();
        }

        private void MouseWheelTimer_Tick(object sender, EventArgs e)
        {            
        }
    #endregion       
    }
}
