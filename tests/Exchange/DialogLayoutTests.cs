using System.Windows.Forms;
using Xunit;

namespace Tests.Exchange
{
	/// <summary>
	/// The panels of the DXF export and import dialogs and the converter's scene tree build from
	/// their layout resources, as the dialogs create them.
	/// </summary>
	public class DialogLayoutTests
	{
		static Control Child(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0];
		}

		[Fact]
		public void DxfOptionPanelsAndTheConvertersSceneTreeBuildFromTheirLayouts()
		{
			Control import = new Brivelin.PlugIns.DxfImport.Controls.ImportOptionsControl();
			Control export = new Brivelin.PlugIns.DxfExport.Controls.ExportOptionsControl();
			Control sceneTree = new Brivelin.PlugIns.Converter.SceneGraphTree();

			Assert.Equal("Scaling", Child(import, "grpScaling").Text);
			Assert.True(Child(import, "grpColors").Top > Child(import, "grpScaling").Bottom);
			Assert.True(Child(export, "grpLines").Top > Child(export, "grpHatches").Bottom);
			Assert.Equal(DockStyle.Fill, Child(sceneTree, "sceneTree").Dock);
		}
	}
}
