using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;

using Brivelin.CyDocMan;

namespace Brivelin.CyApp
{
	public partial class MDIParent
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// The main window: the toolbars manager with the menu bar and the toolbars the constructor
		/// looks up by key, the status bar, the tabbed MDI manager and the dock manager with the
		/// project tree and the catalog. Plug-ins add their tools to these toolbars at start.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MainToolbarsManager = new UltraToolbarsManager(this.components);
			this.MainStatusBar = new UltraStatusBar();
			this.MainTabbedMdiManager = new UltraTabbedMdiManager(this.components);
			this.MainDockManager = new UltraDockManager(this.components);
			this.imlToolbarImages = new ImageList(this.components);
			this.imlListView = new ImageList(this.components);
			this.catalog1 = new Brivelin.CyCatalog.Catalog();
			this.documentViewer1 = new DocumentViewer();
			this.listView1 = new ListView();
			this.groupBox1 = new UltraGroupBox();
			this.listBox1 = new ListBox();
			this.textBox1 = new TextBox();
			this.groupBox2 = new UltraGroupBox();
			this.listBox2 = new ListBox();
			this.textBox2 = new TextBox();

			this.MainToolbarsManager.BeginInit();
			this.SuspendLayout();

			// Undo and redo drop-down lists
			InitializeHistoryList(this.groupBox1, this.listBox1, this.textBox1, "groupBox1");
			this.listBox1.Click += new EventHandler(this.OnUndoClick);
			this.listBox1.MouseUp += new MouseEventHandler(this.OnUndoItemClick);
			this.listBox1.MouseMove += new MouseEventHandler(this.OnUndoMouseEnter);
			InitializeHistoryList(this.groupBox2, this.listBox2, this.textBox2, "groupBox2");
			this.listBox2.Click += new EventHandler(this.OnRedoClick);
			this.listBox2.MouseUp += new MouseEventHandler(this.OnRedoItemClick);
			this.listBox2.MouseMove += new MouseEventHandler(this.OnRedoMouseEnter);

