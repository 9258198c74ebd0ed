/*
 * Report writer for the wooden parts list. Write takes the WoodenPartListData from Props and
 * builds the story list through WoodenPartListInfo, using the panel flag given at construction. It
 * then hands the list to the base writer through genericExportList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Base;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.PartsList;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.IxreTia
{
    public class WoodenPartListExport : AECReportWriter
    {
        bool _withPanels;

        #region Constructors
        public WoodenPartListExport(bool withPanels, ReportData reportProps, List<AECNcNodeElement> selectedTimbers)
            : base(reportProps)
        {
            _withPanels = withPanels;
        }
        #endregion

        #region Methods
        /// <summary>starts the processing of the report.</summary>
        public override ExportError Write(ExportMode exportMode)
        {
            WoodenPartListData data = Props as WoodenPartListData;
            if(data == null)
                return ExportError.WrongDataType;

            WoodenPartListInfo info = new WoodenPartListInfo(_withPanels, data.RoofCollection, data.RestCollection);
            List<WoodenListStory> exportList = info.GetWoodenPartList(data.SelectedTimbers);

            // A null or empty list cancels before any export file is asked for. In file mode a
            // refused file choice also cancels, and only after both checks does base.Write run.
            if (exportList == null || exportList.Count <= 0)
               return ExportError.CancelledMakingReport;

            genericExportList = exportList;

            if(exportMode == ExportMode.ExportToFile && !GetExportFile())
                return ExportError.CancelledMakingReport;

            return base.Write(exportMode);
        }
        #endregion
    }
}
