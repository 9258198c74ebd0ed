/*
 * Holds how a shape is filled (a style plus colours, hatch, image, transform, wrap and gradient
 * settings) and turns that state into GDI+ brushes through CreateBrush, with TransformBrush
 * fitting gradient and texture brushes to a drawing rectangle. The fill image comes either from a
 * file path, looked up in the shared ImageCache with a reference that must later be released, or
 * from an Image object the instance owns and disposes. The same state is deep-copied between
 * instances by CopyValuesTo, saved and restored through binary serialization, where
 * OnDeserialization redoes the cache lookup, and read from or written to configuration defaults.
 * The class also supplies one dialog page bound to itself, whose text and images can be customized
 * beforehand.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Serialization;
using System.Runtime.Serialization;
using System.Configuration;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Util = Brivelin.CyMath.Util;

namespace Brivelin.CyGUI.Drawing
{
    /// <summary>
    /// Equality depends on the fill style: Equals compares only the fields that style uses, and
    /// GetHashCode follows the same split. Callers own the brushes CreateBrush returns, while the
    /// instance owns its image, its cache reference and its page images until Dispose.
    /// </summary>
    [Serializable]
    public class FillProperties : CyDialogData,
                                  ICyDialogPageProvider,
                                  ICyDialogPageCustomizer,
                                  ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Each of these is one shared instance with public setters, so a change made through one
        /// of them is seen by every other user of it.
        /// </summary>
        public static readonly FillProperties Empty = new FillProperties();
        public static readonly FillProperties Default = new FillProperties(FillStyle.Solid, Color.White);
        public static readonly FillProperties DefaultBlack = new FillProperties(FillStyle.Solid, Color.Black);
        public static readonly FillProperties DefaultHatch = new FillProperties(FillStyle.Hatch, Color.Black);

        private FillStyle _fillStyle;
        private Color _fillColor;
        private Color _backColor;
        private HatchStyle _hatchStyle;

        /// <summary>
        /// When true, the image is identified by _imagePath and served from _cachedImage; when
        /// false, _image is the owned picture. Serialization and the texture branch of Equals
        /// choose between path and image on this flag.
        /// </summary>
        private bool _storeImagePath;
        private string _imagePath;
        private Image _image;
        /// <summary>
        /// Handed out by ImageCache. Every path that replaces or drops it first passes the old one
        /// to ReleaseImageRef.
        /// </summary>
        private ICachedImage _cachedImage;

        /// <summary>
        /// Null means no transform. CreateBrush applies it only to texture brushes.
        /// </summary>
        private Matrix _transform;
        private WrapMode _wrapMode;
        private LinearGradientMode _linearGradientMode;

        /// <summary>
        /// Set by CustomizeText and CustomizeImage and applied in AddDialogPages. The two images
        /// are owned here and are disposed when they are replaced or when the instance is disposed.
        /// </summary>
        private string _pageText = null;
        private Image _pageListImage = null;
        private Image _pageTreeImage = null;

        /// <summary>
        /// Makes a second Dispose call skip the release work.
        /// </summary>
        private bool _disposed = false;

        #region ctor, dtor, cctor

        /// <summary>
        /// Empty style, so CreateBrush returns null until a style is set.
        /// </summary>
        public FillProperties()
            : this(FillStyle.Empty, Color.Black)
        {
        }

        public FillProperties(FillStyle fillStyle, Color fillColor)
            : this(fillStyle, fillColor, HatchStyle.BackwardDiagonal)
        {
        }

        /// <summary>
        /// Every constructor that takes a style ends here: back colour white, tiled wrapping,
        /// horizontal gradient, and no image or transform.
        /// </summary>
        public FillProperties(FillStyle fillStyle, Color fillColor, HatchStyle hatchStyle)
        {
            _fillStyle = fillStyle;
            _fillColor = fillColor;
            _backColor = Color.White;
            _hatchStyle = hatchStyle;

            _storeImagePath = false;
            _imagePath = null;
            _image = null;
            _cachedImage = null;

            _transform = null;
            _wrapMode = WrapMode.Tile;
            _linearGradientMode = LinearGradientMode.Horizontal;
        }

        /// <summary>
        /// Deep copy through the private CopyValuesTo: the image and transform are cloned and a new
        /// cache reference is taken, so the two instances can be disposed independently. A null
        /// argument throws.
        /// </summary>
        public FillProperties(FillProperties fillProps)
            : base(fillProps)
        {
            if (fillProps == null)
            {
                throw new BaseArgumentNullException("fillProps");
            }

            fillProps.CopyValuesTo(this);
        }

        /// <summary>
        /// Rebuilds the state written by GetObjectData, using the same keys.
        /// </summary>
        protected FillProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _fillStyle = (FillStyle)info.GetValue("FillStyle", typeof(FillStyle));
            _fillColor = (Color)info.GetValue("FillColor", typeof(Color));
            _backColor = (Color)info.GetValue("BackColor", typeof(Color));
            _hatchStyle = (HatchStyle)info.GetValue("HatchStyle", typeof(HatchStyle));

            _storeImagePath = (bool)info.GetValue("StoreImagePath", typeof(bool));
            // Only one of path or image was written, depending on the flag. The cache is not
            // queried here; OnDeserialization does that once the whole graph is restored.
            if (_storeImagePath)
            {
                _imagePath = (string)info.GetValue("ImagePath", typeof(string));
            }
            else
            {
                _image = (Image)info.GetValue("Image", typeof(Image));
            }

            float[] matrixElements = (float[])info.GetValue("Transform", typeof(float[]));
            // Matrix.Elements yields six values (m11, m12, m21, m22, dx, dy). A null or any other
            // length leaves the fill without a transform.
            if (matrixElements != null && matrixElements.Length == 6)
            {
                _transform = new Matrix(matrixElements[0],
                                        matrixElements[1],
                                        matrixElements[2],
                                        matrixElements[3],
                                        matrixElements[4],
                                        matrixElements[5]);
            }
            else
            {
                _transform = null;
            }
            _wrapMode = (WrapMode)info.GetValue("WrapMode", typeof(WrapMode));
            _linearGradientMode = (LinearGradientMode)info.GetValue("LinearGradientMode", typeof(LinearGradientMode));
        }

        #endregion

        #region Properties

        [AssignableProperty(typeof(ResourceHelper),
            "strFillStyle",
            AssignablePropertyType.Mandatory)]
        public FillStyle FillStyle
        {
            get { return _fillStyle; }
            set { _fillStyle = value; }
        }

        [AssignableProperty(typeof(ResourceHelper),
            "strFillColor",
            AssignablePropertyType.Mandatory)]
        public Color FillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        [AssignableProperty(typeof(ResourceHelper),
            "strBackColor",
            AssignablePropertyType.Mandatory)]
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        [AssignableProperty(typeof(ResourceHelper),
            "strHatchStyle",
            AssignablePropertyType.Mandatory)]
        public HatchStyle HatchStyle
        {
            get { return _hatchStyle; }
            set { _hatchStyle = value; }
        }

        public bool StoreImagePath
        {
            get { return _storeImagePath; }
            set { _storeImagePath = value; }
        }

        /// <summary>
        /// Setting a path swaps the cache reference: the old one is released, then a new one is
        /// fetched for a non-empty path.
        /// </summary>
        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                if (_cachedImage != null)
                {
                    Singleton<ImageCache>.Instance.ReleaseImageRef(_cachedImage);
                    _cachedImage = null;
                }

                _imagePath = value;

                if (!string.IsNullOrEmpty(value))
                {
                    _cachedImage = Singleton<ImageCache>.Instance.GetImageRef(_imagePath);
                    // If the cache gives back null for the path, the flag stays false, so the path
                    // is kept but the Image getter falls back to _image.
                    _storeImagePath = _cachedImage != null;
                }
                else
                {
                    _storeImagePath = false;
                }
            }
        }

        /// <summary>
        /// A cached image takes precedence over the owned _image when reading.
        /// </summary>
        public Image Image
        {
            get
            {
                if (_cachedImage != null)
                {
                    return _cachedImage.Image;
                }

                return _image;
            }
            set
            {
                if (_cachedImage != null)
                {
                    // The cached picture is shared through ImageCache. To assign an owned image,
                    // first set ImagePath to null or empty, which releases the cache reference.
                    throw new BaseInvalidOperationException("Never try to overwrite the instance of a cached image!");
                }

                _image = value;
            }
        }

        /// <summary>
        /// Stored by reference, not copied. CopyValuesTo clones it and GetObjectData saves its
        /// elements.
        /// </summary>
        public Matrix Transform
        {
            get { return _transform; }
            set { _transform = value; }
        }

        public WrapMode WrapMode
        {
            get { return _wrapMode; }
            set { _wrapMode = value; }
        }

        [AssignableProperty(typeof(ResourceHelper),
            "strLinearGradientMode",
            AssignablePropertyType.Mandatory)]
        public LinearGradientMode LinearGradientMode
        {
            get { return _linearGradientMode; }
            set { _linearGradientMode = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rectangle.Empty makes the linear gradient fall back to a 100x100 rectangle.
        /// </summary>
        public Brush CreateBrush()
        {
            return CreateBrush(Rectangle.Empty, _fillColor);
        }

        public Brush CreateBrush(Rectangle rect)
        {
            return CreateBrush(rect, _fillColor);
        }

        /// <summary>
        /// Builds a new brush for the current style, using curFillColor instead of FillColor for
        /// solid, hatch and gradient fills. The texture branch ignores both arguments. Every brush
        /// except the fallback stock brush is new, and the caller must dispose it.
        /// </summary>
        public Brush CreateBrush(Rectangle rect, Color curFillColor)
        {
            switch (this.FillStyle)
            {
                case FillStyle.Empty:
                    {
                        return null;
                    }
                case FillStyle.Solid:
                    {
                        return new SolidBrush(curFillColor);
                    }
                case FillStyle.Texture:
                    {
                        // With no image the texture style returns null, the same as the Empty
                        // style, so callers must handle a null brush.
                        TextureBrush textureBrush = !object.ReferenceEquals(this.Image, null) ? new TextureBrush(this.Image, this.WrapMode) : null;

                        if (textureBrush != null && this.Transform != null)
                        {
                            textureBrush.Transform = this.Transform;
                        }

                        return textureBrush;
                    }
                case FillStyle.Hatch:
                    {
                        return new HatchBrush(_hatchStyle, curFillColor, _backColor);
                    }
                case FillStyle.LinearGradient:
                    {
                        // Example: for an empty rect the gradient spans (0,0,100,100).
                        // TransformBrush later scales from this rectangle to the real drawing
                        // area.
                        if (rect == Rectangle.Empty)
                        {
                            rect = new Rectangle(0, 0, 100, 100);
                        }

                        return new LinearGradientBrush(rect, curFillColor, _backColor, _linearGradientMode);
                    }
                case FillStyle.PathGradient:
                case FillStyle.CustomHatch:
                default:
                    {
                        // Styles without a brush here get the shared stock transparent brush
                        // rather than a new one.
                        return Brushes.Transparent;
                    }
            }
        }

        /// <summary>
        /// True exactly for the two brush types that TransformBrush changes.
        /// </summary>
        public bool IsTransformableBrush(Brush brush)
        {
            if (brush is LinearGradientBrush)
            {
                return true;
            }
            else if (brush is TextureBrush)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fits a brush from CreateBrush onto drawingRect by setting a new transform on it. Other
        /// brush types, including null, are left untouched.
        /// </summary>
        public void TransformBrush(Brush brush, Rectangle drawingRect)
        {
            LinearGradientBrush lgb = brush as LinearGradientBrush;
            if (lgb != null)
            {
                Matrix matrix = new Matrix();

                // Diagonal gradients are scaled to the rectangle's diagonal length so the colour
                // run spans corner to corner. Example: 30x40 gives a=900, b=1600, c=sqrt(2500)=50;
                // with a 100x100 gradient rectangle both scales are 0.5.
                double a, b, c;
                float scaleWidth, scaleHeigth;
                if (this.LinearGradientMode == LinearGradientMode.ForwardDiagonal ||
                    this.LinearGradientMode == LinearGradientMode.BackwardDiagonal)
                {
                    a = drawingRect.Width * drawingRect.Width;
                    b = drawingRect.Height * drawingRect.Height;
                    c = Math.Sqrt(Util.Round(a + b));

                    scaleWidth = Math.Max(1, (float)c) / lgb.Rectangle.Width;
                    scaleHeigth = Math.Max(1, (float)c) / lgb.Rectangle.Height;
                }
                else
                {
                    // Example: drawingRect 200x50 against a 100x100 gradient rectangle gives
                    // scales 2 and 0.5. The Max with 1 keeps a zero-sized side from giving a zero
                    // scale.
                    scaleWidth = Math.Max(1, drawingRect.Width) / lgb.Rectangle.Width;
                    scaleHeigth = Math.Max(1, drawingRect.Height) / lgb.Rectangle.Height;
                }

                // Rotate with no order argument prepends, so points are rotated first, then
                // scaled, then translated by the appended translation.
                switch (this.LinearGradientMode)
                {
                    case LinearGradientMode.Horizontal:
                        {
                            matrix.Scale(scaleWidth, scaleHeigth, MatrixOrder.Append);
                            matrix.Translate(drawingRect.Left, drawingRect.Bottom, MatrixOrder.Append);
                            break;
                        }
                    case LinearGradientMode.Vertical:
                        {
                            matrix.Scale(scaleWidth, scaleHeigth, MatrixOrder.Append);
                            matrix.Rotate(90);
                            matrix.Translate(drawingRect.Left, drawingRect.Bottom, MatrixOrder.Append);
                            break;
                        }
                    case LinearGradientMode.ForwardDiagonal:
                        {
                            matrix.Scale(scaleWidth, scaleHeigth, MatrixOrder.Append);
                            // Rotates along the rectangle's diagonal. Example: 30x40 gives
                            // atan(40/30), about 53.13 degrees. A zero width divides to infinity
                            // in double arithmetic, which gives 90 degrees rather than an
                            // exception.
                            matrix.Rotate((float)Util.RadiansToDegrees(Math.Atan((double)drawingRect.Height / (double)drawingRect.Width)));
                            matrix.Translate(drawingRect.Left, drawingRect.Top, MatrixOrder.Append);
                            break;
                        }
                    case LinearGradientMode.BackwardDiagonal:
                        {
                            matrix.Scale(scaleWidth, scaleHeigth, MatrixOrder.Append);
                            // The mirrored angle. The 30x40 example gives 180 - 53.13 = 126.87
                            // degrees, anchored at the top-right corner.
                            matrix.Rotate(180 - (float)Util.RadiansToDegrees(Math.Atan((double)drawingRect.Height /
                                                                                       (double)drawingRect.Width)));
                            matrix.Translate(drawingRect.Right, drawingRect.Top, MatrixOrder.Append);
                            break;
                        }
                }

                // The matrix is disposed as soon as it has been set on the brush, and is not used
                // after that.
                lgb.Transform = matrix;
                matrix.Dispose();
            }

            TextureBrush textureBrush = brush as TextureBrush;

            if (textureBrush != null)
            {
                Matrix matrix = new Matrix();

                // Stretches one image tile over the whole rectangle. Example: a 50x25 image in a
                // 200x100 rect gives scales 4 and 4.
                float scaleHeight = (float)Util.Max(1, drawingRect.Height) / (float)textureBrush.Image.Height;
                float scaleWidth = (float)Util.Max(1, drawingRect.Width) / (float)textureBrush.Image.Width;

                matrix.Scale(scaleWidth, scaleHeight, MatrixOrder.Append);
                matrix.Translate(drawingRect.Left, drawingRect.Top, MatrixOrder.Append);

                textureBrush.Transform = matrix;
                matrix.Dispose();
            }
        }

        /// <summary>
        /// Width divided by height, preferring the owned image over the cached one and returning 1
        /// when there is neither. A zero height gives infinity or NaN, not an exception.
        /// </summary>
        public double GetImageAspectRatio()
        {
            double aspectRatio = 1;
            if (_image != null)
            {
                aspectRatio = (double)_image.Width / (double)_image.Height;
            }
            else if (_cachedImage != null)
            {
                aspectRatio = (double)_cachedImage.Image.Width / (double)_cachedImage.Image.Height;
            }

            return aspectRatio;
        }

        /// <summary>
        /// Disposes only the owned image. A cached image is never disposed here; it goes back to
        /// ImageCache through ReleaseImageRef.
        /// </summary>
        public void DisposeImage()
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }
        }

        /// <summary>
        /// Handles identical and null operands itself and leaves the rest to Equals, so two nulls
        /// compare equal and null against an instance does not.
        /// </summary>
        public static bool operator ==(FillProperties fillProps1, FillProperties fillProps2)
        {
            if (object.ReferenceEquals(fillProps1, fillProps2))
            {
                return true;
            }

            if (object.ReferenceEquals(fillProps1, null) ||
                object.ReferenceEquals(fillProps2, null))
            {
                return false;
            }

            return fillProps1.Equals(fillProps2);
        }

        /// <summary>
        /// Defined through == so the two operators stay consistent.
        /// </summary>
        public static bool operator !=(FillProperties fillProps1, FillProperties fillProps2)
        {
            return !(fillProps1 == fillProps2);
        }

        /// <summary>
        /// Returns false at once when the fill styles differ. For equal styles it compares only the
        /// fields that style draws with, so for example two solid fills with different hatch styles
        /// are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            FillProperties fillProps = obj as FillProperties;
            if (fillProps != null)
            {
                if (_fillStyle != fillProps._fillStyle)
                {
                    return false;
                }
                switch (fillProps._fillStyle)
                {
                    case FillStyle.Solid:
                        {
                            return _fillColor == fillProps._fillColor;
                        }
                    case FillStyle.Texture:
                        {
                            // The flag of this instance chooses the test: paths are compared
                            // ignoring case, and owned images are compared by reference, not by
                            // their pixels.
                            bool imgEquals = _storeImagePath ? String.Compare(_imagePath, fillProps._imagePath, true) == 0 :
                                                             object.ReferenceEquals(this.Image, fillProps.Image);

                            // The transform is compared by reference, so equal matrix values in
                            // two different Matrix objects do not count as equal.
                            return object.ReferenceEquals(this.Transform, fillProps.Transform) &&
                                   this.WrapMode == fillProps.WrapMode && imgEquals;
                        }
                    case FillStyle.Hatch:
                        {
                            return _fillColor == fillProps._fillColor &&
                                   _hatchStyle == fillProps._hatchStyle &&
                                   _backColor == fillProps._backColor; ;
                        }
                    case FillStyle.LinearGradient:
                        {
                            return _fillColor == fillProps._fillColor &&
                                   _linearGradientMode == fillProps._linearGradientMode &&
                                   _backColor == fillProps._backColor;
                        }
                    case FillStyle.PathGradient:
                    case FillStyle.CustomHatch:
                    default:
                        {
                            return false;
                        }
                }
            }

            return false;
        }

        /// <summary>
        /// Mixes the same fields per style that Equals compares, or fewer: gradient and the
        /// remaining styles hash only the style. This keeps equal objects with equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            switch (this.FillStyle)
            {
                case FillStyle.Empty:
                    {
                        return this.FillStyle.GetHashCode();
                    }
                case FillStyle.Solid:
                    {
                        return this.FillStyle.GetHashCode() ^
                               this.FillColor.GetHashCode();
                    }
                case FillStyle.Texture:
                    {
                        return this.FillStyle.GetHashCode() ^
                               _storeImagePath.GetHashCode() ^
                               (_storeImagePath ? (_imagePath != null ? StringComparer.CurrentCultureIgnoreCase.GetHashCode(_imagePath) : 0) :
                                                  (this.Image != null ? this.Image.GetHashCode() : 0)) ^
                               (this.Transform != null ? this.Transform.GetHashCode() : 0) ^
                               this.WrapMode.GetHashCode();
                    }
                case FillStyle.Hatch:
                    {
                        return this.FillStyle.GetHashCode() ^
                               this.FillColor.GetHashCode() ^
                               this.HatchStyle.GetHashCode() ^
                               this.BackColor.GetHashCode();
                    }
                case FillStyle.LinearGradient:
                    {
                        return this.FillStyle.GetHashCode();
                    }
                case FillStyle.PathGradient:
                    {
                        return this.FillStyle.GetHashCode();
                    }
                case FillStyle.CustomHatch:
                    {
                        return this.FillStyle.GetHashCode();
                    }
                default:
                    {
                        return this.FillStyle.GetHashCode();
                    }
            }
        }

        /// <summary>
        /// Title of the dialog, read from the resources.
        /// </summary>
        public override string DialogTitle
        {
            get
            {
                return ResourceHelper.GetString("strFillProperties");
            }
        }

        #endregion

        #region CyDialogData Members

        /// <summary>
        /// Public entry point from the CyDialogData base class: it checks the argument and then
        /// forwards to the private typed overload.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // Copying onto itself would release its own cache reference before duplicating it, so
            // self-copy returns early.
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            FillProperties destinationFillProperties = destination as FillProperties;

            if (destinationFillProperties == null)
            {
                throw new BaseArgumentException("Parameter has not type 'FillProperties'.", "destination");
            }

            // The argument is statically a FillProperties, so this resolves to the private
            // overload rather than recursing.
            this.CopyValuesTo(destinationFillProperties);
        }

        #endregion

        #region ICyDialogPageProvider Members

        /// <summary>
        /// Adds one FillPropertiesPage bound to this instance, using the customized text and images
        /// when they are set and the resource bitmaps (32 for the list, 16 for the tree) otherwise.
        /// Returns false only for null args.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            FillPropertiesPage fillPage = new FillPropertiesPage();
            fillPage.SetDataReference(this);

            if (_pageText != null && _pageText.Length > 0)
            {
                fillPage.Text = _pageText;
            }
            if (_pageListImage != null)
            {
                fillPage.ListImage = _pageListImage;
            }
            else
            {
                fillPage.ListImage = ResourceHelper.LoadBitmap("imgFillPropertiesPage32");
            }
            if (_pageTreeImage != null)
            {
                fillPage.TreeImage = _pageTreeImage;
            }
            else
            {
                fillPage.TreeImage = ResourceHelper.LoadBitmap("imgFillPropertiesPage16");
            }

            args.AddDialogPage(fillPage);
            return true;
        }

        #endregion

        #region ICyDialogPageCustomizer Members

        /// <summary>
        /// Always one page, so only page index 0 is ever customized.
        /// </summary>
        public int PageCount
        {
            get { return 1; }
        }

        /// <summary>
        /// An empty text is stored, but AddDialogPages then keeps the page's own text.
        /// </summary>
        public void CustomizeText(int pageIndex, string text)
        {
            if (pageIndex == 0)
            {
                _pageText = text;
            }
        }

        /// <summary>
        /// Takes ownership of both images: the previous ones are disposed, and the new ones are
        /// disposed in Dispose. Indexes other than 0 are ignored.
        /// </summary>
        public void CustomizeImage(int pageIndex, Image listImage, Image treeImage)
        {
            if (pageIndex == 0)
            {
                if (_pageListImage != null)
                {
                    _pageListImage.Dispose();
                }
                _pageListImage = listImage;

                if (_pageTreeImage != null)
                {
                    _pageTreeImage.Dispose();
                }
                _pageTreeImage = treeImage;
            }
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        /// <summary>
        /// Loads every field from configuration, falling back to a fixed default for each missing
        /// or null option. Returns false only when no category can be found.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory rootCategory = eventArgs.ConfigCategory;

            // For a category that GlobalConfig marks as embedded for this object, the options live
            // in a subcategory chosen by PrefixIndex.
            if (GlobalConfig.IsEmbeddedCategory(rootCategory, this))
            {
                rootCategory = GlobalConfig.CreateSubCategory(rootCategory, this, eventArgs.PrefixIndex);
            }

            if (rootCategory == null)
            {
                return false;
            }

            CyConfigOption configOption = rootCategory.Options["FillStyle"];
            if (configOption != null && configOption.Value != null)
            {
                _fillStyle = (FillStyle)configOption.Value;
            }
            else
            {
                _fillStyle = FillStyle.Empty;
            }

            configOption = rootCategory.Options["FillColor"];
            if (configOption != null && configOption.Value != null)
            {
                _fillColor = (Color)configOption.Value;
            }
            else
            {
                _fillColor = Color.Black;
            }

            configOption = rootCategory.Options["BackColor"];
            if (configOption != null && configOption.Value != null)
            {
                _backColor = (Color)configOption.Value;
            }
            else
            {
                _backColor = Color.White;
            }

            configOption = rootCategory.Options["HatchStyle"];
            if (configOption != null && configOption.Value != null)
            {
                _hatchStyle = (HatchStyle)configOption.Value;
            }
            else
            {
                // These fallbacks differ from the constructor defaults: Cross instead of
                // BackwardDiagonal hatch, and further down Vertical instead of Horizontal
                // gradient.
                _hatchStyle = HatchStyle.Cross;
            }

            // A missing option leaves the current _imagePath in place, and that path is then
            // looked up again below.
            configOption = rootCategory.Options["ImagePath"];
            if (configOption != null && configOption.Value != null)
            {
                _imagePath = (string)configOption.Value;
            }
            if (!string.IsNullOrEmpty(_imagePath))
            {
                try
                {
                    // The flag is set before the lookup, so it stays true even when the cache
                    // throws. The exception is only logged, and reading continues with the
                    // remaining options.
                    _storeImagePath = true;
                    if (_cachedImage != null)
                    {
                        Singleton<ImageCache>.Instance.ReleaseImageRef(_cachedImage);
                        _cachedImage = null;
                    }
                    _cachedImage = Singleton<ImageCache>.Instance.GetImageRef(_imagePath);
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                }
            }

            configOption = rootCategory.Options["Transform"];
            if (configOption != null && configOption.Value != null)
            {
                _transform = (Matrix)configOption.Value;
            }
            else
            {
                _transform = null;
            }

            configOption = rootCategory.Options["WrapMode"];
            if (configOption != null && configOption.Value != null)
            {
                _wrapMode = (WrapMode)configOption.Value;
            }
            else
            {
                _wrapMode = WrapMode.Tile;
            }

            configOption = rootCategory.Options["LinearGradientMode"];
            if (configOption != null && configOption.Value != null)
            {
                _linearGradientMode = (LinearGradientMode)configOption.Value;
            }
            else
            {
                _linearGradientMode = LinearGradientMode.Vertical;
            }

            return true;
        }

        /// <summary>
        /// Writes every field under the same option names that ReadDefaults reads, then persists
        /// the configuration and returns that result.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory rootCategory = eventArgs.ConfigCategory;
            if (GlobalConfig.IsEmbeddedCategory(rootCategory, this))
            {
                rootCategory = GlobalConfig.CreateSubCategory(rootCategory, this, eventArgs.PrefixIndex);
            }
            if (rootCategory == null)
            {
                return false;
            }

            CyConfigOption configOption = rootCategory.Options["FillStyle", true];
            if (configOption != null)
            {
                configOption.Value = _fillStyle;
            }

            configOption = rootCategory.Options["FillColor", true];
            if (configOption != null)
            {
                configOption.Value = _fillColor;
            }

            configOption = rootCategory.Options["BackColor", true];
            if (configOption != null)
            {
                configOption.Value = _backColor;
            }

            configOption = rootCategory.Options["HatchStyle", true];
            if (configOption != null)
            {
                configOption.Value = _hatchStyle;
            }

            // Only the path is written. An owned image that has no path is not kept in
            // configuration.
            configOption = rootCategory.Options["ImagePath", true];
            if (configOption != null)
            {
                configOption.Value = _imagePath;
            }

            configOption = rootCategory.Options["Transform", true];
            if (configOption != null)
            {
                configOption.Value = _transform;
            }

            configOption = rootCategory.Options["WrapMode", true];
            if (configOption != null)
            {
                configOption.Value = _wrapMode;
            }

            configOption = rootCategory.Options["LinearGradientMode", true];
            if (configOption != null)
            {
                configOption.Value = _linearGradientMode;
            }

            return rootCategory.Configuration.PersistChanges();
        }

        #endregion

        /// <summary>
        /// Releases the cache reference, disposes the owned image and both page images, and calls
        /// the base class even if a step throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!_disposed)
                {
                    if (disposing)
                    {
                        if (_cachedImage != null)
                        {
                            Singleton<ImageCache>.Instance.ReleaseImageRef(_cachedImage);
                            _cachedImage = null;
                        }

                        this.DisposeImage();

                        if (_pageListImage != null)
                        {
                            _pageListImage.Dispose();
                            _pageListImage = null;
                        }

                        if (_pageTreeImage != null)
                        {
                            _pageTreeImage.Dispose();
                            _pageTreeImage = null;
                        }
                    }
                }

                _disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Writes either the path or the image, as the flag says, so the deserializing constructor
        /// reads back the same choice.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("FillStyle", _fillStyle);
            info.AddValue("FillColor", _fillColor);
            info.AddValue("BackColor", _backColor);
            info.AddValue("HatchStyle", _hatchStyle);

            info.AddValue("StoreImagePath", _storeImagePath);
            if (_storeImagePath)
            {
                info.AddValue("ImagePath", _imagePath);
            }
            else
            {
                info.AddValue("Image", _image);
            }

            // Cached images are registered once with the serialization context, so a shared image
            // is collected only once however many fills point to it.
            if (_storeImagePath && _cachedImage != null)
            {
                SerializationContext serializationContext = context.Context as SerializationContext;
                if (serializationContext != null && !serializationContext.CachedImages.Contains(_cachedImage))
                {
                    serializationContext.CachedImages.Add(_cachedImage);
                }
            }

            // The matrix is saved as its six elements and rebuilt in the deserializing
            // constructor.
            info.AddValue("Transform", _transform != null ? _transform.Elements : null);
            info.AddValue("WrapMode", _wrapMode);
            info.AddValue("LinearGradientMode", _linearGradientMode);
        }

        /// <summary>
        /// Runs after the object graph is restored and takes a fresh cache reference for the stored
        /// path. Only texture fills do this; for other styles the path is kept with no cached
        /// image.
        /// </summary>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);

            if (_fillStyle == FillStyle.Texture &&
                _storeImagePath && !String.IsNullOrEmpty(_imagePath))
            {
                try
                {
                    // The deserializing constructor reads no image in the path case, so finding
                    // image data here is treated as an error. Like a failed lookup, it is only
                    // logged.
                    if (_image != null || _cachedImage != null)
                    {
                        throw new BaseInvalidOperationException("There shouldn't be any image data at this point!");
                    }

                    _cachedImage = Singleton<ImageCache>.Instance.GetImageRef(_imagePath);
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc);
                }
            }
        }

        /// <summary>
        /// Copies every field onto dest. The transform and owned image are cloned, and the cache
        /// reference is duplicated through CopyImageRef after dest's old reference is released, so
        /// each instance releases only its own.
        /// </summary>
        private void CopyValuesTo(FillProperties dest)
        {
            dest._fillStyle = _fillStyle;
            dest._fillColor = _fillColor;
            dest._backColor = _backColor;
            dest._hatchStyle = _hatchStyle;

            dest._storeImagePath = _storeImagePath;
            dest._imagePath = _imagePath;
            if (_cachedImage != null)
            {
                if (dest._cachedImage != null)
                {
                    Singleton<ImageCache>.Instance.ReleaseImageRef(dest._cachedImage);
                }
                dest._cachedImage = Singleton<ImageCache>.Instance.CopyImageRef(_cachedImage);
            }
            else
            {
                if (dest._cachedImage != null)
                {
                    Singleton<ImageCache>.Instance.ReleaseImageRef(dest._cachedImage);
                    dest._cachedImage = null;
                }

                // Disposes dest's old image unless it is the very same object as the source's, so
                // the source's image is never disposed through dest.
                if (dest._image == null || !object.ReferenceEquals(dest._image, _image))
                {
                    dest.DisposeImage();
                }

                if (_image != null)
                {
                    // dest gets its own clone, so disposing either instance leaves the other's
                    // image intact.
                    dest._image = (Image)_image.Clone();
                }
            }
            if (this.Transform == null)
            {
                dest._transform = null;
            }
            else
            {
                dest._transform = _transform.Clone();
            }
            dest._wrapMode = _wrapMode;
            dest._linearGradientMode = _linearGradientMode;
        }

        #region ICloneable Members

        /// <summary>
        /// Same deep copy as the copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new FillProperties(this);
        }

        #endregion
    }
}