			// Tools
			ToolBase[] tools = new ToolBase[]
			{
				Popup("FileMenu", "&File"), Popup("FileImport", "&Import"), Popup("EditMenu", "&Edit"),
				Popup("ViewMenu", "&View"), Popup("ZoomMenu", "&Zoom"), Popup("ViewToolbars", "&Toolbars"),
				Popup("Settings", "&Settings"), Popup("Language", "&Language"), Popup("OutputMenu", "&Output"),
				Popup("Reports", "&Reports"), Popup("Lists", "&Lists"), Popup("Roombook", "&Room book"),
				Popup("2DFormats", "&2D formats"), Popup("3DOutput", "&3D output"), Popup("BatchOutput", "&Batch output"),
				Popup("CNC", "&CNC"), Popup("WindowMenu", "&Window"), Popup("HelpMenu", "&Help"),
				Popup("PlugInHelp", "&Plug-in information"),
				Button("New", "&New", Shortcut.CtrlN), Button("Open", "&Open...", Shortcut.CtrlO),
				Button("Close", "&Close"), Button("Save", "&Save", Shortcut.CtrlS), Button("SaveAs", "Save &as..."),
				Button("SaveAll", "Save a&ll"), Button("DocumentProperties", "&Document properties..."),
				Button("Print", "&Print...", Shortcut.CtrlP), Button("PrinterSetup", "Printer set&up..."),
				new ListTool("MRUFiles") { MaxItemsToDisplay = 10 }, Button("Licensing", "L&icensing..."), Button("Exit", "E&xit"),
				Container("Undo", "&Undo", Shortcut.CtrlZ, this.groupBox1), Container("Redo", "&Redo", Shortcut.CtrlY, this.groupBox2),
				Button("Cut", "Cu&t", Shortcut.CtrlX), Button("Copy", "&Copy", Shortcut.CtrlC),
				Button("Paste", "&Paste", Shortcut.CtrlV), Button("Delete", "&Delete", Shortcut.Del),
				Button("ZoomRect", "Zoom &window"), Button("ZoomIn", "Zoom &in"), Button("ZoomOut", "Zoom &out"),
				Button("ZoomAll", "Zoom &all"), Button("RefreshView", "&Refresh"),
				State("StatusBar", "&Status bar", true), State("ToolTips", "&Tool tips", true),
				Button("ShowAllToolbars", "Show all toolbars"), Button("HideAllToolbars", "Hide all toolbars"),
				Button("CommonSettings", "&Common settings..."), Button("AppSettings", "&Program settings..."),
				Button("VisuSettings", "&3D settings..."), Button("Customize", "C&ustomize..."),
				State("Grid", "Grid", false), State("Snap", "Snap", false),
				State("ShowLineWidth", "Line width", false), State("ShowGuides", "Guides", false),
				Button("New2DView", "New &2D view"), Button("New3DView", "New &3D view"),
				State("NewSectionView", "New &section view", false), Button("FullscreenWalkthrough", "&Full screen walkthrough"),
				State("TabbedMDI", "&Tabbed windows", true), Button("MDILayoutCascade", "&Cascade"),
				Button("MDILayoutHorizontalTile", "Tile &horizontally"), Button("MDILayoutVerticalTile", "Tile &vertically"),
				Button("MDILayoutArrangeIcons", "&Arrange icons"), Popup("MDIWindowList", "&Windows"),
				Button("HelpContent", "&Contents"), Button("HelpIndex", "&Index"), Button("HelpFind", "&Search"),
				Button("TrainingVideos", "Training &videos"), Button("HelpInfo", "&About..."),
				State("Select", "Select", true), Popup("Tools", "Tools"), State("Measuring", "Measuring", false),
				Popup("Guides", "Guides"), Popup("Measurement", "Dimensions"), Popup("Text", "Text"),
				State("SelectHow1", "Select objects", false), State("SectionViewHow1", "Straight section", false),
				State("MeasuringDistance", "Distance", false), State("MeasuringLinePoint", "Line to point", false),
				State("MeasuringDistancePolygon", "Polygon length", false), State("MeasuringAngle", "Angle", false),
				State("GuideLine", "Guide line", true), State("GuideRect", "Guide rectangle", false),
				State("GuideCircle", "Guide circle", false), State("GuideEllipse", "Guide ellipse", false),
				State("GuideLine3D", "3D guide line", false), State("GuideRange", "Guide range", false),
				State("GuideHow1", "Vertical", true), State("GuideHow2", "Horizontal", false),
				State("GuideHow3", "Two points", false), State("GuideHow4", "Perpendicular", false),
				State("GuideHow5", "Angle", false), State("GuideHow6", "Parallel", false),
				State("GuideHow7", "Centre line", false), State("GuideHow8", "Parallel at distance", false),
				State("GuideCircleHow1", "Circle by two points of the diameter", true), State("GuideCircleHow2", "Circle by centre and radius", false),
				State("GuideCircleHow3", "Circle by two corners", false), State("GuideCircleHow4", "Circle by three points", false),
				State("GuideCircleHow5", "Arc by three points", false), State("GuideCircleHow6", "Arc by centre, start and end", false),
				State("GuideEllipseHow1", "Ellipse by centre and corner", true), State("GuideEllipseHow2", "Ellipse by two corners", false),
				State("GuideEllipseHow3", "Ellipse arc by centre, start and end", false),
				State("Guide3DHow1", "Along X", true), State("Guide3DHow2", "Along Y", false), State("Guide3DHow3", "Along Z", false),
				State("Guide3DHow4", "Two points", false), State("Guide3DHow5", "Two points, endless", false),
				State("Guide3DHow6", "Along an edge", false), State("Guide3DHow7", "Parallel to an edge", false),
				State("Guide3DHow8", "Parallel to an edge at distance", false), State("Guide3DHow9", "Two points in a plane", false),
				State("Guide3DHow10", "Normal to a line", false), State("Guide3DHow11", "Normal to a plane", false),
				State("Guide3DHow12", "Horizontal in a plane", false),
				State("SingleMeasurement", "Single dimension", true), State("MultiMeasurement", "Chained dimension", false),
				State("CumulativeMeasurement", "Cumulative dimension", false), State("AngleMeasurement", "Angle dimension", false),
				State("AngleMeasurementHow1", "Angle from three points", false),
				State("MeasurementHeight1", "Height dimension", false), State("MeasurementHeight2", "Level mark", false),
				State("SingleMeasurementHow1", "In the plan", true), State("SingleMeasurementHow2", "In space", false),
				State("SingleMeasurementHow3", "Along edges", false), State("MultiMeasurementHow1", "In the plan", true),
				State("MultiMeasurementHow2", "In space", false), State("MultiMeasurementHow3", "Chained in space", false),
				State("CumulativeMeasurementHow1", "In the plan", true), State("CumulativeMeasurementHow2", "In space", false),
				State("MeasurementHeight1How1", "Height dimension", false), State("MeasurementHeight2How1", "Level mark", false),
				State("TextTool", "Text", true), State("TextLabelTool", "Label", false),
				State("TextHow1", "Text at point", false), State("TextLabelHowLine", "Label with line", false),
				Popup("ModificationCategories", "Modifications"),
				Popup("DisplayMode", "Display mode"), State("DispWire", "Wire frame", false),
				State("DispHiddenLine", "Hidden lines", false), State("DispInklined", "Inked", false),
				State("DispGTex", "Shaded", true), State("DispFullFeatured", "Presentation", false),
				State("ViewOrtho", "Parallel projection", false), State("InternalLights", "Interior lights", false),
				Popup("BackgroundMode", "Background"), State("BackColor", "Colour", true),
				State("BackGradient", "Gradient", false), State("BackPic", "Picture", false),
				State("BackPicTile", "Picture tiled", false), State("BackPicCenter", "Picture centred", false),
				State("BackPicEnvironment", "Environment", false), new ComboBoxTool("ViewPointCombo"),
				Button("AddViewpointButton", "Add viewpoint"), Button("SetPointOfView", "Set point of view"),
				Button("Raytrace", "Raytrace"), Button("RaytraceSection", "Raytrace region"),
				State("WalkthroughMode", "Walkthrough", false), Button("SavePicture", "Save picture..."),
				Button("ShadowSim", "Shadow simulation..."), Button("ReplaceMaterial", "Replace material"),
				Button("ReplaceTexture", "Replace texture"), Button("EditMaterial", "Edit material"),
			};
			this.MainToolbarsManager.Tools.AddRange(tools);
			this.MainToolbarsManager.Tools["ViewPointCombo"].SharedProps.ToolTipText = "Viewpoints";
			this.MainToolbarsManager.Tools["FileImport"].SharedProps.Enabled = false;
			this.MainToolbarsManager.Tools["Reports"].SharedProps.Enabled = false;

