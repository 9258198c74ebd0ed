using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;


namespace Brivelin.CyGUI.Drawing
{
  /// <summary>
  /// Options for font display.
  /// </summary>
  /// <remarks>
  /// Cloning of this class creates exact copy of used options with given interface (inheritance not considered).
  /// </remarks>
  [Serializable]
  [ClassVersion(3)]
  public class TextData : CyDialogData, ICyDialogDefaultsProvider
  {
    /// <summary>
    /// Default height in void units [mm].
    /// </summary>
    public const float defaultHeight = 3.5f;

    /// <summary>
    /// Default world height in [m].
    /// </summary>
    public const double defaultWorldHeight = 0.1;


    /// <summary>
    /// Written into DataVersion on construction and before serializing; readers use it to decide
    /// which optional fields exist.
    /// </summary>
    private const int dataVersion = 3;
    private const string defaultFamilyName = "Arial";
    private const FontStyle defaultFontStyle = System.Drawing.FontStyle.Regular;
    /// <summary>
    /// Lower bounds used by the Height and WorldHeight setters and again when a font is built.
    /// </summary>
    private const float minHeight = 0.5f;
    private const double minWorldHeight = 0.001;
    private string familyName;
    private Color color;
    private FontStyle style;
    private bool scaled;
    private float height;
    private double worldHeight;
    private HAlignment hAlign;
    private VAlignment vAlign;
    private byte charSet;
    private byte pitchAndFamily;


