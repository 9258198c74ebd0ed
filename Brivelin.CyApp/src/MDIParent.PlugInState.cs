using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.CyApp
{
	public partial class MDIParent
	{
		#region Member variables

		/// <summary>Plug-in categories (CategoryToolsData) by category ID.</summary>
		readonly Hashtable m_plugInCategories = new Hashtable();
		/// <summary>Plug-in menu entries added to the File, View, Settings, Output and Help menus, by key.</summary>
		StringObjectDictionary m_fileMenuEntries, m_viewMenuEntries, m_settingsMenuEntries, m_outputMenuEntries, m_helpMenuEntries;
		/// <summary>Images of the plug-in menu entries.</summary>
		ImageList m_plugInMenuImages;
		/// <summary>Modification categories with the tools of each.</summary>
		readonly ToolGroupPairList m_modificationCategories = new ToolGroupPairList();
		/// <summary>Plug-in menus of the plug-in menu bar.</summary>
		readonly MenuToolEntryList m_Menu = new MenuToolEntryList();
		/// <summary>Tools added to the application toolbars, by tool key.</summary>
		readonly NamedToolsDataPairList m_toolbarTools = new NamedToolsDataPairList();
		/// <summary>How tools shown for the current What tool.</summary>
		readonly ArrayList m_listInfoMeasure = new ArrayList();
		/// <summary>Tools of the current plug-in category shown on the What toolbar.</summary>
		readonly ArrayList m_shownCategoryTools = new ArrayList();
		/// <summary>Temporary How buttons (ButtonDescriptor) whose click handler runs after a click.</summary>
		readonly ArrayList m_temporaryHowButtons = new ArrayList();
		/// <summary>Form properties of the child windows kept while tabbed MDI is switched.</summary>
		readonly Hashtable m_childFormProps = new Hashtable();
		/// <summary>Custom views added by plug-ins.</summary>
		readonly List<CyBaseChild> m_CustomViews = new List<CyBaseChild>();
		/// <summary>True while the main window loads.</summary>
		bool m_loading;
		/// <summary>True once the first showing of the main window was handled.</summary>
		bool m_firstShowHandled;
		/// <summary>True while the toolbars are set visible from code.</summary>
		bool m_settingToolbarVisibility;
		/// <summary>File dropped onto the main window.</summary>
		string m_droppedFile;
		/// <summary>The guide type chosen last, handed on to the guide tools.</summary>
		string m_infoGuideUIType = "GuideLine";

		#endregion

		#region Initialization

		/// <summary>
		/// Hooks the main window's own handlers and sets up the container; called once after the
		/// window is created and before it runs.
		/// </summary>
		void InitializeFormComponent()
		{
			InitializeContainer();

			this.Load += new EventHandler(this.OnMdiParentLoaded);
			// The catalog lists only the file types known once the plug-ins are in (OnMdiParentLoaded).
			this.Load += delegate { InitCatalogDirectories(); };
			// The Grid, Snap, line width and guides buttons show the settings the program started with.
			this.Load += delegate { UpdateDrawingAidTools(); };
			this.MdiChildActivate += new EventHandler(this.OnMdiParentActivated);
			this.Layout += new LayoutEventHandler(this.OnMdiParentLayout);
			// Mono lays a shown form out without naming "Visible", which the first load (OnMdiParentLayout) waits for.
			this.Shown += delegate { PerformLayout(this, "Visible"); };
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnMdiParentClosing);
			this.Closed += new EventHandler(this.OnMdiParentClosed);
			this.DragEnter += new DragEventHandler(this.OnMdiParentDragEnter);
			this.DragDrop += new DragEventHandler(this.OnMdiParentDragDrop);

			this.MainToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnMenuToolClick);
			this.MainToolbarsManager.ToolValueChanged += new ToolEventHandler(this.OnViewToolClick);
			this.MainToolbarsManager.BeforeToolbarListDropdown += new BeforeToolbarListDropdownEventHandler(this.OnMenuDropdown);

			Application.DocManager.DocumentLoaded += new DocumentEventHandler(this.OnDocManagerDocumentAdded);
			Application.DocManager.ActiveDocumentChanged += new DocumentEventHandler(this.OnDocManagerDocActivated);

			LaunchPipeThread();
		}

		/// <summary>
		/// Sets up what the designer can't: icon and caption, status panels and tabbed MDI (the
		/// catalog folders follow the load, see InitializeFormComponent).
		/// </summary>
		void InitializeExtComponent()
		{
			InitializeResources();
			InitStatusPanels();
			InitTabbedMdi();
		}

		void InitializeMenuItems()
		{
			InitializeLanguagesMenu();
		}

		/// <summary>
		/// Collects the measuring tools of the How toolbar by their key.
		/// </summary>
		void BuildMeasuringToolsByToolKey()
		{
			m_objMeasuringToolsByToolKey = new StringObjectDictionary();
			foreach (ToolBase tool in m_objHowToolbar.Tools)
			{
				if (tool.Key.StartsWith("Measuring"))
					m_objMeasuringToolsByToolKey.Add(tool.Key, tool);
			}
		}

		void CreateCoreToolsComboBoxesList()
		{
			UpdateDocumentUI();
		}

		void CreateToolsMenus1ComboBoxList()
		{
			FillViewToolbarsMenuEntry();
		}

		void InitializeWhatOutputTools()
		{
			UpdateWhatOutputSecViewTool();
		}

		void UpdateAnalysisParametersToolbarToolsDependOnLeftMenuItemsState()
		{
			UpdateModificationHowButtons(false);
		}

		#endregion

		#region Toolbar state

		/// <summary>
		/// Turns all toolbar events off and hands back whether they were on, for DisableEvents(bool).
		/// </summary>
		bool DisableEvents()
		{
			bool enabled = MainToolbarsManager.EventManager.AllEventsEnabled;
			MainToolbarsManager.EventManager.AllEventsEnabled = false;
			return enabled;
		}

		void DisableEvents(bool enabled)
		{
			MainToolbarsManager.EventManager.AllEventsEnabled = enabled;
		}

		/// <summary>
		/// Stops further tool clicks while a click is handled and hands back whether they were on,
		/// for RestoreToolClickEvents.
		/// </summary>
		bool DisableToolClickEvents()
		{
			bool enabled = MainToolbarsManager.EventManager.IsEnabled(ToolbarEventIds.ToolClick);
			MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
			return enabled;
		}

		void RestoreToolClickEvents(bool enabled)
		{
			MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, enabled);
		}

		void ClearWhatViewPropsState()
		{
			RestoreToolbarVisibilities();
		}

		/// <summary>
		/// A straight section can be drawn in a 2D view only.
		/// </summary>
		void UpdateWhatOutputSecViewTool()
		{
			ToolBase sectionTool = m_objHowToolbar.Tools["SectionViewHow1"];
			sectionTool.SharedProps.Enabled = ActiveMdiChild is View2D;
		}

		void UpdateModificationHowButtons()
		{
			UpdateModificationHowButtons(true);
		}

		void SetPreferencesState()
		{
			UpdateModificationHowButtons(false);
		}

		void UpdateEditTools()
		{
			Document doc = Application.ActiveDocument;
			bool selected = doc != null && doc.HasSelectedObjects;
			foreach (string key in new string[] { "Cut", "Copy", "Delete" })
				MainToolbarsManager.Tools[key].SharedProps.Enabled = selected;
		}

		/// <summary>
		/// The status panels and the document related plug-in menu entries follow whether a
		/// document is open.
		/// </summary>
		void UpdateStatusArea(bool docAvailable)
		{
			if (docAvailable == false)
			{
				StatusText = string.Empty;
				StatusCoord = string.Empty;
			}
			EnablePlugInMenuEntries(docAvailable);
		}

		void UpdateCommonSettings()
		{
			UpdateDrawingAidTools();
			foreach (Form child in MdiChildren)
				child.Invalidate(true);
		}

		#endregion

		#region Plug-in tools

		/// <summary>
		/// Places the sub and how tools of a plug-in tool on the How toolbar, hidden until their
		/// tool is chosen.
		/// </summary>
		void AddPlugInSubTools(ImageList imageList, ToolsData toolData)
		{
			bool newGroup = true;
			foreach (ToolsData subToolData in toolData.SubOrHowTools)
			{
				AddPlugInSubTools(imageList, subToolData, newGroup);
				newGroup = false;
			}
		}

		void AddPlugInSubTools(ImageList imageList, ToolsData toolData, bool newGroup)
		{
			ToolBase tool;
			if (toolData.ToolType == ToolsData.TypeOfTool.StateButton)
				tool = new StateButtonTool(toolData.ToolID.ToString());
			else if (toolData.ToolType == ToolsData.TypeOfTool.Button)
				tool = new ButtonTool(toolData.ToolID.ToString());
			else
				tool = new PopupMenuTool(toolData.ToolID.ToString());

			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			if (toolData.ToolImageIndex >= 0 && toolData.ToolImageIndex < imageList.Images.Count)
				appearance.Image = imageList.Images[toolData.ToolImageIndex];
			tool.SharedProps.AppearancesSmall.Appearance = appearance;
			tool.SharedProps.Caption = toolData.ToolName;
			tool.SharedProps.ToolTipText = toolData.ToolTipText;
			tool.SharedProps.CustomizerCaption = toolData.ToolName;

			if (MainToolbarsManager.Tools.Exists(tool.Key) == false)
				MainToolbarsManager.Tools.Add(tool);
			ToolBase instance = m_objHowToolbar.Tools.AddTool(tool.Key);
			instance.InstanceProps.Visible = DefaultableBoolean.False;
			instance.InstanceProps.IsFirstInGroup = newGroup || toolData.FirstInGroup;

			if (toolData.SubOrHowTools != null)
				AddPlugInSubTools(imageList, toolData);
		}

		/// <summary>
		/// A category chosen from code runs like a click on it.
		/// </summary>
		void ToolClickandUpdateComboTool(ToolBase tool, MouseButtons button)
		{
			RoutePlugInToolClick(tool, button);
		}

		/// <summary>
		/// Hands a menu or toolbar click on to the key switch of ToolMouseUp.
		/// </summary>
		void HandleSimpleButtons(ToolBase tool, MouseButtons button)
		{
			ToolMouseUp(tool, button);
		}

		/// <summary>
		/// Plug-in menu entries, toolbar menus, plug-in menus, modification tools and tools added to
		/// the application toolbars, in that order.
		/// </summary>
		bool HandleClickChecks(ToolBase tool, MouseButtons button)
		{
			return CheckModificationToolbarClick(tool, button) || CheckToolbarMenuClick(tool) ||
				CheckMenuClick(tool) || CheckPlugInMenuClick(tool) || CheckToolClick(tool, button);
		}

		/// <summary>
		/// The state buttons of the language menu.
		/// </summary>
		bool HandleLanguageClick(StateButtonTool tool)
		{
			return tool != null && CheckLanguageClick(tool);
		}

		/// <summary>
		/// Entries of the recently used files open their document.
		/// </summary>
		bool HandleRecentFileClick(ToolBase tool)
		{
			ListTool mruList = tool as ListTool;
			if (mruList == null || mruList.SelectedItem == null)
				return false;
			Application.DocManager.OpenDocument(mruList.SelectedItem.Key);
			return true;
		}

		/// <summary>
		/// Plug-in categories and tools, keyed by their GUID, go to the plug-in tool router.
		/// </summary>
		bool HandlePlugInToolKeyClick(ToolBase tool, MouseButtons button)
		{
			Guid toolId;
			if (Guid.TryParse(tool.Key, out toolId) == false)
				return false;
			RoutePlugInToolClick(tool, button);
			return true;
		}

		/// <summary>
		/// Temporary How buttons of the running tool.
		/// </summary>
		bool IsTemporaryHowButton(ToolBase tool)
		{
			foreach (object buttonDescription in m_temporaryHowButtons)
			{
				Brivelin.CyGUI.ButtonDescriptor bd = buttonDescription as Brivelin.CyGUI.ButtonDescriptor;
				if (bd != null && bd.ButtonGuid.ToString() == tool.Key)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The toolbar entries of the View Toolbars menu.
		/// </summary>
		bool HandleToolbarsMenuClick(ToolBase tool)
		{
			return tool.Key.StartsWith("ToolbarMenu") && CheckToolbarMenuClick(tool);
		}

		void LogUnhandledTool(ToolBase tool, MouseButtons button)
		{
			Logging.Log(this, "ToolMouseUp", "No handler for the tool " + tool.Key, LoggingType.Warning);
		}

		void StartSelectHow1()
		{
			AbortAllToolStates();
		}

		/// <summary>
		/// Plug-in tools whose documents were loaded get their tool states set up again.
		/// </summary>
		void PlugInTool_OnDocumentLoaded(DocumentEventArgs e)
		{
			UpdateUI();
		}

		/// <summary>
		/// A written document goes to the top of the recent files.
		/// </summary>
		void PlugInTool_OnDocumentWritten(DocumentEventArgs e)
		{
			OnDocumentAdded(e.Document);
		}

		#endregion
	}
}