			// Menus
			AddTools("FileMenu", "New", "Open", "Close", "|Save", "SaveAs", "SaveAll", "|FileImport", "|DocumentProperties",
				"|Print", "PrinterSetup", "|MRUFiles", "|Licensing", "|Exit");
			AddTools("EditMenu", "Undo", "Redo", "|Cut", "Copy", "Paste", "|Delete");
			AddTools("ZoomMenu", "ZoomRect", "ZoomIn", "ZoomOut", "ZoomAll");
			AddTools("ViewToolbars", "ShowAllToolbars", "HideAllToolbars");
			AddTools("ViewMenu", "ZoomMenu", "RefreshView", "|ViewToolbars", "StatusBar", "ToolTips");
			AddTools("Settings", "CommonSettings", "AppSettings", "VisuSettings", "|Grid", "Snap", "ShowLineWidth",
				"ShowGuides", "|Language", "Customize");
			AddTools("Reports", "Lists", "Roombook");
			AddTools("OutputMenu", "Reports", "2DFormats", "3DOutput", "BatchOutput", "CNC");
			AddTools("WindowMenu", "New2DView", "New3DView", "NewSectionView", "FullscreenWalkthrough", "|TabbedMDI",
				"MDILayoutCascade", "MDILayoutHorizontalTile", "MDILayoutVerticalTile", "MDILayoutArrangeIcons", "|MDIWindowList");
			AddTools("HelpMenu", "HelpContent", "HelpIndex", "HelpFind", "TrainingVideos", "|PlugInHelp", "|HelpInfo");
			// One display mode and one background at a time (set before the menus take their copies of the tools).
			OptionSet("DisplayMode", "DispWire", "DispHiddenLine", "DispInklined", "DispGTex", "DispFullFeatured");
			OptionSet("BackgroundMode", "BackColor", "BackGradient", "BackPic", "BackPicTile", "BackPicCenter", "BackPicEnvironment");
			AddTools("DisplayMode", "DispWire", "DispHiddenLine", "DispInklined", "DispGTex", "DispFullFeatured");
			AddTools("BackgroundMode", "BackColor", "BackGradient", "BackPic", "BackPicTile", "BackPicCenter", "BackPicEnvironment");
			// "Text" starts its ticked entry when its button is pressed; its arrow picks the entry.
			AddTools("Text", "TextTool", "TextLabelTool");
			((PopupMenuTool)this.MainToolbarsManager.Tools["Text"]).DropDownArrowStyle = DropDownArrowStyle.Segmented;
			// "Guides" and "Measurement" the same way; the How tools of each entry are picked one at a time.
			AddTools("Guides", "GuideLine", "GuideRange", "GuideRect", "GuideCircle", "GuideEllipse", "GuideLine3D");
			((PopupMenuTool)this.MainToolbarsManager.Tools["Guides"]).DropDownArrowStyle = DropDownArrowStyle.Segmented;
			AddTools("Measurement", "SingleMeasurement", "MultiMeasurement", "CumulativeMeasurement", "AngleMeasurement",
				"MeasurementHeight1", "MeasurementHeight2");
			((PopupMenuTool)this.MainToolbarsManager.Tools["Measurement"]).DropDownArrowStyle = DropDownArrowStyle.Segmented;
			OptionSet("Text", "TextTool", "TextLabelTool");
			OptionSet("Guides", "GuideLine", "GuideRange", "GuideRect", "GuideCircle", "GuideEllipse", "GuideLine3D");
			OptionSet("GuideHow", "GuideHow1", "GuideHow2", "GuideHow3", "GuideHow4", "GuideHow5", "GuideHow6", "GuideHow7", "GuideHow8");
			OptionSet("GuideCircleHow", "GuideCircleHow1", "GuideCircleHow2", "GuideCircleHow3", "GuideCircleHow4", "GuideCircleHow5", "GuideCircleHow6");
			OptionSet("GuideEllipseHow", "GuideEllipseHow1", "GuideEllipseHow2", "GuideEllipseHow3");
			OptionSet("Guide3DHow", "Guide3DHow1", "Guide3DHow2", "Guide3DHow3", "Guide3DHow4", "Guide3DHow5", "Guide3DHow6", "Guide3DHow7",
				"Guide3DHow8", "Guide3DHow9", "Guide3DHow10", "Guide3DHow11", "Guide3DHow12");
			OptionSet("Measurement", "SingleMeasurement", "MultiMeasurement", "CumulativeMeasurement", "AngleMeasurement",
				"MeasurementHeight1", "MeasurementHeight2");
			OptionSet("SingleMeasurementHow", "SingleMeasurementHow1", "SingleMeasurementHow2", "SingleMeasurementHow3");
			OptionSet("MultiMeasurementHow", "MultiMeasurementHow1", "MultiMeasurementHow2", "MultiMeasurementHow3");
			OptionSet("CumulativeMeasurementHow", "CumulativeMeasurementHow1", "CumulativeMeasurementHow2");

