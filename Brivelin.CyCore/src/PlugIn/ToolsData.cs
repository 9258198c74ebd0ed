using System;

using CyGUI = Brivelin.CyGUI;
using CyUtil = Brivelin.PrilaZo;
using CyMath = Brivelin.CyMath;
using CyUtilWin = Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.CyCore.PlugIn {
  
  /// <summary>
  /// Represents tool data for tool buttons in the tools UI.
  /// </summary>
  public class ToolsData {

    /// <summary>
    /// Specifies the type of the tool button.
    /// </summary>
    public enum TypeOfTool {
      PopupButton,
      /// <summary>
      /// A simple push button that has no state.
      /// </summary>
      PushButton,
      /// <summary>
      /// A toggle button that has a selection state.
      /// </summary>
      CheckButton,
      // Names the main window uses: state buttons check, plain buttons push, menus and tools with
      // sub-tools drop down. A right click on a category tool shows the defaults of a direct or a
      // drop-down tool itself and those of a sub-menu tool's checked tool, so these three differ.
      StateButton = CheckButton, WorkingStateTool = CheckButton, DropDownTool = CheckButton,
      Button = PushButton, ButtonTool = PushButton, NormalTool = PushButton, DirectTool = PushButton,
      PopupMenu = PopupButton, Popup = PopupButton, DropDown = PopupButton,
      ToolWithSubTools = PopupButton, SubMenuTool = PopupButton,
      StartNewTool = PushButton,
      SubTool = PushButton, CategoryChild = PopupButton,
      // Names the plug-ins use: a folder of tools pops up its tools, an activity is chosen and
      // stays chosen (the host reads the chosen one of a folder from its checked state), a tool
      // run at one click is a push button.
      Folder = PopupButton, Activity = CheckButton, OneSimpleClick = PushButton,
      // Names of the surface editor.
      Sub = PushButton,
      // Name of the diagnostics: a tool shown in menu and toolbar is a push button.
      MenuAndToolbar = PushButton,
      // Names of the constructional parts: a tool with sub tools drops down; the tools attached to it (the element's
      // types in its popup, the how-tools of a type) are chosen and stay chosen, as the host reads them when a tool is clicked.
      Simple = PopupButton, Attachable = CheckButton,
      // Names of the opening constructions: a tool whose how-tools show in the how bar, a tool
      // that acts at once; both are push buttons.
      HasHowTools = PushButton, ActOnly = PushButton,
      // Names of the RoofConsEx plug-in (007), Tool also of the converter: a tool that is chosen and
      // stays chosen, as the roof construction's startHowTool (the main part of a folder's
      // segmented button starts the checked one); a tool switched on and off.
      Tool = CheckButton, Option = CheckButton,
      // Names of the roof construction: a folder of tools, a state button that starts its how-tools (the host runs the checked one), a toggle.
      empty = PopupButton, startHowTool = CheckButton, toggleTool = CheckButton
    }

    /// <summary>
    /// Object sub types a tool is attached to: the properties registered for a type have sub type 0.
    /// </summary>
    public static class ExistingTool {
      public const int NotExists = 0;
    }

    /// <summary>
    /// Specifies the button display style.
    /// </summary>
    public enum ToolStyle {
      Image,
      ImageAndText,
      Text = ImageAndText,
      // Names of the RoofConsEx plug-in (007 DortaRo)
      Default = Image,
      // Name of the roof construction's toolbar button.
      button = Image
    }

    /// <summary>
    /// Defines additional tool properties using bit-flags.
    /// </summary>
    [Flags]
    public enum ToolsDataFlags {
      /// <summary>
      /// Each flag is a separate bit, so the three boolean properties below can be set and cleared
      /// independently in one field.
      /// </summary>
      None            = 0x00000000,
      FirstInGroup    = 0x00000001,
      HiddenByDefault = 0x00000002,
      View2DOnly      = 0x00000004
    };

    #region Member variables

    /// <summary>
    /// Holds additional flags.
    /// </summary>
    private ToolsDataFlags flags;

    /// <summary>
    /// Specifies the type of this tool data instance.
    /// </summary>
    private TypeOfTool toolType = TypeOfTool.PushButton;

    /// <summary>
    /// Holds the readonly identifier of this instance.
    /// </summary>
    private readonly Guid id;

    /// <summary>
    /// Holds the localized tool name.
    /// </summary>
    private string toolName = string.Empty;
    /// <summary>
    /// Holds the localized tool tip text.
    /// </summary>
    private string toolTipText = string.Empty;

    /// <summary>
    /// Holds the tool image index.
    /// </summary>
    private int imageIndex = -1;

    /// <summary>
    /// Holds the tool style
    /// </summary>
    private ToolStyle style;

    /// <summary>
    /// Holds the sub tools collection.
    /// </summary>
    private ToolsDataList subOrHowTools;

    /// <summary>
    /// Holds the tool left click handler which can be invoked by the tool button that will be created for this instance.
    /// </summary>
    private ToolClickEventHandler toolClick;
    /// <summary>
    /// Holds the tool right click handler which can be invoked by the tool button that will be created for this instance.
    /// </summary>
    private ToolRightClickEventHandler toolRightClick;

    /// <summary>
    /// Holds the object type this tool can be attached to.
    /// </summary>
    private Type objectType;

    /// <summary>
    /// Holds the object subtype this tool can be attached to.
    /// </summary>
    /// <remarks>Must be greather or equal to zero.</remarks>
    private int objectSubType = -1;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolsData"/> class.
    /// </summary>
    /// <param name="newToolID">
    /// The new tool ID. Must not be <see cref="Guid.Empty"/>.
    /// </param>
    /// <exception cref="CyUtil.BaseArgumentException"></exception>
    public ToolsData(Guid newToolID) {
      this.id = newToolID;

      // The ID is readonly and cannot be set later, so an empty ID throws and no instance with
      // Guid.Empty is ever returned.
      if (this.id == Guid.Empty) {
        String exceptionText = ResourceHelper.GetString("strExcGuidArgumentEmpty");
        throw new CyUtil.BaseArgumentException(exceptionText);
      }

    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the ID of the ToolsData instance. This is a readonly property.
    /// </summary>
    public Guid ToolID {
      get {
        return this.id;
      }
    }

    /// <summary>
    /// Gets or sets the display style.
    /// </summary>
    public ToolStyle DisplayStyle {
      get {
        return this.style;
      }
      set {
        this.style = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this is the first tool in current group of tools.
    /// </summary>
    /// <remarks>
    /// If this is set to true a separator will be shown before this tool when
    /// the tools are added to some bar.
    /// </remarks>
    public bool FirstInGroup {
      // The mask tests only this bit, so other flags in the same field do not affect the result.
      get { return (this.flags &  ToolsDataFlags.FirstInGroup) == ToolsDataFlags.FirstInGroup; }
      set {
        if (value)
          this.flags |= ToolsDataFlags.FirstInGroup;
        else
          this.flags &= ~ToolsDataFlags.FirstInGroup;
      }
    }

    /// <summary>
    /// Gets or sets the type of the tool.
    /// </summary>
    public TypeOfTool ToolType {
      get {
        return this.toolType;
      }
      set {
        this.toolType = value;
      }
    }

    /// <summary>
    /// Gets or sets the name of the tool.
    /// </summary>
    /// <value>The name of the tool.</value>
    public string ToolName {
      get { return this.toolName; }
      set { this.toolName = value; }
    }

    /// <summary>
    /// Gets or sets the tool tip text.
    /// </summary>
    public string ToolTipText {
      get { return this.toolTipText; }
      set { this.toolTipText = value; }
    }

    /// <summary>
    /// Gets or sets the index of the tool image.
    /// </summary>
    public int ToolImageIndex {
      get { return this.imageIndex; }
      set { this.imageIndex = value; }
    }

    /// <summary>
    /// Gets or sets the sub or how tools.
    /// </summary>
    public ToolsDataList SubOrHowTools {
      get { return this.subOrHowTools; }
      set { this.subOrHowTools = value; }
    }

    /// <summary>
    /// Gets or sets the tool click handler.
    /// </summary>
    public ToolClickEventHandler ToolClickHandler {
      get { return this.toolClick; }
      set {
        this.toolClick = value;
      }
    }

    /// <summary>
    /// Gets or sets the tool right click handler.
    /// </summary>
    public ToolRightClickEventHandler ToolRightClickHandler {
      get { return this.toolRightClick; }
      set {
        this.toolRightClick = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this tool button is hidden by default.
    /// </summary>
    public bool IsHiddenByDefault {
      get { return (this.flags & ToolsDataFlags.HiddenByDefault) == ToolsDataFlags.HiddenByDefault; }
      set {
        if (value)
          this.flags |= ToolsDataFlags.HiddenByDefault;
        else
          this.flags &= ~ToolsDataFlags.HiddenByDefault;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this tool supports 2D drawing views only.
    /// </summary>
    public bool SupportView2DOnly {
      get { return (this.flags & ToolsDataFlags.View2DOnly) == ToolsDataFlags.View2DOnly; }
      set {
        if (value)
          this.flags |= ToolsDataFlags.View2DOnly;
        else
          this.flags &= ~ToolsDataFlags.View2DOnly;
      }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Attaches the tool data to a specific base object and sub base object type.
    /// </summary>
    /// <param name="objectType">The base object type the tool can work with.</param>
    /// <param name="objectSubType"> The object sub type the tool can work with.</param>
    public void AttachToBaseObjectType(Type objectType, int objectSubType) {
      // No validation happens here. A null type or a negative sub type leaves the tool detached,
      // and DefaultRightClickHandler then does nothing.
      this.objectType = objectType;
      this.objectSubType = objectSubType;
    }

    /// <summary>
    /// Attaches the tool to the element type with its first sub type (0), whose default
    /// properties its right click shows (the RoofConsEx tools).
    /// </summary>
    public void AttachToBaseObjectType(Type objectType) {
      AttachToBaseObjectType(objectType, 0);
    }

    /// <summary>
    /// Shows the tools default property dialog.
    /// </summary>
    /// <seealso cref="CyCore.Application.BaseProps"/>
    public void DefaultRightClickHandler() {

      // ** Bail out if the data has not been associated with an object type.
      if (objectType == null || objectSubType < 0) {
        // An objectSubType of -1 is the initial value and means no type has been attached yet.
        return;
      }

      // ** Show default property dialog.
      CyCore.Collections.BasePropertiesCollList bProps =
        CyCore.Application.BaseProps.FindBasePropertiesList(objectType, objectSubType);


      // The dialog is shown only when properties exist for the attached type. A null or empty list
      // shows nothing and notifies no tool.
      if (bProps != null && bProps.Count > 0) {
        CyUtilWin.DialogEventArgs eventArgs = new CyUtilWin.DialogEventArgs();
        // The dialog result is passed to the foreground tool whatever it was, so the tool must
        // check it before applying any changes.
        eventArgs.DialogResult = bProps.ShowDialog(Application.MDIWindow);

        CyCore.Document doc = CyCore.Application.ActiveDocument;

        if (doc != null) {
          // Only the top tool on the active document's stack is notified. Without an active
          // document the dialog still shows, but no tool is told.
          CyCore.Tools.Tool fgTool = doc.ToolStack.Peek();
          if (fgTool != null) {
            fgTool.OnPropertiesChanged(1, eventArgs);
          }
        }
      }

    }

    /// <summary>
    /// Ensures the visibility of all objects of type <see cref="ToolsData.objectType"/> for the given view.
    /// </summary>
    /// <param name="view">The view.</param>
    /// <remarks>If <see cref="objectType"/> is null nothing does happen.</remarks>
    public void EnsureObjectVisibility(IView view) {
      if (objectType == null) {
        return;
      }

      CyCore.Tools.Tool.EnsureVisibiliy(view, objectType);
    }

    /// <summary>
    /// Updates the tools data settings with the specified new tool settings.
    /// </summary>
    /// <param name="newToolsData">The new tools data.</param>
    public void UpdateToolsData(ToolsData newToolsData) {

      // A null source leaves all settings unchanged.
      if (newToolsData == null)
        return;

      // Only the type, name, tool tip, style and flags are taken over. The ID, image index, sub
      // tools, click handlers and attached object type keep their current values.
      this.toolType = newToolsData.toolType;

      // A null or empty name or tool tip in the source keeps the current text, so a partial update
      // cannot blank out existing labels.
      if (!string.IsNullOrEmpty(newToolsData.toolName))
        this.toolName = newToolsData.toolName;
      if (!string.IsNullOrEmpty(newToolsData.toolTipText))
        this.toolTipText = newToolsData.toolTipText;

      this.style    = newToolsData.style;
      // All flags are replaced together, so the source's FirstInGroup, HiddenByDefault and
      // View2DOnly overwrite the current ones even when they are cleared.
      this.flags    = newToolsData.flags;

    }

    #endregion

  }

  /// <summary>
  /// Represents tools data for editing tools.
  /// </summary>
  public class EditToolsData : ToolsData {

    #region Member variables
    /// <summary>
    /// Holds the type filter.
    /// </summary>
    private readonly ObjectTypeFilter typeFilter = new ObjectTypeFilter();
    #endregion

    #region Properties

    /// <summary>
    /// Gets the type filter. This is a readonly property.
    /// </summary>
    public ObjectTypeFilter TypeFilter {
      // The filter is created once per instance and never replaced, so callers configure it
      // through this same object.
      get {
        return typeFilter;
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="EditToolsData"/> class.
    /// </summary>
    /// <param name="newToolID"></param>
    public EditToolsData(Guid newToolID)
      : base(newToolID) {
    }

    #endregion
  }

}
