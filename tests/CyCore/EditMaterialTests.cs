using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.ColorSelection;
using Brivelin.CyVisu.Public;
using Xunit;

namespace Tests.CyCore
{
	public class EditMaterialTests
	{
		// Edit material (3D view, Edit material, a click on an object): the material dialog as the
		// tool opens it; a base colour picked on its page is in the material after OK.
		[Fact]
		public void ThePickedBaseColourReachesTheMaterial()
		{
			Tests.CyAEC.ProgramStart.Run();
			IMaterial material = SceneManager.CreateBaseMaterial();
			using (CyListDialog dialog = new CyListDialog())
			{
				dialog.Shown += delegate
				{
					dialog.BeginInvoke(new MethodInvoker(delegate
					{
						((ColorSelector)dialog.Controls.Find("colBaseColor", true)[0]).Color = Color.Red;
						((Button)dialog.Controls.Find("btnOk", true)[0]).PerformClick();
					}));
				};
				Assert.Equal(DialogResult.OK, dialog.ShowDialog(null, new MaterialHandler(material)));
			}
			Assert.Equal(1.0, material.BaseColor.r, 6);
			Assert.Equal(0.0, material.BaseColor.g, 6);
		}
	}
}
