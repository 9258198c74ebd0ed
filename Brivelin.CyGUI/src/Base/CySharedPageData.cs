/*
 * Holds the data object, the owning page and the check flags for a shared page node.
 * CyPageNode.DataObject returns Data from here, and UpdatingDialogData is a plain flag with no
 * logic of its own.
 */
namespace Brivelin.CyGUI.Base
{
	public class CySharedPageData
	{
		CyDialogPage dialogPage;
		CyDialogData dataObject;
		bool isCheckable;
		bool isChecked;
		bool isDataUpdating;


		//----------------------------------------------------------------------
		// Constructors
		//----------------------------------------------------------------------

		public CySharedPageData(CyDialogPage parentPage, CyDialogData data)
			: this(parentPage, data, false, false) { }


		public CySharedPageData(CyDialogPage parentPage, CyDialogData data, bool isCheckable, bool isChecked)
		{
			dialogPage = parentPage;
			// May be null; CyPageNode.DataObject then returns null for the shared node.
			dataObject = data;
			this.isCheckable = isCheckable;
			this.isChecked = isChecked;
		}



		//----------------------------------------------------------------------
		// Properties
		//----------------------------------------------------------------------

		public bool UpdatingDialogData
		{
			get { return isDataUpdating; }
			set { isDataUpdating = value; }
		}


		public CyDialogData Data
		{
			get { return dataObject; }
		}
	}
}
