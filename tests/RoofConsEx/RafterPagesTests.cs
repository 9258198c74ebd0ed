using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo.IO;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// One rafter of a roof edited through Properties..., on the size page the roof extension (Brivelin.PlugIns.RoofConsEx)
	/// gives a timber bar's properties.
	/// </summary>
	public class RafterPagesTests
	{
		// A width typed on the size page and left goes into the dialog's copy of the rafter's
		// properties, so OK gives the rafter that width and builds it anew (the rafter is laid again
		// under its roof with its own cross section). The page's fields handed nothing on before.
		[Fact]
		public void ARafterTakesTheWidthTypedOnItsSizePage()
		{
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			IView view = doc.Views[0];
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, AECManager.GetStoryFromFoil(doc, view.ActiveFoil), Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			doc.Insert(roof, view.ActiveFoil, "Roof");
			BeamRafter rafter = (BeamRafter)roof.FindChildren(typeof(BeamRafter), true)[0];
			double volume = rafter.Solids[0].Volume();

			using (CyTreeDialog dialog = new CyTreeDialog())
			{
				IList data = rafter.PreparePageDialog(new CyDialogPageArgs(dialog, null, true));
				BarEleBasePage page = new BarEleBasePage();
				foreach (object props in data)
					if (props is BaseNcBeamProperties)
						page.SetDataReference((CyDialogData)props);
				dialog.PageContainer.PageNodes.Add(page);
				typeof(BarEleBasePage).GetMethod("OnInitDialogPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, null });

				NumericEditor width = (NumericEditor)typeof(BarEleBasePage).GetField("numWidth", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
				TextBox text = null;
				foreach (Control c in width.Controls)
					text = text ?? c as TextBox;
				text.Text = "0.4";
				typeof(NumericEditor).GetMethod("edtNum_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(width, new object[] { text, EventArgs.Empty });

				// OK, as the dialog hands its data back
				bool state = rafter.InitializeUpdate();
				Assert.True(rafter.ApplyDataToObject(data, null));
				rafter.FinalizeUpdate(state);
			}
			Assert.Equal(0.4, rafter.BeamProperties.Width, 9);
			// five times as wide, the cut on the hip a little more
			Assert.InRange(rafter.Solids[0].Volume(), 5 * volume, 6 * volume);
		}
	}
}
