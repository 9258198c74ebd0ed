using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;

namespace Brivelin.CyCore.PlugIn
{
  /// <summary>
  /// Raised when a menu entry is clicked; isChecked carries the state of checkable entries.
  /// </summary>
  public delegate void MenuEntryClickEventHandler(IView activeView, Guid entryGuid, bool isChecked);

  public delegate void MenuEntryEventHandler(IView activeView, string entryKey);

  /// <summary>
  /// Raised when a tool is clicked; parentToolID identifies the tool group.
  /// </summary>
  public delegate void ToolClickEventHandler(IView activeView, Guid parentToolID);

  public delegate void ToolRightClickEventHandler(IView activeView, Guid parentToolID);

  /// <summary>
  /// Top-level menu ids spaced by ten; each SubMenuCategories value starts with its parent's digit,
  /// e.g. FileImport 110 under File 10.
  /// </summary>
  public enum MenuCategories
  {
    PlugInDefined = 0,
    File = 10,
    Edit = 20,
    View = 30,
    Settings = 40,
    Window = 50,
    Output = 60,
    Help = 70,
    v2dFile = File, v2dHelp = Help, HELP = Help, TOOLS = Settings, IO = File, Export = Output,
    // Names of the quantities (room books under the reports, help under the help menu) and of the
    // start wizard (an entry of the file menu).
    CalcTools = Output, QuantityManagement = Help, Extras = Help, General_Wizards = File,
    // Name of the roof construction's timber list.
    MainToolsExport = Output
  }

  /// <summary>
  /// Bit flags; values may be combined, so each member must stay a distinct power of two.
  /// </summary>
  [Flags()]
  public enum MenuEntryFlags
  {
    None = 0x0000,
    Checkable = 0x0001
  }

  /// <summary>
  /// When a menu entry becomes enabled.
  /// </summary>
  public enum MenuEntryActivation
  {
    Always,
    ActiveDocument,
    SingleTargetObjectSelection,
    MultipleTargetObjectSelection,
    // The host enables an entry by document; views are told apart no further.
    ActiveView2D = ActiveDocument, AllViews = Always, WithDocument = ActiveDocument,
    // Names of the plan file exchange: an entry not (yet) active, and always active; an entry for any view.
    No = -1, Yes = Always, AnyActiveView = ActiveDocument,
    // Name of the start wizard.
    AlwaysActivate = Always,
    // Name of the roof construction's timber list.
    anyView = ActiveDocument
  }

  /// <summary>
  /// Sub-menu ids; the hundreds digit matches the parent MenuCategories value divided by ten.
  /// </summary>
  public enum SubMenuCategories
  {
    PlugInDefined = 0,
    FileTopLevel = 100,
    FileImport = 110,
    ViewTopLevel = 300,
    ViewSwitches = 310,
    SettingsTopLevel = 400,
    ReportsLists = 610,
    ReportsRoombook = 611,
    Exports2D = 620,
    Exports3D = 630,
    CNCOutput = 640,
    BatchOutput = 650,
    HelpTopLevel = 700,
    PlugInHelp = 710,
    Help_About = PlugInHelp, HelpPlugIns = PlugInHelp, v2dHelp7 = PlugInHelp, v2dFile5 = FileImport,
    FileExport2D = Exports2D, OPEN_WEB_DOCUMENTS = HelpTopLevel, PLUG_INS = SettingsTopLevel, IOExport = Exports3D,
    Export = FileTopLevel, Save = Exports3D, ReportExport = ReportsLists,
    // Names of the quantities and the quantity survey (room books; plug-in help) and of the start
    // wizard (the file menu itself).
    QuantityManager = ReportsRoombook, OnlineHelp = PlugInHelp, QuantitySurvey = PlugInHelp, Wizard_Wizards = FileTopLevel,
    // Name of the roof construction's timber list.
    ToolsExportDataExports = ReportsLists
  }

}
