using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Tests.CyAEC;
using Tests.RoofConsEx;
using Xunit;

namespace Tests.StairConstruction
{
	public class StairPageTests
	{
		// A stair's Properties, its Stair aperture page: a headway typed there is kept on OK (the
		// page handed nothing on, so the ceiling opening kept its 2 m).
		[Fact]
		public void AStairKeepsTheHeadwayTypedOnItsAperturePage()
		{
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			BaseStairProperties props = new BaseStairProperties(typeof(BaseStair), 0);
			props.InputPolygon.Points.Add(new Vector3(0, 0, 0));
			props.InputPolygon.Points.Add(new Vector3(0, 3.85, 0));
			props.StairSteps = 0;
			BaseStair stair = new BaseStair(doc, story, props);
			doc.Insert(stair, story.CurrentFoil, Document.UndoMode.None, false);
			Assert.Equal(2.0, stair.StairProps.Headway, 6);

			// the plug-in's pages, as its Initialize adds them to every stair's dialog
			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler),
				typeof(Brivelin.PlugIns.StairConstruction.StairConstruction), "OnAddingDialogPages");
			BaseProperties.AddingDialogPages += pages;
			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					CyPageDialog dialog = form as CyPageDialog;
					if (dialog == null)
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					foreach (CyPageNode node in dialog.PageContainer.PageNodes)
						if (node.DialogPage is Brivelin.PlugIns.StairConstruction.StairAperturePage)
							dialog.PageContainer.SelectedPageNode = node;
					Control page = BarEditTests.Find(dialog, typeof(Brivelin.PlugIns.StairConstruction.StairAperturePage));
					NumericEditor headway = (NumericEditor)page.GetType().GetField("m_numHeadway", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
					BarEditTests.Find(headway, typeof(TextBox)).Text = "2.3";
					dialog.AcceptButton.PerformClick();
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				Assert.Equal(DialogResult.OK, stair.ShowDialog(null));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				BaseProperties.AddingDialogPages -= pages;
			}
			Assert.Equal(2.3, stair.StairProps.Headway, 6);
		}
	}
}