    /// <summary>
    /// Constructor.
    /// </summary>
    public TextData()
    {
      // The defaults give an unscaled regular Arial text of 3.5 mm, black, aligned left and top.
      DataVersion = dataVersion;
      familyName = defaultFamilyName;
      color = Color.Black;
      style = defaultFontStyle;
      scaled = false;
      height = defaultHeight;
      worldHeight = defaultWorldHeight;
      hAlign = HAlignment.Left;
      vAlign = VAlignment.Top;
      charSet = 0;
      pitchAndFamily = 0;
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="theFont">The used <see cref="Font"/> to initialize this data except for color.</param>
    /// <param name="fontColor">The used font <see cref="Color"/>.</param>
    /// <param name="scaled">Flag which indicates world scaled font display.</param>
    /// <param name="worldHeight">In case of world scaling the height of the font in world units.</param>
    /// <param name="hAlign">The horizontal text alignment.</param>
    /// <param name="vAlign">The vertical text alignment.</param>
    public TextData(Font theFont, Color fontColor, bool scaled, double worldHeight, HAlignment hAlign, VAlignment vAlign)
    {
      DataVersion = dataVersion;
      familyName = theFont.Name;
      color = fontColor;
      style = theFont.Style;
      this.scaled = scaled;
      height = theFont.Size;
      this.worldHeight = worldHeight;
      this.hAlign = hAlign;
      this.vAlign = vAlign;
      // The character set follows the font, but pitch and family are always reset to 0.
      charSet = theFont.GdiCharSet;
      pitchAndFamily = 0;
    }


    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="textData">The passed <see cref="TextData"/> instance.</param>
    public TextData(TextData textData)
      : base(textData)
    {
      // Checked after the base constructor has already received the argument.
      if (object.ReferenceEquals(textData, null))
      {
        throw new BaseArgumentNullException("textData");
      }

      // Reuses the private typed copy so every field, including charSet and pitchAndFamily, is
      // taken over.
      textData.CopyValuesTo(this);
    }


    /// <summary>
    /// (De)serialization constructor.
    /// </summary>
    protected TextData(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      familyName = (string)info.GetValue("FamilyName", typeof(string));
      color = (Color)info.GetValue("Color", typeof(Color));
      style = (FontStyle)info.GetValue("Style", typeof(FontStyle));
      scaled = (bool)info.GetValue("Scaled", typeof(bool));
      height = (float)info.GetValue("Height", typeof(float));
      worldHeight = (double)info.GetValue("WorldHeight", typeof(double));
      // Alignment defaults stand in for data that predates version 1 or lacks these entries.
      hAlign = HAlignment.Left;
      vAlign = VAlignment.Top;

      // From version 1 the alignments are expected; a missing entry is logged as a warning and the
      // defaults remain.
      if (DataVersion >= 1)
      {
        try
        {
          hAlign = (HAlignment)info.GetValue("HAlign", typeof(HAlignment));
          vAlign = (VAlignment)info.GetValue("VAlign", typeof(VAlignment));
        }
        catch (SerializationException e)
        {
          Logging.Log(this, "Deserialization constructor", e.Message, LoggingType.Warning);
        }
      }

      // default
      charSet = 0;
      // Version 3 added the GDI bytes; older data keeps 0 for both.
      pitchAndFamily = 0;

      if (DataVersion >= 3)
      {
        try
        {
          charSet = info.GetByte("CharSet");
          pitchAndFamily = info.GetByte("PitchAndFamily");
        }
        catch (SerializationException e)
        {
          Logging.Log(this, "Deserialization constructor", e.Message, LoggingType.Warning);
        }
      }
    }


    /// <summary>
    /// The Family name of the text.
    /// </summary>
    public string FamilyName
    {
      get
      {
        return familyName;
      }

      set
      {
        familyName = value;
      }
    }


    /// <summary>
    /// The text color.
    /// </summary>
    public Color Color
    {
      get
      {
        return color;
      }

      set
      {
        color = value;
      }
    }


    /// <summary>
    /// Use bold display.
    /// </summary>
    public bool Bold
    {
      get
      {
        return FlagSet.AnyFlagsSet(style, FontStyle.Bold);
      }

      set
      {
        int style = (int)this.style;

        if (value)
        {
          FlagSet.SetFlag(ref style, (int)FontStyle.Bold);
        }
        else
        {
          FlagSet.RemoveFlag(ref style, (int)FontStyle.Bold);
        }

        this.style = (FontStyle)style;
      }
    }


    /// <summary>
    /// Use italic display.
    /// </summary>
    public bool Italic
    {
      get
      {
        return FlagSet.AnyFlagsSet(style, FontStyle.Italic);
      }

      set
      {
        int style = (int)this.style;

        if (value)
        {
          FlagSet.SetFlag(ref style, (int)FontStyle.Italic);
        }
        else
        {
          FlagSet.RemoveFlag(ref style, (int)FontStyle.Italic);
        }

        this.style = (FontStyle)style;
      }
    }


    /// <summary>
    /// Use underline display.
    /// </summary>
    public bool Underline
    {
      get
      {
        return FlagSet.AnyFlagsSet(style, FontStyle.Underline);
      }

      set
      {
        int style = (int)this.style;

        if (value)
        {
          FlagSet.SetFlag(ref style, (int)FontStyle.Underline);
        }
        else
        {
          FlagSet.RemoveFlag(ref style, (int)FontStyle.Underline);
        }

        this.style = (FontStyle)style;
      }
    }


    /// <summary>
    /// True if font display is world scaled, false otherwise.
    /// </summary>
    public bool Scaled
    {
      get
      {
        return scaled;
      }

      set
      {
        scaled = value;
      }
    }


    /// <summary>
    /// The font height in void units (displayed font size). View-transform scaled.
    /// </summary>
    public float Height
    {
      get
      {
        return height;
      }

      set
      {
        // Values below 0.5 are raised to 0.5, e.g. 0.2 is stored as 0.5.
        height = Util.Max(value, minHeight);
      }
    }


    /// <summary>
    /// The font height in world units. Not scaled by view-transform (constant world height).
    /// </summary>
    public double WorldHeight
    {
      get
      {
        return worldHeight;
      }

      set
      {
        // Values below 0.001 are raised to 0.001.
        worldHeight = Util.Max(value, minWorldHeight);
      }
    }


    /// <summary>
    /// The <see cref="FontStyle"/>.
    /// </summary>
    public FontStyle Style
    {
      get
      {
        return style;
      }

      set
      {
        style = value;
      }
    }


    /// <summary>
    /// The horizontal alignment of the text.
    /// </summary>
    public HAlignment HAlign
    {
      get
      {
        return hAlign;
      }

      set
      {
        hAlign = value;
      }
    }


    /// <summary>
    /// The vertical alignment of the text. For double lines text the first line is taken (default).
    /// </summary>
    public VAlignment VAlign
    {
      get
      {
        return vAlign;
      }

      set
      {
        vAlign = value;
      }
    }


    /// <summary>
    /// Gets or sets the GDI character set. This parameter is taken from used font initially.
    /// </summary>
    public byte GdiCharSet
    {
      get
      {
        return charSet;
      }

      set
      {
        charSet = value;
      }
    }


    /// <summary>
    /// Gets or sets the GDI pitch and family (default 0).
    /// </summary>
    public byte GdiPitchAndFamily
    {
      get
      {
        return pitchAndFamily;
      }

      set
      {
        pitchAndFamily = value;
      }
    }


    /// <summary>
    /// Creates new font using the family from the current configuration.
    /// </summary>
    /// <returns>The new font.</returns>
    public Font CreateFont()
    {
      // If the font cannot be created, family and style are reset to Arial Regular and creation is
      // tried once more; this reset changes the stored settings, and the result can still be null.
      Font createdFont = CreateFontInternally();

      if (createdFont == null)
      {
        familyName = defaultFamilyName;
        style = defaultFontStyle;
        createdFont = CreateFontInternally();
      }

      return createdFont;
    }


    /// <summary>
    /// Creates a sample text based on the current configuration.
    /// </summary>
    /// <returns>The created sample text.</returns>
    public string CreateSampleText()
    {
      string heightText;

      if (scaled)
      {
        // Scaled text shows the world height with three decimals, e.g. "Text, 0.100 m"; otherwise
        // one decimal in mm, e.g. "Text, 3.5 mm".
        heightText = string.Format("{0:f3} m", worldHeight);
      }
      else
      {
        heightText = string.Format("{0:f1} mm", height);
      }

      return "Text, " + heightText;
    }


    #region Interface Implementation: Equality, Clone, GetObjectData


    /// <summary>
    /// Overloaded equality operator. Compares objects of this type for equality.
    /// </summary>
    /// <remarks>
    /// This comparison does not check for equality of the properties filled in base classes.
    /// </remarks>
    /// <param name="lineProps1">First object to compare.</param>
    /// <param name="lineProps2">Second object to compare.</param>
    /// <returns>True if equal, false otherwise.</returns>
    public static bool operator ==(TextData lineProps1, TextData lineProps2)
    {
      // If both are null, or both are same instance, return true.
      if (object.ReferenceEquals(lineProps1, lineProps2))
      {
        // Covers both null and the same instance.
        return true;
      }

      // If one is null, but not both, return false.
      if (object.ReferenceEquals(lineProps1, null) || object.ReferenceEquals(lineProps2, null))
      {
        return false;
      }

      // Return true if the fields match:
      return lineProps1.Equals(lineProps2);
    }


    /// <summary>
    /// Overloaded unequality operator. Compares objects of this type for unequality.
    /// </summary>
    /// <remarks>
    /// This comparison does not check for equality of the properties filled in base classes.
    /// </remarks>
    /// <param name="lineProps1">First object to compare.</param>
    /// <param name="lineProps2">Second object to compare.</param>
    /// <returns>True if unequal, false otherwise.</returns>
    public static bool operator !=(TextData lineProps1, TextData lineProps2)
    {
      return !(lineProps1 == lineProps2);
    }


    /// <summary>
    /// Test two objects for equality.
    /// </summary>
    /// <remarks>
    /// This comparison does not check for equality of the properties filled in base classes.
    /// </remarks>
    /// <param name="obj">Object to compare.</param>
    /// <returns>True if given object is equal, false otherwise.</returns>
    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }

