/*
 * Carries the current and the requested page node of a page change; handlers may replace either
 * node.
 */
using System;


namespace Brivelin.CyGUI.Base
{

	public class CyPageSelectionEventArgs : EventArgs
	{
		private CyPageNode curPageNode;
		private CyPageNode newPageNode;
		private bool cancel;


		public CyPageSelectionEventArgs(CyPageNode curPageNode, CyPageNode newPageNode)
		{
			this.curPageNode = curPageNode;
			this.newPageNode = newPageNode;
		}


		public CyPageNode CurPageNode 
		{ 
			get { return curPageNode; } 
			set { curPageNode = value; } 
		}


		public CyPageNode NewPageNode
		{
			get { return newPageNode; }
			set { newPageNode = value; }
		}


		public bool Cancel
		{
			get { return cancel; }
			// Cancel only accumulates, so once any handler sets it to true, a later false leaves
			// it true.
			set { cancel |= value; }
		}
	}
}
