/*
 * Checks the quantity survey against a live main window and an active document, because the survey
 * reads the document that is active in that window. The window is built the first time it is
 * needed, kept in a static field and installed into the application's private mdiParent field
 * through reflection. Dispose puts back the value that was there before. Each test starts from a
 * new document whose single building has a ground story and an upper story stacked on top of it.
 * Ring draws a closed rectangle of walls on a story, and Node, Row and Number turn a survey node's
 * output for one element into parsed numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Xunit;

namespace Tests.Quantities
{
	/// <summary>
	/// The quantity survey's sums: each story's elements are listed under it, and the building's row
	/// is the sum of its stories' rows.
	/// </summary>
	public class QuantitySumsTests : IDisposable
	{
		/// <summary>
		/// Reflection is used because the main window is held in a private static field of the
		/// application.
		/// </summary>
		static readonly System.Reflection.FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		/// <summary>
		/// Static so that one window serves every test. xUnit makes a new instance per test, and
		/// only the first instance runs the startup below.
		/// </summary>
		static Brivelin.CyApp.MDIParent window;
		private readonly object previousMainWindow;
		private readonly Document doc;
		private readonly BBuilding building;
		private readonly BStory ground;
		private readonly BStory upper;

		public QuantitySumsTests()
		{
			// The survey reads the active document: File/New in the program's main window.
			previousMainWindow = mainWindowField.GetValue(null);
			// Installs the window kept from an earlier test, or null before the first one. The
			// null case then starts the program and sets the field again.
			mainWindowField.SetValue(null, window);
			if (window == null)
			{
				Tests.CyAEC.ProgramStart.InitializeApplication();
				Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
				AECManager.Initialize();
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
				mainWindowField.SetValue(null, window);
			}
			// The new document becomes the active one, and the survey reads that document.
			Brivelin.CyCore.Application.DocManager.NewDocument();
			doc = Brivelin.CyCore.Application.ActiveDocument;
			building = AECManager.GetEnvironment(doc).Buildings[0];
			ground = building.Stories[0];
			// The upper story's level is the ground level plus its height, so it sits directly on
			// the ground story.
			StoryTransferProperties transfer = new StoryTransferProperties(ground);
			transfer.StoryProps.Level = ground.Level + ground.Height;
			upper = building.AddStory(transfer);
		}

		/// <summary>
		/// Clears the modified flag on every open document before putting back the previous main
		/// window.
		/// </summary>
		public void Dispose()
		{
			foreach (Document open in Brivelin.CyCore.Application.DocList.ToArray())
				open.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		private void Ring(BStory story, double width, double depth)
		{
			// Five points close the rectangle, and wall i runs from point i to point i+1. For 10
			// by 8 the walls run (0,0)→(10,0)→(10,8)→(0,8)→(0,0), all at the story's level.
			double[] x = { 0, width, width, 0, 0 }, y = { 0, 0, depth, depth, 0 };
			for (int i = 0; i < 4; i++)
			{
				BasePropertiesCollList props = new BasePropertiesCollList();
				BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.CarryingInner, true);
				wallProps.AutoHeight = false;
				props.Add(wallProps);
				props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.CarryingInner, true));
				BaseWall wall = new BaseWall(doc, story, new Vector3(x[i], y[i], story.Level), new Vector3(x[i + 1], y[i + 1], story.Level), 0.0, 0.0, props);
				doc.Insert(wall, story.CurrentFoil, Document.UndoMode.None, false);
			}
		}

		/// <summary>
		/// Returns the first node in the survey's element list whose Type matches, or null if there
		/// is none.
		/// </summary>
		private static QuantityNode Node(Type type)
		{
			foreach (IQuantityNode candidate in QuantitySurvey.GetlElementList())
				if (candidate.Type == type)
					return (QuantityNode)candidate;
			return null;
		}

		/// <summary>
		/// The row the survey lists for an element, its numbers without units.
		/// </summary>
		private static List<string> Row(QuantityNode node, IBaseObject element)
		{
			// Units are switched off so the row's cells parse as numbers. GetQuantities must run
			// before CreateElementInfo, and exactly one row is expected.
			node.addUnit = false;
			node.GetQuantities(element);
			List<AnyBaseInformation> rows = new List<AnyBaseInformation>();
			node.CreateElementInfo(rows);
			return Assert.Single(rows).FeatureList;
		}

		/// <summary>
		/// The invariant culture makes the decimal point parse the same on any machine culture.
		/// </summary>
		private static double Number(string text)
		{
			return double.Parse(text, CultureInfo.InvariantCulture);
		}

		[Fact]
		public void TheBuildingsRowIsTheSumOfItsStoriesRows()
		{
			Ring(ground, 10, 8);
			Ring(upper, 6, 8);

			QuantityNode storyNode = Node(typeof(BStory));
			double area = 0, volume = 0;
			foreach (BStory story in building.Stories)
			{
				List<string> row = Row(storyNode, story);
				area += Number(row[3]);
				volume += Number(row[4]);
			}
			List<string> buildingRow = Row(Node(typeof(BBuilding)), building);

			Assert.True(area > 0);
			// Columns 3 and 4 are compared as area and volume. The check uses one decimal place
			// because the rows are rounded text.
			Assert.Equal(area, Number(buildingRow[3]), 1);
			Assert.Equal(volume, Number(buildingRow[4]), 1);
		}

		[Fact]
		public void EachStorysWallsAreListedUnderItsOwnStory()
		{
			Ring(ground, 10, 8);
			Ring(upper, 6, 8);
			BaseObjectCollList upperWalls = new BaseObjectCollList();
			foreach (IBaseObject obj in upper.CurrentFoil.BaseObjectList)
				if (obj is BaseWall)
					upperWalls.Add(obj);
			// One upper wall is removed, so the stories list 4 and 3 walls and a wall listed under
			// the wrong story would change a count.
			doc.Remove(upperWalls[0] as BaseObject, Document.UndoMode.None);
			QuantitySurvey.GetlElementList();

			// The survey pane's element tree, as its control rebuilds it.
			Type treeType = typeof(QuantitySurvey).Assembly.GetType("NodeBindings.ProjectTreeView", true);
			using (TreeView tree = (TreeView)Activator.CreateInstance(treeType))
			{
				treeType.GetMethod("RebuildProjectTree", Type.EmptyTypes).Invoke(tree, null);
				TreeNode buildingNode = Assert.Single(tree.Nodes.Cast<TreeNode>());
				Assert.Equal(2, buildingNode.Nodes.Count);
				Assert.Equal(ground.Props.ObjectName, buildingNode.Nodes[0].Text);
				// Each story's wall group is keyed by the wall type's full name. The search stays
				// at that story's level.
				Assert.Equal(4, buildingNode.Nodes[0].Nodes.Find(typeof(BaseWall).FullName, false)[0].Nodes.Count);
				Assert.Equal(3, buildingNode.Nodes[1].Nodes.Find(typeof(BaseWall).FullName, false)[0].Nodes.Count);
			}
		}
	}
}
