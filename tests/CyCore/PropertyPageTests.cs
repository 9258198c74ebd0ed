using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Measurement;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.ColorSelection;
using Brivelin.CyVisu.Public;
using Xunit;

namespace Tests.CyCore
{
	/// <summary>
	/// Property pages whose dialogs the jobs edit: a value changed on the page is in the data after
	/// the dialog's OK.
	/// </summary>
	public class PropertyPageTests
	{
		// Edit material (3D view, Edit material, a click on an object): the material dialog as the
		// tool opens it; a base colour picked on its page is in the material after OK.
		[Fact]
		public void ThePickedBaseColourReachesTheMaterial()
		{
			Tests.CyAEC.ProgramStart.Run();
			IMaterial material = SceneManager.CreateBaseMaterial();
			using (CyListDialog dialog = new CyListDialog())
			{
				Assert.Equal(DialogResult.OK, EditAndConfirm("colBaseColor", control => ((ColorSelector)control).Color = Color.Red,
					() => dialog.ShowDialog(null, new MaterialHandler(material))));
			}
			Assert.Equal(1.0, material.BaseColor.r, 6);
			Assert.Equal(0.0, material.BaseColor.g, 6);
		}

		// Edit material, "Refraction defaults": the preset chosen is the material's refraction
		// after OK.
		[Fact]
		public void TheChosenRefractionPresetReachesTheMaterial()
		{
			Tests.CyAEC.ProgramStart.Run();
			IMaterial material = SceneManager.CreateBaseMaterial();
			using (CyListDialog dialog = new CyListDialog())
			{
				Assert.Equal(DialogResult.OK, EditAndConfirm("comboRefraction", control => ((ComboBox)control).SelectedItem = "Water",
					() => dialog.ShowDialog(null, new MaterialHandler(material))));
			}
			Assert.Equal(1.333, material.Refraction, 6);
		}

		// Shadow simulation, "Sun and moon properties": a place typed on the page is the sun and
		// moon data's after OK, so the simulation runs the sun over it.
		[Fact]
		public void ThePlaceTypedOnTheSunAndMoonPageIsKept()
		{
			Tests.CyAEC.ProgramStart.Run();
			SunAndMoonData data = new SunAndMoonData();
			Assert.Equal(DialogResult.OK, EditAndConfirm("txtCity", control => control.Text = "Hannover", () => data.ShowDialog()));
			Assert.Equal("Hannover", data.City);
		}

		// A dimension's Properties: "Show unit" ticked on its page is the dimension's after OK.
		[Fact]
		public void TheUnitTickedOnTheDimensionPageIsKept()
		{
			Tests.CyAEC.ProgramStart.Run();
			MeasureProperties properties = new MeasureProperties(MeasureType.Single);
			Assert.False(properties.ShowMeasureUnit);
			Assert.Equal(DialogResult.OK, EditAndConfirm("chkShowUnit", control => ((CheckBox)control).Checked = true,
				() => properties.ShowDialog()));
			Assert.True(properties.ShowMeasureUnit);
		}

		// A spot light's Properties (as the converter opens them for a light it adds): a name typed on
		// the spot light page is the light's after OK.
		[Fact]
		public void TheNameTypedOnTheSpotLightPageIsKept()
		{
			Tests.CyAEC.ProgramStart.Run();
			LightSourceProperties light = new LightSourceProperties();
			light.HasPosition = true;
			light.HasDirection = true;
			using (CyListDialog dialog = new CyListDialog(DialogCreateFlags.ApplyButton | DialogCreateFlags.Cancel))
			{
				Assert.Equal(DialogResult.OK, EditAndConfirm("edtName", control => control.Text = "Lamp", () => dialog.ShowDialog(null, light)));
			}
			Assert.Equal("Lamp", light.Name);
		}

		// The viewpoint tool's dialog (two points picked): an eye height typed on its page is the
		// one the tool puts the viewpoint at after OK.
		[Fact]
		public void TheEyeHeightTypedOnTheViewpointPageIsKept()
		{
			Tests.CyAEC.ProgramStart.Run();
			Brivelin.CyCore.Tools.ToolPOVData data = new Brivelin.CyCore.Tools.ToolPOVData();
			Assert.Equal(DialogResult.OK, EditAndConfirm("numHeight", control => SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)control, "2.5"),
				() => data.ShowDialog()));
			Assert.Equal(2.5, data.Height, 6);
		}

		/// <summary>
		/// Shows a dialog; once it is open, edits its control of that name and presses its OK.
		/// </summary>
		private static DialogResult EditAndConfirm(string controlName, Action<Control> edit, Func<DialogResult> show)
		{
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						Control[] found = form.Controls.Find(controlName, true);
						if (found.Length == 0)
							continue;
						timer.Stop();
						edit(found[0]);
						((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
						return;
					}
				};
				timer.Start();
				return show();
			}
		}
	}
}
