/*
 * Event arguments for a page request. The request type and page are fixed by the constructor,
 * while PageIndex, ParentNode and Tag can be set afterwards.
 */
using System;

namespace Brivelin.CyGUI.Base
{
	public class CyDialogRequestEventArgs : EventArgs
	{
		private DialogRequestType requestType;
		private int pageIndex;
		private CyDialogPage dialogPage;
		private CyPageNode parentNode;
		private object tag;

		public CyDialogRequestEventArgs(DialogRequestType requestType, CyDialogPage dialogPage)
		{
			this.requestType = requestType;
			// PageIndex stays -1 and ParentNode stays null unless someone assigns them.
			this.pageIndex = -1;
			this.dialogPage = dialogPage;
			this.parentNode = null;
			this.tag = null;
		}


		public DialogRequestType RequestType { get { return requestType; } }

		public int PageIndex
		{
			get { return pageIndex; }
			set { pageIndex = value; }
		}

		public CyDialogPage DialogPage { get { return dialogPage; } }

		public CyPageNode ParentNode
		{
			get { return parentNode; }
			set { parentNode = value; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}
	}
}
