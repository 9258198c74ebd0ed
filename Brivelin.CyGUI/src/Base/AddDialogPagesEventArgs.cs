/*
 * Carries a page dialog, an optional parent page node and an optional data-object list to code
 * that adds pages to that dialog. The first two constructors leave the data list null, and only
 * the three-argument one sets it. The second constructor copies the dialog and parent node out of
 * a CyDialogPageArgs. PageContainer reads through to the dialog at each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyGUI.Base {
    /// <summary>
    /// Generic event for adding a new page to the page dialog
    /// </summary>
    public class AddDialogPagesEventArgs : EventArgs {

        #region members

        private IList dataObjects;
        private CyPageDialog pageDialog;
        private CyPageNode parentPageNode;		

        #endregion

        #region constructor

        public AddDialogPagesEventArgs(CyPageDialog pageDialog) {
            this.pageDialog = pageDialog;
            this.parentPageNode = null;
            this.dataObjects = null;
        }

        /// <summary>
        /// pageArgs is dereferenced without a check, so a null argument throws here.
        /// </summary>
        public AddDialogPagesEventArgs(CyDialogPageArgs pageArgs) {
            this.pageDialog = pageArgs.PageDialog;
            this.parentPageNode = pageArgs.ParentPageNode;
            this.dataObjects = null;
        }

        public AddDialogPagesEventArgs(CyPageDialog pageDialog, CyPageNode parentPageNode, IList dataObjects) {
            this.pageDialog = pageDialog;
            this.parentPageNode = parentPageNode;
            this.dataObjects = dataObjects;
        }

        #endregion

        #region public members

        public CyPageDialog PageDialog { get { return this.pageDialog; } }
        /// <summary>
        /// Returns null when the event was built without a dialog.
        /// </summary>
        public CyDialogPageContainer PageContainer { get { return (this.pageDialog != null) ? this.pageDialog.PageContainer : null; } }
        public CyPageNode ParentPageNode { get { return this.parentPageNode; } }
        public IList DataObjects { get { return this.dataObjects; } }

        #endregion
    }
}