			// Toolbars: the keys are the ones the constructor and the click handlers look for.
			UltraToolbar mainMenubar = AddToolbar("MainMenubar", "Menu", DockedPosition.Top,
				"FileMenu", "EditMenu", "ViewMenu", "Settings", "OutputMenu", "WindowMenu", "HelpMenu");
			mainMenubar.IsMainMenuBar = true;
			AddToolbar("Standard", "Standard", DockedPosition.Top, "New", "Open", "Save", "|Print", "|Cut", "Copy", "Paste",
				"Delete", "|Undo", "Redo", "|Grid", "Snap", "ShowLineWidth", "ShowGuides", "|ZoomRect", "ZoomIn",
				"ZoomOut", "ZoomAll", "RefreshView");
			AddToolbar("Window", "Window", DockedPosition.Top, "New2DView", "New3DView", "NewSectionView", "FullscreenWalkthrough");
			AddToolbar("View3D", "3D view", DockedPosition.Top, "DisplayMode", "ViewOrtho", "InternalLights", "BackgroundMode",
				"ViewPointCombo", "AddViewpointButton", "SetPointOfView", "|Raytrace", "RaytraceSection", "WalkthroughMode",
				"SavePicture", "ShadowSim", "|ReplaceMaterial", "ReplaceTexture", "EditMaterial");
			AddToolbar("PlugInMenubar", "Plug-in menus", DockedPosition.Top);
			AddToolbar("What", "What", DockedPosition.Left, "Select", "Tools", "|Measuring", "Guides", "Measurement", "Text");
			UltraToolbar how = AddToolbar("How", "How", DockedPosition.Left, "SelectHow1", "SectionViewHow1",
				"MeasuringDistance", "MeasuringLinePoint", "MeasuringDistancePolygon", "MeasuringAngle", "|GuideLine",
				"GuideRect", "GuideCircle", "GuideEllipse", "GuideLine3D", "GuideRange", "GuideHow1", "GuideHow2", "GuideHow3",
				"GuideHow4", "GuideHow5", "GuideHow6", "GuideHow7", "GuideHow8", "GuideCircleHow1", "GuideCircleHow2",
				"GuideCircleHow3", "GuideCircleHow4", "GuideCircleHow5", "GuideCircleHow6", "GuideEllipseHow1", "GuideEllipseHow2",
				"GuideEllipseHow3", "Guide3DHow1", "Guide3DHow2", "Guide3DHow3", "Guide3DHow4", "Guide3DHow5", "Guide3DHow6",
				"Guide3DHow7", "Guide3DHow8", "Guide3DHow9", "Guide3DHow10", "Guide3DHow11", "Guide3DHow12",
				"|SingleMeasurement", "MultiMeasurement",
				"CumulativeMeasurement", "AngleMeasurement", "AngleMeasurementHow1", "MeasurementHeight1", "MeasurementHeight2",
				"SingleMeasurementHow1", "SingleMeasurementHow2", "SingleMeasurementHow3", "MultiMeasurementHow1",
				"MultiMeasurementHow2", "MultiMeasurementHow3", "CumulativeMeasurementHow1", "CumulativeMeasurementHow2",
				"MeasurementHeight1How1", "MeasurementHeight2How1",
				"|TextTool", "TextLabelTool", "TextHow1", "TextLabelHowLine");
			// With the select tool the How toolbar offers what can be done with the selection;
			// UpdateModificationHowButtons shows the tools the selected objects allow.
			this.MainToolbarsManager.Tools.AddRange(new ToolBase[] {
				Button("MoveSelection", "Move"), Button("MoveSelectionPoint", "Move by point"),
				Button("CopySelectionPoint", "Copy by point"), Button("MultiCopySelection", "Multiple copy"),
				Button("RotateSelectionViewPlane", "Rotate"), Button("RotateSelectionPointViewPlane", "Rotate about point"),
				Button("RotateSelectionXAxis", "Rotate about X"), Button("RotateSelectionXPointAxis", "Rotate about X at point"),
				Button("RotateSelectionYAxis", "Rotate about Y"), Button("RotateSelectionYPointAxis", "Rotate about Y at point"),
				Button("RotateSelectionZAxis", "Rotate about Z"), Button("RotateSelectionZPointAxis", "Rotate about Z at point"),
				Button("DrawingPriorityMax", "To the front"), Button("DrawingPriorityUp", "Forward"),
				Button("DrawingPriorityDown", "Backward"), Button("DrawingPriorityMin", "To the back"),
				Button("GroupObjects", "Group"), Button("UngroupObjects", "Ungroup"), Button("AssignProperties", "Assign properties"),
			});
			AddToolInstances(how.Tools, new string[] { "|MoveSelection", "MoveSelectionPoint", "CopySelectionPoint",
				"MultiCopySelection", "|RotateSelectionViewPlane", "RotateSelectionPointViewPlane", "RotateSelectionXAxis",
				"RotateSelectionXPointAxis", "RotateSelectionYAxis", "RotateSelectionYPointAxis", "RotateSelectionZAxis",
				"RotateSelectionZPointAxis", "|DrawingPriorityMax", "DrawingPriorityUp", "DrawingPriorityDown",
				"DrawingPriorityMin", "|GroupObjects", "UngroupObjects", "|AssignProperties" });
			// The How toolbar shows only the tools of the chosen What tool.
			foreach (ToolBase howTool in how.Tools)
				howTool.InstanceProps.Visible = DefaultableBoolean.False;
			AddToolbar("PlugIn", "Plug-ins", DockedPosition.Left);
			AddToolbar("Modification", "Modification", DockedPosition.Right, "ModificationCategories");

