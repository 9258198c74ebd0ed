/*
 * Adds plug-in tools, temporary How buttons and plug-in menu entries to the Infragistics toolbars
 * and menus of the main form. It also shows or hides modification tools according to the active
 * document's selection. Methods that change several tools wrap their work in BeginToolbarUpdate
 * and EndToolbarUpdate inside try/finally, so the earlier update state comes back even on early
 * return or exception. Each new tool is first registered in MainToolbarsManager.Tools under its
 * key, usually a Guid string. A toolbar or popup menu then gets an instance that refers to that
 * key. Plug-in images are copied into a form-owned image list, and the tool or menu entry keeps
 * the index returned by that list.
 */
namespace Brivelin.CyApp
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using Infragistics.Win.UltraWinToolbars;
	using Appearance = Infragistics.Win.Appearance;
	using DefaultableBoolean = Infragistics.Win.DefaultableBoolean;

	using Brivelin.CyCore;
	using Brivelin.CyCore.Collections;
	using Brivelin.CyCore.PlugIn;
	using AEC = Brivelin.CyAEC;
	using CyGUI = Brivelin.CyGUI;
	using CyUtil = Brivelin.PrilaZo;
	using Brivelin.PrilaZo;
	using Catalog = Brivelin.CyCatalog.Catalog;

	using Infragistics.Win.Misc;

	using CyVisu = Brivelin.CyVisu;

	

	#region generic classes
	public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
	{
		#region Methods

		/// <summary>
		/// The tool's image and those of up to two levels of sub-tools are copied into the
		/// category's image list, and each ToolImageIndex is rewritten to point into that list
		/// rather than into toolImages. An empty parentToolID makes a top-level category tool;
		/// otherwise the tool is attached below an existing parent.
		/// </summary>
		public void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData)
		{
			// This returns before BeginToolbarUpdate is called, so there is no update state to
			// restore.
			if (toolImages == null || toolData == null)
			{
				return;
			}

			// The initial true is what the finally block passes on if BeginToolbarUpdate itself
			// throws.
			bool updateMenusAndToolbarsFlag = true;
			try
			{
				// BeginToolbarUpdate() returns the current update state, which is restored in the finally block.
				// Nested calls therefore put back what the caller had set instead of forcing
				// updates on.
				updateMenusAndToolbarsFlag = this.BeginToolbarUpdate();

				// A null result, meaning the entry is not a CategoryToolsData, ends the method
				// without touching any toolbar.
				CategoryToolsData categoryToolsData = this.m_plugInCategories[categoryID] as CategoryToolsData;
				if (categoryToolsData == null)
				{
					return;
				}

				// Change tool and sub,how tool image indices
				toolData.ToolImageIndex = categoryToolsData.CategoryAndToolsImageList.Images.Add(toolImages.Images[toolData.ToolImageIndex], toolImages.TransparentColor);
				// Example: if the category list already holds 10 images and
				// toolData.ToolImageIndex is 3, image 3 of toolImages is appended at index 10, and
				// ToolImageIndex becomes 10. Tools nested deeper than the sub-sub level keep their
				// old indices.
				if (toolData.SubOrHowTools != null)
				{
					foreach (ToolsData subTool in toolData.SubOrHowTools)
					{
						subTool.ToolImageIndex = categoryToolsData.CategoryAndToolsImageList.Images.Add(toolImages.Images[subTool.ToolImageIndex], toolImages.TransparentColor);

						if (subTool.SubOrHowTools != null)
						{
							foreach (ToolsData subSubTool in subTool.SubOrHowTools)
							{
								subSubTool.ToolImageIndex = categoryToolsData.CategoryAndToolsImageList.Images.Add(toolImages.Images[subSubTool.ToolImageIndex], toolImages.TransparentColor);
							}
						}
					}
				}
				
				// Top-level case: the tool joins the category list and AddPlugInTool builds its
				// UI. The newSubMenu value that AddPlugInTool hands back by ref is not used.
				if (parentToolID == Guid.Empty)
				{
					categoryToolsData.CategoryTools.Add(toolData);
					bool newSubMenu = false;
					AddPlugInTool(ref newSubMenu, categoryToolsData.CategoryAndToolsImageList, toolData);
				}
				else
				{
					// The parent is looked up among the category's top-level tools first. The loop
					// below then checks only the direct sub-tools of each one, so a parent nested
					// any deeper is not found.
					ToolsData parentTool = categoryToolsData.CategoryTools[parentToolID];

					if (parentTool == null)
					{
						// Search two levels deep
						foreach (ToolsData categoryTool in categoryToolsData.CategoryTools)
						{
							if (categoryTool.SubOrHowTools != null)
							{
								parentTool = categoryTool.SubOrHowTools[parentToolID];

								if (parentTool != null)
								{
									break;
								}
							}
						}
					}
					if (parentTool == null)
					{
						return;
					}

					bool newSubMenu = false;
					if (parentTool.SubOrHowTools == null)
					{
						newSubMenu = true;
						// The flag records that the parent had no children yet. The AddPlugInSubTools call below
						// then builds a new submenu for it instead of extending an existing one.
						parentTool.SubOrHowTools = new ToolsDataList(1);
					}
					// The data model is updated before any UI is built, and it stays updated even
					// if a return further down skips the UI.
					parentTool.SubOrHowTools.Add(toolData);

					// If the parent is a popup-style tool, the new tool is created here and placed
					// in the parent's popup menu on the What toolbar. Any other parent type leaves
					// the work to AddPlugInSubTools, which is told whether the parent's child list
					// was just created.
					if (parentTool.ToolType == ToolsData.TypeOfTool.ToolWithSubTools)
					{
						// The tool is found on the What toolbar by the parent's Guid string and is
						// cast to PopupMenuTool further down.
						ToolBase subTool = this.m_objWhatToolbar.Tools[parentToolID.ToString()];

						Appearance toolCaptionAndMenuImageAppearance = new Appearance();

						ToolBase topLevelNewTool;
						// WorkingStateTool maps to StateButtonTool, NormalTool to ButtonTool and
						// ToolWithSubTools to PopupMenuTool. Any other type returns here, after
						// toolData was already appended to the parent's SubOrHowTools.
						if (toolData.ToolType == ToolsData.TypeOfTool.WorkingStateTool)
						{
							topLevelNewTool = new StateButtonTool(toolData.ToolID.ToString());
						}
						else if (toolData.ToolType == ToolsData.TypeOfTool.NormalTool)
						{
							topLevelNewTool = new ButtonTool(toolData.ToolID.ToString());
						}
						else if (toolData.ToolType == ToolsData.TypeOfTool.ToolWithSubTools)
						{
							topLevelNewTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(toolData.ToolID.ToString());
						}
						else
						{
							return;
						}

						toolCaptionAndMenuImageAppearance.Image = categoryToolsData.CategoryAndToolsImageList.Images[toolData.ToolImageIndex];
						topLevelNewTool.SharedProps.AppearancesSmall.Appearance = toolCaptionAndMenuImageAppearance;
						topLevelNewTool.SharedProps.Caption = toolData.ToolName;
						topLevelNewTool.SharedProps.CustomizerCaption = toolData.ToolName;
						// SubOrHowTools[0] is toolData only when the parent's list held no entries
						// before the Add above.
						if (toolData == parentTool.SubOrHowTools[0] && topLevelNewTool is StateButtonTool)
						{
							((StateButtonTool) topLevelNewTool).Checked = true;	// initially the 1st button of a group is turned on
						}
						// The tool must be in the manager's collection before the popup can add an
						// instance by key.
						this.MainToolbarsManager.Tools.Add(topLevelNewTool);

						ToolBase popupSubTopLevelNewTool = ((PopupMenuTool) subTool).Tools.AddTool(topLevelNewTool.Key);
						// IsFirstInGroup is an instance property, so the separator applies only to
						// this popup entry and not to other places the tool appears.
						if (popupSubTopLevelNewTool != null && toolData.FirstInGroup)
						{
							popupSubTopLevelNewTool.InstanceProps.IsFirstInGroup = true;
						}

						// Sub-tools that the new tool already carries get their own UI through
						// AddPlugInSubTools.
						if (toolData.SubOrHowTools != null)
						{
							AddPlugInSubTools(categoryToolsData.CategoryAndToolsImageList, toolData);
						}
					}
					else
					{
						AddPlugInSubTools(categoryToolsData.CategoryAndToolsImageList, toolData, newSubMenu);
					}
				}
			}
			finally
			{
				// Always runs, even after the early returns above, so the state saved by BeginToolbarUpdate() is
				// restored and toolbar updates are never left suspended.
				this.EndToolbarUpdate(updateMenusAndToolbarsFlag);
			}
		}

		/// <summary>
		/// Enabled is a shared property, so it switches every instance of the tool across all
		/// toolbars and menus. A key with no registered tool is ignored.
		/// </summary>
		public void CategoryEnableTool(Guid guid, bool enable)
		{
			if (guid == Guid.Empty)
			{
				throw new CyUtil.BaseArgumentOutOfRangeException("guid");
			}

			string key = guid.ToString();
			ToolBase tool = this.MainToolbarsManager.Tools[key];

			if (tool != null)
			{
				tool.SharedProps.Enabled = enable;
			}
		}
		#endregion

		#region editing menu with plugin buttons
		#region Methods

		/// <summary>
		/// Adds a button for a CyGUI how button to the standard how toolbar.
		/// </summary>
		/// <param name="buttonDescriptor">
		/// The CyGUI application button that will be added to the toolbar.
		/// </param>
		public void AddTemporaryHowButton(CyGUI.ButtonDescriptor buttonDescriptor)
		{
			// ExclusiveWorkingState maps to StateButtonTool, NormalButton to ButtonTool and
			// PopupButton to PopupMenuTool. Any other button type adds nothing.
			Appearance toolCaptionAndMenuImageAppearance = new Appearance();

			ToolBase temporaryTool;
			if (buttonDescriptor.ButtonType == CyGUI.ButtonType.ExclusiveWorkingState)
			{
				temporaryTool = new StateButtonTool(buttonDescriptor.ButtonGuid.ToString());
			}
			else if (buttonDescriptor.ButtonType == CyGUI.ButtonType.NormalButton)
			{
				temporaryTool = new ButtonTool(buttonDescriptor.ButtonGuid.ToString());
			}
			else if (buttonDescriptor.ButtonType == CyGUI.ButtonType.PopupButton)
			{
				temporaryTool = new PopupMenuTool(buttonDescriptor.ButtonGuid.ToString());
			}
			else
			{
				return;
			}

			toolCaptionAndMenuImageAppearance.Image = buttonDescriptor.ButtonImage;
			temporaryTool.SharedProps.AppearancesSmall.Appearance = toolCaptionAndMenuImageAppearance;
			// The caption is "temp" followed by the descriptor's tooltip text, and the customizer
			// shows the same text.
			temporaryTool.SharedProps.Caption = "temp" + buttonDescriptor.ToolTip;
			temporaryTool.SharedProps.CustomizerCaption = temporaryTool.SharedProps.Caption;

			temporaryTool.InstanceProps.Visible = DefaultableBoolean.True;

			try
			{
				// The Exists check makes a repeated call with the same ButtonGuid do nothing. An
				// exception from adding is shown in a message box instead of reaching the caller.
				if (!this.MainToolbarsManager.Tools.Exists(temporaryTool.Key))
				{
					this.MainToolbarsManager.Tools.Add(temporaryTool);
					this.m_objHowToolbar.Tools.AddTool(temporaryTool.Key);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Removes a previously temporary added button for a CyGUI how from the standard how toolbar.
		/// </summary>
		/// <param name="guid">
		/// The CyGUI Guid of a previously added temporary button; this button must be removed from the toolbar.
		/// </param>
		public void RemoveTemporaryHowButton(Guid guid)
		{
			if (guid == Guid.Empty)
			{
				throw new BaseArgumentException("Empty Guid not accepted.", "guid");
			}

			// An unknown key is ignored. For a known key, the instance on the How toolbar is
			// removed first and then the tool itself is removed from the manager.
			string key = guid.ToString();
			if (this.MainToolbarsManager.Tools.Exists(key))
			{
				ToolBase tool = this.MainToolbarsManager.Tools[key];

				if (tool != null)
				{
					this.m_objHowToolbar.Tools.Remove(tool);
					this.MainToolbarsManager.Tools.Remove(tool);
				}
			}
		}
		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// All selection data is read from the active document first, and then each known How tool
		/// is shown or hidden. With no active document the selection list is null and the group
		/// flag is false, so Group, Ungroup, MultiCopy and AssignProperties are hidden.
		/// </summary>
		public void UpdateModificationHowButtons(bool updateToolbarsManager)
		{
			Document doc = Brivelin.CyCore.Application.ActiveDocument;

			BaseObjectCollList selectedList = null;
			Modifications allSelectedModifications = 0;
			bool selectedObjectsAreOneGroup = false;
			if (doc != null)
			{
				allSelectedModifications = doc.GetSelectedObjectsModifications();
				selectedList = doc.SelectedObjects;
				selectedObjectsAreOneGroup = doc.SelectedObjectsAreOneGroup;
			}

			// Collect all settings information first before settings in the user interface
			// This prevents flickering and helps speed up processing

			bool updateMenusAndToolbarsFlag = true;
			try
			{
				updateMenusAndToolbarsFlag = this.BeginToolbarUpdate();


				// Each whole-selection key and its Point variant depend on the same modification
				// flag. Tools whose keys are not listed here keep their current visibility.
				foreach (ToolBase tool in this.m_objHowToolbar.Tools)
				{
					if (tool.Key == "MoveSelection" || tool.Key == "MoveSelectionPoint")
					{
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.Move));
					}
					else if (tool.Key == "RotateSelectionViewPlane" || tool.Key == "RotateSelectionPointViewPlane")
					{
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.RotateViewPlane));
					}
					else if (tool.Key == "RotateSelectionXAxis" || tool.Key == "RotateSelectionXPointAxis")
					{
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.RotateX));
					}
					else if (tool.Key == "RotateSelectionYAxis" || tool.Key == "RotateSelectionYPointAxis")
					{
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.RotateY));
					}
					else if (tool.Key == "RotateSelectionZAxis" || tool.Key == "RotateSelectionZPointAxis")
					{
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.RotateZ));
					}
					else if (tool.Key == "DrawingPriorityMax" || tool.Key == "DrawingPriorityMin" || tool.Key == "DrawingPriorityUp" || tool.Key == "DrawingPriorityDown")
					{
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.DrawingPriority));
					}
					else if (tool.Key == "GroupObjects")
					{
						// Grouping needs more than one selected object that does not already form
						// a single group. Example: two objects that already form one group hide
						// GroupObjects and show UngroupObjects.
						SetVisibility(tool, selectedList != null && selectedList.Count > 1 && !selectedObjectsAreOneGroup);
					}
					else if (tool.Key == "UngroupObjects")
					{
						SetVisibility(tool, selectedObjectsAreOneGroup);
					}
					else if (tool.Key == "MultiCopySelection")
					{
						// MultiCopySelection and AssignProperties also require exactly one
						// selected object, besides the flag.
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.Copy) && selectedList != null && selectedList.Count == 1);
					}
					else if (tool.Key == "CopySelectionPoint")
					{
						// Copying from a point needs both the Move and the Copy flag in the
						// selection's modifications.
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.Move) && FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.Copy));
					} 
					else if (tool.Key == "AssignProperties")
					{
						SetVisibility(tool, FlagSet.AnyFlagsSet(allSelectedModifications, Modifications.PropertySets) && selectedList != null && selectedList.Count == 1);
					}
				}
				// Callers pass false when they run UpdateEditTools themselves, so it is not run
				// twice.
				if (updateToolbarsManager)
					UpdateEditTools();
			}
			finally
			{
				this.EndToolbarUpdate(updateMenusAndToolbarsFlag);
			}
		}

		/// <summary>
		/// The What toolbar goes back to its select tool and the How toolbar to the first tool
		/// keyed SelectHow1. That tool is made visible, enabled, checked and recorded in
		/// m_listInfoMeasure.
		/// </summary>
		public void SetSelectionMode(bool updateToolbarsManager)
		{
			bool updateMenusAndToolbarsFlag = true;
			try
			{
 				updateMenusAndToolbarsFlag = this.BeginToolbarUpdate();

				this.ResetToolbarPositions();
				CheckExclusiveTool(this.tlsWhatSelect, this.m_objWhatToolbar, false);
				this.RestoreToolbarVisibilities();

				
				foreach (ToolBase tool in this.m_objHowToolbar.Tools)
				{
					if (tool.Key == "SelectHow1")
					{
						tool.InstanceProps.Visible = DefaultableBoolean.True;
						tool.SharedProps.Enabled = true;
						this.m_listInfoMeasure.Add(tool);
						((StateButtonTool) tool).Checked = true;
						break;
					}
				}
				
				// False is passed because UpdateEditTools runs at most once, just below.
				this.UpdateModificationHowButtons(false);
				if (updateToolbarsManager)
					UpdateEditTools();
			}
			finally
			{
				this.EndToolbarUpdate(updateMenusAndToolbarsFlag);
			}
		}

		/// <summary>
		/// Adds the specified menu entry to the application's menus
		/// </summary>
		/// <param name="menuEntry">
		/// Menu entry that will be added to the application's menus
		/// </param>
		public void AddPlugInMenuEntry(PlugInMenuEntry menuEntry)
		{
			// Collect parameters
			if (menuEntry == null)
			{
				throw new CyUtil.BaseArgumentNullException("menuEntry");
			}
			// An entry needs a non-empty Name and an EventHandler, or an exception is thrown
			// before any state changes.
			if (menuEntry.Name == null || menuEntry.Name == String.Empty)
			{
				throw new CyUtil.BaseArgumentOutOfRangeException("menuEntry.Name");
			}
			if (menuEntry.EventHandler == null)
			{
				throw new CyUtil.BaseArgumentOutOfRangeException("menuEntry.EventHandler");
			}

			// parentMenuTool stays null when the category is unknown, when the main menu or the
			// requested submenu is missing, or when the subcategory does not fit the category. In
			// those cases no tool is created, although the known categories have already recorded
			// the entry in their dictionary.
			PopupMenuTool parentMenuTool = null;
			bool createNewMenuSeparator = false;

			switch(menuEntry.Category)
			{
				case MenuCategories.File:
					// Keep track of added objects
					if (this.m_fileMenuEntries == null)
					{
						// The dictionary is created on first use. The duplicate check sits in the
						// else branch because a new dictionary is empty, and a duplicate key
						// throws before the entry is recorded or added to any menu.
						this.m_fileMenuEntries = new StringObjectDictionary();
					}
					else if (this.m_fileMenuEntries.ContainsKey(menuEntry.Key))
					{
						throw new CyUtil.BaseArgumentOutOfRangeException("menuEntry.Key", "Entry-Key already present");
					}

					this.m_fileMenuEntries.Add(menuEntry.Key, menuEntry);

					PopupMenuTool fileTool = this.m_objMainMenubar.Tools["FileMenu"] as PopupMenuTool;
					if (fileTool != null)
					{
						if (menuEntry.SubCategory == SubMenuCategories.FileTopLevel)
						{
							parentMenuTool = fileTool;
							// Count is 1 only right after the first File entry of any subcategory
							// is recorded. Example: if an Import entry came first, a later
							// top-level entry sees Count 2 and gets no separator.
							createNewMenuSeparator = this.m_fileMenuEntries.Count == 1;
						}

						if (menuEntry.SubCategory == SubMenuCategories.FileImport)
						{
							PopupMenuTool importTool = fileTool.Tools["FileImport"] as PopupMenuTool;
							if (importTool != null)
							{
								parentMenuTool = importTool;
								// The Import submenu is enabled as soon as a plug-in adds an entry
								// to it.
								importTool.SharedProps.Enabled = true;
							}
						}
					}
					break;

				case MenuCategories.View:
					// Keep track of added objects
					if (this.m_viewMenuEntries == null)
					{
						this.m_viewMenuEntries = new StringObjectDictionary();
					}
					else if (this.m_viewMenuEntries.ContainsKey(menuEntry.Key))
					{
						throw new CyUtil.BaseArgumentOutOfRangeException("menuEntry.Key", "Entry-Key already present");
					}

					this.m_viewMenuEntries.Add(menuEntry.Key, menuEntry);

					PopupMenuTool viewTool = this.m_objMainMenubar.Tools["ViewMenu"] as PopupMenuTool;
					if (viewTool != null)
					{
						if (menuEntry.SubCategory == SubMenuCategories.ViewTopLevel)
						{
							parentMenuTool = viewTool;
							createNewMenuSeparator = this.m_viewMenuEntries.Count == 1;
						}

						if (menuEntry.SubCategory == SubMenuCategories.ViewSwitches)
						{
							parentMenuTool = viewTool;
							createNewMenuSeparator = false;

							ToolBase tooltipTool = viewTool.Tools["ToolTips"];
							if (tooltipTool != null)
							{
								// EntryIndex is overwritten so the entry follows the ToolTips
								// item. Example: with ToolTips at index 4, the entry is inserted
								// at index 5. If ToolTips is missing, the caller's EntryIndex is
								// kept.
								menuEntry.EntryIndex = viewTool.Tools.IndexOf(tooltipTool) + 1; 		// Insert after tooltip menu entry
							}
						}
					}
					break;

				case MenuCategories.Settings:
					// Keep track of added objects
					if (this.m_settingsMenuEntries == null)
					{
						this.m_settingsMenuEntries = new StringObjectDictionary();
					}
					else if (this.m_settingsMenuEntries.ContainsKey(menuEntry.Key))
					{
						throw new CyUtil.BaseArgumentOutOfRangeException("menuEntry.Key", "Entry-key already present");
					}

					this.m_settingsMenuEntries.Add(menuEntry.Key, menuEntry);

					PopupMenuTool settingsTool = this.m_objMainMenubar.Tools["Settings"] as PopupMenuTool;
					// Settings accepts only top-level entries, and any other subcategory adds no
					// menu item.
					if (settingsTool != null && menuEntry.SubCategory == SubMenuCategories.SettingsTopLevel)
					{
						parentMenuTool = settingsTool;
						createNewMenuSeparator = this.m_settingsMenuEntries.Count == 1;
					}

					break;

				case MenuCategories.Output:
					// Keep track of added objects
					if (this.m_outputMenuEntries == null)
					{
						this.m_outputMenuEntries = new StringObjectDictionary();
					}
					else if (this.m_outputMenuEntries.ContainsKey(menuEntry.Key))
					{
						throw new CyUtil.BaseArgumentOutOfRangeException("menuEntry.Key", "Entry-Key already present");
					}

					this.m_outputMenuEntries.Add(menuEntry.Key, menuEntry);

					PopupMenuTool outputTool = this.m_objMainMenubar.Tools["OutputMenu"] as PopupMenuTool;
					if (outputTool != null)
					{
						// The Reports submenu is enabled even when its Lists or Roombook child is
						// missing and no entry gets added.
						if (menuEntry.SubCategory == SubMenuCategories.ReportsLists || menuEntry.SubCategory == SubMenuCategories.ReportsRoombook)
						{
							PopupMenuTool outputReportsTool = outputTool.Tools["Reports"] as PopupMenuTool;
							if (outputReportsTool != null)
							{
								if (menuEntry.SubCategory == SubMenuCategories.ReportsLists)
								{
									parentMenuTool = outputReportsTool.Tools["Lists"] as PopupMenuTool;
								}
								else if (menuEntry.SubCategory == SubMenuCategories.ReportsRoombook)
								{
									parentMenuTool = outputReportsTool.Tools["Roombook"] as PopupMenuTool;
								}
								outputReportsTool.SharedProps.Enabled = true;
							}
						}
						else if (menuEntry.SubCategory == SubMenuCategories.Exports2D)
						{
							parentMenuTool = outputTool.Tools["2DFormats"] as PopupMenuTool;
						}
						else if (menuEntry.SubCategory == SubMenuCategories.Exports3D)
						{
							parentMenuTool = outputTool.Tools["3DOutput"] as PopupMenuTool;
						}
						else if (menuEntry.SubCategory == SubMenuCategories.BatchOutput)
						{
							parentMenuTool = outputTool.Tools["BatchOutput"] as PopupMenuTool;
						}
						else if (menuEntry.SubCategory == SubMenuCategories.CNCOutput)
						{
							parentMenuTool = outputTool.Tools["CNC"] as PopupMenuTool;
						}
					}
					break;

				case MenuCategories.Help:

					// Keep track of added objects
					if (this.m_helpMenuEntries == null)
					{
						this.m_helpMenuEntries = new StringObjectDictionary();
					}
					else if (this.m_helpMenuEntries.ContainsKey(menuEntry.Key))
					{
						throw new CyUtil.BaseArgumentOutOfRangeException("menuEntry.Key", "Entry-Key already present");
					}

					this.m_helpMenuEntries.Add(menuEntry.Key, menuEntry);

					PopupMenuTool helpTool = this.m_objMainMenubar.Tools["HelpMenu"] as PopupMenuTool;
					if (helpTool != null)
					{
						if (menuEntry.SubCategory == SubMenuCategories.HelpTopLevel)
						{
							parentMenuTool = helpTool;
							createNewMenuSeparator = this.m_helpMenuEntries.Count == 1;
						}
						else if (menuEntry.SubCategory == SubMenuCategories.PlugInHelp)
						{
							PopupMenuTool pluginHelpTool = helpTool.Tools["PlugInHelp"] as PopupMenuTool;
							if (pluginHelpTool != null)
							{
								parentMenuTool = pluginHelpTool;
								pluginHelpTool.SharedProps.Enabled = true;
							}
						}						
					}
					break;

				// Any other category is not recorded in a dictionary and adds nothing.
				default:
					break;
			}

			if (parentMenuTool != null)
			{
				// The parent menu is enabled so that the new entry can be reached.
				parentMenuTool.SharedProps.Enabled = true;

				ButtonTool newTool;
				// Checkable entries become state buttons that show their tool image in the menu
				// instead of a check mark.
				if (menuEntry.IsCheckable)
				{
					newTool = new StateButtonTool(menuEntry.Key);
					((StateButtonTool) newTool).MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
				}
				else
				{
					// Create ButtonTool and add it to ToolbarsManager
					newTool = new ButtonTool(menuEntry.Key);
				}

				// Assign image
				if (menuEntry.ImageIndex >= 0)
				{
					// If the image list was never created or the index is out of range, the
					// exception is logged and the entry falls back to text only.
					try
					{
						Appearance toolCaptionAndMenuImageAppearance = new Appearance();
						toolCaptionAndMenuImageAppearance.Image = this.m_plugInMenuImages.Images[menuEntry.ImageIndex];
						newTool.SharedProps.AppearancesSmall.Appearance = toolCaptionAndMenuImageAppearance;
						newTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
					}
					catch (Exception ex)
					{
						Logging.Log(this, ex);

						// No image associated with this index
						newTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
					}
				}
				else
				{
					newTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
				}

				newTool.SharedProps.Caption = menuEntry.Name;
				newTool.SharedProps.CustomizerCaption = menuEntry.Name;

				// The tool is registered in the manager first because the menu adds its instance
				// by key.
				this.MainToolbarsManager.Tools.Add(newTool);

				try
				{
					// A non-negative EntryIndex inserts the entry at that position, and otherwise
					// it is appended. If this fails, the failure is logged and the tool stays in
					// the manager without appearing in the menu.
					if (menuEntry.EntryIndex >= 0)
					{
						parentMenuTool.Tools.InsertTool(menuEntry.EntryIndex, menuEntry.Key);
					}
					else
					{
						parentMenuTool.Tools.AddTool(menuEntry.Key);
					}
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}

				// Add new separator?
				if (createNewMenuSeparator)
				{
					// If the insert above failed, the entry is absent and no separator is set.
					if (parentMenuTool.Tools.Exists(menuEntry.Key))
					{
						ToolBase newSubTool = parentMenuTool.Tools[menuEntry.Key];
						newSubTool.InstanceProps.IsFirstInGroup = true;
					}
				}
			}
		}

		/// <summary>
		/// The list is created on first use with 32-bit color and 16x16 images, so larger images
		/// are scaled. The returned index is what a PlugInMenuEntry must carry as ImageIndex to
		/// show the image.
		/// </summary>
		public int AddPlugInMenuImage(Image menuImage, Color transparentColor)
		{
			if (this.m_plugInMenuImages == null)
			{
				this.m_plugInMenuImages = new ImageList();
				this.m_plugInMenuImages.ColorDepth = ColorDepth.Depth32Bit;
				this.m_plugInMenuImages.ImageSize = new Size(16, 16);
			}

			return this.m_plugInMenuImages.Images.Add(menuImage, transparentColor);
		}
		#endregion
	}
	#endregion
}
