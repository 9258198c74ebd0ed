using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCatalog;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.CyCatalog
{
	public class FolderPropertiesTests
	{
		// Folder properties of a shipped catalog folder (AEC > Solids), a new name and no picture
		// chosen, OK: the name is written beside the folder with the folder's own picture.
		[Fact]
		public void AShippedFolderIsRenamedInItsProperties()
		{
			IOManager.Initialize();
			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
			string folder = Path.Combine(root, "AEC", "Solids");
			EventHandler answer = delegate
			{
				foreach (EditFolderDialog open in Application.OpenForms.OfType<EditFolderDialog>().ToArray())
				{
					open.Controls.Find("txtName", true)[0].Text = "Solid bodies";
					open.AcceptButton.PerformClick();
				}
			};
			Application.Idle += answer;
			try
			{
				using (EditFolderDialog dialog = new EditFolderDialog())
				{
					dialog.Folder = folder;
					Assert.Equal(DialogResult.OK, dialog.ShowDialog());
				}
				using (PreviewInfo info = PathFile.CreatePreviewInfo(folder + ".path"))
				{
					Assert.Equal("Solid bodies", info.Name);
					Assert.NotNull(info.Image);
				}
			}
			finally
			{
				Application.Idle -= answer;
				File.Delete(folder + ".path");
			}
		}
	}
}
