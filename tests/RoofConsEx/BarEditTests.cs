using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using DortaRo.Elements.BarElements;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// A timber bar of the roof extension (Brivelin.PlugIns.RoofConsEx) edited in its Properties dialog.
	/// </summary>
	public class BarEditTests
	{
		internal static Control Find(Control parent, Type type)
		{
			foreach (Control c in parent.Controls)
			{
				if (type.IsInstanceOfType(c))
					return c;
				Control found = Find(c, type);
				if (found != null)
					return found;
			}
			return null;
		}

		// A placed bar: its size page opens on the bar's own properties (the page looked them up
		// by their exact base type, found none and stopped), and a width typed there is kept on OK.
		[Fact]
		public void APlacedBarKeepsTheWidthTypedOnItsSizePage()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			// the scene nodes the bar's view is rebuilt into on OK
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			BFoil foil = doc.Views[0].ActiveFoil;
			BarBaseElement bar = (BarBaseElement)new BarBaseElement(doc, new Matrix34(), 2.0, new BarBaseProperties(typeof(BarBaseElement), 0, true)).Clone();
			bar.ConstructSolidGeometry();
			doc.Insert(bar, foil, "Bar");
			Assert.NotNull(bar.IBarNcBaseProperties);

			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler),
				new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), "BaseProperties_AddingDialogPages");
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
					// the size page, as the user picks it in the dialog's list
					foreach (CyPageNode node in dialog.PageContainer.PageNodes)
						if (node.DialogPage is DortaRo.Elements.Pages.BarEleBasePage)
							dialog.PageContainer.SelectedPageNode = node;
					Control page = Find(dialog, typeof(DortaRo.Elements.Pages.BarEleBasePage));
					NumericEditor width = (NumericEditor)page.GetType().GetField("numWidth", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
					// typed into the width field
					Find(width, typeof(TextBox)).Text = "0.5";
					dialog.AcceptButton.PerformClick();
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				Assert.Equal(DialogResult.OK, bar.ShowDialog(null));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				BaseProperties.AddingDialogPages -= pages;
			}
			Assert.Equal(0.5, bar.BarProperties.Width, 6);
		}
	}
}
