/*
 * Exports a roof edge list: Write checks the report data, fills the inherited export list from the
 * roof collection, asks for a target file only in file mode, then calls the base writer.
 */
using System.IO;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyMath;

using Brivelin.CyCore;
using Brivelin.CyCore.Export;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;

namespace FenviVan.MelvaTix.IxreTia
{
    public class RoofEdgeListExport : AECReportWriter
    {
        public RoofEdgeListExport(ReportData reportProps)
            : base(reportProps)
        {
        }

        public override ExportError Write(ExportMode exportMode)
        {
            RoofEdgeListData props = Props as RoofEdgeListData;
            // Report data of any other type, or null, ends the export with InvalidArg.
            if (props == null)
                return ExportError.InvalidArg;

            // The edge list is built before the file dialog, so a cancelled dialog has still done
            // the collection work.
            RoofEdgeListElements fe = new RoofEdgeListElements(props.RoofCollection);
            genericExportList = fe.GetRoofEdgeList();
            if (exportMode == ExportMode.File)
            {
                // A false result from GetExportFile stops the export as Cancelled.
                if (this.GetExportFile() == false)
                    return ExportError.Cancelled;
            }

            return base.Write(exportMode);
        }
    }
}
