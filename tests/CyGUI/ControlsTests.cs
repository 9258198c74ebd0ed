/*
 * Drives CyGUI controls directly, without the main application where it can. Helper subclasses
 * stand in for real users and data. Tree exposes the protected after-check hook as a user click,
 * while Data and Page count data changes and fix what a wizard page reports. TwoPages supplies a
 * two-page wizard, and DescribedOpenDialog exposes the filter combo box. File-based cases create
 * their folders and images under the temporary path before building a list, dialog or carousel on
 * them. Modal dialogs are operated from a Timer tick or a Shown handler while ShowDialog blocks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Threading;
using Xunit;

namespace Tests.CyGUI
{
	public class ControlsTests
	{
		/// <summary>
		/// Subclassed only to reach the protected OnAfterCheck.
		/// </summary>
		private class Tree : CyTreeView
		{
			public void UserChecks(TreeNode node, bool check)
			{
				node.Checked = check;
				OnAfterCheck(new TreeViewEventArgs(node, TreeViewAction.ByMouse));
			}
		}

		// root > (a > (a1, a2), b)
		private static Tree BuildTree(out TreeNode root, out TreeNode a, out TreeNode a1, out TreeNode b)
		{
			Tree tree = new Tree { ExtendedCheckBoxes = true };
			root = tree.Nodes.Add("root");
			a = root.Nodes.Add("a");
			a1 = a.Nodes.Add("a1");
			a.Nodes.Add("a2");
			b = root.Nodes.Add("b");
			return tree;
		}

		[Fact]
		public void UserCheckSetsTheNodesBelowAndTheParentsFollow()
		{
			TreeNode root, a, a1, b;
			Tree tree = BuildTree(out root, out a, out a1, out b);
			Assert.True(tree.CheckBoxes);
			tree.UserChecks(a, true);
			// Checking a checks both of its children and its parent, but not its sibling b.
			Assert.True(a1.Checked && a.Nodes[1].Checked && root.Checked);
			Assert.False(b.Checked);
			tree.UserChecks(a1, false);
			// A parent stays checked while any of its children is.
			Assert.True(a.Checked); // a2 is still checked
			tree.UserChecks(a.Nodes[1], false);
			Assert.False(a.Checked);
			Assert.False(root.Checked);
		}

		[Fact]
		public void InitializeCheckStatesDerivesParentsFromTheirChildren()
		{
			TreeNode root, a, a1, b;
			Tree tree = BuildTree(out root, out a, out a1, out b);
			// Under InitializeCheckStates an inner node takes its state from its children, so a is
			// cleared while root stays checked through leaf b.
			a.Checked = true; // no child checked: cleared
			b.Checked = true; // a leaf keeps its state
			tree.InitializeCheckStates();
			Assert.False(a.Checked);
			Assert.True(root.Checked);
			b.Checked = false;
			a1.Checked = true;
			tree.InitializeCheckStates();
			Assert.True(a.Checked && root.Checked);
		}

		private class Data : CyDialogData
		{
			/// <summary>
			/// Counts the OnDataChanged calls, which stands for every data-changed notification the
			/// page raises.
			/// </summary>
			public int Changes;
			public override void CopyValuesTo(CyDialogData destination) { }
			public override object Clone() { return new Data(); }
			protected override void OnDataChanged(EventArgs e) { Changes++; }
		}

		private class Page : CyWizardPage
		{
			/// <summary>
			/// This is whatever UpdateDialogData returns, letting a test choose between success and
			/// error.
			/// </summary>
			public UpdateDialogDataResult Result;
			/// <summary>
			/// This raises the page-changed event as an edited control would.
			/// </summary>
			public void ControlChanged() { OnWizardPageChanged(this, EventArgs.Empty); }
			protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) { return Result; }
		}

		[Fact]
		public void WizardPageChangeWritesTheControlsAndReportsValidity()
		{
			Data data = new Data();
			Page page = new Page { Result = UpdateDialogDataResult.Success };
			page.SetDataReference(data);
			// A Success result leads to exactly one data change.
			page.ControlChanged();
			Assert.Equal(1, data.Changes);
			page.Result = UpdateDialogDataResult.Error;
			// An Error result adds no change, leaving the count at 1, and the data stays not
			// validated.
			page.ControlChanged();
			Assert.Equal(1, data.Changes);
			Assert.False(data.Validated);
		}

		private class TwoPages : Data, ICyWizardPageProvider
		{
			/// <summary>
			/// Clone returns a TwoPages, so any copy still provides the pages.
			/// </summary>
			public override object Clone() { return new TwoPages(); }
			public bool AddWizardPages(CyWizardPageArgs args)
			{
				// Both pages always report Success, so Next and Finish are never held back by
				// validation.
				args.WizardDialog.AddWizardPage(new Page { Result = UpdateDialogDataResult.Success });
				args.WizardDialog.AddWizardPage(new Page { Result = UpdateDialogDataResult.Success });
				return true;
			}
		}

		// The wizard's Next and Finish carry the dialog result OK, as its designer sets them:
		// Next on the first page goes on to the second, Finish there closes the wizard with OK.
		[Fact]
		public void NextGoesToTheNextPageAndFinishClosesTheWizard()
		{
			using (CyWizard wizard = new CyWizard())
			{
				int shownPage = -1;
				bool finishClicked = false;
				Timer clicks = new Timer { Interval = 100 };
				// Ticks every 100 ms while ShowDialog blocks, and does nothing until the wizard is
				// visible.
				clicks.Tick += delegate
				{
					if (!wizard.Visible)
						return;
					if (shownPage < 0)
					{
						wizard.btnNext.PerformClick();
						// This records 1 only if the first Next reached the last page; with two
						// pages that is the second one.
						shownPage = wizard.LastPageActive ? 1 : 0;
					}
					else
					{
						clicks.Stop();
						finishClicked = true;
						// On the last page the same button acts as Finish, and the timer is
						// stopped first so no later tick clicks again.
						wizard.btnNext.PerformClick();
					}
				};
				clicks.Start();
				DialogResult result = wizard.ShowDialog(null, new ArrayList { new TwoPages() });
				clicks.Dispose();
				Assert.Equal(1, shownPage);
				Assert.True(finishClicked);
				Assert.Equal(DialogResult.OK, result);
			}
		}

		private class Work : IProgressDataProvider
		{
			public SharedProgressData ProgressData { get; } = new SharedProgressData();
		}

		[Fact]
		public void AsyncProgressFollowsTheThreadAndClosesWhenItStops()
		{
			Work work = new Work();
			work.ProgressData.OverallMaximum = 4;
			work.ProgressData.StepOverall();
			work.ProgressData.CurrentMaximum = 2;
			for (int i = 0; i < 3; i++) work.ProgressData.Step(); // past the maximum
			using (CyAsyncProgressDialog dialog = new CyAsyncProgressDialog(work))
			{
				dialog.Show();
				dialog.StatusTick(new StatusTickEventArgs(ThreadBaseState.Running));
				Assert.Equal(25, dialog.OverallValue);
				Assert.Equal(100, dialog.SubValue);
				Assert.True(dialog.Visible);
				// A Stopped status makes the dialog dispose itself.
				dialog.StatusTick(new StatusTickEventArgs(ThreadBaseState.Stopped));
				Assert.True(dialog.IsDisposed);
			}
		}

		[Fact]
		public void DoubleClickedItemIsCopiedAsACatalogItem()
		{
			// The catalog list copies the double-clicked item before it lists the folder again;
			// the copy must still tell a folder and the up entry.
			CatalogListViewItem up = new CatalogListViewItem();
			// The clone must itself be a CatalogListViewItem, not just the base list item type.
			CatalogListViewItem copy = Assert.IsType<CatalogListViewItem>(up.Clone());
			Assert.True(copy.IsDir && copy.IsDirUp);
		}

		[Fact]
		public void AFoldersItemsCopiedForANewParentKeepTheirDataAndChildren()
		{
			// A folder's list copied under another parent: each copy is the item again, with its
			// data, its own children and its preview file, not an empty container.
			StructuredListViewItem oldParent = new StructuredListViewItem();
			StructuredListViewItem walls = new StructuredListViewItem("walls", false);
			walls.AddChildItem(new StructuredListViewItem("brick", true));
			walls.PreviewFile = "walls.dir";
			oldParent.AddChildItem(walls);
			// The list is built for a new parent from the old parent's children, which here are
			// one folder item.
			StructuredListViewItemList copy = new StructuredListViewItemList(new StructuredListViewItem(), oldParent.Children);
			StructuredListViewItem item = Assert.Single(copy);
			Assert.Equal("walls", item.Text);
			// Both the text and the data equal the "walls" string given to the item's constructor.
			Assert.Equal("walls", item.ItemData);
			Assert.True(item.HasChildren);
			Assert.Equal("walls.dir", item.PreviewFile);
			Assert.False(item.IsRoot);
		}

		[Fact]
		public void ListedFolderIsInOrderWhileItsThumbnailsLoad()
		{
			// The file dialog sets the path before its list has a window; the thumbnail loader
			// walks the items by index (Mono sorted them only when the window came, under it).
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// The files are written out of alphabetical order, so a sorted list cannot just be the
			// order of creation.
			foreach (char name in "dafceb")
				File.WriteAllText(Path.Combine(dir, name + ".txt"), "");
			using (CatalogListView list = new CatalogListView())
			{
				list.CurrentPath = dir;
				// Waits until every item has an image index, pumping messages every 25 ms, for at
				// most 200 rounds (about 5 seconds).
				for (int i = 0; i < 200 && list.Items.Cast<ListViewItem>().Any(item => item.ImageIndex < 0); i++)
				{ Application.DoEvents(); System.Threading.Thread.Sleep(25); }
				// The up entry ".." comes first, then the files by name.
				Assert.Equal(new[] { "..", "a.txt", "b.txt", "c.txt", "d.txt", "e.txt", "f.txt" },
					list.Items.Cast<ListViewItem>().Select(item => item.Text));
			}
			Directory.Delete(dir, true);
		}

		private static Control FileNameBox(Control parent)
		{
			// Depth first: the first AutoCompleteComboBox found among nested controls is returned,
			// and null if there is none.
			foreach (Control c in parent.Controls)
			{
				Control box = c is AutoCompleteComboBox ? c : FileNameBox(c);
				if (box != null) return box;
			}
			return null;
		}

		[Fact]
		public void ANameTypedInTheOpenDialogIsTheFileOfTheListedFolder()
		{
			// The image tool's open dialog: a name typed without a folder is the file in the
			// folder the list shows, though the working folder has a file of that name too.
			Tests.CyAEC.ProgramStart.Run();
			string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			string listed = Path.Combine(root, "listed"), working = Path.Combine(root, "working");
			foreach (string dir in new[] { listed, working })
			{
				Directory.CreateDirectory(dir);
				File.WriteAllText(Path.Combine(dir, "plan.png"), "");
			}
			string current = Environment.CurrentDirectory;
			// The working folder holds a plan.png too, so taking the name relative to the current
			// directory would give the wrong path.
			Environment.CurrentDirectory = working;
			try
			{
				using (CyOpenFileDialog dialog = new CyOpenFileDialog(Brivelin.PrilaZo.IO.CyFileType.RasterGraphicsImage))
				{
					dialog.InitialFolder = new Brivelin.PrilaZo.IO.FileSystemFolder(listed);
					dialog.Shown += (s, e) =>
					{
						FileNameBox(dialog).Text = "plan.png";
						dialog.AcceptButton.PerformClick();
					};
					Assert.Equal(DialogResult.OK, dialog.ShowDialog());
					Assert.Equal(Path.Combine(listed, "plan.png"), dialog.ChosenFile);
				}
			}
			finally
			{
				// The current directory and the temporary folders are restored and removed even if
				// an assertion fails.
				Environment.CurrentDirectory = current;
				Directory.Delete(root, true);
			}
		}

		private class DescribedOpenDialog : CyOpenFileDialog
		{
			public DescribedOpenDialog(FileTypeDescriptionList types) : base(types) { }
			/// <summary>
			/// This exposes the protected filter combo box for inspection.
			/// </summary>
			public ComboBox Filters { get { return cboFilter; } }
		}

		[Fact]
		public void AnOpenDialogMadeForAListOfFileTypesFiltersByThem()
		{
			// The converter's document chooser, made for PDF files: its first filter is PDF.
			Tests.CyAEC.ProgramStart.Run();
			FileTypeDescriptionList types = new FileTypeDescriptionList();
			types.Add(new FileTypeDescription("PDF", ".pdf"));
			using (DescribedOpenDialog dialog = new DescribedOpenDialog(types))
			{
				// The first filter entry carries the same FileTypeDescription object that was
				// passed in, not a copy.
				Assert.Same(types[0], ((FileFilterComboItem)dialog.Filters.Items[0]).FileType);
				// The list holds the PDF entry and one more entry.
				Assert.Equal(2, dialog.Filters.Items.Count);
			}
		}

		[Fact]
		public void TheFirstTextureSizeChangeInAFolderIsWrittenToItsImages()
		{
			// Texture info, OK with a new size: the catalog list writes it beside the texture, and
			// the info dialog reads it back from there.
			IOManager.Initialize();
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string texture = Path.Combine(dir, "brick.png");
			using (Bitmap image = new Bitmap(4, 4))
				image.Save(texture, System.Drawing.Imaging.ImageFormat.Png);
			using (CatalogListView list = new CatalogListView())
			{
				list.CurrentPath = dir;
				ImageData size = new ImageData();
				size.Width = 2.5;
				// This is the notification the list gets when the image data has changed, given a
				// width of 2.5.
				list.OnImageDataChanged(list, texture, size);
			}
			// The width is read back from the texture's side after the list is disposed, so it
			// must have reached the file system.
			Assert.Equal(2.5, ImageData.ReadImageData(texture, false).Width);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ALimitOfTwoSetBeforeTheItemsAllowsTwoSelected()
		{
			using (CyListBar bar = new CyListBar())
			{
				bar.Toggle = true;
				// The limit is set while the bar is still empty, before any item exists.
				bar.MaxSelectedItems = 2;
				bar.Items.Add(new CyListBarItem("a", null));
				bar.Items.Add(new CyListBarItem("b", null));
				bar.SelectItem(0);
				bar.SelectItem(1);
				Assert.Equal(2, bar.SelectedItems);
			}
		}

		[Fact]
		public void RemovingASelectedItemFreesItsPlaceUnderTheLimit()
		{
			using (CyListBar bar = new CyListBar())
			{
				bar.Toggle = true;
				bar.MaxSelectedItems = 2;
				bar.Items.Add(new CyListBarItem("a", null));
				bar.Items.Add(new CyListBarItem("b", null));
				bar.Items.Add(new CyListBarItem("c", null));
				bar.SelectItem(0);
				bar.SelectItem(1);
				// Removing the selected "a" leaves b selected at index 0, with c at index 1.
				bar.Items.RemoveAt(0);
				// Selecting c succeeds only if the removal freed a place under the limit of 2,
				// giving b and c.
				bar.SelectItem(1);
				Assert.True(bar.Items[1].IsSelected());
				Assert.Equal(2, bar.SelectedItems);
			}
		}

		[Fact]
		public void ACarouselOfOneImageFileShowsIt()
		{
			IOManager.Initialize();
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap image = new Bitmap(4, 4))
				image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
			using (Carousel carousel = new Carousel())
				carousel.CreateCarouselItems(new System.Collections.Generic.List<string> { file }, -1);
		}

		[Fact]
		public void ADisposedCarouselStopsSpinning()
		{
			IOManager.Initialize();
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap image = new Bitmap(4, 4))
				image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
			Carousel carousel = new Carousel();
			carousel.CreateCarouselItems(new System.Collections.Generic.List<string> { file, file }, -1);
			// The private timer field is read through reflection to watch the spinning directly.
			System.Windows.Forms.Timer spin = (System.Windows.Forms.Timer)typeof(Carousel).GetField("_timer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(carousel);
			// With two entries, creating the items starts the timer.
			Assert.True(spin.Enabled);
			carousel.Dispose();
			Assert.False(spin.Enabled);
		}
	}
}
