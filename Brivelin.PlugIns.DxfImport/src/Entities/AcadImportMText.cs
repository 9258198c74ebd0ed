using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using System.Text;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.CyCore.V2D;

namespace Brivelin.PlugIns.DxfImport.Entities
{
  /// <summary>
  ///   MText import representation.
  /// </summary>
  [Serializable()]
  public class AcadImportMText : AcadImportEntity, IDisposable
  {
    #region Constant Definitions

    /// <summary>
    ///   Current serialization version.
    /// </summary>
    private const Int32 CurrentVersion = 10;

    /// <summary>
    ///   Constant for the begin of a text format switch sequence.
    /// </summary>
    private const String TEXT_FORMAT_SWITCH_1 = "{";

    /// <summary>
    ///   Constant for the end of a text format switch sequence.
    /// </summary>
    private const String TEXT_FORMAT_SWITCH_2 = "}";

    /// <summary>
    ///   Constant for the begin of a text format switch sequence.
    /// </summary>
    private const String TEXT_FORMAT_SWITCH_3 = @"\";

    /// <summary>
    ///   Constant for the end of a text format switch sequence.
    /// </summary>
    private const String TEXT_FORMAT_SWITCH_4 = @";";

    /// <summary>
    ///   String for new line ofset processing.
    /// </summary>
    private const String NEW_LINE_SWITCH = @"\P";

    /// <summary>
    ///   Constant for 'Bold' switch.
    /// </summary>
    private const String BOLD_PROPERTY = "b";

    /// <summary>
    ///   Constant for 'Italic' switch.
    /// </summary>
    private const String ITALIC_PROPERTY = "i";

    /// <summary>
    ///   Constant for 'CharSet' of the font.
    /// </summary>
    private const String CHARSET_PROPERTY = "c";

    /// <summary>
    ///   Constant for 'PitchFamily' of font.
    /// </summary>
    private const String PITCH_PROPERTY = "p";

    #endregion Constant Definitions

    #region Member Variables

    /// <summary>
    ///   The insertion point.
    /// </summary>
    private readonly Vector3 point;

    /// <summary>
    ///   The Text properties.
    /// </summary>
    private readonly TextData textData;

    /// <summary>
    ///   The text.
    /// </summary>
    private String text;

    /// <summary>
    ///   Font used for the text.
    /// </summary>
    private Font font;

    /// <summary>
    ///   Text width in world units.
    /// </summary>
    private Double worldWidth;

    /// <summary>
    ///   Text height in world units.
    /// </summary>
    private Double worldHeight;

    /// <summary>
    ///   Rotational angle with respect to the horizontal.
    /// </summary>
    private Double angle;

    /// <summary>
    ///   The text format switches to apply.
    /// </summary>
    private BaseList<SwitchInfo> switches;

    /// <summary>
    ///   The line count. Calculated in the constructors.
    /// </summary>
    private Int32 lineCount;

    /// <summary>
    ///   Track whether Dispose has been called.
    /// </summary>
    private Boolean disposed;

    #endregion Member Variables

    #region Constructor

    /// <summary>
    ///   Initializes a new instance of the AcadImportMText.
    /// </summary>
    /// <param name="entity">
    ///   The IVAcadMText 'Autodesk.AutoCAD.Interop' object.
    /// </param>
    /// <param name="point">
    ///   The transformed (e.g. 'OCS to WCS') insertion point.
    /// </param>
    public AcadImportMText(TeighaX.IAcadEntity entity, Vector3 point)
      : base(entity)
    {
      // Stamp the current version so that GetObjectData and the version-gated fields in the
      // deserialization constructor agree on the layout this instance was built with.
      this.Version = CurrentVersion;

      // check the type of the 'AcadEntity'
      TeighaX.IAcadMText acadMText = entity as TeighaX.IAcadMText;
      // Only MText entities carry TextString, AttachmentPoint and Rotation; any other entity type
      // is rejected before any state is set.
      if (acadMText == null)
      {
        throw new BaseArgumentException(
          @"Entity is not an 'IAcadMText'.", @"entity");
      }

      // initialize member variables
      switches = null;
      // The separator is a static shared by every SwitchInfo, so the most recently constructed
      // MText decides how height values like "\H1.5x" are converted to numbers.
      SwitchInfo.DecimalSeperator =
        System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;

      // get the relevant data
      this.point = point;
      this.textData = new TextData();
      // Parsing must run before CreateFont: ParseTextString fills textData with the family, bold,
      // italic, charset and pitch from the first font switch, and it also fills this.switches.
      this.text = ParseTextString(acadMText.TextString);
      this.font = this.textData.CreateFont();
      // This reads this.text, so it has to come after ParseTextString has turned each \P into
      // Environment.NewLine.
      this.lineCount = GetLineCount();

      // set sizes
      SetFormatFromAttachmentPoint(acadMText);
      // These are placeholder extents. Callers are expected to run UpdateWorldDimensions to
      // measure the real text, and then UpdatePosition, which depends on these sizes.
      this.worldWidth = 0.1;
      this.worldHeight = 0.1;
      this.angle = acadMText.Rotation;
    }

