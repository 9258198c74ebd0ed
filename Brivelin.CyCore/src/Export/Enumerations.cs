using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;

using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Export
{
  #region Enumerations

  /// <summary>
  /// Result of an export; None means the export succeeded.
  /// </summary>
  public enum ExportError
  {
    None,
    NoData,
    PrintErrorUnKnown,
    PrintErrorExportFile,
    AppError,
    UserAborted,
    // Names of the item list: the data or export file could not be opened, the user cancelled.
    FileOpenError = PrintErrorExportFile,
    UserAbort = UserAborted,
    // Names of the room books and the quantity survey: no building model or no report data to
    // export; the user declined the export file.
    ConnectionFailed = NoData, Failed = NoData, UserCancel = UserAborted,
    // names of the roof lists' exports
    Cancelled = UserAborted, UserDialogCancel = UserAborted, CancelledMakingReport = UserAborted,
    InvalidArg = AppError, WrongDataType = AppError, UnknownError = PrintErrorUnKnown,
    // Names of the roof construction's timber list: no list data, no export file chosen.
    NoPartList = NoData, NoFile = UserAborted,
  }

  public enum ExportMode
  {
    Printer, 
    Designer,
    // The item list's name of the mode that writes (overwrites) the export file.
    Overwrite = Printer,
    // Names of the room books and the quantity survey for the same mode.
    File = Printer, FileAndView = Printer, Export = Printer,
    // The roof lists' names of that mode.
    SaveToFile = Printer, ExportToFile = Printer,
    // The roof construction's timber list written to the export file it holds, without asking
    // for one.
    Silent = 2
  }

  /// <summary>
  /// Output formats available to report export.
  /// </summary>
  public enum ExportType
  {
    HTML,
    PDF,
    RTF,
    XLS,
    XML
  }
  #endregion

}
