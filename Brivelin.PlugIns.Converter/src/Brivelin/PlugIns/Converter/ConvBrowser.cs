using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Child window of the main window that hosts the converter's ConvControl; the plug-in adds it
	/// with AddCustomView when the converter tool starts.
	/// </summary>
	public class ConvBrowser : CyBaseChild
	{
		public ConvBrowser() : this(null) { }

		public ConvBrowser(Form mdiParent) : base(mdiParent, true)
		{
			Text = ResourceHelper.GetString("strPlugInName");
		}
	}
}
