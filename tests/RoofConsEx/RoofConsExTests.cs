using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.RoofConsEx;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The roof extension (Brivelin.PlugIns.RoofConsEx) as the roof construction (Brivelin.PlugIns.RoofConstruction) and its own tools reach it: through
	/// FenviVan's command events, named by their sender string.
	/// </summary>
	public class RoofConsExTests
	{
		[Fact]
		public void TheRoofToolsCheckFindsTheRoofExtensionOnceItIsLoaded()
		{
			// As the host collects it from bin/PlugIns at the start.
			new Brivelin.PlugIns.RoofConsEx.RoofConsEx();

			// RoofToolUtil.CreateAndInsertRoof (Brivelin.PlugIns.RoofConstruction) asks before it makes a roof; an answer makes
			// it an extended roof (BaseRoofShapeEx).
			AECEventArgs check = new AECEventArgs(null, eAECEventArgsDescription.CheckRoofConsExPlugin);
			AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", check);
			Assert.Equal(true, check.returnedData);

			// The extension's own round-plan tool asks the same under its own name.
			AECEventArgs own = new AECEventArgs(null, eAECEventArgsDescription.AECEvents_OnCheckRoofConsExPluginInstalled);
			AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", own);
			Assert.Equal(true, own.returnedData);
		}

		[Fact]
		public void ACommandTheExtensionDoesNotKnowIsLeftUnanswered()
		{
			new Brivelin.PlugIns.RoofConsEx.RoofConsEx();
			AECEventArgs other = new AECEventArgs(null, eAECEventArgsDescription.CheckRoofConsExPlugin);
			AECEvents.FireOnInsertBaseObject("SomeOtherPage.SomethingChanged", other);
			Assert.Null(other.returnedData);
		}

		[Fact]
		public void ARoofOverARoundPlanGetsASectionOnEachSideOfItsPolygon()
		{
			// As the round-plan tool makes it: an extended roof over the regular polygon of the
			// form, with the roof properties the roof construction registers.
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
			Poly3 plan = new Poly3();
			for (int i = 0; i < 6; i++)
				plan.Points.Add(new Vector3(5 * Util.Cos(i * System.Math.PI / 3), 5 * Util.Sin(i * System.Math.PI / 3), 0));
			plan.Closed = true;

			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, story, plan, new RoofShapeProperties());

			Assert.Equal(6, roof.FindChildren(typeof(BaseRoofSection), false).Count);
		}
	
		// As "Bar by two points" (Brivelin.PlugIns.RoofConsEx) leaves a bar once its dialog is confirmed: the copy of the
		// dialog's 2 m bar, placed on the points and put on the foil, has a body the plan draws
		// (a copied bar's node stood outside its tree, which then built no body).
		[Fact]
		public void ABarByTwoPointsHasABodyOnTheFoil()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			DortaRo.Elements.BarElements.BarBaseProperties props = new DortaRo.Elements.BarElements.BarBaseProperties(typeof(DortaRo.Elements.BarElements.BarBaseElement), 0, true);
			DortaRo.Elements.BarElements.BarBaseElement bar = new DortaRo.Elements.BarElements.BarBaseElement(doc, new Matrix34(), 2.0, props);
			// as the tool does once the bar's dialog is confirmed: a copy placed on the points
			bar = (DortaRo.Elements.BarElements.BarBaseElement)bar.Clone();
			bar.Bough.TransformCoordinates(true, Matrix34.Translation(1, 2, 0));
			bar.ConstructSolidGeometry();
			doc.Insert(bar, foil, "Bar");
			Assert.Same(foil, bar.Foil);
			Assert.NotEmpty(bar.Solids);
		}

		// A bar laid on a plane (its axis in the middle of its base, as the bar tools set it) and
		// saved keeps that posture when the document is read back.
		[Fact]
		public void ABarReadBackFromTheDocumentFileKeepsItsAxisPosture()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			DortaRo.Elements.BarElements.BarBaseProperties props = new DortaRo.Elements.BarElements.BarBaseProperties(typeof(DortaRo.Elements.BarElements.BarBaseElement), 0, true);
			props.AxisPosture = Brivelin.CyNcStruct.eAxisPosture.alignment;
			DortaRo.Elements.BarElements.BarBaseElement bar = new DortaRo.Elements.BarElements.BarBaseElement(doc, new Matrix34(), 2.0, props);
			bar.ConstructSolidGeometry();
			doc.Insert(bar, foil, "Bar");

			string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".cyp");
			try
			{
				Brivelin.CyCore.Serialization.DocumentWriter writer = new Brivelin.CyCore.Serialization.DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new Brivelin.CyCore.Serialization.DocumentLoader().Load(fileName, new System.ComponentModel.EventHandlerList());
				DortaRo.Elements.BarElements.BarBaseElement read = Assert.IsType<DortaRo.Elements.BarElements.BarBaseElement>(loaded.FindBaseObjectByGuid(bar.ObjectGuid));
				Assert.Equal(Brivelin.CyNcStruct.eAxisPosture.alignment, read.BarProperties.AxisPosture);
			}
			finally
			{
				System.IO.File.Delete(fileName);
			}
		}

		// "Trim on one plane" (Brivelin.PlugIns.RoofConsEx): the bar pick runs on top of the trim tool, which waits under it
		// (pushed as an exclusive tool it ended the trim, so Return went nowhere); Return hands the
		// pick down to it.
		[Fact]
		public void TheBarTrimWaitsUnderItsBarPickForWhatReturnHandsDown()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			DortaRo.Elements.Edit.BarToolTrim trim = new DortaRo.Elements.Edit.BarToolTrim(doc, foil, "Trim", null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.SingleExclusiveHandler, 1);
			doc.ToolStack.Push(trim, true);
			DortaRo.Elements.BarTools.BarToolSelect pick = new DortaRo.Elements.BarTools.BarToolSelect(doc, foil, trim, "Trim", new Brivelin.CyCore.Cursors.CursorChooseObject(trim), null);
			doc.ToolStack.Push(pick, true);
			Assert.True(doc.ToolStack.Contains(trim));
			Assert.Equal(Brivelin.CyCore.Tools.Tool.Result.Object, pick.OnKeyDown(this, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Return), null));
			Assert.Same(pick, pick.ResultingObject);
		}
}
}
