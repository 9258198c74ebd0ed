/*
 * Exports the roof-surface list. Write builds the list from the roof collection held in the report
 * properties, asks for a target file when saving, and then hands off to the base writer.
 */
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyVisu;

namespace FenviVan.MelvaTix.IxreTia
{
  /// <summary>
  /// Класс реализует функциональность экспорта информации о поверхностях кровли (крыши)
  /// </summary>
  public class RoofSurfaceListExport : AECReportWriter
  {
    public RoofSurfaceListExport(ReportData reportProps)
      : base(reportProps) { }

    public override ExportError Write(ExportMode exportMode)
    {
      RoofSurfaceListData listData = this.Props as RoofSurfaceListData;
      // Properties of any other type end the export with UnknownError.
      if (listData == null)
        return ExportError.UnknownError;

      RoofSurfaceListElements roofSurfList = new RoofSurfaceListElements(listData.RoofCollection);
      this.genericExportList = roofSurfList.GetRoofSurfaceList();

      // Only SaveToFile needs a file, and cancelling that choice returns UserDialogCancel without
      // writing.
      if (exportMode == ExportMode.SaveToFile && !GetExportFile())
        return ExportError.UserDialogCancel;

      return base.Write(exportMode);
    }
  }
}