    /// <summary>
    ///   Initializes a new instance of the AcadImportMText.
    /// </summary>
    /// <param name="source">
    ///   The Entity from which to initialize the instance.
    /// </param>
    public AcadImportMText(AcadImportMText source)
      : base(source)
    {
      // copy the reference members.
      if (source.point != null)
      {
        // Cloning the point keeps a later Translate or UpdatePosition on the copy from moving the
        // source entity as well.
        this.point = (Vector3)source.point.Clone();
      }
      else
      {
        this.point = null;
      }

      if (source.text != null)
      {
        this.text = (String)source.text.Clone();
      }
      else
      {
        this.text = null;
      }

      if (source.textData != null)
      {
        // Each copy builds its own Font from the cloned data. Font is IDisposable, so sharing the
        // source's instance would let one Dispose break the other entity.
        this.textData = (TextData)source.textData.Clone();
        this.font = this.textData.CreateFont();
      }
      else
      {
        this.textData = null;
        this.font = null;
      }

      // copy the value members.
      this.worldWidth = source.worldWidth;
      this.worldHeight = source.worldHeight;
      this.angle = source.angle;
      this.lineCount = source.lineCount;

      // copy text formatting switches
      if (source.switches != null)
      {
        // The switch list is copied rather than referenced so that index edits on one entity do
        // not leak into the other.
        this.switches = (BaseList<SwitchInfo>)source.switches.Copy();
      }
      else
      {
        this.switches = null;
      }
    }

    /// <summary>
    ///   Initializes a new instance of the AcadImportMText.
    /// </summary>
    /// <param name="info">
    ///   The SerializationInfo from which to serialize the object.
    /// </param>
    /// <param name="context">
    ///   The StreamingContext for the serialization.
    /// </param>
    /// <exception cref="ArgumentNullException">
    ///   If the info is null.
    /// </exception>
#pragma warning disable 1026
    protected AcadImportMText(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
      // get the reference members
      this.point = (Vector3)info.GetValue("point", typeof(Vector3));
      // lineCount is not stored, so after deserialization it is recomputed from the text.
      this.text = info.GetString("text");
      this.lineCount = this.text != null ? GetLineCount() : 0;
      this.textData = (TextData)info.GetValue("textData", typeof(TextData));

      // get the value members
      this.worldHeight = info.GetDouble("worldHeight");
      this.worldWidth = info.GetDouble("worldWidth");

      // set version safe members
      this.angle = 0.0;
      this.switches = null;
      try
      {
        // Angle and Switches were only written from version 10 onward. Older streams keep angle at
        // 0 and have no switches.
        if (this.Version >= 10)
        {
          // A missing entry throws SerializationException. It is only logged, so anything read
          // before the failure (for example Angle) keeps its value and the rest keeps its default.
          this.angle = info.GetDouble("Angle");
          // ReSharper disable PossibleInvalidCastException
          this.switches =
            (BaseList<SwitchInfo>)info.GetValue("Switches", typeof(BaseList<SwitchInfo>));
          // ReSharper restore PossibleInvalidCastException
        }
      }
      catch (SerializationException ex)
      {
        Logging.Log(
          this, "Deserialization constructor", ex.Message, LoggingType.Exception);
      }
      // Font is not serialized, so it is rebuilt from textData here. This assumes textData was
      // present in the stream.
      this.font = this.textData.CreateFont();
    }
#pragma warning restore 1026
    #endregion Constructor

    #region Overrides

    public override object Clone()
    {
      return new AcadImportMText(this);
    }

    /// <summary>
    ///   Implementation of the Dispose pattern.
    /// </summary>
    /// <param name="disposing">
    ///   true to release both managed and unmanaged resources;
    ///   false to release only unmanaged resources.
    /// </param>
    protected virtual void Dispose(Boolean disposing)
    {
      // Guards against disposing the font twice when Dispose is called more than once.
      if (this.disposed == false)
      {
        if (disposing)
        {
          if (this.font != null)
          {
            this.font.Dispose();
            this.font = null;
          }
        }
      }
      this.disposed = true;
    }

    /// <summary>
    ///   This code added to correctly
    ///   implement the disposable pattern.
    /// </summary>
    public void Dispose()
    {
      // Do not change this code. 
      // Put cleanup code in Dispose( Boolean disposing ) above.
      this.Dispose(true);
    }

    /// <summary>
    ///   Populates the SerializationInfo with the data of the object.
    /// </summary>
    /// <param name="info">
    ///   The SerializationInfo to populate with data.
    /// </param>
    /// <param name="context">
    ///   The destination for this serialization.
    /// </param>
    /// <exception cref="ArgumentNullException">
    ///   If the info is null.
    /// </exception>
    public override void GetObjectData(
      SerializationInfo info, StreamingContext context)
    {
      // Always written as the current version, because every field up to version 10 is added
      // below.
      this.Version = CurrentVersion;
      base.GetObjectData(info, context);

      // set the reference members
      info.AddValue("point", this.point);
      info.AddValue("text", this.text);
      info.AddValue("textData", this.textData);

      // set the value members
      info.AddValue("worldHeight", this.worldHeight);
      info.AddValue("worldWidth", this.worldWidth);
      info.AddValue("Angle", this.angle);
      // A null list is written as a null entry, and it reads back as null.
      info.AddValue("Switches", this.switches);
    }

    /// <summary>
    ///   Copy values to destination.
    /// </summary>
    /// <param name="destEntity">
    ///   The target AcadImportMText to copy value members to.
    /// </param>
    public override void CopyValuesTo(AcadImportEntity destEntity)
    {
      // check the parameters
      if (destEntity == null)
      {
        throw new BaseArgumentNullException("destEntity");
      }
      // Copying onto itself is a no-op. Without this check, CopyValuesFrom on shared objects would
      // copy onto themselves.
      if (ReferenceEquals(destEntity, this))
      {
        return; // copying the same object.
      }

      // check the type of the 'AcadImportEntity'
      AcadImportMText destination = destEntity as AcadImportMText;
      if (destination == null)
      {
        throw new BaseArgumentException(
          "Parameter 'destEntity' is not of type 'AcadImportMText'!");
      }

      // copy all 'base' values
      base.CopyValuesTo(destEntity);

      // copy all 'AcadImportMText' values
      destination.point.CopyValuesFrom(this.point);
      // The string is shared instead of cloned. This is fine because .NET strings are immutable.
      destination.text = this.text;
      // The destination's Font is not rebuilt here. The caller must call UpdateFont on the
      // destination for the copied font data to take effect.
      destination.textData.CopyValuesFrom(this.textData);
      destination.worldWidth = this.worldWidth;
      destination.worldHeight = this.worldHeight;
      destination.angle = this.angle;
      destination.lineCount = this.lineCount;
      // An existing destination list is reused and overwritten; one is created only when needed.
      if (this.switches != null)
      {
        if (destination.switches == null)
        {
          destination.switches = new BaseList<SwitchInfo>();
        }
        destination.switches.CopyValuesFrom(this.switches);
      }
      else
      {
        destination.switches = null;
      }
    }

