using System;
using System.IO;
using System.ComponentModel;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Xunit;

namespace Tests.CyAEC.Roof
{
	public class ElementTreeTests
	{
		private static BaseRoof Roof(Document doc, BStory story, double x)
		{
			Vector3List points = new Vector3List();
			points.Add(new Vector3(x, 0, 0));
			points.Add(new Vector3(x, 6, 0));
			points.Add(new Vector3(x + 10, 6, 0));
			points.Add(new Vector3(x + 10, 0, 0));
			return new BaseRoof(doc, story, new Poly3(points, true), new RoofStyleProperties(typeof(BaseRoof), 0));
		}

		// A roof with a smaller roof under it (as a dormer stands under its roof): the tree goes
		// into the document as one, is found from both ends, keeps its parent through the file
		// and leaves the document as one.
		[Fact]
		public void TreeGoesIntoTheDocumentAndComesBackFromTheFile()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoof roof = Roof(doc, story, 0);
			BaseRoof child = Roof(doc, story, 20);
			Assert.Equal(0, roof.AddChildElement(child, false));

			roof.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
			Assert.Same(foil, child.Foil);
			Assert.NotNull(child.Roof);
			Assert.Same(roof, child.Parent.FindParent(typeof(BaseRoof)));
			Assert.Null(roof.Parent);
			Assert.Same(roof, child.GetRoot());
			Assert.Single(roof.FindChildren(typeof(BaseRoof), true));
			Assert.Empty(roof.FindChildren(typeof(BaseWall), true));

			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());
				BFoil loadedFoil = AECManager.GetEnvironment(loaded).CurrentBuilding.CurrentStory.CurrentFoil;
				BaseRoof readRoof = (BaseRoof)loaded.FindBaseObjectByGuid(roof.ObjectGuid);
				BaseRoof readChild = (BaseRoof)loaded.FindBaseObjectByGuid(child.ObjectGuid);
				Assert.Same(readRoof, readChild.Parent);
				Assert.Same(readChild, Assert.Single(readRoof.Children));
				Assert.True(readRoof.IsRootOfTree);
			}
			finally
			{
				File.Delete(fileName);
			}

			roof.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
			Assert.Null(roof.Foil);
			Assert.Null(child.Foil);
			Assert.Same(roof, child.Parent);
		}

		// A clone with its children gets new Guids and a tree of its own; the source keeps its child.
		// The undo copy of a tree (CloneUndo: Guids carried over) keeps the Guids, by which undo
		// finds the elements it puts back (they got new ones, so a roof's undo found nothing).
		[Fact]
		public void CloneWithChildrenCopiesTheTree()
		{
			Document doc = ProgramStart.NewDocument();
			BStory story = AECManager.GetStoryFromFoil(doc, doc.Views[0].ActiveFoil);
			BaseRoof roof = Roof(doc, story, 0);
			BaseRoof child = Roof(doc, story, 20);
			roof.AddChildElement(child, false);

			AECElement undoCopy = roof.CloneWithChildren(null, true, null, true);
			Assert.Equal(roof.ObjectGuid, undoCopy.ObjectGuid);
			Assert.Equal(child.ObjectGuid, ((AECElement)Assert.Single(undoCopy.Children)).ObjectGuid);

			AECElement clone = roof.CloneWithChildren(null, true, null);
			AECElement clonedChild = (AECElement)Assert.Single(clone.Children);
			Assert.NotEqual(child.ObjectGuid, clonedChild.ObjectGuid);
			Assert.Same(clone, clonedChild.Parent);
			Assert.Same(roof, child.Parent);

			roof.RemoveChildElement(child, false);
			Assert.Null(child.Parent);
			Assert.Empty(roof.Children);
		}
	}
}
