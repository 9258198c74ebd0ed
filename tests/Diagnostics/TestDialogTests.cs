using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.Diagnostics;
using Tests.CyAEC;
using Xunit;

namespace Tests.Diagnostics
{
	/// <summary>
	/// The diagnostics' test dialog, as "Test dialog" opens it: its pages beside the dialog's bar with
	/// OK and Cancel.
	/// </summary>
	public class TestDialogTests
	{
		[Fact]
		public void ThePagesLeaveTheDialogsOkAndCancelFree()
		{
			ProgramStart.NewDocument();
			using (TestDialog dialog = new TestDialog())
			{
				dialog.Show();
				System.Windows.Forms.Application.DoEvents();
				TabControl pages = dialog.Controls.OfType<TabControl>().Single();
				Control bar = (Control)typeof(CyBaseDialog).GetField("defaultGroup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
				Assert.True(pages.Right <= bar.Left, pages.Bounds + " covers " + bar.Bounds);
			}
		}
	}
}
