using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Xunit;

namespace Tests.CyCore
{
	public class ShadowSimulationTests
	{
		// Shadow simulation, "Sun and moon properties": a place typed on the page is the sun and
		// moon data's after OK, so the simulation runs the sun over it.
		[Fact]
		public void ThePlaceTypedOnTheSunAndMoonPageIsKept()
		{
			Tests.CyAEC.ProgramStart.Run();
			SunAndMoonData data = new SunAndMoonData();
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					Control[] city = form.Controls.Find("txtCity", true);
					if (city.Length == 0)
						continue;
					timer.Stop();
					city[0].Text = "Hannover";
					((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
					return;
				}
			};
			timer.Start();
			Assert.Equal(DialogResult.OK, data.ShowDialog());
			timer.Dispose();
			Assert.Equal("Hannover", data.City);
		}
	}
}
