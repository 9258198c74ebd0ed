/*
 * Opens the diagnostics' document browser on a new document and checks that its tree holds the
 * document, its current building and every one of that building's stories, each node carrying its
 * object in Tag.
 */
using System.Linq;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.PlugIns.Diagnostics;
using Infragistics.Win.UltraWinTree;
using Tests.CyAEC;
using Xunit;

namespace Tests.Diagnostics
{
	/// <summary>
	/// The diagnostics' document browser, as its menu entry opens it: the tree of the open documents.
	/// </summary>
	public class DocBrowserTests
	{
		[Fact]
		public void BrowserListsTheNewDocumentsBuildingAndItsStories()
		{
			Document doc = ProgramStart.NewDocument();
			BBuilding building = AECManager.GetEnvironment(doc).CurrentBuilding;
			using (DocBrowser browser = new DocBrowser())
			{
				browser.Show();
				UltraTree tree = browser.Controls.OfType<UltraTree>().Single();
				// Node keys chain the parent keys: the document guid, then ":" and the building
				// guid, then ":" and each story guid.
				UltraTreeNode docNode = tree.Nodes[doc.DocumentGuid.ToString()];
				UltraTreeNode buildingNode = docNode.Nodes[docNode.Key + ":" + building.ObjectGuid];
				Assert.Same(building, buildingNode.Tag);
				foreach (BStory story in building.Stories)
					Assert.Same(story, buildingNode.Nodes[buildingNode.Key + ":" + story.ObjectGuid].Tag);
			}
		}
	}
}