    /// <summary>
    ///   Create the V2DObject represention of the entity.
    /// </summary>
    /// <returns>
    ///   The V2DObject.
    /// </returns>
    public override V2DObject CreateV2DObject()
    {
      V2DText text = new V2DText(
        new Vector2(this.point), this.text,
        this.font, this.worldHeight, this.worldWidth,
        this.textData.Scaled, this.angle, this.textData.Color,
        this.lineCount,
        this.textData.HAlign, this.textData.VAlign,
        V2DObjectBehaviorFlags.OpacityDependent |
        V2DObjectBehaviorFlags.SelectionHighlight |
        V2DObjectBehaviorFlags.Draggable,
        CurrentVersion);
      // Switches become per-range modifications on the display text. Switches without a
      // modification, such as font switches, are skipped.
      if (switches != null && switches.Count > 0)
      {
        V2DTextModificationList modifications = new V2DTextModificationList(switches.Count);
        foreach (SwitchInfo info in switches)
        {
          V2DTextModification mod = info.CreateTextModification();
          if (mod != null)
          {
            modifications.Add(mod);
          }
        }
        if (modifications.Count > 0)
        {
          if (text.TextModifier == null)
          {
            text.TextModifier = new V2DTextModifier();
          }
          // B-M3..? (and earlier?) cannot handle text modification with 
          // 'Parameters' at same indexe (extension methods 'SetModification', 'GetModification').
          // Brute force fix.
          if (modifications.Count == 2 &&
            modifications[0].StartIndex == modifications[1].StartIndex &&
            (modifications[0].ModificationType ==
             V2DTextModificationType.Scale ||
             modifications[1].ModificationType ==
             V2DTextModificationType.Scale))
          {
            if (modifications[0].ModificationType ==
              V2DTextModificationType.Scale)
            {
              text.TextModifier.AddModification(
                modifications[1].StartIndex,
                modifications[1].ModificationType,
                modifications[0].Scale);
            }
            else
            {
              text.TextModifier.AddModification(
                modifications[0].StartIndex,
                modifications[0].ModificationType,
                modifications[1].Scale);
            }
          }
          else
          {
            foreach (V2DTextModification mod in modifications)
            {
              text.TextModifier.AddModification(mod.StartIndex, mod.ModificationType, mod.Scale);
            }
          }
        }
      }
      return text;
    }

    /// <summary>
    ///   Recalculate the Bounding Box.
    /// </summary>
    /// <param name="boundingBox">
    ///   Contains the current north-east and south-west corners.
    ///   Updated by the call.
    /// </param>
    /// <remarks>
    ///   It is assumed, that the insertion point is equal to the
    ///   upper left corner.
    /// </remarks>
    public override void AddBounds(BBox2 boundingBox)
    {
      // The insertion point is taken as the top-left corner, so the box spans from (x, y - height)
      // to (x + width, y). Rotation is not taken into account.
      Vector3 se = new Vector3(this.point);
      se.y -= this.worldHeight;
      Vector3 ne = new Vector3(this.point);
      ne.x += this.worldWidth;

      // Update the 'AdjustableEntity' bounding rectangle.
      if (se.x < boundingBox.min.x)
      {
        boundingBox.min.x = se.x;
      }
      if (se.y < boundingBox.min.y)
      {
        boundingBox.min.y = se.y;
      }
      if (ne.x > boundingBox.max.x)
      {
        boundingBox.max.x = ne.x;
      }
      if (ne.y > boundingBox.max.y)
      {
        boundingBox.max.y = ne.y;
      }
    }

    /// <summary>
    ///   Move the entity by translation.
    /// </summary>
    /// <param name="translation">
    ///   The translation vector.
    /// </param>
    public override void Translate(Vector2 translation)
    {
      // Only x and y move; z stays unchanged in this 2D drawing.
      this.point.Translate(translation.x, translation.y, 0.0);
    }

    #endregion Overrides

    #region Properties

    /// <summary>
    ///   Gets the text data.
    /// </summary>
    public TextData TextData
    {
      get { return this.textData; }
    }

    /// <summary>
    ///   Gets the count of lines that make up the text.
    /// </summary>
    public Int32 LineCount
    {
      get { return this.lineCount; }
    }

    #endregion Properties

    #region Update Methods

    /// <summary>
    ///   Update the Font information in the Metafile.
    /// </summary>
    /// <remarks>
    ///   Used when the Text Data information (font,size etc...) has been updated
    /// </remarks>
    public void UpdateFont()
    {
      // The old font is disposed before it is replaced so its GDI handle is not leaked on each
      // update.
      if (this.font != null)
      {
        this.font.Dispose();
        this.font = null;
      }
      this.font = this.textData.CreateFont();
    }

