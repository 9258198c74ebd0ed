/*
 * Shows a list of images as flat items standing on a ring in a 3D preview and spins the ring with
 * a timer. CreateCarouselItems sizes the items from the first image, and ReCreateScene rebuilds
 * the scene, placing one textured quad at each ring point and storing that quad in the point's
 * Tag. AddReflactivity hangs reflection copies under each quad. Each timer tick rotates
 * _revolvedPoly and moves every tagged quad to its point, while the mouse position sets the speed
 * and hovering over an item stops the spin. Picks, clicks and double clicks are mapped back to an
 * item index by comparing the hit node with the point tags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.Preview;
using ICloneable = System.ICloneable;

namespace Brivelin.CyGUI.Controls
{
    public class Carousel : UserControl
    {
        #region Events

        /// <summary>
        /// Raised from a double click on the preview when the node under the cursor is an item's
        /// quad; carries the item's ring index.
        /// </summary>
        public event CarouselItemDoubleClicked OnCarouselItemDoubleClicked;
        /// <summary>
        /// Raised on a preview object click only while the timer is stopped, so a spinning ring
        /// ignores clicks.
        /// </summary>
        public event CarouselItemClicked OnCarouselItemClicked;
        /// <summary>
        /// Raised when the preview reports a pick over an item's quad, with the ring index and an
        /// empty string; the same pick also stops the spin while _rotateRight is set.
        /// </summary>
        public event CarouselItemClicked CarouselItemPicked;

        #endregion

        #region private Fields

        /// <summary>
        /// Angle between neighbouring ring points, 2π/count; five items give about 1.257.
        /// </summary>
        private double _degreesPerPosition;
        /// <summary>
        /// Ring of item positions; each point's Tag holds the quad placed there, and TimerTick
        /// rotates these points in place.
        /// </summary>
        private Poly3 _revolvedPoly;
        /// <summary>
        /// Angle the ring turns per timer tick; its sign sets the direction and zero halts it.
        /// </summary>
        private double _rotationDegrees;
        private bool _praesentationMode = false;
        private bool _lockDisplay = false;
        private Color _previewBackColor = Color.Black;
        private bool _mirror;
        /// <summary>
        /// Tilt of the ring about the x axis, set through EllipticFactor; TimerTick removes it and
        /// reapplies it around each turn.
        /// </summary>
        private double _thetaZ;
        /// <summary>
        /// Item height in scene units, which is the image height in pixels divided by 100.
        /// </summary>
        private double _height;
        private bool _rotateRight = true;
        private string _toolTipText;
        private readonly System.Windows.Forms.ToolTip _toolTip;
        private readonly Timer _timer = new Timer();
        /// <summary>
        /// Set when fewer than two images were given; it keeps the timer and hover picking off.
        /// </summary>
        private bool _otherMode;
        /// <summary>
        /// One-shot flag: the owner-drawn tooltip paints only once each time this is set.
        /// </summary>
        private bool _showToolTip;

        #endregion

        /// <summary>
        /// The tooltip is owner-drawn so ToolTipGraphicsDraw can suppress it; the timer is wired to
        /// tick every 10 ms but stays disabled until ReCreateScene or mouse entry starts it.
        /// </summary>
        public Carousel()
        {
            InitializeComponent();
            _timer.Tick += TimerTick;
            _timer.Interval = 10;
            _timer.Enabled = false;
            _toolTip = new ToolTip();
            _toolTip.SetToolTip(this, _toolTipText);
            _toolTip.OwnerDraw = true;
            _toolTip.Draw += new DrawToolTipEventHandler(ToolTipGraphicsDraw);
            _toolTip.InitialDelay = 0;
            _toolTip.OwnerDraw = true;
            _rotateRight = true;
            preview.MenuEnabled = false;
        }

        #region Event Handler

        /// <summary>
        /// Paints the tooltip only when _showToolTip is set and clears the flag afterwards, so each
        /// new text or hover shows it once.
        /// </summary>
        private void ToolTipGraphicsDraw(object sender, DrawToolTipEventArgs e)
        {
            if (!_showToolTip)
                return;

            e.Graphics.Clear(_toolTip.BackColor);
            e.DrawBackground();
            e.DrawText();
            e.DrawBorder();
            _showToolTip = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// ReCreateScene applies the same display choice again after each rebuild.
        /// </summary>
        public bool PraesentationMode
        {
            get { return _praesentationMode; }
            set
            {
                _praesentationMode = value;
                preview.DisplayMode = _praesentationMode
                                          ? DisplayMode.Axonometric
                                          : DisplayMode.Flat;
            }
        }

        public bool LockDisplay
        {
            get { return _lockDisplay; }
            set
            {
                _lockDisplay = value;
                preview.ViewLocked = _lockDisplay;
            }
        }

        public Color PreviewBackColor
        {
            get { return _previewBackColor; }
            set
            {
                _previewBackColor = value;
                preview.BackgroundColor = value;
                preview.Redraw();
            }
        }

        /// <summary>
        /// Shows or hides child 0 of each item quad, the reflected copy that AddReflactivity adds
        /// first; turning it on also forces flat display. Before any items exist only the flag is
        /// stored, and AddReflactivity reads it for new copies.
        /// </summary>
        [Browsable(false)]
        public bool Mirror
        {
            get { return _mirror; }
            set
            {
                _mirror = value;
                if (_revolvedPoly == null)
                    return;

                foreach (Vector3 vector in _revolvedPoly.Points)
                {
                    ISceneNode node = vector.Tag as ISceneNode;
                    if (node != null && node.ChildCount > 0)
                        node.GetChild(0).Visible = _mirror;
                }
                if (_mirror)
                {
                    preview.DisplayMode = DisplayMode.Flat;
                }

            }
        }

        /// <summary>
        /// The setter clamps the value to 0..10 and maps it to a tilt of value·π/21; for example,
        /// ReCreateScene with 12 items sets 2, giving about 0.299 radians. Because TimerTick uses
        /// only x and y, the tilt shortens the ring's y extent by the cosine of that angle, so the
        /// path looks elliptic.
        /// </summary>
        public int EllipticFactor
        {
            get { return (int)(Math.PI / 10 * _thetaZ); }
            set
            {
                _thetaZ = value;
                if (value > 10)
                    value = 10;

                if (value < 0)
                    value = 0;

                _thetaZ = value != 0 ? Math.PI / 21 * value : 0;
            }
        }

        /// <summary>
        /// Ignores an unchanged text; otherwise it arms the one-shot draw and attaches the text to
        /// the preview, not to the control itself.
        /// </summary>
        public string ToolTipText
        {
            set
            {
                if (value == _toolTipText)
                    return;
                _toolTipText = value;
                _showToolTip = true;
                _toolTip.SetToolTip(preview, _toolTipText);
            }
        }

        /// <summary>
        /// Creates a carousel item for every image in the list and sets its texture.
        /// </summary>
        /// <param name="images">The first image determines the size of the items.</param>
        public void CreateCarouselItems(List<Image> images)
        {
            CreateCarouselItems(images, -1);
        }

        /// <param name="images">A list of images.</param>
        /// <param name="distance">Distance of every item to the center of the carousel. -1 is for default distance.</param>
        public void CreateCarouselItems(List<Image> images, double distance)
        {
            // A single image disables spinning and hover picking for this ring.
            _otherMode = images.Count < 2;


            // Pads the caller's own list to three entries by inserting nulls at index 1, so the
            // real images stay first and last: one image gives [a, null, null] and two give [a,
            // null, b]. An empty list fails at the first insert, because index 1 is past its end.
            while (images.Count < 3)
            {
                images.Insert(1, null);
            }

            // Pixels are scaled by 1/100: a 400×300 image gives items 4 by 3 units and a default
            // distance of 4.8.
            double width = images[0].Width / 100.0;
            _height = images[0].Height / 100.0;
            if (distance < 0)
                distance = width * 1.2;
            ReCreateScene(images.Count, width, distance);

            // Points match list entries by index; the loop stops at the first point without a
            // quad.
            for (int i = 0; i < _revolvedPoly.Points.Count; i++)
            {
                Vector3 v1 = _revolvedPoly.Points[i];
                IGeometryNode quad = (IGeometryNode)v1.Tag;
                if (quad == null)
                    return;
                quad.Material.BaseTexture = SceneManager.CreateBaseTexture();
                if (images[i] != null)
                {
                    quad.Material.BaseTexture.CreateFromImage((Bitmap)images[i]);
                    // Only real images get reflection children; padded null slots stay bare and
                    // hidden.
                    AddReflactivity(quad);
                }
                else
                {
                    quad.Visible = false;
                }
            }
        }

        /// <summary>
        /// Creates a carousel item for every image file in the list and loads its texture.
        /// </summary>
        /// <param name="images">The first image determines the size of the items.</param>
        /// <param name="distance">Distance of every item to the center of the carousel. -1 is for default distance.</param>
        public void CreateCarouselItems(List<string> images, double distance)
        {
            // Sizes every item from the first file. The file is opened only to read its size and
            // is not released here. The ring has at least 3 positions; with fewer files the
            // positions past the list stay hidden, as the image overload's padded slots do.
            Image tmp = Image.FromFile(images[0]);
            double width = tmp.Width / 100.0;
            _height = tmp.Height / 100.0;
            if (distance < 0)
                distance = width * 1.2;
            // ReCreateScene raises the count to 3 if needed. _otherMode is left as it was, so
            // whether the timer starts depends on the last image-list call or the field's default.
            ReCreateScene(images.Count, width, distance);

            for (int i = 0; i < _revolvedPoly.Points.Count; i++)
            {
                Vector3 v1 = _revolvedPoly.Points[i];
                IGeometryNode quad = (IGeometryNode)v1.Tag;
                if (quad == null)
                    return;
                quad.Material.BaseTexture = SceneManager.CreateBaseTexture();
                if (i >= images.Count)
                {
                    quad.Visible = false;
                    continue;
                }

                // Replaces the blank texture made just above with one loaded from the file.
                quad.Material.BaseTexture = SceneManager.LoadTexture(images[i]);
                AddReflactivity(quad);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds two children to an item quad. The first is a copy turned half a turn about y and
        /// moved down by its own z extent; it shares the item's texture at 0.6 transparency to act
        /// as the reflection. The second is a copy of that one, textured with a single pixel of the
        /// preview background colour. Mirror later toggles only the first child.
        /// </summary>
        private void AddReflactivity(ISceneNode quad)
        {
            ISceneNode dsm = (ISceneNode)((ICloneable)quad).Clone();
            dsm.HardCenterObject();
            dsm.TransformControl.MoveTo(0, 0, 0);
            dsm.TransformControl.Rotate(dsm.GetWorldPosition(), Vector3.unitY, Math.PI);
            dsm.Moveable = false;
            // To fake the complete transparency of the node because the preveiw backcolor isn't black.
            dsm.Material = SceneManager.CreateBaseMaterial();
            dsm.Material.BaseTexture = quad.Material.BaseTexture;
            dsm.Material.Transparency = 0.6;
            dsm.Visible = _mirror;
            dsm.TextureTransform.Mirror(dsm.GetWorldPosition(), Vector3.unitX);
            preview.Scene.AddObject(dsm);
            quad.AddChild(dsm);
            dsm.TransformControl.MoveBy(0, 0, -dsm.GetWorldExtends().z);



            // To display the image in the plate and fake the reflection of the preview backgroundcolor we build an other mirrored and transparent node on the first one.
            ISceneNode st = dsm.Clone(true, false);
            st.Material.BaseTexture = null;
            preview.Scene.AddObject(st);
            quad.AddChild(st);
            st.TransformControl.MoveBy(0, 0.05, 0);
            st.Material.Transparency = 0;
            // The background colour is read once, at creation, into a 1×1 bitmap.
            Bitmap bitmap = new Bitmap(1, 1);
            bitmap.SetPixel(0, 0, preview.BackgroundColor);
            st.Material.BaseTexture = SceneManager.CreateBaseTexture();
            st.Material.BaseTexture.CreateFromImage(bitmap);

            st.Material.DiffuseIntensity = 0.95;
            st.Material.SpecularColor = new Color4(1.0, 1.0, 1.0);
            st.Material.SpecularIntensity = 0;
            st.Material.Shininess = 0;
        }

        /// <summary>
        /// Clears the preview and rebuilds the ring, a hidden plate and one quad per position, then
        /// resets the camera and starts the spin unless _otherMode is set. Counts under 3 are
        /// raised to 3.
        /// </summary>
        private void ReCreateScene(int count, double width, double distance)
        {
            if (count < 3)
                count = 3;

            // Integer division: up to 4 items give factor 0 (no tilt), 5 to 9 give 1 and 10 to 14
            // give 2, and the setter caps it at 10.
            EllipticFactor = count / 5;
            preview.ClearScene();
            preview.ViewLocked = _lockDisplay;
            _timer.Interval = 10;
            Line2 l = new Line2(0, 0, distance, 0);
            List<Line2> lines = new List<Line2>();
            lines.Add(l);

            _degreesPerPosition = 2 * Math.PI / count;

            Vector3List vl = new Vector3List();
            _rotationDegrees = _degreesPerPosition / 20;

            // Builds a regular polygon edge by edge: each edge is the previous one shifted to
            // start at its end and turned by _degreesPerPosition about that start, so every edge
            // has length distance.
            for (int i = 1; i < count; i++)
            {
                Line2 ln = new Line2(lines[i - 1]);
                ln.Translate(ln.p2.x - ln.p1.x, ln.p2.y - ln.p1.y);
                ln.Rotate(new Vector2(ln.p1), _degreesPerPosition);
                lines.Add(ln);
            }
            // Each edge's midpoint becomes an item position, so the items lie on the polygon's
            // inscribed circle of radius distance/(2·tan(π/count)); 4 items at distance 4.8 give
            // 2.4.
            foreach (Line2 t in lines)
            {
                Vector2 ct = new Vector2(t.GetBBox().GetCenter());
                t.Rotate(ct, -t.Angle);
                vl.Add(new Vector3(ct.x, ct.y, 0));
            }


            _revolvedPoly = new Poly3(vl);
            // Centres the ring on the origin before tilting it about the x axis through the
            // origin, which TimerTick repeats and reverses on every tick.
            _revolvedPoly.Translate(-_revolvedPoly.GetCenter());
            _revolvedPoly.Rotate(Vector3.zeroVector, Vector3.unitX, _thetaZ);
            {
                IGeometryNode lid = preview.CreateConstructor();
                {
                    Poly3 line = new Poly3();
                    {
                        // The plate's half size is distance plus the absolute y of point 0 plus
                        // 20.
                        double d = Math.Abs(_revolvedPoly[0].y) + 20;
                        line.Points.Add(new Vector3(-distance - d, -distance - d, _height / 2));
                        line.Points.Add(new Vector3(distance + d, -distance - d, _height / 2));
                        line.Points.Add(new Vector3(distance + d, distance + d, _height / 2));
                        line.Points.Add(new Vector3(-distance - d, distance + d, _height / 2));
                        BuildUpNode(lid, line);
                        {
                            IMaterial mat = preview.CreateMaterial();
                            mat.Shininess = 0.95;
                            mat.Transparency = 0.025;
                            mat.BaseColor = new Color4(Color.LightGray);
                            mat.DiffuseIntensity = 1.0;
                            mat.SpecularColor = new Color4(1.0, 1.0, 1.0);
                            lid.RecalcNormals();
                            lid.Name = "plate";
                            lid.Material = mat;
                            lid.RecalcTexcoords();
                            preview.InvalidateCaches();
                            lid.TransformControl.MoveBy(0, 0, -_height / 2);
                            lid.Visible = false;
                        }
                        // One upright quad per position, width by _height in the x-z plane. Its
                        // Tag link on the ring point is what every event handler uses to map a hit
                        // node back to an index.
                        for (int i = 0; i < lines.Count; i++)
                        {
                            IMaterial mat = preview.CreateMaterial();
                            IGeometryNode geo = preview.CreateConstructor();
                            Poly3 poly = new Poly3();
                            poly.Points.Add(new Vector3(0, 0, 0));
                            poly.Points.Add(new Vector3(width, 0, 0));
                            poly.Points.Add(new Vector3(width, 0, _height));
                            poly.Points.Add(new Vector3(0, 0, _height));
                            BuildUpNode(geo, poly);
                            geo.TransformControl.MoveTo(_revolvedPoly.Points[i].x, _revolvedPoly.Points[i].y, 0);
                            _revolvedPoly.Points[i].Tag = geo;
                            mat.BaseColor = new Color4(1.0, 1.0, 1.0);
                            mat.DiffuseIntensity = 1.0;
                            mat.SpecularColor = new Color4(1.0, 1.0, 1.0);
                            mat.SpecularIntensity = 0;
                            mat.Shininess = 0.5;
                            mat.IsReflective = false;
                            geo.Material = mat;
                            geo.Moveable = false;
                        }

                        ResetView();
                        preview.DisplayMode = _praesentationMode
                            ? DisplayMode.Axonometric
                            : DisplayMode.Flat;
                        // Initial spin rate: 0.1 / points / (half the preview width) × −(control
                        // width)/4; with 5 points and both widths 800, that is −0.01 per tick.
                        // Mouse movement later overrides it.
                        _rotationDegrees = (0.1 / _revolvedPoly.PointCount / (preview.Width / 2.0) *
                                            -Width / 4.0);

                        if (!_otherMode)
                            _timer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Places the camera on the y axis, 2 item heights below point 0's y, looking along +y with
        /// z up; it needs a built ring.
        /// </summary>
        public void ResetView()
        {
            preview.Camera.Direction = new Vector3(0, 1, 0);
            preview.Camera.Phi = 0;
            preview.Camera.Psi = 0;
            preview.Camera.Target = new Vector3(0, 5, 0);
            preview.Camera.Up = Vector3.unitZ; ;
            preview.Camera.Position = new Vector3(0, _revolvedPoly[0].y - _height * 2, 0);
            preview.Redraw();
        }

        /// <summary>
        /// Adds one vertex per polygon point and a single face, then moves the node to the origin
        /// and recentres it. Texture coordinates come from the sign of x and whether z is 0: for
        /// the item quad (0,0,0), (w,0,0), (w,0,h), (0,0,h) they are (−1,0), (0,0), (0,−1),
        /// (−1,−1), a unit square.
        /// </summary>
        private static void BuildUpNode(IGeometryNode node, Poly3 poly)
        {
            for (int i = 0; i < poly.PointCount; i++)
            {
                IGeometryNode n = node;
                double x = poly.Points[i].x;
                double y = poly.Points[i].y;
                double z = poly.Points[i].z;
                double u = poly.Points[0].x - (poly.Points[i].x > 0 ? 0 : 1);
                double t = poly.Points[0].z;
                int v;
                if (poly.Points[i].z == 0)
                    v = 0;
                else
                    v = 1;
                n.AddVertex(x, y, z, u, t - v);
            }
            node.AddFace();
            node.TransformControl.MoveTo(0, 0, 0);
            node.HardCenterObject();
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Ignores clicks while the ring spins; reports every point whose quad is the clicked sub
        /// node.
        /// </summary>
        private void PreviewObjectClicked(object sender, IObjectPickedEventArgs e)
        {
            if (_revolvedPoly == null || _timer.Enabled)
                return;
            for (int i = 0; i < _revolvedPoly.Points.Count; i++)
            {
                Vector3 v1 = _revolvedPoly.Points[i];
                if (v1.Tag == e.SubNode && OnCarouselItemClicked != null)
                {
                    OnCarouselItemClicked.Invoke(this, new CarouselItemClickedEventArgs(i, null));
                }
            }
        }

        /// <summary>
        /// Over an item it shows the hand cursor, arms the tooltip if the ring was moving, stops
        /// the spin when _rotateRight is set and raises CarouselItemPicked. Anywhere else it
        /// restores the cursor, restarts the timer and mutes the tooltip.
        /// </summary>
        private void PreviewObjectPicked(object sender, IObjectPickedEventArgs e)
        {
            if (_revolvedPoly == null || _otherMode)
                return;
            for (int i = 0; i < _revolvedPoly.Points.Count; i++)
            {
                Vector3 v1 = _revolvedPoly.Points[i];
                if (v1.Tag == e.SubNode)
                {
                    Cursor = Cursors.Hand;

                    if (_timer.Enabled)
                    {
                        _toolTip.Active = true;
                        _showToolTip = true;
                    }
                    if (_rotateRight)
                    {
                        _timer.Enabled = false;
                        _timer.Stop();
                    }
                    if (CarouselItemPicked != null)
                    {
                        CarouselItemClickedEventArgs arg = new CarouselItemClickedEventArgs(i, string.Empty);
                        CarouselItemPicked.Invoke(this, arg);
                    }
                    return;
                }
            }
            Cursor = Cursors.Default;
            _timer.Enabled = true;
            _timer.Start();
            _toolTip.Active = false;
        }

        /// <summary>
        /// The spin is done flat: remove the tilt, turn about z around the ring centre, then tilt
        /// back. The quads then move to each point's x and y at z 0, ignoring the z that the tilt
        /// introduces.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            _revolvedPoly.Rotate(Vector3.zeroVector, Vector3.unitX, -_thetaZ);
            _revolvedPoly.Rotate(_revolvedPoly.GetCenter(), Vector3.unitZ, _rotationDegrees);
            _revolvedPoly.Rotate(Vector3.zeroVector, Vector3.unitX, _thetaZ);

            for (int i = 0; i < _revolvedPoly.Points.Count; i++)
            {
                Vector3 v1 = _revolvedPoly.Points[i];
                IGeometryNode quad = (IGeometryNode)v1.Tag;
                if (quad == null)
                    break;
                quad.TransformControl.MoveTo(v1.x, v1.y, 0);
            }
            preview.Redraw();
        }

        /// <summary>
        /// Picks at the cursor itself and raises the double-click event for the first item whose
        /// quad matches.
        /// </summary>
        private void MouseDblClicked(object sender, MouseEventArgs e)
        {
            ISceneNode node, subNode;
            Vector3 pos;
            preview.PickObject(e.Location.X, e.Location.Y, out pos, out subNode, out node);
            if (subNode == null)
                return;
            for (int i = 0; i < _revolvedPoly.Points.Count; i++)
            {
                if ((_revolvedPoly.Points[i].Tag == subNode) && OnCarouselItemDoubleClicked != null)
                {
                    OnCarouselItemDoubleClicked.Invoke(this, new CarouselItemClickedEventArgs(i, null));
                    return;
                }

            }
        }

        /// <summary>
        /// Speed follows the cursor's horizontal offset from the preview centre, with a dead zone
        /// of 29 px on either side that stops the ring. With 5 points, an 800 px preview and the
        /// cursor at x=600, d=200 gives 0.3/5/400 × −200 = −0.03 per tick; the other side reverses
        /// direction.
        /// </summary>
        void Carousel_MouseMove1(object sender, MouseEventArgs e)
        {
            if (_revolvedPoly == null)
                return;
            int d = e.X - preview.Width / 2;
            if (d < 30 && d > -30)
                d = 0;
            _rotationDegrees = (0.3 / _revolvedPoly.PointCount / (preview.Width / 2.0)) * -d;
        }

        private void Carousel_MouseLeave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resumes spinning on entry unless there are no items or only one image.
        /// </summary>
        private void Carousel_MouseEnter(object sender, EventArgs e)
        {
            if (_revolvedPoly == null || _otherMode)
                return;
            _timer.Start();
        }

        /// <summary>
        /// 's' toggles whether hovering over an item halts the spin; both the preview and the
        /// control send key presses here.
        /// </summary>
        private void OnKeyPressHandler(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 's')
            {
                _rotateRight = !_rotateRight;
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Disposes the timer and tooltip this class created itself, then the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
                _toolTip.Dispose();
            }
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private BrivelinPreview preview;
        private Panel pnlPreview;

        /// <summary>
        /// Places the preview inside pnlPreview, sets its rendering defaults and connects its pick,
        /// click, mouse and key events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Carousel));
            pnlPreview = new Panel();
            preview = new BrivelinPreview();
            pnlPreview.SuspendLayout();
            SuspendLayout();
            // 
            // pnlPreview
            // 
            pnlPreview.BackColor = Color.Black;
            pnlPreview.Controls.Add(preview);
            resources.ApplyResources(pnlPreview, "pnlPreview");
            pnlPreview.Name = "pnlPreview";
            // 
            // preview
            // 
            preview.AllowBrivelinTransfer = false;
            preview.AllowDrop = true;
            preview.BackColor = SystemColors.ControlText;
            preview.BackgroundBottomColor = Color.FromArgb(0, 127, 255, 127);
            preview.BackgroundColor = Color.FromArgb(0, 0, 0);
            preview.BackgroundHighColor = Color.FromArgb(0, 127, 127, 255);
            preview.BackgroundLowColor = Color.FromArgb(0, 0, 102, 0);
            preview.BackgroundMode = BackgroundMode.Solid;
            preview.BackgroundTopColor = Color.FromArgb(0, 0, 0, 102);
            preview.BackpicURL = "";
            preview.CurrentObject = null;
            preview.DisplayMode = DisplayMode.Smooth;
            resources.ApplyResources(preview, "preview");
            preview.DrawSnapGhost = true;
            preview.FixedLineColor = Color.Black;
            preview.FixedLines = false;
            preview.InternalLightsOn = true;
            preview.MaterialBasePath = "";
            preview.MeasurementFactor = 1.0;
            preview.MeasurementLabel = "m";
            preview.MeasurementsVisible = true;
            preview.MenuEnabled = true;
            preview.Name = "preview";
            preview.ObjectBasePath = "";
            preview.ObjectsLightsOn = false;
            preview.ObjectURL = "";
            preview.Ortho = false;
            preview.PhiPsiLocked = false;
            preview.PickRadius = 7.5;
            preview.RayAntialias = AntialiasMode.Low;
            preview.ShowFaceNormals = false;
            preview.ShowVertexNormals = false;
            preview.SnapEditing = false;
            preview.SnapEnabled = true;
            preview.SnapPointColor = Color.FromArgb(127, 0, 0);
            preview.SnapPointHighlightColor = Color.FromArgb(255, 255, 0);
            preview.SnapPointRadius = 16;
            preview.SnapPointsVisible = false;
            preview.SnapPointTransparency = 0.25;
            preview.SnapRadius = 0.3;
            preview.SnapsOn = SnapFlags.All;
            preview.TextureBasePath = "";
            preview.UIEnabled = true;
            preview.ViewLocked = false;
            preview.Zoom = 100.0;
            preview.ObjectClicked += new PickedEventFunc(PreviewObjectClicked);
            preview.MouseDoubleClick += new MouseEventHandler(MouseDblClicked);
            preview.ObjectPicked += new PickedEventFunc(PreviewObjectPicked);
            preview.MouseEnter += new EventHandler(Carousel_MouseEnter);
            preview.KeyPress += new KeyPressEventHandler(OnKeyPressHandler);
            preview.MouseMove += new MouseEventHandler(Carousel_MouseMove1);
            preview.MouseLeave += new EventHandler(Carousel_MouseLeave);
            // 
            // Carousel
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlPreview);
            Name = "Carousel";
            KeyPress += new KeyPressEventHandler(OnKeyPressHandler);
            pnlPreview.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