			this.MainToolbarsManager.DockWithinContainer = this;
			this.MainToolbarsManager.ImageListSmall = this.imlToolbarImages;
			this.MainToolbarsManager.ShowFullMenusDelay = 500;

			// Status bar
			this.MainStatusBar.Name = "MainStatusBar";
			this.MainStatusBar.Dock = DockStyle.Bottom;

			// Tabbed MDI
			this.MainTabbedMdiManager.MdiParent = this;

			// Project tree and catalog, docked on the right
			this.documentViewer1.Name = "documentViewer1";
			this.documentViewer1.Dock = DockStyle.Fill;
			this.documentViewer1.Text = "Project";
			this.catalog1.Name = "catalog1";
			this.catalog1.Dock = DockStyle.Fill;
			this.catalog1.Text = "Catalog";
			this.MainDockManager.HostControl = this;
			DockAreaPane dockArea = this.MainDockManager.DockControls(new Control[] { this.documentViewer1, this.catalog1 },
				DockedLocation.DockedRight, ChildPaneStyle.TabGroup);
			dockArea.Key = "ProjectArea";

			// MDIParent
			this.AllowDrop = true;
			this.ClientSize = new Size(1024, 740);
			this.Controls.Add(this.MainStatusBar);
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.Name = "MDIParent";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.WindowState = FormWindowState.Maximized;
			this.MainToolbarsManager.EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Designer helpers