    /// <summary>
    ///   Update the world dimensions for the text string.
    /// </summary>
    /// <param name="view">
    ///   The 'CyView' showing the bounds.
    /// </param>
    /// <remarks>
    ///   Used when the Text Data information or other factors
    ///   (font,size etc...) has been updated.
    /// </remarks>
    public void UpdateWorldDimensions(IView view)
    {
      // May be called as result of loading from file, i.e. CyView not yet available.
      Form gsView = view as Form;
      // Without a view, for example while loading from a file, the main MDI form supplies the
      // Graphics used to measure the text.
      if (gsView == null)
      {
        gsView = Brivelin.CyCore.Application.MDIForm;
      }
      // If there is no form at all, the placeholder extents are left as they are.
      if (gsView != null)
      {
        System.Drawing.Graphics graphics = gsView.CreateGraphics();
        // GetOutputText receives a null document when there is no view.
        String toEvaluate = V2DText.GetOutputText(this.text, view != null ? view.Document : null, view);
        Double aspect = 1.0;
        V2DText.GetTextBoxDIN(
          graphics, this.font, toEvaluate,
          ref this.worldHeight, ref this.worldWidth, ref aspect);
        graphics.Dispose();
        // For scaled text, the height comes from the TextData world height times the aspect
        // returned by GetTextBoxDIN, and the width keeps the measured height-to-width ratio. For
        // example, measured 2 x 10 gives a ratio of 0.2; with aspect 1 and WorldHeight 5, the
        // result is height 5 and width 25.
        if (this.textData.Scaled)
        {
          // A zero measured width falls back to a ratio of 1 so the division is avoided.
          Double originalAspect = this.worldWidth != 0.0 ?
            this.worldHeight / this.worldWidth : 1.0;
          this.worldHeight = aspect * this.textData.WorldHeight;
          this.worldWidth = this.worldHeight / originalAspect;
        }
      }
    }

    /// <summary>
    /// Update the position depending on the document and the 
    /// text alignment type.
    /// </summary>
    public void UpdatePosition()
    {
      // Returns early when there is no textData, and also for Left text anchored at the top. For
      // that combination neither horizontal nor vertical alignment is needed.
      if (this.textData == null ||
        (this.textData.HAlign == HAlignment.Left &&
        this.textData.VAlign == VAlignment.Top))
      {
        // This moves the point to the top-left corner that AddBounds and the display assume. It
        // changes the point in place, so calling it twice shifts the text twice. Call it after
        // UpdateWorldDimensions.
        return;
      }
      // Handle Horizontal alignment.
      if (this.textData.HAlign == HAlignment.Center)
      {
        this.point.x -= 0.5 * this.worldWidth;
      }
      else if (this.textData.HAlign == HAlignment.Right)
      {
        this.point.x -= this.worldWidth;
      }
      // Handle vertical alignment.
      if (this.textData.VAlign == VAlignment.Middle)
      {
        // World y grows upward, so raising the anchor by half the height, or by the full height
        // for Bottom, puts the point at the top edge.
        this.point.y += 0.5 * this.worldHeight;
      }
      else if (this.textData.VAlign == VAlignment.Bottom)
      {
        this.point.y += this.worldHeight;
      }
    }
    #endregion Update Methods

    #region Static 'Helper" Methods

    /// <summary>
    ///   Set the text alignment from the attachment point of the MText.
    /// </summary>
    /// <param name="mText">
    ///   The MText to read the attachment point from.
    /// </param>
    private void SetFormatFromAttachmentPoint(TeighaX.IAcadMText mText)
    {
      if (mText == null)
      {
        return;
      }

      // Symbols:
      // - "L" = Left.
      // - "C" = Center.
      // - "R" = Right.
      // - "T" = Top.
      // - "M" = Middle.
      // - "B" = Bottom.
      switch (mText.AttachmentPoint)
      {
        case TeighaX.AcAttachmentPoint.acAttachmentPointTopLeft: // "TL"
          this.textData.HAlign = HAlignment.Left;
          this.textData.VAlign = VAlignment.Top;
          break;
        case TeighaX.AcAttachmentPoint.acAttachmentPointTopCenter:  // "TC"
          this.textData.HAlign = HAlignment.Center;
          this.textData.VAlign = VAlignment.Top;
          break;
        case TeighaX.AcAttachmentPoint.acAttachmentPointTopRight:  // "TR"
          this.textData.HAlign = HAlignment.Right;
          this.textData.VAlign = VAlignment.Top;
          break;
        case TeighaX.AcAttachmentPoint.acAttachmentPointMiddleLeft:  // "ML"
          this.textData.HAlign = HAlignment.Left;
          this.textData.VAlign = VAlignment.Middle;
          break;
        case TeighaX.AcAttachmentPoint.acAttachmentPointMiddleCenter:  // "MC"
          this.textData.HAlign = HAlignment.Center;
          this.textData.VAlign = VAlignment.Middle;
          break;
        case TeighaX.AcAttachmentPoint.acAttachmentPointMiddleRight:  // "MR"
          this.textData.HAlign = HAlignment.Right;
          this.textData.VAlign = VAlignment.Middle;
          break;
        case TeighaX.AcAttachmentPoint.acAttachmentPointBottomLeft:  // "BL"
          this.textData.HAlign = HAlignment.Left;
          this.textData.VAlign = VAlignment.Bottom;
          break;
        case TeighaX.AcAttachmentPoint.acAttachmentPointBottomCenter:  // "BC"
          this.textData.HAlign = HAlignment.Center;
          this.textData.VAlign = VAlignment.Bottom;
          break;
        case TeighaX.AcAttachmentPoint.acAttachmentPointBottomRight:  // "BR"
          this.textData.HAlign = HAlignment.Right;
          this.textData.VAlign = VAlignment.Bottom;
          break;
        default:
          break;
      }
    }

