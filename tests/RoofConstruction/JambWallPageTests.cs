using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyGUI.Controls;
using Brivelin.PlugIns.RoofConstruction;
using FenviVan.MelvaTix.Elements.Roof;
using Tests.CyAEC;
using System.Reflection;
using Xunit;

namespace Tests.RoofConstruction
{
	public class JambWallPageTests
	{
		private static BaseRoofShape InsertedRoof(Document doc)
		{
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape shape = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			shape.RebuildSurfaces(true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");
			return shape;
		}

		private static double EavesOfSide(BaseRoofShape shape, int side)
		{
			double eaves = double.MaxValue;
			foreach (Brivelin.CyMath.Vector3 p in shape.Roof.GetSection(side).GetCrease(0).GetSurface(0).Points)
				eaves = System.Math.Min(eaves, p.z);
			return eaves;
		}

		// As the roof's jamb wall page moves a side's eaves onto the height of another side's
		// eaves, picked in its transfer box (the eaves heights of the roof), and the dialog
		// leaves on OK: the side's eaves come to lie at the picked height.
		[Fact]
		public void AnEavesHeightPickedOnTheJambWallPageMovesTheSidesEavesThere()
		{
			BaseRoofShape shape = InsertedRoof(ProgramStart.NewDocument());

			System.Collections.IList data = shape.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			RoofShapeProperties props = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data));
			// The first side's eaves raised by 1 m, as the page's height fields raise them.
			RoofCrease first = props.RoofSections[0].RoofCreases[0];
			first.Height += 1.0;
			props.RoofSections[0].InferiorPurlin.SuppHeight += 1.0;
			double raised = first.GetEavesHeight(first.Height);

			using (JampSillPropertiesPage page = new JampSillPropertiesPage(props, 1))
			{
				page.SetDataReference(props);
				page.PerformLayout();
				System.Windows.Forms.ComboBox heights = (System.Windows.Forms.ComboBox)page.Controls.Find("cboTransferHeight", true)[0];
				Assert.Equal(2, heights.Items.Count);
				heights.SelectedIndex = 1 - heights.SelectedIndex;
			}
			bool initialized = shape.InitializeUpdate();
			Assert.True(shape.ApplyDataToObject(data, null));
			shape.FinalizeUpdate(initialized);

			Assert.Equal(raised, EavesOfSide(shape, 1), 6);
		}

		// As the jamb wall's purlin page raises the support height of a side's inferior purlin
		// (typed into its field; the eaves height follows from it) and the dialog leaves on OK:
		// the roof is laid on the purlin, its eaves 1 m higher.
		[Fact]
		public void ASupportHeightTypedOnThePurlinPageRaisesTheSidesEaves()
		{
			BaseRoofShape shape = InsertedRoof(ProgramStart.NewDocument());
			double eaves = EavesOfSide(shape, 1);
			System.Collections.IList data = shape.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			RoofShapeProperties props = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data));
			JampSillInfPurlinProperties purlin = props.RoofSections[1].JampPurlProps;

			using (JampSillInfPurlinPropertiesPage page = new JampSillInfPurlinPropertiesPage(purlin, props, 1))
			{
				page.SetDataReference(props);
				page.PerformLayout();
				NumericEditor support = (NumericEditor)page.Controls.Find("numSupportHeight", true)[0];
				System.Windows.Forms.TextBox text = null;
				foreach (System.Windows.Forms.Control c in support.Controls)
					text = text ?? c as System.Windows.Forms.TextBox;
				text.Text = (support.Value + 1.0).ToString(System.Globalization.CultureInfo.CurrentCulture);
				typeof(NumericEditor).GetMethod("edtNum_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(support, new object[] { text, System.EventArgs.Empty });
			}
			bool initialized = shape.InitializeUpdate();
			Assert.True(shape.ApplyDataToObject(data, null));
			shape.FinalizeUpdate(initialized);

			Assert.Equal(eaves + 1.0, EavesOfSide(shape, 1), 6);
		}
	}
}