      TextData compProps = obj as TextData;

      if (compProps != null)
      {
        // Family names are compared ignoring case, and only the height that is currently in use
        // counts: worldHeight when scaled, otherwise height. Character set and pitch are not
        // compared.
        if (string.Compare(familyName, compProps.familyName, true) == 0 &&
          color == compProps.color &&
          style == compProps.style &&
          scaled == compProps.scaled &&
          (scaled ? Util.NearEqual(worldHeight, compProps.worldHeight) : Util.NearEqual(height, compProps.height)) &&
          hAlign == compProps.hAlign &&
          vAlign == compProps.vAlign)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }


    /// <summary>
    /// Gets the hash code for this instance.
    /// </summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
      // The hash uses the same height choice as Equals; the family hash is case-sensitive while
      // Equals is not, so names differing only in case can be equal yet hash differently.
      return familyName.GetHashCode() ^ color.GetHashCode() ^ style.GetHashCode() ^ (scaled ? worldHeight.GetHashCode() : height.GetHashCode()) ^ hAlign.GetHashCode() ^ vAlign.GetHashCode();
    }


    /// <summary>
    /// Copies all underlying fields to the given destination.
    /// </summary>
    /// <param name="destination">The destination <see cref="CyDialogData"/>.</param>
    public override void CopyValuesTo(CyDialogData destination)
    {
      if (object.ReferenceEquals(destination, null))
      {
        throw new BaseArgumentNullException("destination");
      }

      // Copying onto itself would change nothing, so it returns early.
      if (object.ReferenceEquals(destination, this))
      {
        return;
      }

      TextData textData = destination as TextData;

      if (textData == null)
      {
        throw new BaseArgumentException("Parameter has not type 'TextData'.", "destination");
      }

      // Calls the private TextData overload; the cast makes overload resolution pick it instead of
      // recursing.
      CopyValuesTo(textData);
    }