    /// <summary>
    ///   Parse the MText string into plain text and format switches.
    /// </summary>
    /// <param name="text">
    ///   The MText string.
    /// </param>
    /// <returns>
    ///   The plain text.
    /// </returns>
    private String ParseTextString(String text)
    {
      // Switch indexes are first relative to their own part and are made relative to the joined
      // text further down. Part boundaries are where '{' and '}' occurred.
      StringCollection parts = GetTextStringParts(text);
      BaseList<BaseList<SwitchInfo>> switches =
        new BaseList<BaseList<SwitchInfo>>(parts.Count);
      Boolean fontSwitchParsed = false;
      Int32 switchCount = 0;
      String resultText;
      Int32 i;

      // Parse CAD MText string for new line, font, color and format properties.
      // NOTE: There is a distinct non-CAD interpretation of MText under .NET.
      for (i = 0; i < parts.Count; i++)
      {
        switches.Add(new BaseList<SwitchInfo>());
        // This also strips \P, \~ and the over/underline codes from the part and collects its
        // backslash-semicolon switches.
        parts[i] = ParseCadTextString(parts[i], switches[i]);
        switchCount += switches[i].Count;
        foreach (SwitchInfo info in switches[i])
        {
          // Parse can add displayed text (the body of a stacked switch) to the end of the part.
          // Font and height switches set indexEnd to -1 here.
          String infoTextString = info.Parse();
          if (!String.IsNullOrEmpty(infoTextString))
          {
            parts[i] += infoTextString;
          }
          // An oblique switch (\Q or \q) is mapped to italic.
          if (info.IsPitchSwitch)
          {
            textData.Italic = true;
          }
        }
        foreach (SwitchInfo info in switches[i])
        {
          // An indexEnd of -1 means the switch runs to the end of its own part, that is, to the
          // closing '}'.
          if (info.indexEnd < 0)
          {
            info.indexEnd = parts[i].Length - 1;
          }
          if (fontSwitchParsed == false && info.IsFontSwitch)
          {
            // Only take the first font switch into account.
            ParseFont(info.switchText, textData);
            fontSwitchParsed = true;
          }
        }
      }
      // The list is rebuilt on every parse. If there are no switches and the list is null, it
      // stays null, and CreateV2DObject checks for that.
      if (this.switches != null)
      {
        this.switches.Clear();
      }
      if (this.switches == null && switchCount > 0)
      {
        this.switches = new BaseList<SwitchInfo>(switchCount);
      }
      resultText = String.Empty;
      for (i = 0; i < parts.Count; i++)
      {
        // Empty parts are dropped together with their switches, so a switch that applied only to
        // empty text is not carried over.
        if (!String.IsNullOrEmpty(parts[i]))
        {
          foreach (SwitchInfo info in switches[i])
          {
            // This turns part-relative indexes into indexes in the joined result. For example, the
            // second part starting after 5 characters moves a switch at 0..2 to 5..7.
            info.indexStart += resultText.Length;
            info.indexEnd += resultText.Length;
            // Only reached with a non-empty part. At that point switchCount > 0 whenever the part
            // has switches, so this.switches was created above.
            this.switches.Add(info);
          }
          resultText += parts[i];
        }
      }
      if (String.IsNullOrEmpty(resultText))
      {
        // An empty result is logged but not rejected. GetLineCount then returns 1 for it.
        Logging.Log(this, "ParseTextString", String.Format("Empty text string " +
          "resulting from:{0}{1}", Environment.NewLine, text), LoggingType.Warning);
      }
      return resultText;
    }

    /// <summary>
    ///   Split the text into the parts enclosed by block format switches.
    /// </summary>
    /// <param name="text">
    ///   The MText string.
    /// </param>
    /// <returns>
    ///   The text parts.
    /// </returns>
    private static StringCollection GetTextStringParts(String text)
    {
      // We should deal with embedded '{...}' switches.
      // It is assumed that both opening block text format switches '{' and
      // enclosing format switches '}' are not embedded.
      StringCollection parts = new StringCollection();
      Int32 index = 0;
      Int32 textLen = text.Length;

      while (index < textLen)
      {
        Int32 indexBegin = text.IndexOf(TEXT_FORMAT_SWITCH_1, index);
        // Text after the last block, or text with no blocks at all, becomes a single part.
        if (indexBegin < 0)
        {
          parts.Add(text.Substring(index, textLen - index));
          index = textLen;
        }
        else
        {
          if (indexBegin > index)
          {
            parts.Add(text.Substring(index, indexBegin - index));
            index = indexBegin;
          }
          Int32 indexEnd = text.IndexOf(TEXT_FORMAT_SWITCH_2, index);
          // An unclosed '{' runs to the end of the text.
          if (indexEnd < 0)
          {
            indexEnd = textLen;
          }
          // The braces themselves are excluded. An empty block "{}" produces an empty part, which
          // ParseTextString later drops.
          parts.Add(text.Substring(
            indexBegin + 1, indexEnd - indexBegin - 1));
          index = indexEnd + 1;
        }
      }
      return parts;
    }

    /// <summary>
    ///   Remove the CAD control codes from a text part and collect its format switches.
    /// </summary>
    /// <param name="text">
    ///   The text part.
    /// </param>
    /// <param name="switches">
    ///   Receives the format switches found.
    /// </param>
    /// <returns>
    ///   The text without format switches.
    /// </returns>
    private static String ParseCadTextString(String text,
      BaseList<SwitchInfo> switches)
    {
      // Newline - '\P'.
      // Space - '\~' A nonbreaking space.
      // Overstrike On - '\O'.
      // Overstrike Off - '\o'.
      // Underline On - '\L'.
      // Underline Off - '\l'.
      String newText = text.Replace(NEW_LINE_SWITCH, Environment.NewLine);
      newText = newText.Replace(@"\~", @" ");
      newText = newText.Replace(@"\O", String.Empty);
      newText = newText.Replace(@"\o", String.Empty);
      newText = newText.Replace(@"\L", String.Empty);
      newText = newText.Replace(@"\l", String.Empty);
      String resultText = String.Empty;
      switches.Clear();

      // Pattern for format switches:
      // '\' 'f' [1 or more characters] ';' .
      Int32 index = 0;
      Int32 textLen = newText.Length;
      while (index < textLen)
      {
        // The scan picks up every backslash sequence up to the next ';' and records it at the
        // current length of the output text, which gives a zero-length range for now.
        Int32 indexBegin = newText.IndexOf(TEXT_FORMAT_SWITCH_3, index);
        if (indexBegin < 0)
        {
          resultText += newText.Substring(
            index, textLen - index);
          break;
        }
        if (indexBegin > index)
        {
          resultText += newText.Substring(
            index, indexBegin - index);
        }
        Int32 indexEnd = newText.IndexOf(TEXT_FORMAT_SWITCH_4, indexBegin);
        if (indexEnd < 0)
        {
          // A '\' with no ';' after it ends the parse. The rest of the text, from that backslash
          // on, is dropped.
          break;
        }
        SwitchInfo info = new SwitchInfo();
        info.indexStart = resultText.Length;
        info.indexEnd = resultText.Length;
        // The stored switch text keeps the leading '\' but not the ';'. For example, "\fArial|b1"
        // comes from "\fArial|b1;".
        info.switchText = newText.Substring(
          indexBegin, indexEnd - indexBegin);
        switches.Add(info);
        index = indexEnd + 1;
      }
      return resultText;
    }

