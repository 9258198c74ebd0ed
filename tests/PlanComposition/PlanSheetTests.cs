using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.PlugIns.PlanComposition;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;
using Brivelin.PlugIns.PlanComposition.Tools;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.PlanComposition
{
	/// <summary>
	/// A plan sheet made as "New plan sheet" makes it once its dialog is confirmed, and a 2D view
	/// placed on it as "Select viewport" does, in the program's main window.
	/// </summary>
	public class PlanSheetTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public PlanSheetTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window != null)
				return;
			window = Tests.CyAEC.ProgramStart.ShowMainWindow();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		[Fact]
		public void ATwoDViewIsPlacedOnANewPlanSheet()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			ViewMap2D topView = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			BasePropertiesCollList props = new BasePropertiesCollList(null, 2);
			ViewPlanProperties planProps = new ViewPlanProperties();
			planProps.ObjectName = "Plan 1";
			props.Add(planProps);
			props.Add(new ViewPlanSheetProperties());

			IView plan = global::Brivelin.PlugIns.PlanComposition.PlanComposition.CreatePlanView(doc, props);
			ViewMapPlan planMap = Assert.IsType<ViewMapPlan>(plan.ViewMap);

			((Form)plan).Activate();
			System.Windows.Forms.Application.DoEvents();
			PlanChildPlaceTool tool = new PlanChildPlaceTool(doc, plan.ActiveFoil, "Viewport", topView);
			doc.ToolStack.Push(tool, true);
			tool.OnMouseMove(plan, new MouseEventArgs(MouseButtons.None, 0, 60, 60, 0), planMap);
			tool.OnMouseDown(plan, new MouseEventArgs(MouseButtons.Left, 1, 60, 60, 0), planMap);

			BPlanChild2D child = null;
			foreach (IBaseObject obj in planMap.ViewFoil.BaseObjectList)
				child = child ?? obj as BPlanChild2D;
			Assert.NotNull(child);
			// The viewport lands where the cursor showed it: the frame's corner at the click.
			V2DObject frame = (V2DObject)typeof(BPlanChild).GetField("v2dPlanChild", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(child);
			Assert.Equal(new System.Drawing.Point(60, 60), planMap.ViewManCtoDC(frame.GetBoundingBox(null, null).max));
		}
	}
}