    /// <summary>
    /// Try to read defaults from configuration.
    /// </summary>
    /// <remarks>
    /// This method is only functional of the GlobalConfig has been beforehand set.
    /// </remarks>
    /// <param name="eventArgs">The configuration event arguments.</param>
    /// <returns>True if read successful, false otherwise (unter the prefix key).</returns>
    public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
    {
      CyConfigCategory configCategory = eventArgs.ConfigCategory;

      // An embedded category gets its own sub-category per prefix index so several instances do
      // not overwrite each other.
      if (GlobalConfig.IsEmbeddedCategory(configCategory, this))
      {
        configCategory = GlobalConfig.CreateSubCategory(configCategory, this, eventArgs.PrefixIndex);
      }

      if (configCategory == null)
      {
        return false;
      }

      // Each option is applied only when present and non-null; missing entries keep the current
      // value. Heights are taken as stored, without the minimum clamp.
      CyConfigOption option = configCategory.Options["FamilyName"];

      if (option != null && option.Value != null)
      {
        familyName = (string)option.Value;
      }

      option = configCategory.Options["Color"];

      if (option != null && option.Value != null)
      {
        color = (Color)option.Value;
      }

      option = configCategory.Options["Style"];

      if (option != null && option.Value != null)
      {
        style = (FontStyle)option.Value;
      }

      option = configCategory.Options["Scaled"];

      if (option != null && option.Value != null)
      {
        scaled = (bool)option.Value;
      }

      option = configCategory.Options["Height"];

      if (option != null && option.Value != null)
      {
        height = (float)option.Value;
      }

      option = configCategory.Options["WorldHeight"];

      if (option != null && option.Value != null)
      {
        worldHeight = (double)option.Value;
      }

      option = configCategory.Options["HAlign"];

      if (option != null && option.Value != null)
      {
        hAlign = (HAlignment)option.Value;
      }

      option = configCategory.Options["VAlign"];

      if (option != null && option.Value != null)
      {
        vAlign = (VAlignment)option.Value;
      }

      // Reports success even if no option was found.
      return true;
    }


