using System;
using System.Drawing;
using System.ComponentModel;


using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;

using LineStyle = Brivelin.CyGUI.Drawing.LineStyle;
using FillStyle = Brivelin.CyGUI.Drawing.FillStyle;

using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Sketches
{
    /// <summary>
    /// SketchProfile ist ein kleines Sketch, das verwendet wird, um ein zweidimensionales Profile beispielhaft darzustellen.
    /// </summary>
    public class SketchProfile : SketchDynamic
    {
        /// <summary>
        /// Defaults are half-transparent so the markers let the profile show through;
        /// ResetColorSpot and ShouldSerializeColorSpot compare against these same instances.
        /// </summary>
        private static readonly Color CoSpot = Color.FromArgb(128, Color.Salmon);
        private static readonly Color CoSpotSelected = Color.FromArgb(192, Color.Red);

        // Das dargestellte Profil
        private Profile2 prof;

        // Ausgewählte Profilmarkierung (Hot Spot)
        private readonly Vector2 hotSpot = new Vector2();

        // Positionen der Profilmarkierungen (Hot Spots)
        private readonly Vector2List points = new Vector2List();
        
        // Darstellung der Bounds des Profiles
        private Color colorBounds = Color.LightGray;

        // Profilfarbe
        private Color colorFilling = Color.PowderBlue;
        private Color colorOutline = Color.Black;

        // Farbe/Farbe mit Transparenz der nicht ausgewählten Profilmarkierung (Hot Spot)
        private Color colorSpot = CoSpot;

        // Farbe/Farbe mit Transparenz der ausgewählten Profilmarkierung (Hot Spot)
        private Color colorSpotSelected = CoSpotSelected;

        // Ereignis wird bei Klick auf einen der Hot Spot um das Profil herum ausgelöst.
        public event EventHandler HotSpotClicked;

        /// <summary>
        /// Erstellt ein neues SketchProfile.
        /// </summary>
        public SketchProfile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wird ausgelöst, wenn ein Element angklickt wurde.
        /// Hierdurch wird der HotSpot neu gesetzt und das HotSpotClicked-Ereignis ausgelöst.
        /// </summary>
        /// <param name="item">Das angeklickte Element.</param>
        protected override void OnItemClicked(SketchItem item)
        {
            base.OnItemClicked(item);

            // Only items whose Tag is a Vector2 are marker points; clicks on other items reach the
            // base handler but change no hot spot and fire no event.
            Vector2 pos = item.Tag as Vector2;
            if (pos != null)
            {
                // Values are copied into the existing hotSpot instance because points holds that
                // same reference, so the list entry follows the selection without a rebuild.
                hotSpot.CopyValuesFrom(pos);
                // Redraw before raising the event so handlers already see the new marker
                // colouring.
                UpdateSketch();

                FireClickedEvent();
            }
        }

        /// <summary>
        /// Gibt das dargestellte Profil zurück bzw. setzt dieses und zeichnet den Sketch neu.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Profile2 Profile
        {
            get { return prof; }
            set
            {
                // A null profile is stored but leaves the drawn sketch and the marker list as they
                // were, since nothing is cleared on this path.
                prof = value;
                if (prof != null)
                {
                    // The hot spot is reset to the profile origin before UpdateBounds, because
                    // UpdateBounds puts hotSpot first into the marker list.
                    HotSpot = prof.origin;
                    UpdateBounds();
                    UpdateSketch();
                }
            }
        }

        /// <summary>
        /// Gibt bzw setzt die Position des HotSpots.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public Vector2 HotSpot
        {
            get { return hotSpot; }
            set
            {
                // Null is ignored, so the hot spot can never become null; the getter hands out the
                // live instance, and changing it changes the selection without a redraw.
                if (value != null)
                {
                    hotSpot.CopyValuesFrom(value);
                }
            }
        }

        /// <summary>
        /// Gibt bzw setzt die Farbe der Bounds des Profiles.
        /// </summary>
        [Category("Sketch")]
        [DefaultValue(typeof(Color), "LightGray")]
        [Browsable(true)]
        public Color ColorBounds
        {
            get { return colorBounds; }
            set { colorBounds = value; }
        }

        /// <summary>
        /// Gibt die nicht ausgewählte Farbe der Profilmarkierung (Hot Spot) wieder bzw. setzt diese.
        /// </summary>
        [Category("Sketch")]
        [Browsable(true)]
        public Color ColorSpot
        {
            get { return colorSpot; }
            set { colorSpot = value; }
        }

        /// <summary>
        /// Gibt die ausgewählte Farbe der Profilmarkierung (Hot Spot) wieder bzw. setzt diese.
        /// </summary>
        [Category("Sketch")]
        [Browsable(true)]
        public Color ColorSpotSelected
        {
            get { return colorSpotSelected; }
            set { colorSpotSelected = value; }
        }

        /// <summary>
        /// Gibt die Farbe des Profiles wieder bzw. setzt diese.
        /// </summary>
        [Category("Sketch")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "PowderBlue")]
        public Color ColorFilling
        {
            get { return colorFilling; }
            set { colorFilling = value; }
        }

        /// <summary>
        /// Gibt die Profilumrandungsfarbe wieder bzw. setzt diese.
        /// </summary>
        [Category("Sketch")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        public Color ColorOutline
        {
            get { return colorOutline; }
            set { colorOutline = value; }
        }
        /// <summary>
        /// Setzt die Farbe der nicht ausgewählten Profilmarkierung (Hot Spot) auf die Standardeinstellung zurück.
        /// </summary>
        public void ResetColorSpot()
        {
            colorSpot = CoSpot;
        }

        /// <summary>
        /// Gibt true wieder, wenn die Farbe der Profilmarkierung (Hot Spot) nicht der Standardfarbe entspricht.
        /// </summary>
        public bool ShouldSerializeColorSpot()
        {
            return colorSpot != CoSpot;
        }

        /// <summary>
        /// Setzt die Farbe der ausgewählten Profilmarkierung (Hot Spot) auf die Standardeinstellung zurück.
        /// </summary>
        public void ResetColorSpotSelected()
        {
            colorSpotSelected = CoSpotSelected;
        }

        /// <summary>
        /// Gibt true wieder, wenn die Farbe der Profilmarkierung (Hot Spot) der ausgewählten Elemente nicht der Standardfarbe entspricht.
        /// </summary>
        public bool ShouldSerializeColorSpotSelected()
        {
            return colorSpotSelected != CoSpotSelected;
        }

        /// <summary>
        /// Löst das HotSpotClicked-Ereignis aus.
        /// </summary>
        protected void FireClickedEvent()
        {
            if (HotSpotClicked != null)
            {
                HotSpotClicked(this, null);
            }
        }

        /// <summary>
        /// AutoScrollMinSize equals the initial size, so scroll bars appear only once the control
        /// is made smaller than 200 by 240.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScroll = true;
            this.AutoScrollMinSize = new Size(200, 240);
            this.Size = new Size(200, 240);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Ermittelt die Positionen der Profilmarkierungen (Hot Spots).
        /// </summary>
        private void UpdateBounds()
        {
            if (prof == null)
            {
                return;
            }

            // Punktezug neu initalisieren
            points.Clear();

            // BoundingBox und Mittelpunkt ermitteln
            BBox2 bbox = prof.GetBBox();
            // An empty or missing box leaves points cleared, so no markers are drawn for this
            // profile.
            if (bbox == null || bbox.IsEmpty)
            {
                return;
            }

            // This adds the hotSpot instance itself, not a copy; later CopyValuesFrom calls
            // therefore move this entry.
            points.Add(hotSpot);

            Vector2 mitte = bbox.GetCenter();
            points.Add(mitte);

            // Centroid and vertices only exist for Poly2 profiles; other profile types get just
            // the hot spot, the box centre and the eight box handles.
            if (prof.profile is Poly2)
            {
                points.Add(((Poly2)prof.profile).GetCentroid());
            }

            if (prof.profile is Poly2)
            {
                points.AddRange(((Poly2)prof.profile).Points);
            }
            // Eight handles go counter-clockwise from the lower left: corners and edge midpoints
            // of the bounding box.
            points.Add(new Vector2(bbox.min.x, bbox.min.y));
            points.Add(new Vector2(bbox.min.x, mitte.y));
            points.Add(new Vector2(bbox.min.x, bbox.max.y));
            points.Add(new Vector2(mitte.x, bbox.max.y));
            points.Add(new Vector2(bbox.max.x, bbox.max.y));
            points.Add(new Vector2(bbox.max.x, mitte.y));
            points.Add(new Vector2(bbox.max.x, bbox.min.y));
            points.Add(new Vector2(mitte.x, bbox.min.y));

            // Coinciding markers, such as a vertex on a box corner or a centroid equal to the
            // centre, would otherwise be drawn and hit-tested twice.
            points.RemoveDuplicates();
        }

        /// <summary>
        /// Profilsketch neu zeichnen.
        /// </summary>
        private void UpdateSketch()
        {
            // The sketch is cleared before the null check, so a redraw with no profile leaves an
            // empty sketch.
            Clear(true);

            if (prof == null)
            {
                return;
            }

            try
            {
                // BoundingBox und Mittelpunkt ermitteln
                BBox2 bbox = prof.GetBBox();

                // A 10 % margin keeps the dashed bounds and edge markers inside the view; a 100 by
                // 50 box gives a 110 by 55 world.
                WorldWidth = bbox.Width * 1.1d;
                WorldHeight = bbox.Height * 1.1d;
                WorldOrigin = new Vector2(bbox.min.x + bbox.Width * 0.5d,
                                          bbox.min.y + bbox.Height * 0.5d);

                // Linien
                SketchLine line;

                line = new SketchLine(this, new Line2(bbox.min.x, bbox.min.y, bbox.min.x, bbox.max.y));
                line.LineProps.LineColor = colorBounds;
                line.LineProps.PenStyle = PenStyle.Dash;
                AddPrimitive(line);

                line = new SketchLine(this, new Line2(bbox.min.x, bbox.max.y, bbox.max.x, bbox.max.y));
                line.LineProps.LineColor = colorBounds;
                line.LineProps.PenStyle = PenStyle.Dash;
                AddPrimitive(line);

                line = new SketchLine(this, new Line2(bbox.max.x, bbox.min.y, bbox.max.x, bbox.max.y));
                line.LineProps.LineColor = colorBounds;
                line.LineProps.PenStyle = PenStyle.Dash;
                AddPrimitive(line);

                line = new SketchLine(this, new Line2(bbox.min.x, bbox.min.y, bbox.max.x, bbox.min.y));
                line.LineProps.LineColor = colorBounds;
                line.LineProps.PenStyle = PenStyle.Dash;
                AddPrimitive(line);

            
                // Poly darstelllen
                Poly3 poly3 = prof.GetPoly3(false);
                SketchPolygon poly;

                if (poly3 != null)
                {
                    poly = new SketchPolygon(this, poly3);
                    poly.Filling.FillStyle = FillStyle.Solid;
                    poly.Filling.FillColor = colorFilling;
                    poly.LineProps.LineColor = colorOutline;
                    AddPrimitive(poly);
                }

                // Gespeicherte Punkte zeichnen
                double p = 0.03 * Util.Max(bbox.Width, bbox.Height);
                SketchPolygon circlePoly;
                foreach (Vector2 pos in points)
                {
                    Circle2 cir = new Circle2(pos, p);
                    circlePoly = new SketchPolygon(this, cir.Discretize(16));
                    circlePoly.Filling.FillStyle = FillStyle.Solid;
                    // Selection is found by near-equality, so every marker at the hot spot's
                    // position is highlighted, not only the hotSpot entry.
                    circlePoly.Filling.FillColor = (pos.NearEqual(hotSpot) ? colorSpotSelected : colorSpot);
                    circlePoly.LineProps.LineStyle = LineStyle.Empty;
                    // Passing pos as the item tag is what lets OnItemClicked recognise the click
                    // as a marker hit.
                    AddPrimitive(circlePoly, pos);
                }

            }
            catch (Exception e)
            {
                // A drawing failure is logged and swallowed; primitives added before the exception
                // stay in the sketch.
                Logging.Log(this, "Redraw", e, LoggingType.Error);
            }
        }
    }
}
