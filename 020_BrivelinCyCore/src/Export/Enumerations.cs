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
  }

  public enum ExportMode
  {
    Printer, 
    Designer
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
