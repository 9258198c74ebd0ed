using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Xunit;

namespace Tests.CyCore
{
	public class ReshapeToolTests
	{
		// The options the edge translation tool (Reshape edge translation on a roof's outline)
		// shows once an edge is picked: the distance and the distance in the plane, each with its
		// field and button.
		[Fact]
		public void TheEdgeTranslationOptionsBuildTheirFields()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			Brivelin.CyAEC.Elements.BaseRoof roof = new Brivelin.CyAEC.Elements.BaseRoof(doc, Brivelin.CyAEC.AECManager.GetStoryFromFoil(doc, foil),
				Tests.CyAEC.Roof.RoofTests.Rect(), new Brivelin.CyAEC.Elements.Roof.RoofStyleProperties(typeof(Brivelin.CyAEC.Elements.BaseRoof), 0));
			ToolReshapeEdgeTranslation tool = new ToolReshapeEdgeTranslation(doc, foil, false,
				new ViewMap2D.HookInformation((ViewMap2D)doc.Views[0].ViewMap, roof, Tests.CyAEC.Roof.RoofTests.Rect()), "Reshape");
			using (Control inPlane = new ToolReshapeDistanceInPlaneOptionsControl(tool))
			using (Control distance = new ToolReshapeDistanceOptionsControl(tool))
			{
				Assert.NotEmpty(inPlane.Controls.Find("btnDistanceInPlane", true));
				Assert.NotEmpty(distance.Controls.Find("btnDistance", true));
			}
		}
	}
}