    /// <summary>
    ///   Parse the font part.
    /// </summary>
    /// <param name="switchText">
    ///   The switch switchText.
    /// </param>
    /// <param name="data">
    ///   The TextData to update from the switch binding information.
    /// </param>
    private static void ParseFont(String switchText, TextData data)
    {
      // A font switch is a '|'-separated list. For example, "\fArial|b1|i0|c0|p34" gives family
      // Arial, bold, not italic, charset 0 and pitch 34.
      String[] properties = switchText.Split('|');
      foreach (String i in properties)
      {
        if (i.StartsWith(@"\f") || i.StartsWith(@"\F"))
        {
          // Only the first segment starts with '\', so it supplies the family name.
          data.FamilyName = i.Substring(@"\f".Length, i.Length - @"\f".Length);
        }
        else if (i.StartsWith(BOLD_PROPERTY))
        {
          // The flag counts as set only when the segment ends in "1"; any other value turns it
          // off.
          data.Bold = i.EndsWith("1");
        }
        else if (i.StartsWith(ITALIC_PROPERTY))
        {
          data.Italic = i.EndsWith("1");
        }
        else if (i.StartsWith(CHARSET_PROPERTY))
        {
          // Convert.ToByte throws on values that are not numeric or exceed 255, and nothing here
          // catches that.
          data.GdiCharSet = Convert.ToByte(
            i.Substring(CHARSET_PROPERTY.Length,
            i.Length - CHARSET_PROPERTY.Length));
        }
        else if (i.StartsWith(PITCH_PROPERTY))
        {
          data.GdiPitchAndFamily = Convert.ToByte(
            i.Substring(CHARSET_PROPERTY.Length,
            i.Length - CHARSET_PROPERTY.Length));
        }
      }
    }

    /// <summary>
    ///   Get the number of lines that constitute the MText.
    /// </summary>
    /// <returns>
    ///   The number of lines.
    /// </returns>
    private Int32 GetLineCount()
    {
      // Usually, AutoCAD has modified the text already by removing 
      // text format switches from it, so we can rely on just counting
      // the newline characters.
      String[] lines = this.text.Split(
        new String[1] { Environment.NewLine }, StringSplitOptions.None);
      return lines.Length;
    }

    #endregion Static 'Helper" Methods

    #region Helper Classes
    /// <summary>
    ///   DXF MText text format switch inforamtio.
    /// </summary>
    [Serializable]
    internal class SwitchInfo : ISerializable, ICloneable, ICopyable<SwitchInfo>
    {
      /// <summary>
      ///   (Decimal) separator as used in text strings to indicate
      ///   decimal values. Needed to interprete values that may occur
      ///   in format switches in conjunction with (changing) culture settings.
      /// </summary>
      internal static String DecimalSeperator = @",";

      /// <summary>
      ///   The serialization version.
      /// </summary>
      private const Int32 VERSION_NONE = 0;

      /// <summary>
      ///   Typeface name switch.
      /// </summary>
      internal const String FONT_NAME_SWITCH_PREFIX = @"\F";

      /// <summary>
      ///   Typeface name switch.
      /// </summary>
      internal const String FONT_NAME_SWITCH_LOWER_PREFIX = @"\f";

      /// <summary>
      ///   Text height switch.
      /// </summary>
      internal const String FONT_HEIGHT_SWITCH_PREFIX = @"\H";

      /// <summary>
      ///   Text height switch.
      /// </summary>
      internal const String FONT_HEIGHT_SWITCH_LOWER_PREFIX = @"\h";

      /// <summary>
      ///   Text script switch.
      /// </summary>
      internal const String FONT_SCRIPT_SWITCH_PREFIX = @"\S";

      /// <summary>
      ///   Text script switch.
      /// </summary>
      internal const String FONT_SCRIPT_SWITCH_LOWER_PREFIX = @"\s";

      /// <summary>
      ///   Text rotation angle switch.
      /// </summary>
      internal const String FONT_ANGLE_SWITCH_PREFIX = @"\A";

      /// <summary>
      ///   Text rotation angle switch.
      /// </summary>
      internal const String FONT_ANGLE_SWITCH_LOWER_PREFIX = @"\a";

      /// <summary>
      ///   Text tracking.
      /// </summary>
      internal const String FONT_TRACTKING_SWITCH_PREFIX = @"\pt";

      /// <summary>
      ///   Text oblique angle.
      /// </summary>
      internal const String FONT_OBLIQUE_SWITCH_PREFIX = @"\Q";

      /// <summary>
      ///   Text oblique angle.
      /// </summary>
      internal const String FONT_OBLIQUE_SWITCH_LOWER_PREFIX = @"\q";

      /// <summary>
      ///   Text width factor.
      /// </summary>
      internal const String TEXT_WIDTH_SWITCH_PREFIX = @"\W";

