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
			BaseStair stair = TypeOnAStairPage(eStairType.StairType01, typeof(Brivelin.PlugIns.StairConstruction.StairAperturePage), "m_numHeadway", "2.3");
			Assert.Equal(2.3, stair.StairProps.Headway, 6);
		}

		// A stair with landings (the kinds that get the Landings page), its Landings page: the
		// minimum length typed there is kept on OK (the page handed nothing on).
		[Fact]
		public void AStairKeepsTheMinimumLengthTypedOnItsLandingPage()
		{
			BaseStair stair = TypeOnAStairPage(eStairType.zweiHalb, typeof(Brivelin.PlugIns.StairConstruction.StairLandingPage), "numMinLength", "1.7");
			Assert.Equal(1.7, stair.StairProps.MinDistanceToNextLanding, 6);
		}

		// A stair's Properties, its (left) Railing page: the handrail height typed there is kept on OK
		// (the page handed nothing on).
		[Fact]
		public void AStairKeepsTheHandrailHeightTypedOnItsRailingPage()
		{
			BaseStair stair = TypeOnAStairPage(eStairType.StairType01, typeof(Brivelin.PlugIns.StairConstruction.StairHandrailPage), "numHandrailHeight", "1.1");
			Assert.Equal(1.1, stair.StairProps.HandrailLeft.HandrailHeight, 6);
		}

		// The same Railing page: the baluster distance typed there is kept on OK (the page never
		// wrote it back, so the stair kept its 0.12 m).
		[Fact]
		public void AStairKeepsTheBalusterDistanceTypedOnItsRailingPage()
		{
			BaseStair stair = TypeOnAStairPage(eStairType.StairType01, typeof(Brivelin.PlugIns.StairConstruction.StairHandrailPage), "numStavesDistance", "0.15");
			Assert.Equal(0.15, stair.StairProps.HandrailLeft.StavesDistance, 6);
		}

		// Opens the Properties of a stair of the given kind with the plug-in's pages, types the text
		// into the numeric field of the page and presses OK.
		private static BaseStair TypeOnAStairPage(eStairType stairType, Type pageType, string field, string text)
		{
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			BaseStairProperties props = new BaseStairProperties(typeof(BaseStair), 0);
			props.InputPolygon.Points.Add(new Vector3(0, 0, 0));
			props.InputPolygon.Points.Add(new Vector3(0, 3.85, 0));
			props.StairSteps = 0;
			props.StairType = stairType;
			BaseStair stair = new BaseStair(doc, story, props);
			doc.Insert(stair, story.CurrentFoil, Document.UndoMode.None, false);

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
						if (pageType.IsInstanceOfType(node.DialogPage))
						{
							dialog.PageContainer.SelectedPageNode = node;
							break;
						}
					Control page = BarEditTests.Find(dialog, pageType);
					NumericEditor editor = (NumericEditor)pageType.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
					BarEditTests.Find(editor, typeof(TextBox)).Text = text;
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
			return stair;
		}
	}
}
