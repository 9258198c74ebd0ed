using System;
using System.Reflection;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Xunit;

namespace Tests.CyCore
{
	public class UndoRedoTests
	{
		[Fact]
		public void MoveIsUndoneAndRedone()
		{
			// An embedded document keeps the application's undo list boxes out of play.
			Document doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			BFoil foil = new BFoil(doc, "Foil", new WorkingPlane("Foil"));
			doc.AddFoil(foil, true);
			BasePoint point = new BasePoint(doc, false, new Vector3(1, 2, 0), new Point2DProperties(typeof(BasePoint), 0), true);
			doc.Insert(point, foil, Document.UndoMode.None, false);

			doc.MoveObjects(new BaseObjectCollList { point }, new Vector3List { new Vector3(3, 0, 0) }, true);
			Assert.Equal(4, point.Point.x, 9);
			Assert.True(doc.DocUndoManager.CanDoUndo());

			doc.DocUndoManager.Undo();
			Assert.Equal(1, point.Point.x, 9);
			Assert.Equal(2, point.Point.y, 9);
			Assert.True(doc.DocUndoManager.CanDoRedo());

			doc.DocUndoManager.Redo();
			Assert.Equal(4, point.Point.x, 9);
			Assert.False(doc.DocUndoManager.CanDoRedo());
		}

		// Selecting another object in place of the current selection deselects the old one too
		// where the document has no view.
		[Fact]
		public void AnObjectReplacedInTheSelectionIsNoLongerSelected()
		{
			Tests.CyAEC.ProgramStart.Run();
			Document doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			BFoil foil = new BFoil(doc, "Foil", new WorkingPlane("Foil"));
			doc.AddFoil(foil, true);
			BasePoint first = new BasePoint(doc, false, new Vector3(1, 2, 0), new Point2DProperties(typeof(BasePoint), 0), true);
			BasePoint second = new BasePoint(doc, false, new Vector3(5, 2, 0), new Point2DProperties(typeof(BasePoint), 0), true);
			doc.Insert(first, foil, Document.UndoMode.None, false);
			doc.Insert(second, foil, Document.UndoMode.None, false);

			doc.SelectObject(first, false);
			doc.SelectObject(second, true);
			Assert.False(first.IsSelected);
			Assert.True(second.IsSelected);
		}

		// Group (toolbar), Undo, Redo: grouped again; Ungroup, Undo: grouped again. Each step
		// leaves the foil as it was then: after Group, Undo, Redo, Undo and after Ungroup, Undo,
		// Redo no group is left in the foil.
		[Fact]
		public void AGroupUndoneIsMadeAgainByRedoAndAnUngroupUndoneGroupsAgain()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			IView view = doc.Views[0];
			BasePoint point = null;
			foreach (double x in new[] { 1.0, 5.0 })
			{
				point = new BasePoint(doc, false, new Vector3(x, 2, 0), new Point2DProperties(typeof(BasePoint), 0), true);
				doc.Insert(point, view.ActiveFoil, Document.UndoMode.None, false);
				doc.SelectObject(point, false);
			}
			doc.GroupSelectedObjects(view);
			doc.DocUndoManager.Undo();
			Assert.Null(point.Group);

			doc.DocUndoManager.Redo();
			Assert.Contains(point.Group, view.ActiveFoil.BaseObjectList);
			doc.DocUndoManager.Undo();
			Assert.DoesNotContain(view.ActiveFoil.BaseObjectList, o => o is BGroup);

			doc.DocUndoManager.Redo();
			doc.UngroupSelectedObjects(view);
			Assert.Null(point.Group);
			doc.DocUndoManager.Undo();
			Assert.Contains(point.Group, view.ActiveFoil.BaseObjectList);
			doc.DocUndoManager.Redo();
			Assert.DoesNotContain(view.ActiveFoil.BaseObjectList, o => o is BGroup);
		}
	}
}
