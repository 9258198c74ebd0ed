using System;
using System.IO;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.CyCatalog
{
	public class SnapPointTests
	{
		// Edit snap points: a point added to the catalog object (the dialog's preview, its New
		// button) is saved with the object on OK and listed again when the dialog next opens.
		[Fact]
		public void ASnapPointAddedToTheObjectIsSavedWithIt()
		{
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			IOManager.UpdateSupportedFileTypes();
			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
			string file = Path.Combine(Path.GetTempPath(), "snap_" + Guid.NewGuid().ToString("N") + ".cyg");
			File.Copy(Path.Combine(root, "Objects", "Box.cyg"), file);
			try
			{
				using (BrivelinPreview preview = new BrivelinPreview())
				{
					preview.CurrentObject = preview.AddObject(file);
					preview.AddSnapPoint(new Vector3(0.5, 0.3, 0.75));
					Assert.True(preview.SaveObject(preview.CurrentObject, file));
				}
				using (BrivelinPreview preview = new BrivelinPreview())
				{
					preview.CurrentObject = preview.AddObject(file);
					Assert.Equal(1, preview.SnapPointCount);
					Vector3 point = new Vector3();
					preview.GetSnapPoint(0, point);
					Assert.Equal(0.3, point.y, 6);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
