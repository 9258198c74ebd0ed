using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Controls;
using Brivelin.PlugIns.Graphics2D;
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
			if (Brivelin.CyCore.Application.Settings == null)
			{
				Brivelin.PrilaZo.GlobalConfig.Initialize();
				Brivelin.PrilaZo.IO.IOManager.Initialize();
				Brivelin.PrilaZo.GlobalConfig.ReadExeConfigFile();
				Brivelin.CyCore.Application.Initialize();
			}
			Line2DProperties props = new Line2DProperties(typeof(BaseLine), 0);
			props.Length = 49.373;
			using (Line2DPropertyPage page = new Line2DPropertyPage())
			{
				page.SetDataReference(props);
				NumericEditor length = (NumericEditor)page.Controls.Find("numLength", true)[0];
				TextBox field = null;
				foreach (Control control in length.Controls)
					field = field ?? control as TextBox;
				field.Text = "20";
				typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field, new object[] { EventArgs.Empty });
			}
			Assert.Equal(20.0, props.Length, 6);
		}
	}
}
