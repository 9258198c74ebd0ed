/*
 * Holds the settings of a text object: the text and its line count, font data in a TextData, a
 * rotation angle in degrees, and a GDI+ Font built from that TextData. Every constructor,
 * deserialization, ReadDefaults and the public CopyValuesTo end by calling CreateFontObject, and
 * code that edits TextData directly must do the same before using Font. UpdateWorldDimensions
 * measures the output text on a form's Graphics to get its size in world units. Serialization is
 * versioned through DataVersion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.V2D;


namespace Brivelin.CyCore.Text
{
    [
    Serializable(),
    ClassVersion(1)
    ]
    public class TextProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        private string
            text;
        /// <summary>
        /// Set to the number of newline-separated lines whenever Text is assigned, but LineCount
        /// can also be set on its own.
        /// </summary>
        private int
            lineCount;
        /// <summary>
        /// Owned by this object: replaced and disposed by CreateFontObject and released in Dispose.
        /// </summary>
        private Font
            font;
        /// <summary>
        /// Readonly, so copies and defaults are written into this instance rather than replacing
        /// it.
        /// </summary>
        private readonly TextData
            textData;
        private bool
            disposed;
        private double
            angle;                              //in deg


        #region Constructors

        /// <summary>Text properties of an object type's sub type 0.</summary>
        public TextProperties(Type baseObjectType)
            : this(baseObjectType, 0)
        {
        }

        public TextProperties(Type baseObjectType, int subType)
            : base(baseObjectType, subType)
        {
            this.DataVersion = 1;
            text = String.Empty;
            lineCount = 1;
            textData = new TextData();
            angle = 0.0;
            
            // Labels of type BChildTextLabel get top vertical alignment instead of the TextData
            // default.
            if (baseObjectType == typeof(BChildTextLabel))
            {
                textData.VAlign = VAlignment.Top;
            }

            CreateFontObject();
        }

        public TextProperties(Type baseObjectType, int subType, V2DText v2dText)
            : base(baseObjectType, subType)
        {
            if (v2dText == null)
            {
                throw new BaseArgumentNullException("v2dText", "Trying to initialize a 'TextProperties' object using a null reference.");
            }

            text = v2dText.Text;
            lineCount = v2dText.LineCount;
            angle = v2dText.Angle;
            textData = new Brivelin.CyGUI.Drawing.TextData(
                v2dText.TheFont,
                v2dText.FontColor,
                v2dText.Scaled,
                v2dText.WorldHeight,
                v2dText.HAlign,
                v2dText.VAlign);
            // Scaled text takes its world height from the font size: a size of 40 gives 40 × 0.05
            // = 2, passed through Util.Round, replacing the WorldHeight taken from v2dText.
            if (v2dText.Scaled)
            {
                textData.WorldHeight = (float)Brivelin.CyMath.Util.Round(v2dText.TheFont.Size * 0.05f);
            }
    
            CreateFontObject();
        }


        public TextProperties(TextProperties source)
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'TextProperties' object using a null reference.");
            }

            // TextData must exist before copying because the private CopyValuesTo fills it in
            // place; the font is built afterwards since that copy does not build it.
            textData = new TextData();
            source.CopyValuesTo(this);
            CreateFontObject();
        }

        // deserialization
        protected TextProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            text = (string)info.GetValue("Text", typeof(String));
            lineCount = (int)info.GetValue("LineCount", typeof(Int32));

            // Data written with version 1 or later holds the whole TextData, while older data
            // holds only family, style, color and height, which go into a fresh TextData with its
            // other values at their defaults.
            if (this.DataVersion >= 1)
            {
                textData = (TextData)info.GetValue("TextData", typeof(TextData));
            }
            else
            {
                textData = new TextData();
                textData.FamilyName = (string)info.GetValue("FamilyName", typeof(String));
                textData.Style = (FontStyle)info.GetValue("Style", typeof(FontStyle));
                textData.Color = (Color)info.GetValue("Color", typeof(Color));
                textData.Height = (float)info.GetValue("TextHeight", typeof(Single));
            }
            
            angle = (double)info.GetValue("Angle", typeof(Double));
            
            CreateFontObject();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The font is released only on an explicit Dispose and only once, and base.Dispose
                // runs in every case because of the finally.
                if (!this.disposed)
                {
                    // The members of the enclosing class should be destroyed here.
                    // This should only happen once before the destructor.
                    if (disposing)
                    {
                        if (font != null)
                        {
                            font.Dispose();
                            font = null;
                        }
                    }
                }

                disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting Text recounts LineCount from its newline-separated lines; the value must not be
        /// null because OnTextChanged calls Split on it.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strText", AssignablePropertyType.String)]
        public string           Text                    { get { return text; } set { text = value; OnTextChanged(); } }
        public int              LineCount               { get { return lineCount; } set { lineCount = value; } }

        [AssignableProperty(typeof(ResourceHelper), "strTextData", AssignablePropertyType.Display)]
        public TextData         TextData                { get { return this.textData; } }
        /// <summary>
        /// Returns the cached font, which reflects TextData only as of the last CreateFontObject
        /// call.
        /// </summary>
        public Font             Font                    { get { return font; } }
        public Color            Color                   { get { return this.textData.Color; } }
        [AssignableProperty(typeof(ResourceHelper), "strTextAngle", AssignablePropertyType.String)]
        public double           Angle                   { get { return this.angle; } set { this.angle = value; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// The old font is disposed before the new one is made, so a caller still holding the
        /// previous Font has a disposed object.
        /// </summary>
        public void CreateFontObject()
        {
            if (font != null)
            {
                font.Dispose();
            }

            font = textData.CreateFont();
        }

        /// <summary>
        /// Expands placeholders through V2DText.GetOutputText, passing the view's document when
        /// there is a view and null otherwise, then measures the result.
        /// </summary>
        public void UpdateWorldDimensions(IView view, ref double worldHeight, ref double worldWidth)
        {
            if (view == null)
            {
                UpdateWorldDimensions(view, ref worldHeight, ref worldWidth, V2DText.GetOutputText(text, null, view));
                return;
            }

            UpdateWorldDimensions(view, ref worldHeight, ref worldWidth, V2DText.GetOutputText(text, view.Document, view));
        }

        public void UpdateWorldDimensions(IView view, ref double worldHeight, ref double worldWidth, string customText)
        {
            // Measuring needs a Form for CreateGraphics: the view itself if it is one, else the
            // application's MDI form; with neither, worldHeight and worldWidth are left as passed
            // in.
            Form
                f = view as Form;

            // Terrible fall back while moving GraphicsPaths around between Forms!
            if (f == null)
            {
                f = Brivelin.CyCore.Application.MDIForm;
            }

            if (f != null)
            {
                Graphics
                    graphics = f.CreateGraphics();
                double
                    maxLineRatio = 1.0;

                V2DText.GetTextBoxDIN(graphics, font, customText, ref worldHeight, ref worldWidth, ref maxLineRatio);
                graphics.Dispose();
                // For scaled text the measured box only supplies the aspect ratio: a measured box
                // 10 high and 40 wide (ratio 0.25) with maxLineRatio 1, WorldHeight 2.5 and two
                // lines gives height 5 and width 5 / 0.25 × 1.2 = 24. A measured width of 0 uses
                // ratio 1.
                if (textData.Scaled)
                {
                    double
                        ratio = (worldWidth != 0.0 ? worldHeight / worldWidth : 1.0);
                    worldHeight = (double)maxLineRatio * textData.WorldHeight * lineCount;
                    worldWidth = worldHeight / ratio;
                    worldWidth *= 1.2;
                }
            }
        }

        #endregion

        /// <summary>
        /// Same-instance copies are skipped and a null or foreign destination throws; after the
        /// private copy the destination's font is rebuilt from its new TextData.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            TextProperties
                cs = destination as TextProperties;
            if (cs == null)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'TextProperties'!");
            }

            CopyValuesTo(cs);
            cs.CreateFontObject();
        }

        #region ICyDialogPageProvider Members

        /// <summary>
        /// Returns false for null args; otherwise a bound TextPropertiesPage goes under the parent
        /// page node if there is one, else into the page container.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            TextPropertiesPage
                textPropertiesPage = new TextPropertiesPage();
            textPropertiesPage.ListImage = ResourceHelper.LoadBitmap("imgText32");
            textPropertiesPage.TreeImage = ResourceHelper.LoadBitmap("imgText16");
            textPropertiesPage.SetDataReference(this);

            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(textPropertiesPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(textPropertiesPage);
            }
            return true;
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Read settings from embedded category
            CyConfigCategory
                category = eventArgs.ConfigCategory;
            // For an embedded category the settings go to a sub-category made from it, this object
            // and PrefixIndex; a null category at this point returns false.
            if (GlobalConfig.IsEmbeddedCategory(category, this))
            {
                category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
            }
            if (category == null)
            {
                return false;
            }

            // Save data
            CyConfigCategory
                orgCategory = eventArgs.ConfigCategory;
            int
                orgPrefixIndex = eventArgs.PrefixIndex;

            // Set Text-Config
            eventArgs.ConfigCategory = category;
            // The event args point at the chosen category with PrefixIndex -1 only for the
            // TextData call and are restored afterwards, so the caller sees its original values.
            eventArgs.PrefixIndex = -1;
            textData.ReadDefaults(eventArgs);

            // Restore data
            eventArgs.ConfigCategory = orgCategory;
            eventArgs.PrefixIndex = orgPrefixIndex;

            // Read specific data
            CyConfigOption
                option;

            // Angle comes from the same category as TextData; a missing option keeps the current
            // angle and a value that is not a double makes the cast throw.
            option = category.Options["Angle"];
            if ((option != null) && (option.Value != null))
            {
                angle = (double)option.Value;
            }

            // TextData may have changed, so the font is rebuilt.
            CreateFontObject();

            return true;
        }

        /// <summary>
        /// Mirrors ReadDefaults: picks the same category, lets TextData write itself with the args
        /// temporarily redirected, writes Angle, and returns the result of PersistChanges.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Write settings to embedded category
            CyConfigCategory
                category = eventArgs.ConfigCategory;
            if (GlobalConfig.IsEmbeddedCategory(category, this))
            {
                category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
            }
            if (category == null)
            {
                return false;
            }

            // Save data
            CyConfigCategory
                orgCategory = eventArgs.ConfigCategory;
            int
                orgPrefixIndex = eventArgs.PrefixIndex;

            // Set Text-Config
            eventArgs.ConfigCategory = category;
            eventArgs.PrefixIndex = -1;
            textData.WriteDefaults(eventArgs);

            // Restore data
            eventArgs.ConfigCategory = orgCategory;
            eventArgs.PrefixIndex = orgPrefixIndex;

            // Write specific data
            CyConfigOption
                option;
            
            option = category.Options["Angle", true];
            if (option != null)
            {
                option.Value = this.angle;
            }

            return category.Configuration.PersistChanges();
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            return new TextProperties(this);
        }

        #endregion

        #region ISerializable Members

        // serialization
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Version 1 is stamped before the base writes its data, so the deserialization
            // constructor reads TextData as one object.
            this.DataVersion = 1;
            base.GetObjectData(info, context);

            // The values are serialized and stored in info.
            info.AddValue("Text", this.text);
            info.AddValue("LineCount", this.lineCount);
            info.AddValue("TextData", this.textData);
            info.AddValue("Angle", angle);
        }

        #endregion

        /// <summary>
        /// Fields are assigned directly, so OnTextChanged does not run and lineCount must be copied
        /// too; the font is not touched here.
        /// </summary>
        private void CopyValuesTo(TextProperties destination)
        {
            destination.text = this.text;
            destination.lineCount = this.lineCount;
            destination.angle = this.angle;
            textData.CopyValuesTo(destination.textData);
        }

        /// <summary>
        /// Each newline starts one more line, so text with two newlines counts 3 lines, an empty
        /// string counts 1, and a trailing newline adds an empty last line.
        /// </summary>
        private void OnTextChanged()
        {
            string[]
                textStrings = text.Split(new string[] { "\n" }, StringSplitOptions.None);
            lineCount = textStrings.Length;
        }


    }

}