      /// <summary>
      ///   Text width factor.
      /// </summary>
      internal const String TEXT_WIDTH_SWITCH_LOWER_PREFIX = @"\w";

      /// <summary>
      ///   Text underlining values.
      /// </summary>
      internal const String TEXT_UNDERLINING_SWITCH_PREFIX = @"\L";

      /// <summary>
      ///   Text underlining values.
      /// </summary>
      internal const String TEXT_UNDERLINING_SWITCH_LOWER_PREFIX = @"\l";

      /// <summary>
      ///   Text overlining values.
      /// </summary>
      internal const String TEXT_OVERLINING_SWITCH_PREFIX = @"\O";

      /// <summary>
      ///   Text overlining values.
      /// </summary>
      internal const String TEXT_OVERLINING_SWITCH_LOWER_PREFIX = @"\o";

      /// <summary>
      ///   Version.
      /// </summary>
      private Int32 version;

      /// <summary>
      ///   Switchtext string.
      /// </summary>
      internal String switchText;

      /// <summary>
      ///   Low index of text the switch is applicable to.
      /// </summary>
      internal Int32 indexStart;

      /// <summary>
      ///   High index of text the switch is applicable to.
      /// </summary>
      internal Int32 indexEnd;

      /// <summary>
      ///   Initializes a new instance of the SwitchInfo.
      /// </summary>
      public SwitchInfo()
      {
        this.version = VERSION_NONE;
      }

      /// <summary>
      ///   Initializes a new instance of the SwitchInfo.
      /// </summary>
      /// <param name="source">
      ///   The SwitchInfo from which to initialize the instance.
      /// </param>
      public SwitchInfo(SwitchInfo source)
      {
        if (ReferenceEquals(source, null))
        {
          throw new BaseArgumentNullException("source");
        }
        this.version = source.version;
        switchText = source.switchText;
        indexStart = source.indexStart;
        indexEnd = source.indexEnd;
      }

      /// <summary>
      ///   Initializes a new instance of the SwitchInfo.
      /// </summary>
      /// <param name="info">
      ///   The SerializationInfo from which to serialize the object.
      /// </param>
      /// <param name="ctxt">
      ///   The StreamingContext for the serialization.
      /// </param>
      protected SwitchInfo(SerializationInfo info, StreamingContext ctxt)
      {
        this.version = info.GetInt32("version");
        this.switchText = info.GetString("string");
        this.indexStart = info.GetInt32("indexStart");
        this.indexEnd = info.GetInt32("indexEnd");
      }

      #region Region "IClonable" Interface

      /// <summary>
      ///   Implementation of the 'IClonable' interface.
      /// </summary>
      /// <returns>
      ///   The copy of the switch.
      /// </returns>
      public virtual Object Clone()
      {
        return new SwitchInfo(this);
      }
      #endregion "IClonable" Interface

      #region "ICopyable<AcadImportMText.SwitchInfo>" Interface

      /// <summary>
      ///   Copy values from 'source'.
      /// </summary>
      /// <param name="source">
      ///   The SwitchInfo to copy value members from.
      /// </param>
      public void CopyValuesFrom(SwitchInfo source)
      {
        // check the parameters
        if (ReferenceEquals(source, null))
        {
          throw new BaseArgumentNullException("source");
        }
        if (ReferenceEquals(source, this))
        {
          // copy source == destination is a NOP.
          return; // copying the same object.
        }

        this.version = source.version;
        this.switchText = source.switchText;
        this.indexStart = source.indexStart;
        this.indexEnd = source.indexEnd;
      }

      /// <summary>
      ///   Copy values to target.
      /// </summary>
      /// <param name="target">
      ///   The SwitchInfo to copy value members to.
      /// </param>
      public void CopyValuesTo(SwitchInfo target)
      {
        // check the parameters
        if (ReferenceEquals(target, null))
        {
          throw new BaseArgumentNullException("target");
        }
        if (ReferenceEquals(target, this))
        {
          // copy destination == source is a NOP.
          return; // copying the same object.
        }

        target.CopyValuesFrom(this);
      }
      #endregion '#Region "ICopyable<AcadImportMText.SwitchInfo>" Interface'

      #region "ISerializable" Interface

      /// <summary>
      ///   Implementation of the 'ISerializable' interface.
      /// </summary>
      /// <param name="info">
      ///   The SerializationInfo to populate with data.
      /// </param>
      /// <param name="context">
      ///   The destination for this serialization.
      /// </param>
      public void GetObjectData(
        SerializationInfo info, StreamingContext context)
      {
        // The version written is always VERSION_NONE.
        version = VERSION_NONE;
        info.AddValue("version", this.version);
        info.AddValue("string", this.switchText);
        info.AddValue("indexStart", this.indexStart);
        info.AddValue("indexEnd", this.indexEnd);
      }
      #endregion #Region "ISerializable" Interface

      /// <summary>
      ///   Get wheher the switch is a font specification switch.
      /// </summary>
      /// <returns>
      ///   'true' if yes, else 'false'.
      /// </returns>
      public Boolean IsFontSwitch
      {
        get
        {
          return switchText != null && (switchText.StartsWith(FONT_NAME_SWITCH_LOWER_PREFIX) ||
            switchText.StartsWith(FONT_NAME_SWITCH_PREFIX));
        }
      }

      /// <summary>
      ///   Get wheher the switch is a font/Text height size switch.
      /// </summary>
      /// <returns>
      ///   'true' if yes, else 'false'.
      /// </returns>
      public Boolean IsHeightSwitch
      {
        get
        {
          return switchText != null && (switchText.StartsWith(FONT_HEIGHT_SWITCH_LOWER_PREFIX) ||
            switchText.StartsWith(FONT_HEIGHT_SWITCH_PREFIX));
        }
      }