    /// <summary>
    /// Try to write defaults to configuration.
    /// </summary>
    /// <remarks>
    /// This method is only functional of the GlobalConfig has been beforehand set.
    /// </remarks>
    /// <param name="eventArgs">The configuration event arguments.</param>
    /// <returns>True if write successful, false otherwise (unter the prefix key).</returns>
    public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
    {
      CyConfigCategory configCategory = eventArgs.ConfigCategory;

      if (GlobalConfig.IsEmbeddedCategory(configCategory, this))
      {
        configCategory = GlobalConfig.CreateSubCategory(configCategory, this, eventArgs.PrefixIndex);
      }

      if (configCategory == null)
      {
        return false;
      }

      // The true argument asks for the option to be created when it does not exist yet.
      CyConfigOption option = configCategory.Options["FamilyName", true];

      if (option != null)
      {
        option.Value = familyName;
      }

      option = configCategory.Options["Color", true];

      if (option != null)
      {
        option.Value = color;
      }

      option = configCategory.Options["Style", true];

      if (option != null)
      {
        option.Value = style;
      }

      option = configCategory.Options["Scaled", true];

      if (option != null)
      {
        option.Value = scaled;
      }

      option = configCategory.Options["Height", true];

      if (option != null)
      {
        option.Value = height;
      }

      option = configCategory.Options["WorldHeight", true];

      if (option != null)
      {
        option.Value = worldHeight;
      }

      option = configCategory.Options["HAlign", true];

      if (option != null)
      {
        option.Value = hAlign;
      }

      option = configCategory.Options["VAlign", true];

      if (option != null)
      {
        option.Value = vAlign;
      }

      // The result reflects whether the configuration could be persisted.
      return configCategory.Configuration.PersistChanges();
    }


    /// <summary>
    /// Creates an exact copy of the current instance. Overriden from base class.
    /// </summary>
    /// <returns>Cloned copy of this object.</returns>
    public override object Clone()
    {
      return new TextData(this);
    }


    /// <summary>
    /// Implements ISerializable.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> instance.</param>
    /// <param name="context">The <see cref="StreamingContext"/> instance.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // The current version is stamped before the base class writes it, so the stream always
      // claims version 3 fields.
      DataVersion = dataVersion;
      base.GetObjectData(info, context);
      info.AddValue("FamilyName", familyName);
      info.AddValue("Color", color);
      info.AddValue("Style", style);
      info.AddValue("Scaled", this.scaled);
      info.AddValue("Height", this.height);
      info.AddValue("WorldHeight", this.worldHeight);
      info.AddValue("HAlign", hAlign);
      info.AddValue("VAlign", vAlign);
      info.AddValue("CharSet", charSet);
      info.AddValue("PitchAndFamily", pitchAndFamily);
    }


    #endregion


    #region private methods


    private Font CreateFontInternally()
    {
      try
      {
        if (scaled)
        {
          // Scaled fonts are built at 20 times the world height in millimetres, e.g. 0.1 m gives a
          // 2 mm font.
          const double worldScale = 20;
          double fontSize = worldScale * Util.Max(worldHeight, minWorldHeight);
          return new Font(familyName, (float)fontSize, style, GraphicsUnit.Millimeter, charSet);
        }
        else
        {
          // The clamp is repeated because the fields can be set without the setters, by
          // ReadDefaults or deserialization.
          float fontSize = Util.Max(height, minHeight);
          return new Font(familyName, fontSize, style, GraphicsUnit.Millimeter, charSet);
        }
      }
      catch (Exception e)
      {
        // Any failure, such as an unknown family, is logged and turned into null so CreateFont can
        // fall back.
        Logging.Log(this, "CreateFontInternally", e, LoggingType.Error);
        return null;
      }
    }


    private void CopyValuesTo(TextData destination)
    {
      destination.familyName = familyName;
      destination.color = color;
      destination.style = style;
      destination.scaled = scaled;
      destination.height = height;
      destination.worldHeight = worldHeight;
      destination.hAlign = hAlign;
      destination.vAlign = vAlign;
      destination.charSet = charSet;
      destination.pitchAndFamily = pitchAndFamily;
    }


    #endregion
  }
}
