using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.PlugIns.PlanComposition;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;
using Brivelin.PlugIns.PlanComposition.Tools;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using FenviVan.MelvaTix.Elements.Roof;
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

		/// <summary>
		/// A roof shown in a new viewport is drawn as in the story's own plan: its outline covers
		/// neither the rafters nor the walls' hatching under it with a fill.
		/// </summary>
		[Fact]
		public void ARoofInAViewportHidesNothingUnderIt()
		{
			Tests.CyAEC.ProgramStart.Run();
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			BFoil foil = doc.Views[0].ActiveFoil;
			// Laid as the roof tools lay a roof over a story outline.
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, AECManager.GetStoryFromFoil(doc, foil), Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			doc.Insert(roof, foil, "Roof");

			BasePropertiesCollList props = new BasePropertiesCollList(null, 2);
			props.Add(new ViewPlanProperties());
			props.Add(new ViewPlanSheetProperties());
			IView plan = global::Brivelin.PlugIns.PlanComposition.PlanComposition.CreatePlanView(doc, props);
			ViewMapPlan planMap = (ViewMapPlan)plan.ViewMap;
			((Form)plan).Activate();
			System.Windows.Forms.Application.DoEvents();
			// As "Place a 2D viewport" makes it from the two corners drawn.
			BPlanChild2D child = new BPlanChild2D(doc, new Vector3(0, 0, 0), new Vector3(10000, 8000, 0), planMap);

			BaseObjectV2DObjectListDictionary drawn = ((ViewMan2D)child.ViewMapChild.ViewMan).ObjectV2DDictionary;
			Assert.True(drawn.Contains(roof));
			foreach (V2DObject obj in drawn[roof])
				Assert.True(obj.FillProps == null || obj.FillProps.FillStyle == Brivelin.CyGUI.Drawing.FillStyle.Empty);
		}

		/// <summary>
		/// A document holding a plan sheet with a viewport is saved and opened again with the
		/// sheet's printer and page (the page's values where a printer is installed to read them).
		/// </summary>
		[Fact]
		public void ADocumentWithAPlanSheetIsSavedAndOpenedAgain()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			BasePropertiesCollList props = new BasePropertiesCollList(null, 2);
			props.Add(new ViewPlanProperties());
			ViewPlanSheetProperties sheet = new ViewPlanSheetProperties();
			props.Add(sheet);
			IView plan = global::Brivelin.PlugIns.PlanComposition.PlanComposition.CreatePlanView(doc, props);
			ViewMapPlan planMap = (ViewMapPlan)plan.ViewMap;
			new BPlanChild2D(doc, new Vector3(0, 0, 0), new Vector3(10000, 8000, 0), planMap);
			bool withPage = sheet.PrinterSettings.IsValid;
			if (withPage)
				sheet.PageSettings.Landscape = !sheet.PageSettings.Landscape;

			string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new System.ComponentModel.EventHandlerList());
				BaseObject readPlan = (BaseObject)loaded.FindBaseObjectByGuid(planMap.ViewFoil.ObjectGuid);
				ViewPlanSheetProperties read = (ViewPlanSheetProperties)readPlan.Properties.GetTypedObject(typeof(ViewPlanSheetProperties));
				Assert.Equal(sheet.PrinterSettings.PrinterName, read.PrinterSettings.PrinterName);
				Assert.NotNull(read.PageSettings);
				if (withPage)
				{
					Assert.Equal(sheet.PageSettings.Landscape, read.PageSettings.Landscape);
					Assert.Equal(sheet.PageSettings.PaperSize.Width, read.PageSettings.PaperSize.Width);
				}
			}
			finally
			{
				System.IO.File.Delete(fileName);
			}
		}

		/// <summary>
		/// "From the printer" on the new sheet's page gives the sheet the paper of the printer (Mono
		/// reports no printable area); it runs where a printer is installed.
		/// </summary>
		[Fact]
		public void FromThePrinterGivesTheSheetThePrintersPaper()
		{
			if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
				return;
			BasePropertiesCollList props = new BasePropertiesCollList(null, 2);
			props.Add(new ViewPlanProperties());
			ViewPlanSheetProperties sheet = new ViewPlanSheetProperties();
			props.Add(sheet);
			// The sheet page: "From the printer", its Printer... button and the page setup's OK.
			EventHandler setup = null;
			setup = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (form.Modal && form.AcceptButton != null && !(form is Brivelin.CyGUI.Base.CyPageDialog))
					{
						System.Windows.Forms.Application.Idle -= setup;
						form.AcceptButton.PerformClick();
						return;
					}
				}
			};
			EventHandler idle = null;
			idle = delegate
			{
				Brivelin.CyGUI.Base.CyPageDialog dialog = null;
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					dialog = form as Brivelin.CyGUI.Base.CyPageDialog ?? dialog;
				if (dialog == null)
					return;
				System.Windows.Forms.Application.Idle -= idle;
				foreach (Brivelin.CyGUI.Base.CyPageNode node in dialog.PageContainer.PageNodes)
				{
					if (!(node.DialogPage is ViewPlanSheetPropertiesPage))
						continue;
					dialog.PageContainer.SelectedPageNode = node;
					((RadioButton)node.DialogPage.Controls.Find("rbtPrinterDefined", true)[0]).Checked = true;
					System.Windows.Forms.Application.Idle += setup;
					((Button)node.DialogPage.Controls.Find("btnSelectPrinter", true)[0]).PerformClick();
				}
				dialog.AcceptButton.PerformClick();
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				Assert.Equal(DialogResult.OK, props.ShowDialog(null));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				System.Windows.Forms.Application.Idle -= setup;
			}

			System.Drawing.Printing.PaperSize paper = sheet.PageSettings.PaperSize;
			Assert.Equal(ViewPlanSheetProperties.DefinitionSource.Printer, sheet.FormatDefinedBy);
			Assert.Equal(paper.Width * 0.000254, sheet.SheetSize.Width, 4);
			Assert.Equal(paper.Height * 0.000254, sheet.SheetSize.Height, 4);
		}

		/// <summary>
		/// The plan's page of a new plan sheet: a scale chosen from the list is taken; "Enter the
		/// scale" ticked frees the scale field, and the scale of one's own typed there (1:75) is
		/// the sheet's on OK.
		/// </summary>
		[Fact]
		public void EnterTheScaleFreesTheScaleFieldForAScaleOfOnesOwn()
		{
			BasePropertiesCollList props = new BasePropertiesCollList(null, 2);
			ViewPlanProperties planProps = new ViewPlanProperties();
			props.Add(planProps);
			props.Add(new ViewPlanSheetProperties());
			bool freed = false;
			double listed = 0;
			EventHandler idle = null;
			idle = delegate
			{
				Brivelin.CyGUI.Base.CyPageDialog dialog = null;
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					dialog = form as Brivelin.CyGUI.Base.CyPageDialog ?? dialog;
				if (dialog == null)
					return;
				System.Windows.Forms.Application.Idle -= idle;
				foreach (Brivelin.CyGUI.Base.CyPageNode node in dialog.PageContainer.PageNodes)
				{
					if (!(node.DialogPage is ViewPlanPropertiesPage))
						continue;
					dialog.PageContainer.SelectedPageNode = node;
					((ComboBox)node.DialogPage.Controls.Find("cboScale", true)[0]).SelectedIndex = 1;
					listed = ((ViewPlanProperties)node.DialogPage.Data).Scale;
					((CheckBox)node.DialogPage.Controls.Find("chkScaleEdit", true)[0]).Checked = true;
					Brivelin.CyGUI.Controls.NumericEditor scale = (Brivelin.CyGUI.Controls.NumericEditor)node.DialogPage.Controls.Find("numScale", true)[0];
					freed = scale.Enabled;
					Tests.CyCore.SettingsTests.Type(scale, "75");
				}
				dialog.AcceptButton.PerformClick();
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				Assert.Equal(DialogResult.OK, props.ShowDialog(null));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
			}
			Assert.Equal(100.0, listed, 6);
			Assert.True(freed);
			Assert.Equal(75.0, planProps.Scale, 6);
		}

		/// <summary>
		/// A viewport's 2D page, opened by Properties of the viewport's view menu: a scale chosen
		/// from the list is taken; "Enter the scale" ticked frees the scale field, and the scale
		/// typed there (1:75) is the viewport's view's scale on OK; Mesh picked after "Exact
		/// representation" is ticked is its view's representation too.
		/// </summary>
		[Fact]
		public void AViewportTakesTheScaleEnteredOnItsTwoDPage()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			BasePropertiesCollList props = new BasePropertiesCollList(null, 2);
			props.Add(new ViewPlanProperties());
			props.Add(new ViewPlanSheetProperties());
			IView plan = global::Brivelin.PlugIns.PlanComposition.PlanComposition.CreatePlanView(doc, props);
			// The test window holds none of the plug-in's category tools that the active viewport
			// enables and disables.
			typeof(ViewMapPlan).GetField("ActivePlanChildChanged", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plan.ViewMap, null);
			BPlanChild2D child = new BPlanChild2D(doc, new Vector3(0, 0, 0), new Vector3(10000, 8000, 0), (ViewMapPlan)plan.ViewMap);
			bool freed = false;
			double listed = 0;
			EventHandler idle = null;
			idle = delegate
			{
				Brivelin.CyGUI.Base.CyPageDialog dialog = null;
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					dialog = form as Brivelin.CyGUI.Base.CyPageDialog ?? dialog;
				if (dialog == null)
					return;
				System.Windows.Forms.Application.Idle -= idle;
				foreach (Brivelin.CyGUI.Base.CyPageNode node in dialog.PageContainer.PageNodes)
				{
					if (!(node.DialogPage is PlanChild2DPropertiesPage))
						continue;
					dialog.PageContainer.SelectedPageNode = node;
					((ComboBox)node.DialogPage.Controls.Find("cboScale", true)[0]).SelectedIndex = 1;
					listed = ((PlanChild2DProperties)node.DialogPage.Data).Scale;
					((CheckBox)node.DialogPage.Controls.Find("chkScaleEdit", true)[0]).Checked = true;
					Brivelin.CyGUI.Controls.NumericEditor scale = (Brivelin.CyGUI.Controls.NumericEditor)node.DialogPage.Controls.Find("numScale", true)[0];
					freed = scale.Enabled;
					Tests.CyCore.SettingsTests.Type(scale, "75");
					((CheckBox)node.DialogPage.Controls.Find("chkExactRepr", true)[0]).Checked = true;
					((RadioButton)node.DialogPage.Controls.Find("rbtnMesh", true)[0]).Checked = true;
				}
				dialog.AcceptButton.PerformClick();
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				child.ViewMapChild.GetType().GetMethod("OnCmdViewProperties", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(child.ViewMapChild, new object[] { null, EventArgs.Empty });
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
			}
			Assert.Equal(100.0, listed, 6);
			Assert.True(freed);
			Assert.Equal(75.0, ((ViewMan2D)child.ViewMapChild.ViewMan).Scale, 6);
			Assert.Equal(ViewMan2D.Representation2D.R2D_Exact3DObjects, ((ViewMan2D)child.ViewMapChild.ViewMan).RepresentationFlags & (ViewMan2D.Representation2D.R2D_Exact3DObjects | ViewMan2D.Representation2D.R2D_Contour3DObjects));
		}

		/// <summary>
		/// A viewport dragged by its frame is moved by the move tool the frame starts, to the point
		/// clicked next; "Delete viewport" then takes the active viewport off the sheet.
		/// </summary>
		[Fact]
		public void AViewportIsMovedByItsFrameAndDeleted()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			ViewMap2D topView = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			IView plan = ActivePlanSheet(doc);
			ViewMapPlan planMap = (ViewMapPlan)plan.ViewMap;
			BPlanChild2D child = PlacedViewport(doc, plan, topView);

			FieldInfo frameField = typeof(BPlanChild).GetField("v2dPlanChild", BindingFlags.NonPublic | BindingFlags.Instance);
			Vector2 before = ((V2DObject)frameField.GetValue(child)).GetBoundingBox(null, null).GetCenter();
			PlanChildMoveTool move = new PlanChildMoveTool(doc, child.Foil, "Move", child);
			doc.ToolStack.Push(move, true);
			move.OnMouseMove(plan, new MouseEventArgs(MouseButtons.None, 0, 90, 100, 0), planMap);
			Vector3 target = planMap.ViewMan2D.WCtoViewManC(planMap.DCtoWC(new System.Drawing.Point(90, 100)) + move.ToggleOffset);
			move.OnMouseDown(plan, new MouseEventArgs(MouseButtons.Left, 1, 90, 100, 0), planMap);
			// The frame's centre lands on the point (shifted by the corner the cursor holds).
			Vector2 after = ((V2DObject)frameField.GetValue(child)).GetBoundingBox(null, null).GetCenter();
			Assert.Equal(target.x, after.x, 6);
			Assert.Equal(target.y, after.y, 6);
			Assert.NotEqual(before.x, after.x);
			Assert.Same(child, planMap.ActivePlanChild);

			typeof(global::Brivelin.PlugIns.PlanComposition.PlanComposition).GetMethod("OnPlanChildDeleteTool", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { plan, Guid.Empty });
			Assert.DoesNotContain(child, planMap.ViewFoil.BaseObjectList.Cast<IBaseObject>());
			Assert.Null(planMap.ActivePlanChild);
		}

		/// <summary>
		/// The wheel turned over the active viewport zooms its plan, and the document saves the
		/// viewport with the area it shows then.
		/// </summary>
		[Fact]
		public void AViewportZoomedByTheWheelIsSavedWithItsZoom()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			ViewMap2D topView = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			IView plan = ActivePlanSheet(doc);
			ViewMapPlan planMap = (ViewMapPlan)plan.ViewMap;
			BPlanChild2D child = PlacedViewport(doc, plan, topView);
			planMap.ActivePlanChild = child;
			ViewMap2D childMap = (ViewMap2D)child.ViewMapChild;

			planMap.ZoomFactorAtCursorPos(new Vector3(), 2);
			Vector2 min, max;
			childMap.ViewPortViewManC(out min, out max);
			Vector3 shown = childMap.ViewMan2D.ViewManCtoWC(new Vector3(min));
			System.Runtime.Serialization.SerializationInfo info = new System.Runtime.Serialization.SerializationInfo(typeof(BPlanChild2D), new System.Runtime.Serialization.FormatterConverter());
			child.GetObjectData(info, new System.Runtime.Serialization.StreamingContext());
			Vector3 saved = (Vector3)info.GetValue("ViewPortMin", typeof(Vector3));
			Assert.Equal(shown.x, saved.x, 6);
			Assert.Equal(shown.y, saved.y, 6);
		}

		/// <summary>
		/// A viewport resized by a corner of its frame gets its old size back by Undo and the new
		/// one by Redo.
		/// </summary>
		[Fact]
		public void AResizedViewportGetsItsSizeBackByUndoAndTheNewOneByRedo()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			ViewMap2D topView = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			IView plan = ActivePlanSheet(doc);
			ViewMapPlan planMap = (ViewMapPlan)plan.ViewMap;
			PlacedViewport(doc, plan, topView);
			Func<BPlanChild2D> child = () => planMap.ViewFoil.BaseObjectList.Cast<IBaseObject>().OfType<BPlanChild2D>().Single();
			Func<PlanChildProperties> area = () => (PlanChildProperties)child().Properties.GetTypedObject(typeof(PlanChildProperties));
			Vector3 oldEnd = new Vector3(area().EndPoint);

			ResizeByCorner(doc, plan, child(), new Vector3(area().StartPoint), 150, 130);
			Vector3 newEnd = new Vector3(area().EndPoint);
			Assert.NotEqual(oldEnd.x, newEnd.x);

			doc.DocUndoManager.Undo();
			Assert.Equal(oldEnd.x, area().EndPoint.x, 6);
			Assert.Equal(oldEnd.y, area().EndPoint.y, 6);
			doc.DocUndoManager.Redo();
			Assert.Equal(newEnd.x, area().EndPoint.x, 6);
			Assert.Equal(newEnd.y, area().EndPoint.y, 6);
		}

		/// <summary>
		/// A viewport resized by a corner spans from the opposite corner, the one kept, to the click
		/// (it spanned from the sheet's origin).
		/// </summary>
		[Fact]
		public void AViewportResizedByACornerKeepsTheOppositeCorner()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			ViewMap2D topView = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			IView plan = ActivePlanSheet(doc);
			BPlanChild2D child = PlacedViewport(doc, plan, topView);
			PlanChildProperties area = (PlanChildProperties)child.Properties.GetTypedObject(typeof(PlanChildProperties));
			Vector3 kept = new Vector3(area.EndPoint);

			ResizeByCorner(doc, plan, child, kept, 150, 130);
			area = (PlanChildProperties)child.Properties.GetTypedObject(typeof(PlanChildProperties));
			// The kept corner is a corner of the new frame.
			Assert.Contains(kept.x, new[] { area.StartPoint.x, area.EndPoint.x });
			Assert.Contains(kept.y, new[] { area.StartPoint.y, area.EndPoint.y });
		}

		/// <summary>
		/// Print with a viewport clicked into prints the sheet: the print area (an A3 sheet on the
		/// printer's smaller page) is placed on the sheet, not in the viewport's model plan.
		/// </summary>
		[Fact]
		public void PrintFromAnActiveViewportPlacesItsAreaOnTheSheet()
		{
			// Mono's page settings need an installed printer (CUPS); a machine without one can't print at all.
			if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
				return;
			Tests.CyAEC.ProgramStart.Run();
			// The page setup's margins in the lengths the program reads beside itself (Units.Cfg; the
			// runner's folder has none).
			Unit length = new Unit(UnitType.Length);
			length.ReadDescriptions(new Brivelin.PrilaZo.Configuration.CyConfig(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Brivelin.CyApp", "Units.Cfg")));
			GlobalConfig.Units[(int)UnitType.Length] = length;
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			IView plan = ActivePlanSheet(doc);
			ViewMapPlan planMap = (ViewMapPlan)plan.ViewMap;
			planMap.ActivePlanChild = new BPlanChild2D(doc, new Vector3(0, 0, 0), new Vector3(10000, 8000, 0), planMap);
			// The user confirms the page setup.
			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					if (form is Brivelin.CyGUI.Base.CyPageDialog)
					{
						System.Windows.Forms.Application.Idle -= idle;
						((Brivelin.CyGUI.Base.CyPageDialog)form).AcceptButton.PerformClick();
						return;
					}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				// As the toolbar's Print: the active view's map, here the viewport's.
				plan.ViewMap.Print();
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
			}

			Brivelin.CyCore.Tools.Tool tool = doc.ToolStack.Peek();
			doc.ToolStack.AbortAllTools();
			Assert.IsType<Brivelin.CyCore.Printing.ToolPrintArea>(tool);
			Assert.Same(planMap, tool.StartViewMap);
		}

		/// <summary>
		/// A new plan sheet of the document, shown and active. The test window holds none of the
		/// plug-in's category tools that the active viewport enables and disables.
		/// </summary>
		/// <summary>
		/// A 2D viewport of the top view placed on the plan sheet by a click at (60, 60).
		/// </summary>
		private static BPlanChild2D PlacedViewport(Document doc, IView plan, ViewMap2D topView)
		{
			ViewMapPlan planMap = (ViewMapPlan)plan.ViewMap;
			PlanChildPlaceTool place = new PlanChildPlaceTool(doc, plan.ActiveFoil, "Viewport", topView);
			doc.ToolStack.Push(place, true);
			place.OnMouseMove(plan, new MouseEventArgs(MouseButtons.None, 0, 60, 60, 0), planMap);
			place.OnMouseDown(plan, new MouseEventArgs(MouseButtons.Left, 1, 60, 60, 0), planMap);
			return planMap.ViewFoil.BaseObjectList.Cast<IBaseObject>().OfType<BPlanChild2D>().Single();
		}

		/// <summary>
		/// As the frame's corner starts it: the opposite corner fixed, the click at (x, y) the new one.
		/// </summary>
		private static void ResizeByCorner(Document doc, IView plan, BPlanChild2D child, Vector3 fixedCorner, int x, int y)
		{
			Type resizeType = typeof(PlanChildPlaceTool).Assembly.GetType("PlanTools.PlanChildResizeTool");
			Brivelin.CyCore.Tools.Tool resize = (Brivelin.CyCore.Tools.Tool)Activator.CreateInstance(resizeType, BindingFlags.Public | BindingFlags.Instance, null,
				new object[] { doc, child.Foil, "Resize", child, fixedCorner }, null);
			doc.ToolStack.Push(resize, true);
			resize.OnMouseMove(plan, new MouseEventArgs(MouseButtons.None, 0, x, y, 0), (ViewMapPlan)plan.ViewMap);
			resize.OnMouseDown(plan, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0), (ViewMapPlan)plan.ViewMap);
		}

		private static IView ActivePlanSheet(Document doc)
		{
			BasePropertiesCollList props = new BasePropertiesCollList(null, 2);
			props.Add(new ViewPlanProperties());
			props.Add(new ViewPlanSheetProperties());
			IView plan = global::Brivelin.PlugIns.PlanComposition.PlanComposition.CreatePlanView(doc, props);
			typeof(ViewMapPlan).GetField("ActivePlanChildChanged", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plan.ViewMap, null);
			((Form)plan).Activate();
			System.Windows.Forms.Application.DoEvents();
			return plan;
		}
	}
}
