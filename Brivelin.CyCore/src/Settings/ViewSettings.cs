/*
 * Holds the display and background settings for a 3D view: a display mode, a background mode, a
 * solid color, an image path and four gradient colors. It moves them to and from a preview
 * control, a ViewMap3D, a configuration category and serialized data. The image path is stored
 * relative to the texture default paths where possible and turned back into an absolute path on
 * every read. Two static helpers do this, looking first at the texture file category and falling
 * back to the texture IO register. The copy constructor, Clone and CopyValuesTo all share one
 * private field-by-field copy.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Drawing;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;

namespace Brivelin.CyCore.Settings
{
    /// <summary>
    /// Settings object for a view, usable as dialog data, as a dialog page source and as a source
    /// of stored defaults.
    /// </summary>
    [Serializable]
    public class ViewSettings : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region Member fields

        /// <summary>
        /// These initial values apply to a newly constructed instance. ReadDefaults uses its own
        /// fallbacks when options are missing, and those differ for the four gradient colors.
        /// </summary>
        DisplayMode displayMode = DisplayMode.Shaded;
        BackgroundMode backgroundMode = BackgroundMode.SolidGradient;
        Color backgroundColor = Color.LightSteelBlue;
        /// <summary>
        /// Holds the relative form of the image path when one was found, otherwise the absolute
        /// form; an empty string means no image.
        /// </summary>
        string backgroundImage = string.Empty;
        Color backTopColor = Color.SlateGray;
        Color backHighColor = Color.LightSteelBlue;
        Color backLowColor = Color.LightSteelBlue;
        Color backBottomColor = Color.SlateGray;

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the BView3D type to the base constructor; every value comes from the field
        /// initializers.
        /// </summary>
        public ViewSettings()
            : base(typeof(BView3D), 0)
        {
            // Do nothing else
        }

        public ViewSettings(ViewSettings source)
            : base(source)
        {
            // Copies the eight fields straight across, bypassing the BackgroundImage setter, so
            // the stored path is taken as is without a file existence check.
            source.CopyPropertyValuesTo(this);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that holds serialized object data.</param>
        /// <param name="context">A <see cref="StreamingContext"/> that specifies the source for this cloning operation.</param>
        protected ViewSettings(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Keys must match those written in GetObjectData; the four gradient colors use the
            // shorter keys "topColor", "highColor", "lowColor" and "bottomColor". The image path
            // is assigned to the field directly, so a file missing on this machine is still
            // restored.
            this.DisplayMode = (DisplayMode)info.GetValue("displayMode", typeof(DisplayMode));
            this.BackgroundMode = (BackgroundMode)info.GetValue("backgroundMode", typeof(BackgroundMode));
            this.backgroundColor = (Color)info.GetValue("backgroundColor", typeof(Color));
            this.backgroundImage = (string)info.GetValue("backgroundImage", typeof(string));
            this.backTopColor = (Color)info.GetValue("topColor", typeof(Color));
            this.backHighColor = (Color)info.GetValue("highColor", typeof(Color));
            this.backLowColor = (Color)info.GetValue("lowColor", typeof(Color));
            this.backBottomColor = (Color)info.GetValue("bottomColor", typeof(Color));
        }

        #endregion

        #region Public properties

        public DisplayMode DisplayMode
        {
            get { return displayMode; }
            set { displayMode = value; }
        }

        public BackgroundMode BackgroundMode
        {
            get { return backgroundMode; }
            set { backgroundMode = value; }
        }

        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        /// <summary>
        /// The getter resolves the stored path to an absolute one on each call. The setter only
        /// accepts a non-empty path that resolves to an existing file, then stores its relative
        /// form. For example, the relative value "sky.jpg", when found under the texture default
        /// paths, is stored unchanged as "sky.jpg".
        /// </summary>
        public string BackgroundImage
        {
            get { return ViewSettings.CalculateAbsoluteImageFilePath(this.backgroundImage); }
            set
            {
                // A null or empty value leaves the previous image in place, so the image cannot be
                // cleared through this property.
                if (!string.IsNullOrEmpty(value))
                {
                    string imgFilePath = ViewSettings.CalculateAbsoluteImageFilePath(value);
                    if (string.IsNullOrEmpty(imgFilePath) || !File.Exists(imgFilePath))
                    {
                        return;
                    }

                    // The original value, not the resolved path, is made relative; a value that is
                    // already relative is kept unchanged.
                    this.backgroundImage = ViewSettings.CalculateRelativeImageFilePath(value);
                    if (string.IsNullOrEmpty(this.backgroundImage))
                    {
                        // When no relative form can be found (for example, with neither a texture
                        // category nor a texture register), the absolute resolved path is stored
                        // instead.
                        this.backgroundImage = imgFilePath;
                    }
                }
            }
        }

        public Color TopColor
        {
            get { return this.backTopColor; }
            set { this.backTopColor = value; }
        }

        public Color HighColor
        {
            get { return this.backHighColor; }
            set { this.backHighColor = value; }
        }

        public Color LowColor
        {
            get { return this.backLowColor; }
            set { this.backLowColor = value; }
        }

        public Color BottomColor
        {
            get { return this.backBottomColor; }
            set { this.backBottomColor = value; }
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Pushes all settings to the preview control; BackpicURL receives the absolute path
        /// produced by the BackgroundImage getter.
        /// </summary>
        public void ApplyToPreview(BrivelinPreview previewControl)
        {
            previewControl.DisplayMode = this.DisplayMode;
            previewControl.BackgroundMode = this.BackgroundMode;
            previewControl.BackgroundColor = this.BackgroundColor;
            previewControl.BackpicURL = this.BackgroundImage;
            previewControl.BackgroundTopColor = this.TopColor;
            previewControl.BackgroundHighColor = this.HighColor;
            previewControl.BackgroundLowColor = this.LowColor;
            previewControl.BackgroundBottomColor = this.BottomColor;
        }

        /// <summary>
        /// Pulls the settings back from the preview. The image goes through the BackgroundImage
        /// setter, so an empty URL or a missing file leaves the current image unchanged.
        /// </summary>
        public void RetrieveFromPreview(BrivelinPreview previewControl)
        {
            this.DisplayMode = previewControl.DisplayMode;
            this.BackgroundMode = previewControl.BackgroundMode;
            this.BackgroundColor = previewControl.BackgroundColor;
            this.BackgroundImage = previewControl.BackpicURL;
            this.TopColor = previewControl.BackgroundTopColor;
            this.HighColor = previewControl.BackgroundHighColor;
            this.LowColor = previewControl.BackgroundLowColor;
            this.BottomColor = previewControl.BackgroundBottomColor;
        }

        /// <summary>
        /// The view map's colors are objects that take the values through CopyValuesFrom, reading
        /// the fields directly. The image file name gets the absolute path.
        /// </summary>
        public void ApplyToViewMap(ViewMap3D viewMap)
        {
            viewMap.DisplayMode = this.DisplayMode;
            viewMap.BackgroundMode = this.BackgroundMode;
            viewMap.BackgroundColor.CopyValuesFrom(this.backgroundColor);
            viewMap.BackgroundImageFileName = this.BackgroundImage;
            viewMap.BackgroundTopColor.CopyValuesFrom(this.backTopColor);
            viewMap.BackgroundHighColor.CopyValuesFrom(this.backHighColor);
            viewMap.BackgroundLowColor.CopyValuesFrom(this.backLowColor);
            viewMap.BackgroundBottomColor.CopyValuesFrom(this.backBottomColor);
        }

        /// <summary>
        /// Despite its name, this overload reads from a ViewMap3D. Colors are written straight into
        /// the fields through out parameters, while the image still passes through the validating
        /// setter.
        /// </summary>
        public void RetrieveFromPreview(ViewMap3D viewMap)
        {
            this.DisplayMode = viewMap.DisplayMode;
            this.BackgroundMode = viewMap.BackgroundMode;
            viewMap.BackgroundColor.CopyValuesTo(out this.backgroundColor);
            this.BackgroundImage = viewMap.BackgroundImageFileName;
            viewMap.BackgroundTopColor.CopyValuesTo(out this.backTopColor);
            viewMap.BackgroundHighColor.CopyValuesTo(out this.backHighColor);
            viewMap.BackgroundLowColor.CopyValuesTo(out this.backLowColor);
            viewMap.BackgroundBottomColor.CopyValuesTo(out this.backBottomColor);
        }

        /// <summary>
        /// A relative path is resolved against the texture category's default paths when that
        /// category exists, otherwise against the texture register's. An absolute path is returned
        /// unchanged. With neither the category nor the register available, a relative path also
        /// comes back as is.
        /// </summary>
        internal static string CalculateAbsoluteImageFilePath(string imageFilePath)
        {
            string absoluteImgFilePath;

            IFileTypeCategory textureCategory = IOManager.IOCategories[FileTypeCategoryType.Textures];

            if (textureCategory != null)
            {
                if (PathListItem.IsRelativePath(imageFilePath))
                {
                    absoluteImgFilePath = textureCategory.DefaultPaths.GetAbsolutePath(imageFilePath);
                }
                else
                {
                    absoluteImgFilePath = imageFilePath;
                }
            }
            else
            {
                IORegister ioReg = IOManager.IORegistry[CyFileType.Texture];
                if(ioReg != null && PathListItem.IsRelativePath(imageFilePath))
                {
                    absoluteImgFilePath = ioReg.DefaultPaths.GetAbsolutePath(imageFilePath);
                }
                else
                {
                    absoluteImgFilePath = imageFilePath;
                }
            }

            return absoluteImgFilePath;
        }

        /// <summary>
        /// A relative input is always returned unchanged. An absolute input is made relative
        /// through the texture category's default paths, or through the texture register's when
        /// there is no category. If neither exists, the result is null, which the BackgroundImage
        /// setter answers by storing the absolute path.
        /// </summary>
        internal static string CalculateRelativeImageFilePath(string imageFilePath)
        {
            string relativeImgFilePath = null;

            IFileTypeCategory textureCategory = IOManager.IOCategories[FileTypeCategoryType.Textures];
            if (textureCategory != null)
            {
                if (PathListItem.IsRelativePath(imageFilePath))
                {
                    relativeImgFilePath = imageFilePath;
                }
                else
                {
                    relativeImgFilePath = textureCategory.DefaultPaths.GetRelativePath(imageFilePath);
                }
            }
            else if (PathListItem.IsRelativePath(imageFilePath))
            {
                relativeImgFilePath = imageFilePath;
            }
            else
            {
                IORegister ioReg = IOManager.IORegistry[CyFileType.Texture];
                if(ioReg != null)
                {
                    // For an absolute input and no texture category the result is made relative
                    // to the register's default paths.
                    relativeImgFilePath = ioReg.DefaultPaths.GetRelativePath(imageFilePath);
                }
            }

            return relativeImgFilePath;
        }

        #endregion

        #region BaseProperties implementation

        /// <summary>
        /// A null destination throws, copying onto itself does nothing, and a destination that is
        /// not a ViewSettings is ignored without error. Only the fields declared in this class are
        /// copied here.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");

            if (object.ReferenceEquals(destination, this))
                return;

            ViewSettings dest = destination as ViewSettings;
            if (dest == null)
                return;

            this.CopyPropertyValuesTo(dest);
        }

        #endregion

        #region ICyDialogPageProvider implementation

        /// <summary>
        /// Returns false for null arguments. Otherwise it creates a settings page, hands this
        /// instance to it, and reports success.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null) return false;

            ViewSettingsPage page = new ViewSettingsPage();
            // The page is given this instance itself rather than a copy made here.
            page.SetDataReference(this);
            page.ListImage = ResourceHelper.LoadBitmap("imgViewSettingsPage");
            page.TreeImage = null;

            // The page goes under the given parent node when there is one, otherwise at the top
            // level of the page container.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        #endregion
        #region ICyDialogDefaultsProvider implementation

        /// <summary>
        /// Each option is looked up by name, and a missing option or a null value falls back to a
        /// hard-coded default. The casts assume each stored value has the matching type; any other
        /// type throws an InvalidCastException. Fields are set directly, so a stored image path is
        /// not checked for existence. Returns false only when there is no configuration category.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null)
                return false;

            CyConfigOption option = category.Options["DisplayMode"];
            if (option != null && option.Value != null)
            {
                this.displayMode = (DisplayMode)option.Value;
            }
            else
            {
                this.displayMode = DisplayMode.Shaded;
            }

            option = category.Options["BackgroundMode"];
            if (option != null && option.Value != null)
            {
                this.backgroundMode = (BackgroundMode)option.Value;
            }
            else
            {
                this.backgroundMode = BackgroundMode.SolidGradient;
            }

            option = category.Options["BackgroundColor"];
            if (option != null && option.Value != null)
            {
                this.backgroundColor = (Color)option.Value;
            }
            else
            {
                this.backgroundColor = Color.LightSteelBlue;
            }

            option = category.Options["BackgroundImage"];
            if (option != null && option.Value != null)
            {
                this.backgroundImage = (string)option.Value;
            }
            else
            {
                this.backgroundImage = string.Empty;
            }

            option = category.Options["TopColor"];
            if (option != null && option.Value != null)
            {
                this.backTopColor = (Color)option.Value;
            }
            else
            {
                // This fallback and the three gradient fallbacks below differ from the field
                // initializers (SlateGray and LightSteelBlue).
                this.backTopColor = Color.Blue;
            }

            option = category.Options["HighColor"];
            if (option != null && option.Value != null)
            {
                this.backHighColor = (Color)option.Value;
            }
            else
            {
                this.backHighColor = Color.Azure;
            }

            option = category.Options["LowColor"];
            if (option != null && option.Value != null)
            {
                this.backLowColor = (Color)option.Value;
            }
            else
            {
                this.backLowColor = Color.LightGreen;
            }

            option = category.Options["BottomColor"];
            if (option != null && option.Value != null)
            {
                this.backBottomColor = (Color)option.Value;
            }
            else
            {
                this.backBottomColor = Color.Green;
            }

            return true;
        }

        /// <summary>
        /// Writes all eight fields under the same option names that ReadDefaults reads. The stored
        /// image path goes out in its stored, possibly relative, form.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null)
                return false;

            // Each lookup passes true as the second argument, and any option that still comes back
            // null is skipped.
            CyConfigOption option = category.Options["DisplayMode", true];
            if (option != null)
            {
                option.Value = this.displayMode;
            }

            option = category.Options["BackgroundMode", true];
            if (option != null)
            {
                option.Value = this.backgroundMode;
            }

            option = category.Options["BackgroundColor", true];
            if (option != null)
            {
                option.Value = this.backgroundColor;
            }

            option = category.Options["BackgroundImage", true];
            if (option != null)
            {
                option.Value = this.backgroundImage;
            }

            option = category.Options["TopColor", true];
            if (option != null)
            {
                option.Value = this.backTopColor;
            }

            option = category.Options["HighColor", true];
            if (option != null)
            {
                option.Value = this.backHighColor;
            }

            option = category.Options["LowColor", true];
            if (option != null)
            {
                option.Value = this.backLowColor;
            }

            option = category.Options["BottomColor", true];
            if (option != null)
            {
                option.Value = this.backBottomColor;
            }

            // All values are assigned before this single persist call, whose result becomes the
            // method's return value.
            return category.Configuration.PersistChanges();
        }

        #endregion

        #region ICloneable implementation

        /// <summary>
        /// Goes through the copy constructor, so the clone gets the base copy plus the eight fields
        /// of this class.
        /// </summary>
        public override object Clone()
        {
            return new ViewSettings(this);
        }

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination <see cref="StreamingContext"/> for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is added first; the keys below must match those read by the
            // serialization constructor.
            base.GetObjectData(info, context);

            info.AddValue("displayMode", this.displayMode);
            info.AddValue("backgroundMode", this.backgroundMode);
            info.AddValue("backgroundColor", this.backgroundColor);
            info.AddValue("backgroundImage", this.backgroundImage);
            info.AddValue("topColor", this.backTopColor);
            info.AddValue("highColor", this.backHighColor);
            info.AddValue("lowColor", this.backLowColor);
            info.AddValue("bottomColor", this.backBottomColor);
        }

        #endregion

        #region Private functions

        /// <summary>
        /// A plain field copy with no setter logic, so the image path moves in its stored form and
        /// the destination's previous values are overwritten.
        /// </summary>
        private void CopyPropertyValuesTo(ViewSettings dest)
        {
            dest.displayMode = this.displayMode;
            dest.backgroundMode = this.backgroundMode;
            dest.backgroundColor = this.backgroundColor;
            dest.backgroundImage = this.backgroundImage;
            dest.backTopColor = this.backTopColor;
            dest.backHighColor = this.backHighColor;
            dest.backLowColor = this.backLowColor;
            dest.backBottomColor = this.backBottomColor;
        }

        #endregion
    }
}
