using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// Values typed on the roof extension's (Brivelin.PlugIns.RoofConsEx) wind zone page, kept on OK.
	/// </summary>
	public class PagesHandOnTests
	{
		// A roof's wind zone in its Properties: Automatic unticked and a height typed, OK: the zone
		// keeps them (the page's fields handed nothing on, and the page's preview, which its
		// update redraws, had no form resources, so the page stopped before its handlers).
		[Fact]
		public void AWindZoneKeepsTheHeightTypedOnItsPage()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BaseRoofShapeEx roof = RoofWindZoneTests.InsertedRoof(doc, doc.Views[0].ActiveFoil);
			RoofWindZoneElement zone = (RoofWindZoneElement)roof.FindChildren(typeof(RoofWindZoneElement), true)[0];
			Assert.True(zone.WindProperties.Automatic);

			bool editable = false;
			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					CyPageDialog dialog = form as CyPageDialog;
					if (dialog == null)
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					Control page = BarEditTests.Find(dialog, typeof(Brivelin.PlugIns.RoofConsEx.Pages.RoofWindZonePage));
					((CheckBox)page.GetType().GetField("cbAutomatic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Checked = false;
					NumericEditor height = (NumericEditor)page.GetType().GetField("numH", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
					// unticking Automatic is handed on at once: the height can be typed
					editable = height.Enabled;
					BarEditTests.Find(height, typeof(TextBox)).Text = "4";
					dialog.AcceptButton.PerformClick();
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				Assert.Equal(DialogResult.OK, zone.ShowDialog(null));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
			}
			Assert.True(editable);
			Assert.False(zone.WindProperties.Automatic);
			Assert.Equal(4.0, zone.WindProperties.MaxH, 6);
		}
	}
}
