/*
 * Carries a page dialog and an optional parent node to code that builds pages. AddDialogPage puts
 * a page under the parent node when one is given, and otherwise at the top level of the dialog's
 * container.
 */
namespace Brivelin.CyGUI.Base
{
	public class CyDialogPageArgs
	{
		private CyPageDialog pageDialog;
		private CyPageNode parentNode;
		private bool deepCopyDataObjects;

		public CyDialogPageArgs(CyPageDialog pageDialog) {
			this.pageDialog = pageDialog;
			this.parentNode = null;
			this.deepCopyDataObjects = false;
		}

		public CyDialogPageArgs(CyPageDialog pageDialog, CyPageNode parentPageNode) {
			this.pageDialog = pageDialog;
			this.parentNode = parentPageNode;
			this.deepCopyDataObjects = false;
		}

		public CyDialogPageArgs(CyPageDialog pageDialog, CyPageNode parentPageNode, bool deepCopyDataObjects) {
			this.pageDialog = pageDialog;
			this.parentNode = parentPageNode;
			this.deepCopyDataObjects = deepCopyDataObjects;
		}


		public CyPageDialog PageDialog { get { return pageDialog; } }

		public CyDialogPageContainer PageContainer { get { return pageDialog != null ? pageDialog.PageContainer : null; } }

		public CyPageNode ParentPageNode { get { return parentNode; } }

		public bool DeepCopyDataObjects { get { return deepCopyDataObjects; } }


		/// <summary>
		/// With no parent node it goes through PageContainer, which is null when pageDialog is
		/// null.
		/// </summary>
		public void AddDialogPage(CyDialogPage page)
		{
			if (parentNode != null) {
				parentNode.PageNodes.Add(page);
			} else {
				PageContainer.PageNodes.Add(page);
			}
		}
	}
}