      /// <summary>
      ///   Get wheher the switch is a font script (sub or superscript) switch.
      /// </summary>
      /// <returns>
      ///   'true' if yes, else 'false'.
      /// </returns>
      public Boolean IsScriptSwitch
      {
        get
        {
          return switchText != null && (switchText.StartsWith(FONT_SCRIPT_SWITCH_LOWER_PREFIX) ||
            switchText.StartsWith(FONT_SCRIPT_SWITCH_PREFIX));
        }
      }

      /// <summary>
      ///   Get wheher the switch is a pitch angle switch.
      /// </summary>
      /// <returns>
      ///   'true' if yes, else 'false'.
      /// </returns>
      public Boolean IsPitchSwitch
      {
        get
        {
          return switchText != null && (switchText.StartsWith(FONT_OBLIQUE_SWITCH_LOWER_PREFIX) ||
            switchText.StartsWith(FONT_OBLIQUE_SWITCH_PREFIX));
        }
      }

      /// <summary>
      ///   Get wheher the switch is a text width switch.
      /// </summary>
      /// <returns>
      ///   'true' if yes, else 'false'.
      /// </returns>
      public Boolean IsWidthSwitch
      {
        get
        {
          return switchText != null && (switchText.StartsWith(TEXT_WIDTH_SWITCH_LOWER_PREFIX) ||
            switchText.StartsWith(TEXT_WIDTH_SWITCH_PREFIX));
        }
      }

      /// <summary>
      ///   Parse a switch string.
      /// </summary>
      public String Parse()
      {
        if (IsFontSwitch)
        {
          // Font and height switches have no body of their own and apply to the rest of their
          // part; ParseTextString resolves the -1 to that end index.
          indexEnd = -1;
          return null;
        }
        else if (IsHeightSwitch)
        {
          indexEnd = -1;
          return null;
        }
        else if (IsScriptSwitch)
        {
          // A stacked switch is "\S" followed by top, '^' and bottom. The position of '^' decides
          // which side is shown and how far the range reaches.
          Int32 separatorIndex = switchText.IndexOf('^');
          // '^' right after "\S" means an empty top half, so only the text after '^' is shown. For
          // "\S^23" the result is "23".
          if (separatorIndex == FONT_SCRIPT_SWITCH_PREFIX.Length)
          {
            indexEnd = indexStart + (switchText.Length -
              FONT_SCRIPT_SWITCH_PREFIX.Length - 2);
            return switchText.Substring(
              separatorIndex + 1, switchText.Length -
              FONT_SCRIPT_SWITCH_PREFIX.Length - 1);
          }
          else if (separatorIndex == switchText.Length - 1)
          {
            indexEnd = indexStart + (switchText.Length -
              separatorIndex - 1);
            return switchText.Substring(
              FONT_SCRIPT_SWITCH_PREFIX.Length, switchText.Length -
              FONT_SCRIPT_SWITCH_PREFIX.Length - 1);
          }
          else
          {
            // With no '^', or a '^' in the middle, the whole body is shown and indexEnd stays
            // equal to indexStart.
            return switchText.Substring(
              FONT_SCRIPT_SWITCH_PREFIX.Length, switchText.Length -
              FONT_SCRIPT_SWITCH_PREFIX.Length);
          }
        }
        else if (switchText.StartsWith(FONT_OBLIQUE_SWITCH_PREFIX) ||
          switchText.StartsWith(FONT_OBLIQUE_SWITCH_LOWER_PREFIX))
        {
          // Do not display body.
          return null;
        }
        else if (switchText.StartsWith(TEXT_WIDTH_SWITCH_PREFIX) ||
          switchText.StartsWith(TEXT_WIDTH_SWITCH_LOWER_PREFIX))
        {
          // Do not display body.
          return null;
        }
        else if (switchText.StartsWith(FONT_ANGLE_SWITCH_PREFIX) ||
          switchText.StartsWith(FONT_ANGLE_SWITCH_LOWER_PREFIX))
        {
          // Do not display body.
          return null;
        }
        else if (switchText.StartsWith(FONT_TRACTKING_SWITCH_PREFIX))
        {
          // Do not display body.
          return null;
        }
        return null;
      }

      /// <summary>
      ///   Create the text modification for the switch.
      /// </summary>
      /// <returns>
      ///   The text modification, or null if the switch has none.
      /// </returns>
      public V2DTextModification CreateTextModification()
      {
        // An inverted range yields no modification.
        if (indexStart > indexEnd)
        {
          return null;
        }
        if (IsHeightSwitch)
        {
          Double scale = 1.0;
          // Only height values of the form "\H1.5x" are read as a scale. Without the 'x', the
          // factor stays at 1.
          Int32 separatorIndex = switchText.IndexOf('x');
          if (separatorIndex >= 0)
          {
            String scaleString = switchText.Substring(
              FONT_HEIGHT_SWITCH_PREFIX.Length,
              separatorIndex - FONT_HEIGHT_SWITCH_PREFIX.Length);
            if (String.Compare(@".", DecimalSeperator) != 0)
            {
              scaleString = scaleString.Replace(@".", DecimalSeperator);
            }
            try
            {
              scale = Convert.ToDouble(scaleString);
            }
            catch (Exception exception)
            {
              Logging.Log(this, "CreateTextModification",
                exception.Message, LoggingType.Exception);
              // A value that cannot be parsed is logged, and the scale falls back to 1 so the text
              // still renders.
              scale = 1.0;
            }
          }
          return new V2DTextModification(
            indexStart, indexEnd, V2DTextModificationType.Scale, scale);
        }
        // Stacked text is always shown as superscript at factor 1.
        if (IsScriptSwitch)
        {
          return new V2DTextModification(
            indexStart, indexEnd, V2DTextModificationType.Superscript, 1.0);
        }
        return null;
      }
    }
    #endregion Helper Classes
  }
}
