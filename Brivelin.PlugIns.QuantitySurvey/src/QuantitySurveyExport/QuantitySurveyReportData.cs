/*
 * Gathers what a quantity survey report needs: the template file, the project owner, site and
 * planner address data taken from the active document, and a list of building quantity entries.
 * The report writer reads these values later. The public constructor loads saved dialog defaults,
 * sets up the template, and then fills the three address objects from the document's data objects.
 * AddDialogPages puts a settings page for this object into the option dialog. CopyValuesTo and
 * Clone pass on the base report settings and PrintDoc only.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyAEC;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Export;
using Brivelin.PlugIns.QuantitySurvey;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace QuantitySurveyExport
{
    internal sealed class QuantitySurveyReportData : ReportData
    {
        #region Fields

        private string _projectNumber;
        private string _customerNumber;
        private string _projectName;
        private ProjectOwnerAdressData _ownerData;
        private ProjectSiteAdressData _siteData;
        private ProjectPlannerAdressData _plannerData;
        private bool printDoc;
        /// <summary>
        /// This is only created at the end of the public constructor, after the active-document
        /// check. It stays null when no document is open, and it also stays null in clones.
        /// </summary>
        public List<BuildingQuantityInformation> QuantitySurveyList;

        #endregion


        #region Constructor

        public QuantitySurveyReportData()
        {
            CyDialogDefaultsEventArgs argDefaults = new CyDialogDefaultsEventArgs();
            argDefaults.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.AddIn, this)];
            // The fallback template path is used only when no saved defaults could be read. It
            // joins the first default path registered for application documents with the
            // resource-named template file.
            if (!this.ReadDefaults(argDefaults))
            {
                //set defaults
                this.TemplateFile = Path.Combine(IOManager.IORegistry[CyFileType.AppDoc].DefaultPaths[0].Path, ResourceHelper.GetString("strReportQuantityTemplateFile"));
            }
            this.InitializeTemplateFile(ResourceHelper.GetString("strReportQuantityTemplateFile"));

            // These fields get fresh, empty instances before the document check. So even with no
            // active document, the owner, site and planner data are never null after this
            // constructor.
            this._ownerData = new ProjectOwnerAdressData();
            this._siteData = new ProjectSiteAdressData();
            this._plannerData = new ProjectPlannerAdressData();

            if (Brivelin.CyCore.Application.ActiveDocument == null)
            {
                return;
            }
            // Each document object, if present, gives its values to this object's own instance
            // through CopyValuesTo. The field keeps pointing at its own instance rather than at
            // the document's object.
            ProjectOwnerAdressData ownerData = Brivelin.CyCore.Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectOwnerAdressData)) as ProjectOwnerAdressData;
            if (ownerData != null)
            {
                ownerData.CopyValuesTo(this._ownerData);
            }

            ProjectPlannerAdressData plannerData = Brivelin.CyCore.Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectPlannerAdressData)) as ProjectPlannerAdressData;
            if (plannerData != null)
            {
                plannerData.CopyValuesTo(this._plannerData);
            }

            ProjectSiteAdressData siteData = Brivelin.CyCore.Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectSiteAdressData)) as ProjectSiteAdressData;
            if (siteData != null)
            {
                siteData.CopyValuesTo(this._siteData);
            }
            this.QuantitySurveyList = new List<BuildingQuantityInformation>();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets if the document should be printed
        /// </summary>
        public bool PrintDoc
        {
            get { return this.printDoc; }
            set { this.printDoc = value; }
        }

        /// <summary>
        /// Gets or sets the Site data.
        /// </summary>
        public ProjectSiteAdressData SiteData
        {
            get { return this._siteData; }
            set { this._siteData = value; }
        }

        /// <summary>
        /// Gets or sets the Owner data.
        /// </summary>
        public ProjectOwnerAdressData OwnerData
        {
            get { return this._ownerData; }
            set { this._ownerData = value; }
        }

        /// <summary>
        /// Gets or sets the project  number.
        /// </summary>
        public string ProjectNumber
        {
            get { return this._projectNumber; }
            set { this._projectNumber = value; }
        }

        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        public string ProjectName
        {
            get { return this._projectName; }
            set { this._projectName = value; }
        }

        /// <summary>
        /// Gets or sets the Project Planners customer  number.
        /// </summary>
        public string CustomerNumber
        {
            get { return this._customerNumber; }
            set { this._customerNumber = value; }
        }

        #endregion


        #region Methods

        #region override functions

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Add current report settings page to the option dialog.
        /// </summary>
        /// <param name="args">Page creation arguments</param>
        /// <returns>Returns true if page was added, otherwise false.</returns>
        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            // With no page arguments nothing is added, and the method reports false.
            if (args == null)
            {
                return false;
            }

            ReportDataPage page = new ReportDataPage();
            page.ListImage = Brivelin.CyCore.ResourceHelper.LoadBitmap("imgExport32");
            page.TreeImage = Brivelin.CyCore.ResourceHelper.LoadBitmap("imgExport16");
            page.SetDataReference(this);

            // The page goes under the given parent node if there is one. Otherwise it is added at
            // the top level of the page container.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }
            return true;
        }

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Copies the content of this object to another object
        /// </summary>
        /// <param name="destination">The destination object</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
            {
                // A null destination is an error. The two return statements below mean a
                // same-object or wrong-typed destination is quietly left unchanged.
                throw new BaseArgumentNullException("destination");
            }
            if (ReferenceEquals(destination, this)) return;
            QuantitySurveyReportData target = destination as QuantitySurveyReportData;
            if (target == null) return;

            // The base class's values are copied first, then this class's own values. Only
            // PrintDoc is passed on at this level: the project number, name, customer number,
            // address data and QuantitySurveyList are not.
            base.CopyValuesTo(target);
            this.CopyPropertiesToObject(target);
        }

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Creates a clone of this object.
        /// </summary>
        /// <returns>The created clone.</returns>
        public override object Clone()
        {
            // The private copy constructor does not run the public constructor. The clone
            // therefore has the base values and PrintDoc but null address data and a null
            // QuantitySurveyList.
            return new QuantitySurveyReportData(this);
        }

        //-----------------------------------------------------------------------------

        private void CopyPropertiesToObject(QuantitySurveyReportData target)
        {
            target.PrintDoc = this.PrintDoc;
        }

        #endregion

        #endregion


        #region Constructor

        ///<summary>
        /// Copy constructor
        ///</summary>
        ///<param name="reportData">The ReportData to copy</param>
        private QuantitySurveyReportData(QuantitySurveyReportData reportData)
            : base(reportData)
        {
            // The properties are copied from the source onto the new object, the same step
            // CopyValuesTo uses.
            reportData.CopyPropertiesToObject(this);
        }
        #endregion

    }
}
