using System;
using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.ConstructionalParts.Support;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.CyAEC.Walls
{
	/// <summary>
	/// A support placed by its tool and edited through Properties... as the program runs it.
	/// </summary>
	public class SupportPageTests
	{
		[Fact]
		public void AWidthTypedOnTheSupportPageIsKeptOnOkAndAnEmptiedDepthLeavesTheDepth()
		{
			Tests.CyAEC.ProgramStart.Run();
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			Document doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			BFoil foil = AECManager.CreateEnvironment(doc).Buildings[0].Stories[0].CurrentFoil;
			SupportRectToolOnePoint tool = new SupportRectToolOnePoint(doc, foil, "Support", null, Tool.ExclusiveMode.RunUnlimited);
			Vector3 point = new Vector3(1, 1, 0);
			tool.SetCurrentPoint(point, false);
			tool.CurrentTransferPoint = point;
			tool.TransferPoint();
			BaseSupport support = null;
			foreach (IBaseObject obj in foil.BaseObjectList)
				support = support ?? obj as BaseSupport;
			double depth = support.SupportProps.Depth;

			// The plug-in's handler that adds the support's page, as its Initialize hooks it.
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
					// Typed into each field in turn: a field takes its text when the focus leaves it.
					System.Windows.Forms.Control width = page.Controls.Find("edtWidth", true)[0].Controls.Find("edtNum", false)[0];
					System.Windows.Forms.Control depth = page.Controls.Find("edtDepth", true)[0].Controls.Find("edtNum", false)[0];
					width.Focus();
					width.Text = "0.5";
					depth.Focus();
					depth.Text = "";
					width.Focus();
					dialog.AcceptButton.PerformClick();
				};
				System.Windows.Forms.Application.Idle += idle;
				Assert.Equal(System.Windows.Forms.DialogResult.OK, support.ShowDialog(null));
			}
			finally
			{
				BaseProperties.AddingDialogPages -= pages;
			}

			Assert.Equal(0.5, support.SupportProps.Width, 6);
			Assert.Equal(depth, support.SupportProps.Depth, 6);
		}
	}
}
