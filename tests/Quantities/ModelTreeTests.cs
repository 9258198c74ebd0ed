using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Xunit;

namespace Tests.Quantities
{
	/// <summary>
	/// The model tree of the quantities pane: the stories checked there are the ones it shows.
	/// </summary>
	public class ModelTreeTests
	{
		[Fact]
		public void CheckingABuildingChecksItsStoriesAndTellsThePane()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BBuilding building = AECManager.GetEnvironment(doc).CurrentBuilding;
			StoryTransferProperties transfer = new StoryTransferProperties(building.CurrentStory);
			transfer.StoryProps.Level = building.CurrentStory.Level + building.CurrentStory.Height;
			BStory upper = building.AddStory(transfer);
			using (AECModelTree tree = new AECModelTree())
			{
				tree.CheckBoxes = true;
				int changes = 0;
				tree.CheckedItemsChanged += delegate { changes++; };
				tree.Document = doc;

				Assert.Same(building, tree.Nodes[0].Tag);
				Assert.Equal(2, tree.Nodes[0].Nodes.Count);
				tree.Nodes[0].Checked = true;

				Assert.Equal(1, changes);
				AECModelNodeList items = tree.CheckedItems;
				Assert.Equal(3, items.Count);
				Assert.Contains(upper, items);

				// The tree is built anew when the model changes; what was checked stays checked.
				tree.UpdateTree();
				Assert.Equal(3, tree.CheckedItems.Count);
				tree.CheckedItems = null;
				Assert.Empty(tree.CheckedItems);
				Assert.Equal(1, changes);
			}
		}
	}
}
