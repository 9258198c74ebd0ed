using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// Hall purlins (Brivelin.PlugIns.RoofConsEx) laid on a roof through the tool and its dialog.
	/// </summary>
	public class HallPurlinTests
	{
		// Hall purlins single surfaces: a roof surface picked, the hall purlins ticked in the
		// dialog and OK: the picked side gets its hall purlins, laid as the roof is built anew.
		[Fact]
		public void HallPurlinsOnASingleSurfaceAreLaidOnIt()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			int beams;
			BaseRoofSurface surface = LayHallPurlinsOnOneSurface(doc, foil, out beams);

			BaseRoofCrease crease = (BaseRoofCrease)surface.FindParent(typeof(BaseRoofCrease));
			Assert.True(crease.CreaseProperties.Data.HallPurlins.CreateHallPurlin);
			Assert.True(foil.BaseObjectList.OfType<BaseNcBeam>().Count() > beams);
		}

		// Hall purlins of the type "middle", laid between the purlins, on a roof without windows:
		// the side gets its coupling purlins (they all vanished, cut to no window pieces).
		[Fact]
		public void HallPurlinsLaidBetweenThePurlinsAreLaid()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			int beams;
			LayHallPurlinsOnOneSurface(doc, foil, out beams, 2);

			Assert.NotEmpty(foil.BaseObjectList.OfType<global::FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlin>());
		}

		// Undo of the hall purlins gives the roof back as it was before the dialog: the values the
		// dialog opens with again (the roof's sections) have no hall purlins.
		[Fact]
		public void HallPurlinsOnASingleSurfaceUndoneLeaveTheRoofsSectionsWithout()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			int beams;
			LayHallPurlinsOnOneSurface(doc, foil, out beams);

			doc.DocUndoManager.Undo();

			RoofShapeProperties props = foil.BaseObjectList.OfType<BaseRoofShapeEx>().Single().ShapeProps;
			foreach (Brivelin.CyAEC.Elements.Roof.RoofSection section in props.RoofSections)
				foreach (global::FenviVan.MelvaTix.IxreTia.Crease crease in section.RoofCreases)
					Assert.False(crease.HallPurlins.CreateHallPurlin);
		}

		// Hall purlins laid and undone, then their dialog opened again only to look and cancelled: the
		// undone hall purlins can still be redone (the Cancel emptied the Redo list).
		[Fact]
		public void HallPurlinsDialogCancelledAfterAnUndoLeavesTheRedo()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			int beams;
			LayHallPurlinsOnOneSurface(doc, foil, out beams);
			doc.DocUndoManager.Undo();

			HallPurlinsDialogOnOneSurface(doc, foil, foil.BaseObjectList.OfType<BaseRoofShapeEx>().Single(), DialogResult.Cancel);
			doc.DocUndoManager.Redo();

			RoofShapeProperties props = foil.BaseObjectList.OfType<BaseRoofShapeEx>().Single().ShapeProps;
			Assert.Contains(props.RoofSections.Cast<Brivelin.CyAEC.Elements.Roof.RoofSection>().SelectMany(section => section.RoofCreases.Cast<global::FenviVan.MelvaTix.IxreTia.Crease>()), crease => crease.HallPurlins.CreateHallPurlin);
		}

		/// <summary>
		/// A roof, one of its surfaces picked by the hall purlins tool, "With hall purlins" ticked and OK.
		/// </summary>
		static BaseRoofSurface LayHallPurlinsOnOneSurface(Document doc, BFoil foil, out int beams, int type = 0)
		{
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShapeEx shape = new BaseRoofShapeEx(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			shape.RebuildSurfaces(true);
			shape.ConstructSolidGeometryEx(true, true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");
			beams = foil.BaseObjectList.OfType<BaseNcBeam>().Count();
			return HallPurlinsDialogOnOneSurface(doc, foil, shape, DialogResult.OK, type);
		}

		/// <summary>
		/// One surface of the roof picked by the hall purlins tool, and its dialog answered: OK with
		/// "With hall purlins" ticked (and the type chosen), or Cancel.
		/// </summary>
		static BaseRoofSurface HallPurlinsDialogOnOneSurface(Document doc, BFoil foil, BaseRoofShapeEx shape, DialogResult answer, int type = 0)
		{
			Brivelin.PlugIns.RoofConsEx.Tools.ToolInsertHallPurlins tool = new Brivelin.PlugIns.RoofConsEx.Tools.ToolInsertHallPurlins(doc, foil, "Hall purlins", null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.SingleExclusiveHandler);
			// the pick of one roof surface as a click over it leaves it (no view here)
			BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
			object pick = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces));
			BaseRoofSurface surface = (BaseRoofSurface)shape.FindChildren(typeof(BaseRoofSurface), true)[0];
			surface.RoofSurface.Tag = surface;
			typeof(DortaRo.Common.Tools.CadTool3dUniversal).GetField("currentRoofSurface", field).SetValue(pick, surface.RoofSurface);
			typeof(DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces).GetField("cntMaxFaces", field).SetValue(pick, 1);
			tool.ResultingObject = pick;
			System.EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!(form is Brivelin.PlugIns.RoofConsEx.RoofProfile.HallPurlinsForm))
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					((Infragistics.Win.UltraWinEditors.UltraCheckEditor)form.GetType().GetField("ckWithHallPurlins", field).GetValue(form)).Checked = answer == DialogResult.OK;
					((ComboBox)form.GetType().GetField("comboConsType", field).GetValue(form)).SelectedIndex = type;
					form.DialogResult = answer;
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			tool.OnDataReceived(Brivelin.CyCore.Tools.Tool.Result.chooseFree);
			return surface;
		}
	}
}
