/*
 * Collects the project number, customer number and the owner, site and planner address data for
 * the start wizard's project page. A new instance copies the owner and site addresses stored in
 * the active document, if there are any. Copies and clones go through CopyValues, which writes
 * into the target's own address objects instead of sharing the source's. AddWizardPages registers
 * one ProjectBaseWizardPage that is bound to this instance.
 */
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.StartWizard;

namespace App.Planning
{
    internal class ProjectDialogData : CyDialogData, ICyWizardPageProvider
    {
        private string _projectNumber;
        private string _customerNumber;
        private ProjectOwnerAdressData _ownerData;
        private ProjectSiteAdressData _siteData;
        private ProjectPlannerAdressData _plannerData;

        /// <summary>
        /// The three address objects are created first because CopyValues copies into the target's
        /// existing objects rather than assigning new ones.
        /// </summary>
        public ProjectDialogData(ProjectDialogData source)
        {
            _ownerData = new ProjectOwnerAdressData();
            PlannerData = new ProjectPlannerAdressData();
            _siteData = new ProjectSiteAdressData();
            CopyValues(source, this);
        }

        public ProjectDialogData()
        {
            _ownerData = new ProjectOwnerAdressData();
            _siteData = new ProjectSiteAdressData();
            PlannerData = new ProjectPlannerAdressData();

            // Without an open document all three addresses stay empty, and planner data is never
            // taken from the document here.
            if (Application.ActiveDocument == null)
                return;

            var data = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectOwnerAdressData)) as ProjectOwnerAdressData;

            if (data != null)
                data.CopyValuesTo(_ownerData);

            var projSitdData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectSiteAdressData)) as ProjectSiteAdressData;

            if (projSitdData != null)
                projSitdData.CopyValuesTo(_siteData);
        }

        public ProjectSiteAdressData SideData
        {
            get { return _siteData; }
            set { _siteData = value; }
        }

        public ProjectOwnerAdressData OwnerData
        {
            get { return _ownerData; }
            set { _ownerData = value; }
        }

        public string ProjectNumber
        {
            get { return _projectNumber; }
            set { _projectNumber = value; }
        }

        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        public ProjectPlannerAdressData PlannerData
        {
            get { return _plannerData; } 
            set { _plannerData = value; }
        }

        /// <summary>
        /// A destination of any other type is left unchanged.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            var data = destination as ProjectDialogData;

            if(data != null)
                CopyValues(this, data);
        }

        public override object Clone()
        {
            return new ProjectDialogData(this);
        }

        /// <summary>
        /// Strings are assigned directly, but the three address objects keep their identity and
        /// only receive values, so other references to the target's address data still see the
        /// copied values.
        /// </summary>
        private static void CopyValues(ProjectDialogData source, ProjectDialogData target)
        {
            source._ownerData.CopyValuesTo(target._ownerData);
            target._projectNumber = source._projectNumber;
            target._customerNumber = source._customerNumber;
            source._siteData.CopyValuesTo(target._siteData);
            source.PlannerData.CopyValuesTo(target.PlannerData);
        }


        public bool AddWizardPages(CyWizardPageArgs args)
        {
            // A null argument adds no page and reports false.
            if (args == null)
                return false;

            var page = new ProjectBaseWizardPage();

            page.SetDataReference(this);

            args.WizardDialog.AddWizardPage(page);

            return true;
        }

    }
}
