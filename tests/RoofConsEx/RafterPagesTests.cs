using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The Properties... pages of one rafter of a roof, as the roof extension (007) adds them to a
	/// timber bar's properties.
	/// </summary>
	public class RafterPagesTests
	{
		// A rafter laid by a new roof, picked in the plan (the select tool goes on from the roof,
		// drawn on top, to the next hit at each click on the same spot): its properties get the
		// bar and size pages; without them the dialog ends with Abort.
		[Fact]
		public void ARafterOfARoofOpensTheBarPages()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			new Brivelin.PlugIns.RoofConsEx.RoofConsEx().Initialize(Brivelin.CyCore.Application.PlugInHost);
			IView view = (IView)doc.Views[0];
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, AECManager.GetStoryFromFoil(doc, view.ActiveFoil), Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			doc.Insert(roof, view.ActiveFoil, "Roof");

			BeamRafter rafter = (BeamRafter)roof.FindChildren(typeof(BeamRafter), true)[0];
			using (CyTreeDialog dialog = new CyTreeDialog())
			{
				rafter.PreparePageDialog(new CyDialogPageArgs(dialog, null, true));
				List<string> pages = new List<string>();
				foreach (CyPageNode page in dialog.PageContainer.PageNodes)
					pages.Add(page.Text);
				// (each collection of the extension hooks its handler once more)
				Assert.Equal(new[] { "Dialog bar element", "Dialog size element" }, pages.GetRange(0, 2));
			}
		}
	}
}
