/*
 * Dialog page that edits an ItemListReportData. UpdateDialogData moves the file name and search
 * option between the controls and the data object in either direction. OnInitDialogPage hands the
 * same object to the embedded report-settings control. The preInitialize constructor skips
 * building controls and reads only the page size and title from the resources.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyCore.Export;


using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.Design;

namespace Brivelin.PlugIns.ItemList
{
    public partial class ItemListReportDataPage : CyUserDialogPage
    {
        private Infragistics.Win.Misc.UltraGroupBox groupBoxSearchOptions;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optionSet;
        private ReportDataControl reportDataControl;
        private FilePicker textBoxFileName;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxDataFile;
        private System.Windows.Forms.Label labelDataFile;
        private System.ComponentModel.IContainer components;

        public ItemListReportDataPage() : this(false) { }

        public ItemListReportDataPage(bool preInitialize)
        {
            // With preInitialize the controls are not created, so only the size and text from the
            // resources are set.
            if (preInitialize)
            {
                this.preInitialized = true;

                System.Resources.ResourceManager resources =
                    new System.Resources.ResourceManager(typeof(ItemListReportDataPage));

                this.preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
                this.preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializeComponent();
            }
        }

        #region DataRelated stuff

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against re-entry: a call made while another one is running returns
            // NothingToDo instead of overwriting values midway.
            if (this.updatingDialogData)
                return UpdateDialogDataResult.NothingToDo;

            this.updatingDialogData = true;

            ItemListReportData dataObj = this.Data as ItemListReportData;

            // The flag is cleared on this early return too; otherwise every later call would stop
            // at the guard.
            if (dataObj == null)
            {
                this.updatingDialogData = false;
                return UpdateDialogDataResult.InvalidArgumentDatum;
            }

            UpdateDialogDataResult updateResult;

            // true copies the controls into the data object, false copies the data object into the
            // controls. The option index maps to the enum by position, so index 2 gives
            // CurrentBuilding.
            if (updateDialogData)
            {
                dataObj.DataFile = this.textBoxFileName.Text;
                dataObj.SearchOptions = (ItemListSearchOptions)this.optionSet.CheckedIndex;
                updateResult = UpdateDialogDataResult.SuccessfulApply;
            }
            else
            {
                this.textBoxFileName.Text = dataObj.DataFile;
                this.optionSet.CheckedIndex = (int)dataObj.SearchOptions;
                updateResult = UpdateDialogDataResult.SuccessfulRead;
            }

            this.updatingDialogData = false;
            return updateResult;
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            base.OnInitDialogPage(sender, e);
            // The control receives null when Data is not an ItemListReportData.
            this.reportDataControl.ReportSettings = this.Data as ItemListReportData;
        }

        protected override void OnDialogPageChanged(object sender, EventArgs e)
        {
            base.OnDialogPageChanged(sender, e);
        }

        #endregion

        #region Component Designer generated code

        override protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
       
        #endregion
    }
}
