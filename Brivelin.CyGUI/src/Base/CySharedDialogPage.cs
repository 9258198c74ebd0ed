/*
 * Base type for pages that CyPageNodeCollection accepts only as a type; OnPageInstanceChanged
 * rebinds the page to a given node.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Brivelin.PrilaZo;


namespace Brivelin.CyGUI.Base
{
	[Designer(typeof(ControlDesigner))]
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class CySharedDialogPage : CyDialogPage
	{
		public CySharedDialogPage()
		{
		}

		public virtual void OnPageInstanceChanged(CyPageNode pageNode)
		{
			CyPageNode = pageNode;
		}
	}
}
