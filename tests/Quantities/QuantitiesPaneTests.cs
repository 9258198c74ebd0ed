using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PlugIns.Quantities;
using Brivelin.PlugIns.Quantities.Visibilities;
using Xunit;

namespace Tests.Quantities
{
	/// <summary>
	/// The quantities pane (Brivelin.PlugIns.Quantities): the quantities it offers, and the areas it draws over the plan
	/// for the stories checked in it.
	/// </summary>
	public class QuantitiesPaneTests
	{
		/// <summary>
		/// A 4 m outer wall along x on the story, as the wall tool inserts it.
		/// </summary>
		internal static BaseWall OuterWall(Document doc, BStory story)
		{
			return OuterWall(doc, story, 0, 0, 4, 0);
		}

		/// <summary>
		/// An outer wall from (x1, y1) to (x2, y2), inserted as OuterWall above; its layer build-up
		/// first handed to layout, when given.
		/// </summary>
		internal static BaseWall OuterWall(Document doc, BStory story, double x1, double y1, double x2, double y2, Action<BaseLayoutProperties> layout = null)
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.Outer, true);
			wallProps.AutoHeight = false;
			props.Add(wallProps);
			BaseLayoutProperties layoutProps = new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Outer, true);
			if (layout != null)
				layout(layoutProps);
			props.Add(layoutProps);
			BaseWall wall = new BaseWall(doc, story, new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), 0.0, 0.0, props);
			doc.Insert(wall, story.CurrentFoil, Document.UndoMode.None, false);
			return wall;
		}

		private class SettingsPage : QuantitiesVisualizerPropertiesPage
		{
			public void Open(QuantitiesVisualizerProperties data)
			{
				SetDataReference(data);
				OnInitDialogPage(this, new Brivelin.CyGUI.Base.CyInitDialogEventArgs(data));
			}
		}

		// The pane's Settings opens the visualizer's page dialog on this page: it shows the
		// visualizer's choices.
		[Fact]
		public void TheSettingsPageShowsTheVisualizersChoices()
		{
			QuantitiesVisualizerProperties data = new QuantitiesVisualizerProperties();
			data.ShowAreaFormula = false;
			using (SettingsPage page = new SettingsPage())
			{
				page.Open(data);
				System.Windows.Forms.CheckBox formula = (System.Windows.Forms.CheckBox)page.Controls.Find("chkShowAreaFormula", true)[0];
				Assert.False(formula.Checked);
			}
		}

		[Fact]
		public void TheContactAreaOfTheCheckedStorysWallsIsDrawnOverThePlan()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
			BaseWall wall = OuterWall(doc, story);

			// As the pane sets its visualizer up: the story checked, the walls' contact area chosen.
			QuantitiesVisualizerProperties visProps = new QuantitiesVisualizerProperties();
			visProps.CheckedModelNodes.Add(story);
			foreach (QuantitiesVisibility visibility in visProps.Visibilities)
				visibility.Visible = visibility is WallVisibility && visibility.QuantitiesType == QuantitiesType.Area && visibility.SubTypeIndex == 0;
			BQuantitiesVisualizer visualizer = new BQuantitiesVisualizer(doc, visProps);
			doc.InsertInternally(visualizer, "Quantities");

			ViewMan2D plan = (ViewMan2D)doc.Views[0].ViewMap.ViewMan;
			double drawn = 0;
			foreach (V2DObject obj in plan.ObjectV2DDictionary[visualizer])
			{
				V2DPolygon fill = obj as V2DPolygon;
				if (fill != null)
				{
					Assert.True(fill.Visible);
					drawn += Math.Abs(fill.Poly.Area);
				}
			}
			Assert.Equal(wall.GetArea(WallAreaType.ContactArea), drawn, 6);
		}

		// After an undo the visualizer's copy draws its area formulas, like the original (the copy
		// had no font, so drawing it threw and it showed nothing).
		[Fact]
		public void AnUndoCopyOfTheVisualizerDrawsItsAreaFormulasWithAFont()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
			OuterWall(doc, story);
			QuantitiesVisualizerProperties visProps = new QuantitiesVisualizerProperties();
			visProps.CheckedModelNodes.Add(story);
			foreach (QuantitiesVisibility visibility in visProps.Visibilities)
				visibility.Visible = visibility is WallVisibility && visibility.QuantitiesType == QuantitiesType.Area && visibility.SubTypeIndex == 0;
			BQuantitiesVisualizer copy = (BQuantitiesVisualizer)new BQuantitiesVisualizer(doc, visProps).CloneUndo();
			doc.InsertInternally(copy, "Quantities");

			ViewMan2D plan = (ViewMan2D)doc.Views[0].ViewMap.ViewMan;
			V2DText[] texts = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<V2DText>(plan.ObjectV2DDictionary[copy]));
			Assert.NotEmpty(texts);
			foreach (V2DText text in texts)
				Assert.NotNull(text.TheFont);
		}

		// Details with a story's ceilings' area and volume checked list a ceiling under Volume too
		// (they listed only the story's heading there).
		[Fact]
		public void TheDetailsListACeilingWithItsVolume()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseCeilingProperties(true));
			doc.Insert(new BaseCeiling(doc, story.CurrentFoil, Poly2.CreateShapeRectangular(0, 0, 4, 3), null, props), story.CurrentFoil, Document.UndoMode.None, false);
			QuantitiesVisualizerProperties visProps = new QuantitiesVisualizerProperties();
			visProps.CheckedModelNodes.Add(story);
			foreach (QuantitiesVisibility visibility in visProps.Visibilities)
				visibility.Visible = visibility is CeilingVisibility;
			doc.InsertInternally(new BQuantitiesVisualizer(doc, visProps), "Quantities");
			Assert.Contains("= 2.40", ReadDetails(doc));
		}

		// Details of the walls' contact area list each mitred end triangle of a room by its two
		// legs (they listed a leg and the hypotenuse: Triangle3 numbered the right angle's corner
		// from 0, where AreaResult reads 0 as no right angle and 1 to 3 as its corner).
		[Fact]
		public void TheDetailsListAMitredEndTriangleByItsLegs()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
			OuterWall(doc, story, 0, 0, 6, 0);
			OuterWall(doc, story, 6, 0, 6, 4);
			OuterWall(doc, story, 6, 4, 0, 4);
			OuterWall(doc, story, 0, 4, 0, 0);
			QuantitiesVisualizerProperties visProps = new QuantitiesVisualizerProperties();
			visProps.CheckedModelNodes.Add(story);
			foreach (QuantitiesVisibility visibility in visProps.Visibilities)
				visibility.Visible = visibility is WallVisibility && visibility.QuantitiesType == QuantitiesType.Area && visibility.SubTypeIndex == 0;
			doc.InsertInternally(new BQuantitiesVisualizer(doc, visProps), "Quantities");

			string details = ReadDetails(doc);
			Assert.Contains(" 0.365 x 0.365", details);
			Assert.DoesNotContain("0.516", details);
		}

		/// <summary>
		/// The text of the Details form that the pane's Details button opens.
		/// </summary>
		private static string ReadDetails(Document doc)
		{
			string details = null;
			EventHandler read = delegate
			{
				foreach (DetailsForm form in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<DetailsForm>(System.Windows.Forms.Application.OpenForms)))
				{
					details = form.Controls.Find("txtDetails", true)[0].Text;
					form.Close();
				}
			};
			System.Windows.Forms.Application.Idle += read;
			try
			{
				using (QuantitiesViewer viewer = new QuantitiesViewer())
				{
					viewer.Document = doc;
					viewer.ShowDetails();
				}
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= read;
			}
			return details;
		}

		// The pane's tree ticks the groups over a chosen quantity (they took the state their
		// children had before the list was applied).
		[Fact]
		public void TheTreeTicksTheGroupsOverAChosenQuantity()
		{
			QuantitiesVisibilityCollList visibilities = new QuantitiesVisualizerProperties().Visibilities;
			visibilities[0].Visible = true;
			using (QuantitiesVisibilityTree tree = new QuantitiesVisibilityTree())
			{
				tree.Visibilities = visibilities;
				System.Windows.Forms.TreeNode node = tree.Nodes.Find(visibilities[0].VisibilityID, true)[0];
				Assert.True(node.Checked);
				Assert.True(node.Parent.Checked);
			}
		}

		// Each tick of the pane's tree reaches its own visibility of the visualizer (the ceilings'
		// and floors' Volume took the tick of their Area, which has the same sub-type index).
		[Fact]
		public void EachTickOfTheTreeReachesItsOwnVisibility()
		{
			QuantitiesVisibilityCollList defaults = new QuantitiesVisualizerProperties().Visibilities;
			for (int i = 0; i < defaults.Count; i++)
			{
				using (QuantitiesVisibilityTree tree = new QuantitiesVisibilityTree())
				{
					tree.Visibilities = defaults;
					foreach (System.Windows.Forms.TreeNode node in tree.Nodes.Find(defaults[i].VisibilityID, true))
						if (node.Tag == tree.Visibilities[i])
							node.Checked = true;
					QuantitiesVisibilityCollList visualizers = defaults.Copy();
					visualizers.CopyVisibleFlagsFrom(tree.Visibilities);
					for (int j = 0; j < visualizers.Count; j++)
						Assert.True(visualizers[j].Visible == (i == j), visualizers[j] + " ticking " + defaults[i]);
				}
			}
		}
	}
}
