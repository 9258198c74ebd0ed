/*
 * Holds the pen settings of a drawing object and turns them into GDI+ pens. The width in
 * millimeters is converted to pixels using the DPI of the target Graphics. The pen style becomes a
 * DashStyle. A Filled line that has fill properties paints with a brush made from the fill instead
 * of the color. The class also provides value equality, copying into another instance (used by the
 * copy constructor and Clone), binary serialization, and reading and writing of defaults in a
 * configuration category. The FillProperties instance is owned by its LineProperties: it is
 * disposed on Dispose and when a copy replaces it. Below, a preview control draws a sample line
 * and opens the editing dialog on click.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyGUI.Drawing
{
    /// <summary>
    /// The line (pen) properties of a drawing object: color, width in millimeters, dash pattern, line style and,
    /// for <see cref="Drawing.LineStyle.Filled"/>, the fill that paints the line.
    /// </summary>
    [Serializable]
    public class LineProperties : CyDialogData, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Its LineStyle.Empty style makes the preview draw no line.
        /// </summary>
        public static readonly LineProperties Empty = new LineProperties(LineStyle.Empty, 0f, Color.Black);
        public static readonly LineProperties Default = new LineProperties(LineStyle.Solid, 0.25f, Color.Black);

        private LineStyle _lineStyle;
        private PenStyle _penStyle;
        private Color _lineColor;
        private float _width;
        private FillProperties _fillProperties;

        #region ctor

        /// <summary>
        /// Uses the same values as Default: solid, 0.25 mm, black.
        /// </summary>
        public LineProperties()
            : this(LineStyle.Solid, 0.25f, Color.Black)
        {
        }

        public LineProperties(LineStyle lineStyle)
            : this(lineStyle, 0.25f, Color.Black)
        {
        }

        public LineProperties(float width, Color lineColor)
            : this(LineStyle.Solid, width, lineColor)
        {
        }

        /// <summary>
        /// Every other constructor except copying and deserialization ends here, so new instances
        /// start with a solid dash pattern and no fill.
        /// </summary>
        public LineProperties(LineStyle lineStyle, float width, Color lineColor)
        {
            _lineStyle = lineStyle;
            _penStyle = PenStyle.Solid;
            _lineColor = lineColor;
            _width = width;
        }

        public LineProperties(LineProperties lineProps)
            : base(lineProps)
        {
            if (lineProps == null)
            {
                throw new BaseArgumentNullException("lineProps");
            }
            // A new instance has no fill yet, so CopyValuesTo takes its Clone branch and the copy
            // never shares the source's FillProperties object.
            lineProps.CopyValuesTo(this);
        }

        /// <summary>
        /// The key strings must match the ones GetObjectData writes.
        /// </summary>
        protected LineProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _lineStyle = (LineStyle)info.GetValue("LineStyle", typeof(LineStyle));
            _penStyle = (PenStyle)info.GetValue("PenStyle", typeof(PenStyle));
            _lineColor = (Color)info.GetValue("LineColor", typeof(Color));
            _width = info.GetSingle("Width");
            _fillProperties = (FillProperties)info.GetValue("FillProperties", typeof(FillProperties));
        }

        #endregion

        #region Properties

        public LineStyle LineStyle
        {
            get { return _lineStyle; }
            set { _lineStyle = value; }
        }

        public PenStyle PenStyle
        {
            get { return _penStyle; }
            set { _penStyle = value; }
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        /// <summary>
        /// The line width in millimeters; 0 or less draws a hairline.
        /// </summary>
        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// The fill of a <see cref="Drawing.LineStyle.Filled"/> line, or null.
        /// </summary>
        public FillProperties FillProperties
        {
            get { return _fillProperties; }
            set { _fillProperties = value; }
        }

        public override string DialogTitle
        {
            get { return ResourceHelper.GetString("strLineProperties"); }
        }

        #endregion

        #region Pens

        /// <summary>
        /// Creates a pen of this line's color and width for the resolution of <paramref name="graphics"/>.
        /// </summary>
        public Pen CreatePen(Graphics graphics)
        {
            return GetPen(graphics, _width, _lineColor);
        }

        /// <summary>
        /// Creates a pen with this line's style, the given width in millimeters and color. A filled line with fill
        /// properties paints with the fill's brush instead of the color.
        /// </summary>
        public Pen GetPen(Graphics graphics, float width, Color color)
        {
            // Stays 0 for a width of 0 or less, and a 0-width GDI+ pen draws one pixel wide.
            float pixelWidth = 0f;
            if (width > 0f)
            {
                // Without a Graphics the screen DPI is used, so the pen width suits the screen
                // rather than a printer.
                float dpi = graphics != null ? graphics.DpiX : SystemConfig.ScreenDpiX;
                // Example: 0.25 mm at 96 dpi gives 0.25 * 96 / 25.4 ≈ 0.94 pixels; at 600 dpi it
                // gives about 5.9 pixels.
                pixelWidth = width * dpi / 25.4f;
            }

            Pen pen;
            // A Filled line without fill properties falls back to the color. When the brush is
            // used, the color argument is ignored.
            Brush brush = (_lineStyle == LineStyle.Filled && _fillProperties != null) ? _fillProperties.CreateBrush() : null;
            if (brush != null)
            {
                pen = new Pen(brush, pixelWidth);
                // The brush is no longer needed once the pen exists. The caller owns the returned
                // pen and must dispose it.
                brush.Dispose();
            }
            else
            {
                pen = new Pen(color, pixelWidth);
            }
            SetPenStyle(pen);
            return pen;
        }

        /// <summary>
        /// Creates a one pixel pen of the given color with this line's dash pattern.
        /// </summary>
        public Pen CreateHairlinePen(Color color)
        {
            // A width of 0 draws one pixel wide whatever the scale of the Graphics it is used on.
            Pen pen = new Pen(color, 0f);
            SetPenStyle(pen);
            return pen;
        }

        /// <summary>
        /// Sets the dash style of <paramref name="pen"/> from <see cref="PenStyle"/>.
        /// </summary>
        public void SetPenStyle(Pen pen)
        {
            if (pen == null)
            {
                throw new BaseArgumentNullException("pen");
            }
            // Solid and any other PenStyle value not listed map to a solid line.
            switch (_penStyle)
            {
                case PenStyle.Dash: pen.DashStyle = DashStyle.Dash; break;
                case PenStyle.Dot: pen.DashStyle = DashStyle.Dot; break;
                case PenStyle.DashDot: pen.DashStyle = DashStyle.DashDot; break;
                case PenStyle.DashDotDot: pen.DashStyle = DashStyle.DashDotDot; break;
                default: pen.DashStyle = DashStyle.Solid; break;
            }
        }

        #endregion

        #region Equality

        public static bool operator ==(LineProperties lineProps1, LineProperties lineProps2)
        {
            // This also covers both operands being null.
            if (object.ReferenceEquals(lineProps1, lineProps2))
            {
                return true;
            }
            if (object.ReferenceEquals(lineProps1, null) || object.ReferenceEquals(lineProps2, null))
            {
                return false;
            }
            // Equals is virtual, so a subclass's comparison is used.
            return lineProps1.Equals(lineProps2);
        }

        public static bool operator !=(LineProperties lineProps1, LineProperties lineProps2)
        {
            return !(lineProps1 == lineProps2);
        }

        public override bool Equals(object obj)
        {
            LineProperties other = obj as LineProperties;
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // Colors are compared by ARGB, so a named color equals an unnamed one with the same
            // value. The width is compared exactly, with no tolerance.
            return _lineStyle == other._lineStyle && _penStyle == other._penStyle &&
                   _lineColor.ToArgb() == other._lineColor.ToArgb() && _width == other._width &&
                   _fillProperties == other._fillProperties;
        }

        public override int GetHashCode()
        {
            // The fill is left out of the hash. Objects that are equal still hash alike, because
            // every field used here is also compared in Equals.
            return _lineStyle.GetHashCode() ^ _penStyle.GetHashCode() ^ _lineColor.ToArgb() ^ _width.GetHashCode();
        }

        #endregion

        #region CyDialogData Members

        public override void CopyValuesTo(CyDialogData destination)
        {
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            // Copying onto itself has nothing to do.
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }
            LineProperties dest = destination as LineProperties;
            if (dest == null)
            {
                throw new BaseArgumentException("Parameter has not type 'LineProperties'.", "destination");
            }
            dest._lineStyle = _lineStyle;
            dest._penStyle = _penStyle;
            dest._lineColor = _lineColor;
            dest._width = _width;
            // There are three cases for the owned fill. If the source has none, the destination's
            // fill is disposed and cleared. If only the destination lacks one, it gets a clone. If
            // both have one, the values are copied into the destination's existing instance. In no
            // case do two objects share one FillProperties.
            if (_fillProperties == null)
            {
                if (dest._fillProperties != null)
                {
                    dest._fillProperties.Dispose();
                }
                dest._fillProperties = null;
            }
            else if (dest._fillProperties == null)
            {
                dest._fillProperties = (FillProperties)_fillProperties.Clone();
            }
            else
            {
                dest._fillProperties.CopyValuesFrom(_fillProperties);
            }
        }

        public override object Clone()
        {
            return new LineProperties(this);
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory rootCategory = eventArgs.ConfigCategory;
            // When this object is embedded in the category, its values are read from the
            // subcategory that CreateSubCategory returns for eventArgs.PrefixIndex.
            if (GlobalConfig.IsEmbeddedCategory(rootCategory, this))
            {
                rootCategory = GlobalConfig.CreateSubCategory(rootCategory, this, eventArgs.PrefixIndex);
            }
            // No category means no defaults, and false tells the caller nothing was read.
            if (rootCategory == null)
            {
                return false;
            }

            // Options missing in the configuration keep their current value.
            CyConfigOption option = rootCategory.Options["LineStyle"];
            if (option != null && option.Value != null) _lineStyle = (LineStyle)option.Value;
            option = rootCategory.Options["PenStyle"];
            if (option != null && option.Value != null) _penStyle = (PenStyle)option.Value;
            option = rootCategory.Options["LineColor"];
            if (option != null && option.Value != null) _lineColor = (Color)option.Value;
            option = rootCategory.Options["Width"];
            // Convert.ToSingle accepts the width whatever numeric type or string the option
            // stores. The fill is not part of the defaults.
            if (option != null && option.Value != null) _width = Convert.ToSingle(option.Value);
            return true;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory rootCategory = eventArgs.ConfigCategory;
            // Uses the same subcategory choice as ReadDefaults, so written values are read back
            // from the same place.
            if (GlobalConfig.IsEmbeddedCategory(rootCategory, this))
            {
                rootCategory = GlobalConfig.CreateSubCategory(rootCategory, this, eventArgs.PrefixIndex);
            }
            if (rootCategory == null)
            {
                return false;
            }

            rootCategory.Options["LineStyle", true].Value = _lineStyle;
            rootCategory.Options["PenStyle", true].Value = _penStyle;
            rootCategory.Options["LineColor", true].Value = _lineColor;
            rootCategory.Options["Width", true].Value = _width;
            // The result reports whether the configuration could be persisted.
            return rootCategory.Configuration.PersistChanges();
        }

        #endregion

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("LineStyle", _lineStyle);
            info.AddValue("PenStyle", _penStyle);
            info.AddValue("LineColor", _lineColor);
            info.AddValue("Width", _width);
            // The fill may be null and is then written as null.
            info.AddValue("FillProperties", _fillProperties);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The fill is disposed only on explicit disposal. The finally block still disposes
                // the base class if disposing the fill throws.
                if (disposing && _fillProperties != null)
                {
                    _fillProperties.Dispose();
                    _fillProperties = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }

    /// <summary>
    /// Shows a sample of its <see cref="LineProperties"/>: a horizontal line through the middle of the control;
    /// a click opens <see cref="LinePropertiesDialog"/> on them.
    /// </summary>
    public class LinePropertiesPreview : PropertiesPreview
    {
        public LinePropertiesPreview()
        {
            this.Click += new EventHandler(this.OnLinePropertiesPreviewClick);
        }

        public LineProperties LineProperties
        {
            // Reads null when the preview holds data of another type.
            get { return data as LineProperties; }
            set
            {
                // Compares references only. Changing the values of the same instance does not
                // repaint until Invalidate is called.
                if (!object.ReferenceEquals(value, data))
                {
                    data = value;
                    this.Invalidate();
                }
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            LineProperties lineProperties = data as LineProperties;
            // With no data or an Empty style only the base painting happens.
            if (lineProperties != null && lineProperties.LineStyle != LineStyle.Empty)
            {
                // The pen width follows the DPI of this paint Graphics.
                using (Pen pen = lineProperties.CreatePen(e.Graphics))
                {
                    int y = this.ClientRectangle.Top + this.ClientRectangle.Height / 2;
                    // The line is inset 4 pixels from both ends.
                    e.Graphics.DrawLine(pen, this.ClientRectangle.Left + 4, y, this.ClientRectangle.Right - 4, y);
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The dialog edits a copy and writes it back into the same data instance on OK, so listeners get
        /// that instance back.
        /// </summary>
        private void OnLinePropertiesPreviewClick(object sender, EventArgs e)
        {
            using (LinePropertiesDialog lineProperties = new LinePropertiesDialog())
            {
                if (lineProperties.ShowDialog(this, this.data) == System.Windows.Forms.DialogResult.OK)
                {
                    this.OnPropertiesChanged(new PropertiesPreviewEventArgs(data));
                }
            }
            // Repaints after OK and after Cancel alike.
            this.Invalidate();
        }
    }
}
