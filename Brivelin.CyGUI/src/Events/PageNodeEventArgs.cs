/*
 * Event data that carries one page node, set in the constructor and read-only afterwards.
 */
using System;

using Brivelin.CyGUI.Base;


namespace Brivelin.CyGUI.Events
{

	internal class PageNodeEventArgs : EventArgs
	{
		private CyPageNode pageNode;


		public PageNodeEventArgs(CyPageNode pageNode)
		{
			this.pageNode = pageNode;
		}


		public CyPageNode PageNode
		{
			get { return pageNode; }
		}
	}

}