		static void InitializeHistoryList(UltraGroupBox groupBox, ListBox listBox, TextBox textBox, string name)
		{
			groupBox.Name = name;
			groupBox.Size = new Size(180, 200);
			listBox.Dock = DockStyle.Fill;
			listBox.SelectionMode = SelectionMode.MultiSimple;
			textBox.Dock = DockStyle.Bottom;
			textBox.ReadOnly = true;
			groupBox.Controls.Add(listBox);
			groupBox.Controls.Add(textBox);
		}

		static ToolBase Popup(string key, string caption)
		{
			PopupMenuTool tool = new PopupMenuTool(key);
			tool.SharedProps.Caption = caption;
			return tool;
		}

		static ToolBase Button(string key, string caption)
		{
			return Button(key, caption, Shortcut.None);
		}

		static ToolBase Button(string key, string caption, Shortcut shortcut)
		{
			ButtonTool tool = new ButtonTool(key);
			tool.SharedProps.Caption = caption;
			tool.SharedProps.Shortcut = shortcut;
			return tool;
		}

		static ToolBase State(string key, string caption, bool isChecked)
		{
			StateButtonTool tool = new StateButtonTool(key);
			tool.SharedProps.Caption = caption;
			tool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool.Checked = isChecked;
			return tool;
		}

		/// <summary>A button whose drop-down shows the control; its key names both (e.g. "Undo" and "undo").</summary>
		static ToolBase Container(string key, string caption, Shortcut shortcut, Control control)
		{
			PopupControlContainerTool tool = new PopupControlContainerTool(key);
			tool.SharedProps.Caption = caption;
			tool.SharedProps.Shortcut = shortcut;
			tool.Control = control;
			return tool;
		}

		/// <summary>
		/// Adds the tools to a popup menu by key; a key starting with '|' begins a new group.
		/// </summary>
		void AddTools(string menuKey, params string[] keys)
		{
			PopupMenuTool menu = (PopupMenuTool)this.MainToolbarsManager.Tools[menuKey];
			AddToolInstances(menu.Tools, keys);
		}

		/// <summary>Puts the state buttons in one option set: one of them stays ticked.</summary>
		void OptionSet(string setKey, params string[] keys)
		{
			this.MainToolbarsManager.OptionSets.Add(setKey).AllowAllUp = false;
			foreach (string key in keys)
				((StateButtonTool)this.MainToolbarsManager.Tools[key]).OptionSetKey = setKey;
		}

		UltraToolbar AddToolbar(string key, string text, DockedPosition position, params string[] keys)
		{
			UltraToolbar toolbar = new UltraToolbar(key);
			toolbar.Text = text;
			toolbar.DockedPosition = position;
			this.MainToolbarsManager.Toolbars.Add(toolbar);
			AddToolInstances(toolbar.Tools, keys);
			return toolbar;
		}

		static void AddToolInstances(ToolsCollection tools, string[] keys)
		{
			foreach (string key in keys)
			{
				ToolBase instance = tools.AddTool(key.Trim('|'));
				instance.InstanceProps.IsFirstInGroup = key.StartsWith("|");
			}
		}

		#endregion
	}
}
