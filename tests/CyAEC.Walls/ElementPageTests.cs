using System;
using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.ConstructionalParts.Chimney;
using Brivelin.PlugIns.ConstructionalParts.Support;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.CyAEC.Walls
{
	/// <summary>
	/// Supports, chimneys and ceilings placed by their tools and edited through Properties... as the program
	/// runs them.
	/// </summary>
	public class ElementPageTests
	{
		private readonly Document doc;
		private readonly BFoil foil;

		public ElementPageTests()
		{
			Tests.CyAEC.ProgramStart.Run();
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			foil = AECManager.CreateEnvironment(doc).Buildings[0].Stories[0].CurrentFoil;
		}

		// The clicks at the given points (x, y pairs), then the element they made.
		private T Place<T>(Tool tool, params double[] clicks) where T : class
		{
			for (int i = 0; i < clicks.Length; i += 2)
			{
				Vector3 point = new Vector3(clicks[i], clicks[i + 1], 0);
				tool.SetCurrentPoint(point, false);
				tool.CurrentTransferPoint = point;
				tool.TransferPoint();
			}
			T element = null;
			foreach (IBaseObject obj in foil.BaseObjectList)
				element = element ?? obj as T;
			return element;
		}

		// Height the page of the last properties dialog opened takes to show all of its controls.
		private static int pageHeight;

		// Properties... of the element: a value typed into one field of its page, another field
		// emptied, OK.
		private static void Edit(BaseObject element, string field, string text, string emptied)
		{
			// The plug-in's handler that adds the element's page, as its Initialize hooks it.
			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler),
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Brivelin.PlugIns.ConstructionalParts.ConstructionalParts)), "EventhandlerAddingTab");
			BaseProperties.AddingDialogPages += pages;
			try
			{
				EventHandler idle = null;
				idle = delegate
				{
					CyPageDialog dialog = null;
					foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
						dialog = form as CyPageDialog ?? dialog;
					if (dialog == null)
						return;
					System.Windows.Forms.Application.Idle -= idle;
					CyDialogPage page = dialog.PageContainer.PageNodes[0].DialogPage;
					pageHeight = page.Height;
					foreach (System.Windows.Forms.Control c in page.Controls)
						pageHeight = Math.Max(pageHeight, c.Bottom);
					// Typed into each field in turn: a field takes its text when the focus leaves it.
					System.Windows.Forms.Control typed = page.Controls.Find(field, true)[0].Controls.Find("edtNum", false)[0];
					System.Windows.Forms.Control empty = page.Controls.Find(emptied, true)[0].Controls.Find("edtNum", false)[0];
					typed.Focus();
					typed.Text = text;
					empty.Focus();
					empty.Text = "";
					typed.Focus();
					dialog.AcceptButton.PerformClick();
				};
				System.Windows.Forms.Application.Idle += idle;
				Assert.Equal(System.Windows.Forms.DialogResult.OK, element.ShowDialog(null));
			}
			finally
			{
				BaseProperties.AddingDialogPages -= pages;
			}
		}

		[Fact]
		public void AWidthTypedOnTheSupportPageIsKeptOnOkAndAnEmptiedDepthLeavesTheDepth()
		{
			BaseSupport support = Place<BaseSupport>(new SupportRectToolOnePoint(doc, foil, "Support", null, Tool.ExclusiveMode.RunUnlimited), 1, 1);
			double depth = support.SupportProps.Depth;

			Edit(support, "edtWidth", "0.5", "edtDepth");

			Assert.Equal(0.5, support.SupportProps.Width, 6);
			Assert.Equal(depth, support.SupportProps.Depth, 6);
		}

		[Fact]
		public void AWidthTypedOnTheChimneyPageIsKeptOnOkAndAnEmptiedDepthLeavesTheDepth()
		{
			BaseChimney chimney = Place<BaseChimney>(new ChimneyTool(doc, foil, "Chimney", null, Tool.ExclusiveMode.Exclusive), 1, 1);
			double depth = chimney.ChimneyProps.Depth;

			Edit(chimney, "edtWidth", "0.6", "edtDepth");

			Assert.Equal(0.6, chimney.ChimneyProps.Width, 6);
			Assert.Equal(depth, chimney.ChimneyProps.Depth, 6);
			// The page leaves room on a 1024-high screen for the dialog's title, OK and Cancel.
			Assert.InRange(pageHeight, 1, 900);
		}

		[Fact]
		public void AHeightTypedOnTheCeilingPageIsKeptOnOkAndAnEmptiedLevelLeavesTheLevel()
		{
			BaseCeiling ceiling = Place<BaseCeiling>(new Brivelin.PlugIns.ConstructionalParts.Ceiling.CeilingToolRectangle(doc, foil, "Ceiling", null, Tool.ExclusiveMode.RunUnlimited), 0, 0, 4, 3);
			double level = ceiling.CeilingProps.Level;

			Edit(ceiling, "edtHeight", "0.25", "edtLevel");

			Assert.Equal(0.25, ceiling.CeilingProps.Thickness, 6);
			Assert.Equal(level, ceiling.CeilingProps.Level, 6);
		}
	}
}
