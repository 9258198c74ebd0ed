using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Xunit;

namespace Tests.CyGUI
{
	public class PageDialogTests
	{
		private class NumberData : CyDialogData, ICyDialogPageProvider
		{
			public int Value;

			public override void CopyValuesTo(CyDialogData destination)
			{
				((NumberData)destination).Value = Value;
			}

			public override object Clone()
			{
				NumberData clone = new NumberData();
				CopyValuesTo(clone);
				return clone;
			}

			// Two pages: a single page would be sized from its designer resources, which a test page has none of.
			public bool AddDialogPages(CyDialogPageArgs args)
			{
				for (int i = 0; i < 2; i++)
				{
					CyUserDialogPage page = new CyUserDialogPage();
					page.SetDataReference(this);
					args.AddDialogPage(page);
				}
				return true;
			}
		}

		// Shows a tree page dialog for a data object whose value is 1; while shown, its page's data is set
		// to 7, then OK or Cancel is clicked.
		private static NumberData Edit(bool ok, out DialogResult result, out bool applied)
		{
			NumberData original = new NumberData { Value = 1 };
			bool appliedToData = false;
			original.AppliedToData += (s, e) => appliedToData = true;
			using (CyTreeDialog dialog = new CyTreeDialog())
			{
				dialog.Shown += (s, e) =>
				{
					CyDialogPage page = dialog.PageContainer.PageNodes[0].DialogPage;
					Assert.NotSame(original, page.Data);
					((NumberData)page.Data).Value = 7;
					(ok ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
				};
				result = dialog.ShowDialog(null, original);
			}
			applied = appliedToData;
			return original;
		}

		[Fact]
		public void OkHandsTheEditedDataBack()
		{
			DialogResult result;
			bool applied;
			NumberData data = Edit(true, out result, out applied);
			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(7, data.Value);
			Assert.True(applied);
		}

		[Fact]
		public void CancelLeavesTheDataAsItWas()
		{
			DialogResult result;
			bool applied;
			NumberData data = Edit(false, out result, out applied);
			Assert.Equal(DialogResult.Cancel, result);
			Assert.Equal(1, data.Value);
			Assert.False(applied);
		}

		// The dormer's dialog: the page tree stands left of the pages, and choosing its second node shows
		// the second page (the page container lay over the tree, so no other page could be reached).
		[Fact]
		public void TheTreeDialogsPagesAreReachedThroughItsTree()
		{
			using (CyTreeDialog dialog = new CyTreeDialog())
			{
				dialog.Shown += (s, e) =>
				{
					CyDialogTree tree = (CyDialogTree)dialog.PageContainer;
					Infragistics.Win.UltraWinTree.UltraTree view = null;
					foreach (Control c in tree.Controls)
						view = (c as Infragistics.Win.UltraWinTree.UltraTree) ?? view;
					CyDialogPage second = tree.PageNodes[1].DialogPage;
					Assert.True(view.Visible && view.Width > 0);
					Assert.Same(view, tree.GetChildAtPoint(new System.Drawing.Point(view.Width / 2, 5)));
					view.SelectedNode = view.Nodes[1];
					Assert.Same(second, tree.SelectedPageNode.DialogPage);
					Assert.True(second.Visible && second.Left >= view.Right);
					dialog.CancelButton.PerformClick();
				};
				dialog.ShowDialog(null, new NumberData());
			}
		}
	}
}
