using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Controls;
using Brivelin.PlugIns.Graphics2D;
using Brivelin.PrilaZo;
using Xunit;

namespace Tests.Graphics2D
{
	/// <summary>
	/// A length typed on a line's property page reaches the line's properties when the field is
	/// left, as the dialog's OK then applies them to the line.
	/// </summary>
	public class LinePageTests
	{
		[Fact]
		public void ALengthTypedOnTheLinePageIsWrittenBackToTheLinesProperties()
		{
			Assert.Equal(20.0, TypeLength("20"), 6);
		}

		[Fact]
		public void AMistypedLengthInCentimetresLeavesTheLinesLength()
		{
			// Centimetres picked from the field's menu, then a letter O typed for a zero.
			Assert.Equal(49.373, TypeLength("2O", 1), 6);
		}

		// Types into the length field of the page of a line 49.373 long, in the unit of the field's
		// menu item given (the program's Units.Cfg; none: as shown), and leaves the field; returns
		// the length in the line's properties.
		private static double TypeLength(string text, int unit = -1)
		{
			if (Brivelin.CyCore.Application.Settings == null)
			{
				Brivelin.PrilaZo.GlobalConfig.Initialize();
				Brivelin.PrilaZo.IO.IOManager.Initialize();
				Brivelin.PrilaZo.GlobalConfig.ReadExeConfigFile();
				Brivelin.CyCore.Application.Initialize();
			}
			if (unit >= 0)
			{
				// The lengths the program reads beside itself (the runner's folder has none).
				Unit lengths = new Unit(UnitType.Length);
				lengths.ReadDescriptions(new Brivelin.PrilaZo.Configuration.CyConfig(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Brivelin.CyApp", "Units.Cfg")));
				GlobalConfig.Units[(int)UnitType.Length] = lengths;
			}
			Line2DProperties props = new Line2DProperties(typeof(BaseLine), 0);
			props.Length = 49.373;
			using (Line2DPropertyPage page = new Line2DPropertyPage())
			{
				page.SetDataReference(props);
				// As the dialog starts the page: the line's values are shown.
				typeof(Brivelin.CyGUI.Base.CyUserDialogPage).GetMethod("OnInitDialogPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, null });
				NumericEditor length = (NumericEditor)page.Controls.Find("numLength", true)[0];
				if (unit >= 0)
					length.ContextMenu.MenuItems[unit].PerformClick();
				TextBox field = null;
				foreach (Control control in length.Controls)
					field = field ?? control as TextBox;
				field.Text = text;
				typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field, new object[] { EventArgs.Empty });
			}
			return props.Length;
		}
	}
}
