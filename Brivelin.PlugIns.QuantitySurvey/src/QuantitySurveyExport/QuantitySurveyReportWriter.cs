/*
 * Turns QuantitySurveyReportData into report output. The constructor registers named export
 * variables, built from the owner and site address data, and passes the building quantity list on
 * as the generic export list. Write checks that the settings object is of the right type and may
 * ask for an export file once when PrintDoc is set, before handing over to the base writer.
 */
using System.Text;
using System.Windows.Forms;
using System.Data;

using Brivelin.CyCore.Export;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PlugIns.QuantitySurvey;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace QuantitySurveyExport
{
    internal class QuantitySurveyReportWriter : ReportWriter
    {
        #region Constructor

        public QuantitySurveyReportWriter(QuantitySurveyReportData reportData)
            : base(reportData)
        {
            // OwnerData and SiteData must not be null here, or reading their members throws. Each
            // variable name comes from a resource string, and each null value becomes an empty
            // string.
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyOwnerTitle"), MEMBER_IsNull(reportData.OwnerData.Title));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyOwnerName"), MEMBER_IsNull(reportData.OwnerData.Name));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyOwnerStreet1"), MEMBER_IsNull(reportData.OwnerData.Street1));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyOwnerStreet2"), MEMBER_IsNull(reportData.OwnerData.Street2));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyOwnerPostalCode"), MEMBER_IsNull(reportData.OwnerData.PostalCode));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyOwnerTown"), MEMBER_IsNull(reportData.OwnerData.Town));

            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyProjectNumber"), MEMBER_IsNull(reportData.ProjectNumber));
            // The project name and address variables are taken from SiteData, not from the
            // ProjectName property.
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyProjectName"), MEMBER_IsNull(reportData.SiteData.Name));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyProjectStreet1"), MEMBER_IsNull(reportData.SiteData.Street1));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyProjectStreet2"), MEMBER_IsNull(reportData.SiteData.Street2));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyProjectPostalCode"), MEMBER_IsNull(reportData.SiteData.PostalCode));
            this.ExportVariables.Add(ResourceHelper.GetString("strReportQuantitySurveyProjectTown"), MEMBER_IsNull(reportData.SiteData.Town));

            // This assigns the same list reference, so later changes to QuantitySurveyList show up
            // in the export.
            this.genericExportList = reportData.QuantitySurveyList;
        }

        #region Methods

        //-----------------------------------------------------------------------------

        private static object MEMBER_IsNull(object objValue)
        {
            // Returns the value unchanged unless it is null. For example, a null Street2 is
            // exported as "".
            return objValue ?? string.Empty;
        }

        //-----------------------------------------------------------------------------
        public override ExportError Write(ExportMode exportMode)
        {
            // Props is the settings object given to the base constructor. Any other type ends the
            // write as Failed.
            QuantitySurveyReportData reportData = this.Props as QuantitySurveyReportData;
            if (reportData == null)
            {
                return ExportError.Failed;
            }
            // The file prompt only happens when PrintDoc is set and the mode is FileAndView. If
            // GetExportFile returns false, the write returns UserAbort before the next line, so
            // PrintDoc stays true.
            if (reportData.PrintDoc && (exportMode == ExportMode.FileAndView) && !this.GetExportFile()) return ExportError.UserAbort;
            // Clearing the flag means the next Write in FileAndView mode goes straight to the base
            // writer unless PrintDoc is set again.
            reportData.PrintDoc = false;
            return base.Write(exportMode);
        }

        #endregion

        #endregion
    }
}
