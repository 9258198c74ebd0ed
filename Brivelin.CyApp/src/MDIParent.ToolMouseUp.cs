/*
 * Carries out the command behind a toolbar or menu tool when a mouse button is released on it. The
 * branch is chosen first by the tool's Key string and then by which button was released. The
 * active MDI child, when it is an IView, supplies the view and document that most commands act on.
 * Many commands ignore a right click, while others open a settings dialog for that command
 * instead. Most commands that choose a mode (measuring, guides, measurements, text) reveal a group
 * of option buttons on the how toolbar, append them to m_listInfoMeasure, and then use goto case
 * to continue into the option that is checked. The field m_infoGuideUIType records the guide or
 * measurement family chosen last, so the option cases can pass it on; keys without a case go
 * through a chain of helper handlers in the default branch.
 */
using System;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;

using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.MultiCopy;
using Brivelin.CyCore.Licensing;
using Brivelin.CyDocMan;
using Brivelin.CyGUI.Base;
using AxisType = Brivelin.CyMath.Util.AxisType;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
using Application = Brivelin.CyCore.Application;



namespace Brivelin.CyApp
{
	public partial class MDIParent : Form, IMDIParent
	{
		/// <summary>
		/// Nothing follows the switch, so each return and each break ends the method in the same
		/// way. A button other than Left or Right usually reaches break and does nothing. Several
		/// branches re-enter other branches with goto case, so the target sees the original tool
		/// object and the original mb.
		/// </summary>
		void ToolMouseUp(ToolBase tool, MouseButtons mb)
		{
			// view is null when there is no active MDI child or when that child does not implement
			// IView, and doc is then null too. Each command checks one of the two before using it.
			IView view = this.ActiveMdiChild as IView;
			Document doc = (view != null) ? view.Document : null;

			// Case labels are matched by exact, case-sensitive string equality. A tool key must
			// match its label character for character; otherwise it falls into the default chain
			// at the end.
			switch (tool.Key)
			{
				// File Menu - Commands
				case "New":
				{
					// Left runs the command and a right click returns at once. Any other button
					// passes both tests and reaches break with no effect, and most cases below
					// follow the same shape.
					if (mb == MouseButtons.Left)
						OnFileMenuNew();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Open":
				{
					if (mb == MouseButtons.Left)
						OnFileMenuOpen();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Save":
				{
					// Save and SaveAs share OnFileMenuSave; this case passes false and SaveAs
					// passes true.
					if (mb == MouseButtons.Left)
						OnFileMenuSave(false);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Close":
				{
					if (mb == MouseButtons.Left)
						OnFileMenuClose();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "SaveAs":
				{
					if (mb == MouseButtons.Left)
						OnFileMenuSave(true);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "SaveAll":
				{
					if (mb == MouseButtons.Left)
						OnFileMenuSaveAll();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				// This case never tests mb, so every mouse button opens a new licensing dialog,
				// modal to this window.
				case "Licensing":
				{
					LicensingDialog licenseDlg = new LicensingDialog();
					licenseDlg.ShowDialog(this);
					break;
				}
				case "DocumentProperties":
				{
					// Document properties, print and printer setup all need an active IView.
					// Without one the click is dropped before the button is even tested.
					if (view is null)
						return;
					if (mb == MouseButtons.Left)
						view.Document.ShowDialog(this);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Print":
				{
					if (view is null)
						return;
					// The null-conditional call skips printing silently when the view has no
					// ViewMap.
					if (mb == MouseButtons.Left)
						view.ViewMap?.Print();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "PrinterSetup":
				{
					if (view is null)
						return;
					// Printer setup works through the form's m_DocumentPrintDocument rather than
					// through the view, yet it still returns early when there is no active view.
					if (mb == MouseButtons.Left)
						m_DocumentPrintDocument.ShowPrintDialog();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				// File Menu - Exit
				case "Exit":
				{
					// Exit closes this parent form whichever button was released.
					Close();
					return;
				}
				// File Menu - MRU List
				case "MRUFiles":
				{
					// MRU entries are the items of a ListTool, and the Key of the selected item is
					// the path handed to Application.DocManager.OpenDocument. Any button opens it.
					// A tool that is not a ListTool, an empty selection, or a null or zero-length
					// key ends the click.
					ListTool listTool = tool as ListTool;
					if (listTool is null)
						return;
					ListToolItem selItem = listTool.SelectedItem;
					if (selItem is null)
						return;
					string file = selItem.Key;
					if ((file is null) || (file.Length <= 0))
						return;
					Application.DocManager.OpenDocument(file);
					break;
				}

				// Edit Menu - Commands
				case "Undo":
				{
					// Undo and Redo go to the active document's DocUndoManager. Without an IView
					// there is nothing to act on, so the click is ignored.
					if (view is null)
						return;
					if (mb == MouseButtons.Left)
						view.Document.DocUndoManager.Undo();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Redo":
				{
					if (view is null)
						return;
					if (mb == MouseButtons.Left)
						view.Document.DocUndoManager.Redo();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Cut":
				{
					if (view is null)
						return;
					// Cut, Copy and Paste act on view.Document, which is the same object held in
					// doc.
					if (mb == MouseButtons.Left)
						view.Document.CutSelection();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Copy":
				{
					if (view is null)
						return;
					if (mb == MouseButtons.Left)
						view.Document.CopySelection();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Paste":
				{
					if (view is null)
						return;
					// Paste passes false as its second argument; CopySelectionPoint further down
					// calls the same method with true.
					if (mb == MouseButtons.Left)
						view.Document.Paste(view, false);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Delete":
				{
					// Delete removes objects only after three checks pass. It returns without
					// deleting when a ToolOptionsWindow owned by this form contains focus, when a
					// control in the first dock area contains focus, or when the active MDI child
					// is a CyBaseChild. Despite their names, these flags test keyboard focus and
					// the child's type, not the mouse position.
					bool popUpOpened = false;

					// check if the 'Delete' command (Ctrl-Del keyboard key)
					// occurs while a Options popup child window is focused
					Form[] ownedFormsArr = this.OwnedForms;
					// OwnedForms is read once into an array, and the loop stops at the first
					// ToolOptionsWindow that contains focus.
					for (int ii = 0; ii < ownedFormsArr.Length; ii++)
					{
						Form currForm = ownedFormsArr[ii];
						if (currForm is ToolOptionsWindow && currForm.ContainsFocus)
						{
							popUpOpened = true;
							break;
						}
					}

					// check if a pane of the docked tool options area is focused

					bool mouseOnDockedPaneWindow = false;

					// Only the first dock area, DockAreas[0], is searched. Focus inside the panes
					// of any other dock area does not block the delete.
					DockAreaPane dockedPane = this.MainDockManager.DockAreas[0];
					if (dockedPane != null)
					{
						// Each pane and its Control are checked for null before ContainsFocus is
						// read. ContainsFocus is true when the control or any of its child
						// controls has input focus.
						foreach ( DockableControlPane dockedCtlPane in dockedPane.Panes)
						{
							if (dockedCtlPane != null)
							{
								if (dockedCtlPane.Control != null)
								{
									if (dockedCtlPane.Control.ContainsFocus)
									{
										mouseOnDockedPaneWindow = true;
										break;
									}
								}
							}
						}
					}

					// This check is separate from the focus checks. An active MDI child of type
					// CyBaseChild blocks deletion whether or not it holds focus.
					bool mouseOnChildWindow = this.ActiveMdiChild is CyBaseChild;

					if (popUpOpened || mouseOnDockedPaneWindow)
						return;
					if (mouseOnChildWindow)
						return;

					// A left click deletes the document's selected objects only when all three
					// checks passed and a view exists.
					if (view is null)
						return;
					if (mb == MouseButtons.Left)
						view.Document.DeleteSelectedObjects();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// View Menu
				case "StatusBar":
				{
					// The status bar copies the button's current Checked value instead of flipping
					// its own state, so the bar shows whatever the button shows at this point. A
					// tool that is not a StateButtonTool is ignored.
					StateButtonTool stateTool = tool as StateButtonTool;
					if (stateTool is null)
						return;
					if (mb == MouseButtons.Left)
						MainStatusBar.Visible = stateTool.Checked;
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "ToolTips":
				{
					StateButtonTool stateTool = tool as StateButtonTool;
					if (stateTool is null)
						return;
					// This follows the status bar pattern: a left click copies the button's
					// Checked value into m_bToolTipsEnabled.
					if (mb == MouseButtons.Left)
						m_bToolTipsEnabled = stateTool.Checked;
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// Zoom Menu
				case "ZoomRect":
				{
					// The button is tested first here, so a right click returns before any view
					// test. A left click with both a view and a document continues below.
					if (mb != MouseButtons.Left)
						return;
					if (view is null)
						return;
					if (doc is null)
						return;
					// The new rectangle-zoom tool is bound to the document and to the view's
					// ActiveFoil. It is pushed onto the document's ToolStack with true as the
					// second argument.
					Tool zoomTool = new ToolRectZoom(doc, view.ActiveFoil);
					doc.ToolStack.Push(zoomTool, true);
					break;
				}
				case "ZoomIn":
				{
					if (view is null)
						return;
					// Zoom in, zoom out and zoom all work only on views whose ViewMap implements
					// IViewMapGeo. Other views, or no view at all, ignore the click.
					IViewMapGeo vmg = view.ViewMap as IViewMapGeo;
					if (vmg is null)
						return;
					if (mb == MouseButtons.Left)
						vmg.ZoomIn();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "ZoomOut":
				{
					if (view is null)
						return;
					IViewMapGeo vmg = view.ViewMap as IViewMapGeo;
					if (vmg is null)
						return;
					if (mb == MouseButtons.Left)
						vmg.ZoomOut();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "ZoomAll":
				{
					if (view is null)
						return;
					IViewMapGeo vmg = view.ViewMap as IViewMapGeo;
					if (vmg is null)
						return;
					if (mb == MouseButtons.Left)
						vmg.ZoomAll();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RefreshView":
				{
					// Refresh reads Application.ActiveView rather than the active MDI child and
					// does not test the button. Any click asks that view's ViewMap to update with
					// ViewUpdateReason.Dirty.
					IView appView = Application.ActiveView;
					if (appView is null)
						return;
					if (appView.ViewMap is null)
						return;
					appView.ViewMap.UpdateView(ViewUpdateReason.Dirty, null);
					break;
				}

				// Settings Menu
				case "CommonSettings":
				{
					// ShowCommon is set before ShowDialog because CommonSettings and AppSettings
					// open the same Application.Settings dialog and differ only in this flag: true
					// here, false for AppSettings. UpdateCommonSettings runs after the dialog
					// closes, whatever its result.
					if (mb == MouseButtons.Left)
					{
						Application.Settings.ShowCommon = true;
						Application.Settings.ShowDialog(this, DialogCreateFlags.OkCancel);
						UpdateCommonSettings();
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "AppSettings":
				{
					if (mb == MouseButtons.Left)
					{
						Application.Settings.ShowCommon = false;
						Application.Settings.ShowDialog(this, DialogCreateFlags.OkCancel);
						UpdateCommonSettings();
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "VisuSettings":
				{
					if (mb == MouseButtons.Left)
					{
						// The visualization settings live on a separate object,
						// Application.VisuSettings. No UpdateCommonSettings call follows this
						// dialog.
						Application.VisuSettings.ShowDialog(this, DialogCreateFlags.OkCancel);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// View Menu - Common Settings 
				case "Grid":
				{
					if (mb == MouseButtons.Left)
					{
						// A left click flips Grid.Enabled, raises DataChanged on the grid settings
						// with Application.Settings as the second argument, and then sets the Grid
						// button's check mark from the new value. Example: Enabled false becomes
						// true, and the button ends up checked.
						Application.Settings.Grid.Enabled = !Application.Settings.Grid.Enabled;
						Application.Settings.Grid.InvokeEvent(DialogDataEventType.DataChanged, Application.Settings, null);
						// The button is fetched by key from m_objStandardToolbar rather than taken
						// from tool. If it is missing or not a StateButtonTool, the method returns
						// after the setting has already changed.
						StateButtonTool gridTool = m_objStandardToolbar.Tools["Grid"] as StateButtonTool;
						if (gridTool is null)
							return;
						gridTool.Checked = Application.Settings.Grid.Enabled;
					}
					else if (mb == MouseButtons.Right)
					{
						Application.Settings.ShowCommon = true;
						// A right click opens the common part of the settings dialog with 1 as the
						// extra argument (Snap passes 3), then reapplies the common settings.
						Application.Settings.ShowDialog(this, DialogCreateFlags.OkCancel, 1);
						UpdateCommonSettings();
					}
					break;
				}
				case "Snap":
				{
					if (mb == MouseButtons.Left)
					{
						// Snap flips its setting like Grid does, but this method raises no
						// DataChanged event for it. Only the setting and the toolbar check mark
						// change.
						Application.Settings.Snap.Enabled = !Application.Settings.Snap.Enabled;
						StateButtonTool snapTool = m_objStandardToolbar.Tools["Snap"] as StateButtonTool;
						if (snapTool is null)
							return;
						snapTool.Checked = Application.Settings.Snap.Enabled;
					}
					else if (mb == MouseButtons.Right)
					{
						Application.Settings.ShowCommon = true;
						Application.Settings.ShowDialog(this, DialogCreateFlags.OkCancel, 3);
						UpdateCommonSettings();
					}
					break;
				}
				case "ShowLineWidth":
				{
					if (mb == MouseButtons.Left)
					{
						// The line-width and guides toggles raise DataChanged on Settings.Common,
						// passing Settings.Common itself as the second argument, and then copy the
						// value onto their toolbar buttons. A right click does nothing for either
						// of them.
						Application.Settings.Common.ShowLineWidth = !Application.Settings.Common.ShowLineWidth;
						Application.Settings.Common.InvokeEvent(DialogDataEventType.DataChanged, Application.Settings.Common, null);
						StateButtonTool lineWidthTool = m_objStandardToolbar.Tools["ShowLineWidth"] as StateButtonTool;
						if (lineWidthTool is null)
							return;
						lineWidthTool.Checked = Application.Settings.Common.ShowLineWidth;
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "ShowGuides":
				{
					if (mb == MouseButtons.Left)
					{
						Application.Settings.Common.ShowGuides = !Application.Settings.Common.ShowGuides;
						Application.Settings.Common.InvokeEvent(DialogDataEventType.DataChanged, Application.Settings.Common, null);
						StateButtonTool guidesTool = m_objStandardToolbar.Tools["ShowGuides"] as StateButtonTool;
						if (guidesTool is null)
							return;
						guidesTool.Checked = Application.Settings.Common.ShowGuides;
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// Window Menu
				case "New2DView":
				{
					// New 2D and 3D views open through OnQuickView2DClick and OnQuickView3DClick;
					// right clicks are ignored.
					if (mb == MouseButtons.Left)
						OnQuickView2DClick();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "New3DView":
				{
					if (mb == MouseButtons.Left)
						OnQuickView3DClick();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "NewSectionView":
				{
					if (mb == MouseButtons.Left)
					{
						// restoreOutlookBar starts as true so that EndToolbarUpdate in the finally
						// block has a value even if BeginToolbarUpdate throws; otherwise it gets
						// what BeginToolbarUpdate returned. The same Begin, Restore and End frame
						// wraps every toolbar setup in this method. Any exception inside is logged
						// with this form as sender and is not passed on.
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							// RestoreToolbarVisibilities runs before the section option button is
							// made visible. The button is also appended to m_listInfoMeasure.
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if (menuTool.Key == "SectionViewHow1")
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// After the toolbar update, the section tool starts only if
						// SectionViewHow1 is enabled, and the active child is passed as IView,
						// which may be null. A right click opens the section dialog instead.
						ToolBase sectionViewHow1Tool = this.m_objHowToolbar.Tools["SectionViewHow1"];
						if (sectionViewHow1Tool.SharedProps.Enabled)
							Brivelin.CyCore.Sections.Sections.StartStraightSectionTool(this.ActiveMdiChild as IView);
					}
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Sections.Sections.ShowSectionDialog(this);
					break;
				}
				case "SectionViewHow1":
				{
					// Clicking the option button directly skips the toolbar work: left starts the
					// straight section tool at once and right opens the section dialog.
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Sections.Sections.StartStraightSectionTool(this.ActiveMdiChild as IView);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Sections.Sections.ShowSectionDialog(this);
					break;
				}
				case "FullscreenWalkthrough":
				{
					if (mb == MouseButtons.Left)
					{
						// The fullscreen walkthrough starts through OnQuickViewFullscreen3DClick
						// on a left click only.
						OnQuickViewFullscreen3DClick();
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "TabbedMDI":
				{
					if (mb == MouseButtons.Left)
					{
						// Tabbed MDI follows the button's Checked value, and a tool that is not a
						// StateButtonTool is ignored.
						StateButtonTool stateMdiTool = tool as StateButtonTool;
						if (stateMdiTool is null)
							return;
						SetTabbedMdiEnabled(stateMdiTool.Checked);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "MDILayoutArrangeIcons":
				{
					// The four layout commands map directly onto Form.LayoutMdi with ArrangeIcons,
					// Cascade, TileHorizontal and TileVertical.
					if (mb == MouseButtons.Left)
						LayoutMdi(MdiLayout.ArrangeIcons);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "MDILayoutCascade":
				{
					if (mb == MouseButtons.Left)
						LayoutMdi(MdiLayout.Cascade);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "MDILayoutHorizontalTile":
				{
					if (mb == MouseButtons.Left)
						LayoutMdi(MdiLayout.TileHorizontal);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "MDILayoutVerticalTile":
				{
					if (mb == MouseButtons.Left)
						LayoutMdi(MdiLayout.TileVertical);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// Help Menu
				case "HelpContent":
				{
					// The three help commands open GlobalConfig.HelpFilePath through Help.ShowHelp
					// and differ only in the HelpNavigator: TableOfContents, Index or Find.
					if (mb == MouseButtons.Left)
						Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.TableOfContents);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "HelpIndex":
				{
					if (mb == MouseButtons.Left)
						Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.Index);
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "HelpFind":
				{
					if (mb == MouseButtons.Left)
						Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.Find, "");
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "TrainingVideos":
				{
					// The training-video address from VersionResources is started as a process for
					// any mouse button. An exception from starting it is caught and passed to
					// Logging.Log with a null sender.
					try
					{
						Process process = new Process();
						process.StartInfo.FileName = VersionResources.TrainingVideosUrl;
						process.Start();
					}
					catch (Exception exc)
					{
						Logging.Log(null, exc);
					}
					break;
				}
				case "HelpInfo":
				{
					if (mb == MouseButtons.Left)
					{
						// Each left click creates and shows a new AboutBoxData dialog, modal to
						// this window.
						AboutBoxData dlgAbout = new AboutBoxData();
						dlgAbout.ShowDialog(this);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// Tools Menu
				case "Select":
				{
					// Select does not start selecting by itself. It shows SelectHow1 on the how
					// toolbar, enables it, appends it to m_listInfoMeasure and checks it;
					// StartSelectHow1 runs only when SelectHow1 itself is clicked.
					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							// AbortAllToolStates runs before BeginToolbarUpdate and inside the
							// try. If it throws, the exception is logged and EndToolbarUpdate
							// still runs with the default value true.
							AbortAllToolStates();
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if (menuTool.Key == "SelectHow1")
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									menuTool.SharedProps.Enabled = true;
									// The cast on the next line throws InvalidCastException if the
									// tool is not a StateButtonTool. The catch below logs it,
									// which leaves the button visible, enabled and listed but not
									// checked. The break stops the scan at the first match.
									m_listInfoMeasure.Add(menuTool);
									((StateButtonTool)menuTool).Checked = true;
									break;
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "SelectHow1":
				{
					// The selection tool itself is started only here, through StartSelectHow1.
					if (mb == MouseButtons.Left)
						StartSelectHow1();
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				// A left click shows the four measuring option buttons, lists them, and then
				// continues into the case of the checked one, so a single click both reveals the
				// options and starts the chosen mode. If none is checked, nothing starts. A right
				// click goes straight to the shared measuring right-click handler with the current
				// view, which may be null.
				case "Measuring":
				{
					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if ((menuTool.Key == "MeasuringDistance") || 
									(menuTool.Key == "MeasuringLinePoint") ||
									(menuTool.Key == "MeasuringDistancePolygon") || 
									(menuTool.Key == "MeasuringAngle"))
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// pick the case for the checked Measuring item
						foreach (object listItem in m_listInfoMeasure)
						{
							// Entries that are not StateButtonTool are skipped. goto case leaves
							// the foreach, so only the first checked entry in list order is acted
							// on. Example: if MeasuringLinePoint is the first checked entry,
							// control passes to its case with mb still Left, and
							// OnMeasuringHow2Click runs.
							StateButtonTool stateTool = listItem as StateButtonTool;
							if ((stateTool != null) && stateTool.Checked)
							{
								if (stateTool.Key == "MeasuringDistance")
									goto case "MeasuringDistance";
								else if (stateTool.Key == "MeasuringLinePoint")
									goto case "MeasuringLinePoint";
								else if (stateTool.Key == "MeasuringDistancePolygon")
									goto case "MeasuringDistancePolygon";
								else if (stateTool.Key == "MeasuringAngle")
									goto case "MeasuringAngle";
							}
						}
					}
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
					break;
				}
				// The four measuring option cases differ only in their left-click handler, How1 to
				// How4; all of them share OnMeasuringRightClick. When entered by goto from
				// Measuring, mb is Left.
				case "MeasuringDistance":
				{
					if (mb == MouseButtons.Left) 
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow1Click(view);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
					break;
				}
				case "MeasuringLinePoint":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow2Click(view);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
					break;
				}
				case "MeasuringDistancePolygon":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow3Click(view);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
					break;
				}
				case "MeasuringAngle":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow4Click(view);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
					break;
				}
				case "Guides":
				{
					// Guides is a popup. A left click continues into the family case of a checked
					// sub-item, and GuideRange jumps to the GuideLine label, which shares its
					// block with GuideRange. Checked items with other keys are skipped by
					// continue.
					PopupMenuTool guidesTool = tool as PopupMenuTool;
					if (guidesTool is null)
						return;

					// pick the case for the selected predefined Guides menu item
					foreach (ToolBase subTool in guidesTool.Tools)
					{
						StateButtonTool stateTool = subTool as StateButtonTool;
						if (stateTool != null)
						{
							// A right click does not stop at the first match: OnGuidesRightClick
							// is called once for each checked sub-item, with that item's key. A
							// left click leaves the loop at the first checked item whose key is
							// known.
							if (stateTool.Checked)
							{
								if (mb == MouseButtons.Left)
								{
									if (subTool.Key == "GuideLine")
										goto case "GuideLine";
									else if (subTool.Key == "GuideRange")
										goto case "GuideLine";
									else if (subTool.Key == "GuideRect")
										goto case "GuideRect";
									else if (subTool.Key == "GuideCircle")
										goto case "GuideCircle";
									else if (subTool.Key == "GuideEllipse")
										goto case "GuideEllipse";
									else if (subTool.Key == "GuideLine3D")
										goto case "GuideLine3D";
									else
										continue;
								}
								else if (mb == MouseButtons.Right)
									Brivelin.CyCore.Guides.Guides.OnGuidesRightClick(view, subTool.Key);
							}
						}
					}

					break;
				}
				// GuideLine and GuideRange share one block. The tool key is stored in
				// m_infoGuideUIType before the button is tested, so even a right click, which then
				// returns, updates it. The GuideHow1 to GuideHow8 cases read this field to learn
				// their family.
				case "GuideLine":
				case "GuideRange":
				{
					m_infoGuideUIType = tool.Key;

					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							// Up to eight option buttons, GuideHow1 to GuideHow8, are shown and
							// appended. Any key the how toolbar lacks is simply never matched.
							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if ((menuTool.Key == "GuideHow1") ||
									(menuTool.Key == "GuideHow2") ||
									(menuTool.Key == "GuideHow3") ||
									(menuTool.Key == "GuideHow4") ||
									(menuTool.Key == "GuideHow5") ||
									(menuTool.Key == "GuideHow6") ||
									(menuTool.Key == "GuideHow7") ||
									(menuTool.Key == "GuideHow8"))
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// pick the case for the checked Guide item
						foreach (object listItem in m_listInfoMeasure)
						{
							// The first checked entry wins, as for Measuring. Example: after a
							// direct GuideRange click, with GuideHow3 as the first checked entry,
							// OnGuideHow3Click receives the view and "GuideRange".
							StateButtonTool stateTool = listItem as StateButtonTool;
							if ((stateTool != null) && stateTool.Checked)
							{
								if (stateTool.Key == "GuideHow1")
									goto case "GuideHow1";
								else if (stateTool.Key == "GuideHow2")
									goto case "GuideHow2";
								else if (stateTool.Key == "GuideHow3")
									goto case "GuideHow3";
								else if (stateTool.Key == "GuideHow4")
									goto case "GuideHow4";
								else if (stateTool.Key == "GuideHow5")
									goto case "GuideHow5";
								else if (stateTool.Key == "GuideHow6")
									goto case "GuideHow6";
								else if (stateTool.Key == "GuideHow7")
									goto case "GuideHow7";
								else if (stateTool.Key == "GuideHow8")
									goto case "GuideHow8";
							}
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				// Each GuideHow case passes the family key stored last. Left calls its own
				// OnGuideHowNClick; right calls the shared OnGuidesHowRightClick with its own key
				// literal plus that family key.
				case "GuideHow1":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow1", m_infoGuideUIType);
					break;
				}
				case "GuideHow2":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideHow2Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow2", m_infoGuideUIType);
					break;
				}
				case "GuideHow3":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideHow3Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow3", m_infoGuideUIType);
					break;
				}
				case "GuideHow4":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideHow4Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow4", m_infoGuideUIType);
					break;
				}
				case "GuideHow5":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideHow5Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow5", m_infoGuideUIType);
					break;
				}
				case "GuideHow6":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideHow6Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow6", m_infoGuideUIType);
					break;
				}
				case "GuideHow7":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideHow7Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow7", m_infoGuideUIType);
					break;
				}
				case "GuideHow8":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideHow8Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow8", m_infoGuideUIType);
					break;
				}
				case "GuideRect":
				{
					// GuideRect has a single option button, so instead of scanning for a checked
					// item it always continues into GuideRectHow1 after the toolbar setup. A right
					// click returns first; any other button also jumps, but GuideRectHow1 then
					// does nothing for it.
					m_infoGuideUIType = tool.Key;

					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							ToolBase menuTool = m_objHowToolbar.Tools["GuideRectHow1"];
							if (menuTool != null)
							{
								menuTool.InstanceProps.Visible = DefaultableBoolean.True;
								m_listInfoMeasure.Add(menuTool);
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					goto case "GuideRectHow1";
				}
				case "GuideRectHow1":
				{
					// Entered directly or from GuideRect; after a direct GuideRect click the
					// family passed on is "GuideRect".
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideRectHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideRectHow1", m_infoGuideUIType);
					break;
				}
				case "GuideCircle":
				{
					// GuideCircle follows the GuideLine pattern with six options, GuideCircleHow1
					// to GuideCircleHow6, and its key becomes the family passed to each of them.
					m_infoGuideUIType = tool.Key;

					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if ((menuTool.Key == "GuideCircleHow1") || 
									(menuTool.Key == "GuideCircleHow2") ||
									(menuTool.Key == "GuideCircleHow3") ||
									(menuTool.Key == "GuideCircleHow4") ||
									(menuTool.Key == "GuideCircleHow5") ||
									(menuTool.Key == "GuideCircleHow6"))
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// pick the case for the checked Circle Guide item
						foreach (object listItem in m_listInfoMeasure)
						{
							StateButtonTool stateTool = listItem as StateButtonTool;
							if ((stateTool != null) && stateTool.Checked)
							{
								if (stateTool.Key == "GuideCircleHow1")
									goto case "GuideCircleHow1";
								else if (stateTool.Key == "GuideCircleHow2")
									goto case "GuideCircleHow2";
								else if (stateTool.Key == "GuideCircleHow3")
									goto case "GuideCircleHow3";
								else if (stateTool.Key == "GuideCircleHow4")
									goto case "GuideCircleHow4";
								else if (stateTool.Key == "GuideCircleHow5")
									goto case "GuideCircleHow5";
								else if (stateTool.Key == "GuideCircleHow6")
									goto case "GuideCircleHow6";
							}
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				// The circle option cases call OnGuideCircleHowNClick on a left click and
				// OnGuidesHowRightClick with their own key on a right click.
				case "GuideCircleHow1":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow1", m_infoGuideUIType);
					break;
				}
				case "GuideCircleHow2":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow2Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow2", m_infoGuideUIType);
					break;
				}
				case "GuideCircleHow3":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow3Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow3", m_infoGuideUIType);
					break;
				}
				case "GuideCircleHow4":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow4Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow4", m_infoGuideUIType);
					break;
				}
				case "GuideCircleHow5":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow5Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow5", m_infoGuideUIType);
					break;
				}
				case "GuideCircleHow6":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow6Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow6", m_infoGuideUIType);
					break;
				}
				case "GuideEllipse":
				{
					// GuideEllipse has three options, GuideEllipseHow1 to GuideEllipseHow3, and
					// uses the same store, show and first-checked scheme.
					m_infoGuideUIType = tool.Key;

					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if ((menuTool.Key == "GuideEllipseHow1") ||
									(menuTool.Key == "GuideEllipseHow2") ||
									(menuTool.Key == "GuideEllipseHow3"))
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// pick the case for the checked Ellipse Guide item
						foreach (object listItem in m_listInfoMeasure)
						{
							StateButtonTool stateTool = listItem as StateButtonTool;
							if ((stateTool != null) && stateTool.Checked)
							{
								if (stateTool.Key == "GuideEllipseHow1")
									goto case "GuideEllipseHow1";
								else if (stateTool.Key == "GuideEllipseHow2")
									goto case "GuideEllipseHow2";
								else if (stateTool.Key == "GuideEllipseHow3")
									goto case "GuideEllipseHow3";
							}
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "GuideEllipseHow1":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideEllipseHow1", m_infoGuideUIType);
					break;
				}
				case "GuideEllipseHow2":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow2Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideEllipseHow2", m_infoGuideUIType);
					break;
				}
				case "GuideEllipseHow3":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow3Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideEllipseHow3", m_infoGuideUIType);
					break;
				}
				case "GuideLine3D":
				{
					// GuideLine3D has twelve options, Guide3DHow1 to Guide3DHow12. Each one is
					// listed explicitly in both the visibility test and the dispatch chain, so a
					// new option needs an entry in both places and a case of its own.
					m_infoGuideUIType = tool.Key;

					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if ((menuTool.Key == "Guide3DHow1") ||
									(menuTool.Key == "Guide3DHow2") ||
									(menuTool.Key == "Guide3DHow3") ||
									(menuTool.Key == "Guide3DHow4") ||
									(menuTool.Key == "Guide3DHow5") ||
									(menuTool.Key == "Guide3DHow6") ||
									(menuTool.Key == "Guide3DHow7") ||
									(menuTool.Key == "Guide3DHow8") ||
									(menuTool.Key == "Guide3DHow9") ||
									(menuTool.Key == "Guide3DHow10") ||
									(menuTool.Key == "Guide3DHow11") ||
									(menuTool.Key == "Guide3DHow12"))
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// pick the case for the checked 3D Guide item
						foreach (object listItem in m_listInfoMeasure)
						{
							StateButtonTool stateTool = listItem as StateButtonTool;
							if ((stateTool != null) && stateTool.Checked)
							{
								// Keys are compared exactly, so "Guide3DHow1" never matches
								// "Guide3DHow10", "Guide3DHow11" or "Guide3DHow12".
								if (stateTool.Key == "Guide3DHow1")
									goto case "Guide3DHow1";
								else if (stateTool.Key == "Guide3DHow2")
									goto case "Guide3DHow2";
								else if (stateTool.Key == "Guide3DHow3")
									goto case "Guide3DHow3";
								else if (stateTool.Key == "Guide3DHow4")
									goto case "Guide3DHow4";
								else if (stateTool.Key == "Guide3DHow5")
									goto case "Guide3DHow5";
								else if (stateTool.Key == "Guide3DHow6")
									goto case "Guide3DHow6";
								else if (stateTool.Key == "Guide3DHow7")
									goto case "Guide3DHow7";
								else if (stateTool.Key == "Guide3DHow8")
									goto case "Guide3DHow8";
								else if (stateTool.Key == "Guide3DHow9")
									goto case "Guide3DHow9";
								else if (stateTool.Key == "Guide3DHow10")
									goto case "Guide3DHow10";
								else if (stateTool.Key == "Guide3DHow11")
									goto case "Guide3DHow11";
								else if (stateTool.Key == "Guide3DHow12")
									goto case "Guide3DHow12";
							}
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Guide3DHow1":
				{
					// The 3D option cases call OnGuideGuide3DHowNClick on a left click; their
					// right-click path is the shared handler used by every guide option.
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow1", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow2":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow2Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow2", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow3":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow3Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow3", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow4":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow4Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow4", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow5":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow5Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow5", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow6":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow6Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow6", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow7":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow7Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow7", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow8":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow8Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow8", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow9":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow9Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow9", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow10":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow10Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow10", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow11":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow11Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow11", m_infoGuideUIType);
					break;
				}
				case "Guide3DHow12":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow12Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow12", m_infoGuideUIType);
					break;
				}
					// Measurement
				case "Measurement":
				{
					// The Measurement popup does not test the button itself. It continues into the
					// case of the first checked sub-item with a known key and carries mb along, so
					// a right click reaches that case's right-click branch. If nothing is checked,
					// the click ends here.
					PopupMenuTool measurementTool = tool as PopupMenuTool;
					if (measurementTool is null)
						return;

					// pick the case for the selected predefined Measurement menu item
					foreach (ToolBase subTool in measurementTool.Tools)
					{
						StateButtonTool stateTool = subTool as StateButtonTool;
						if (stateTool is null)
							continue;

						if (stateTool.Checked)
						{
							// MeasurementHeight1 and MeasurementHeight2 in turn jump on to their
							// single option cases, so one left click can pass through three cases.
							if (subTool.Key == "SingleMeasurement")
								goto case "SingleMeasurement";
							else if (subTool.Key == "MultiMeasurement")
								goto case "MultiMeasurement";
							else if (subTool.Key == "MeasurementHeight1")
								goto case "MeasurementHeight1";
							else if (subTool.Key == "MeasurementHeight2")
								goto case "MeasurementHeight2";
							else if (subTool.Key == "CumulativeMeasurement")
								goto case "CumulativeMeasurement";
							else if (subTool.Key == "AngleMeasurement")
								goto case "AngleMeasurement";
						}
					}

					break;
				}
				case "AngleMeasurement":
				{
					// AngleMeasurement has a single option button: a left click shows it and then
					// falls through to the goto into AngleMeasurementHow1. Every other button
					// returns inside the else, and a right click first calls
					// OnMeasureHow1RightClick for "AngleMeasurement".
					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							ToolBase menuTool = m_objHowToolbar.Tools["AngleMeasurementHow1"];
							if (menuTool != null)
							{
								menuTool.InstanceProps.Visible = DefaultableBoolean.True;
								m_listInfoMeasure.Add(menuTool);
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}
					}
					else
					{
						if (mb == MouseButtons.Right)
							Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, "AngleMeasurement");
						return;
					}
					goto case "AngleMeasurementHow1";
				}
				case "SingleMeasurement":
				{
					if (mb == MouseButtons.Left)
					{
						// The family is stored before the toolbar work, and only on a left click.
						// The right-click branch below passes the literal to OnMeasureRightClick
						// and leaves the field unchanged.
						m_infoGuideUIType = "SingleMeasurement"; 

						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if ((menuTool.Key == "SingleMeasurementHow1") || 
									(menuTool.Key == "SingleMeasurementHow2") ||
									(menuTool.Key == "SingleMeasurementHow3"))
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// pick the case for the checked Single Measurement item
						foreach (object listItem in m_listInfoMeasure)
						{
							// The first checked option wins. Example: with SingleMeasurementHow2
							// checked, control reaches OnMeasureHow2Click(view,
							// "SingleMeasurement").
							StateButtonTool stateTool = listItem as StateButtonTool;
							if ((stateTool != null) && stateTool.Checked)
							{
								if (stateTool.Key == "SingleMeasurementHow1")
									goto case "SingleMeasurementHow1";
								else if (stateTool.Key == "SingleMeasurementHow2")
									goto case "SingleMeasurementHow2";
								else if (stateTool.Key == "SingleMeasurementHow3")
									goto case "SingleMeasurementHow3";
							}
						}
					}
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "SingleMeasurement");
					break;
				}
				case "MultiMeasurement":
				{
					if (mb == MouseButtons.Left)
					{
						// Single and multi measurement call the same How handlers and are told
						// apart only by m_infoGuideUIType. Example: a MultiMeasurement click
						// followed by MultiMeasurementHow2 calls OnMeasureHow2Click(view,
						// "MultiMeasurement").
						m_infoGuideUIType = "MultiMeasurement";

						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if ((menuTool.Key == "MultiMeasurementHow1") ||
									(menuTool.Key == "MultiMeasurementHow2") ||
									(menuTool.Key == "MultiMeasurementHow3"))
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// pick the case for the checked Multi Measurement item
						foreach (object listItem in m_listInfoMeasure)
						{
							StateButtonTool stateTool = listItem as StateButtonTool;
							if ((stateTool != null) && stateTool.Checked)
							{
								if (stateTool.Key == "MultiMeasurementHow1")
									goto case "MultiMeasurementHow1";
								else if (stateTool.Key == "MultiMeasurementHow2")
									goto case "MultiMeasurementHow2";
								else if (stateTool.Key == "MultiMeasurementHow3")
									goto case "MultiMeasurementHow3";
							}
						}
					}
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "MultiMeasurement");
					break;
				}
				case "SingleMeasurementHow1":
				{
					// The family is filled in only when the field equals string.Empty. A null
					// field is not equal to string.Empty and stays null, and any other stored
					// value, including one from another family, is passed on as it is.
					if (m_infoGuideUIType == string.Empty)
						m_infoGuideUIType = "SingleMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, m_infoGuideUIType);
					break;
				}
				case "SingleMeasurementHow2":
				{
					if (m_infoGuideUIType == string.Empty)
						m_infoGuideUIType = "SingleMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow2Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow2RightClick(view, m_infoGuideUIType);
					break;
				}
				case "SingleMeasurementHow3":
				{
					if (m_infoGuideUIType == string.Empty)
						m_infoGuideUIType = "SingleMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow3Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow3RightClick(view, m_infoGuideUIType);
					break;
				}
				case "MultiMeasurementHow1":
				{
					// The multi-measurement options default to "MultiMeasurement" under the same
					// empty-string rule.
					if (m_infoGuideUIType == string.Empty)
						m_infoGuideUIType = "MultiMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, m_infoGuideUIType);
					break;
				}
				case "MultiMeasurementHow2":
				{
					if (m_infoGuideUIType == string.Empty)
						m_infoGuideUIType = "MultiMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow2Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow2RightClick(view, m_infoGuideUIType);
					break;
				}
				case "MultiMeasurementHow3":
				{
					if (m_infoGuideUIType == string.Empty)
						m_infoGuideUIType = "MultiMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow3Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow3RightClick(view, m_infoGuideUIType);
					break;
				}
				case "AngleMeasurementHow1":
				{
					// Unlike the single and multi options, this case always overwrites the family
					// with "AngleMeasurement", so its result does not depend on earlier clicks.
					m_infoGuideUIType = "AngleMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, m_infoGuideUIType);
					break;
				}
				case "MeasurementHeight2How1":
				{
					// This case always stores "HeightMeasurement2" before calling the shared How1
					// handlers. MeasurementHeight2 jumps here after showing this button.
					m_infoGuideUIType = "HeightMeasurement2";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, m_infoGuideUIType);
					break;
				}
				case "CumulativeMeasurement":
				{
					if (mb == MouseButtons.Left)
					{
						// Cumulative measurement has two options and stores
						// "CumulativeMeasurement" on a left click before showing them. Its option
						// cases default to the same value under the empty-string rule.
						m_infoGuideUIType = "CumulativeMeasurement";

						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							foreach (ToolBase menuTool in m_objHowToolbar.Tools)
							{
								if ((menuTool.Key == "CumulativeMeasurementHow1") ||
									(menuTool.Key == "CumulativeMeasurementHow2"))
								{
									menuTool.InstanceProps.Visible = DefaultableBoolean.True;
									m_listInfoMeasure.Add(menuTool);
								}
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}

						// pick the case for the checked Cumulative Measurement item
						foreach (object listItem in m_listInfoMeasure)
						{
							StateButtonTool stateTool = listItem as StateButtonTool;
							if ((stateTool != null) && stateTool.Checked)
							{
								if (stateTool.Key == "CumulativeMeasurementHow1")
									goto case "CumulativeMeasurementHow1";
								else if (stateTool.Key == "CumulativeMeasurementHow2")
									goto case "CumulativeMeasurementHow2";
							}
						}
					}
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "CumulativeMeasurement");
					break;
				}
				case "CumulativeMeasurementHow1":
				{
					if (m_infoGuideUIType == string.Empty)
						m_infoGuideUIType = "CumulativeMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, m_infoGuideUIType);
					break;
				}
				case "CumulativeMeasurementHow2":
				{
					if (m_infoGuideUIType == string.Empty)
						m_infoGuideUIType = "CumulativeMeasurement";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow2Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow2RightClick(view, m_infoGuideUIType);
					break;
				}
				case "MeasurementHeight1":
				{	
					// MeasurementHeight1 follows the AngleMeasurement single-option pattern, but
					// its right click calls OnMeasureRightClick rather than the How1 right-click
					// handler.
					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							ToolBase menuTool = m_objHowToolbar.Tools["MeasurementHeight1How1"];
							if (menuTool != null)
							{
								menuTool.InstanceProps.Visible = DefaultableBoolean.True;
								m_listInfoMeasure.Add(menuTool);
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}
					}
					else
					{
						if (mb == MouseButtons.Right)
							Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "MeasurementHeight1");
						return;
					}
					goto case "MeasurementHeight1How1";
				}
				case "MeasurementHeight1How1":
				{	
					// This case stores "HeightMeasurement1", overwriting any earlier family, and
					// then calls the shared How1 handlers.
					m_infoGuideUIType = "HeightMeasurement1";

					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, m_infoGuideUIType);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, m_infoGuideUIType);
					break;
				}
				case "MeasurementHeight2":
				{
					// MeasurementHeight2 mirrors MeasurementHeight1, using the
					// MeasurementHeight2How1 button.
					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							ToolBase menuTool = m_objHowToolbar.Tools["MeasurementHeight2How1"];
							if (menuTool != null)
							{
								menuTool.InstanceProps.Visible = DefaultableBoolean.True;
								m_listInfoMeasure.Add(menuTool);
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}
					}
					else
					{
						if (mb == MouseButtons.Right)
							Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "MeasurementHeight2");
						return;
					}
					goto case "MeasurementHeight2How1";
				}

				// Text tool
				case "Text":
				{
					// The Text popup continues into TextTool or TextLabelTool for the first
					// checked one and passes mb along.
					PopupMenuTool textTool= tool as PopupMenuTool;
					if (textTool is null)
						return;

					// pick the case for the selected predefined Text menu item
					foreach (ToolBase subTool in textTool.Tools)
					{
						StateButtonTool stateTool = subTool as StateButtonTool;
						if (stateTool != null)
						{
							if (stateTool.Checked)
							{
								if (subTool.Key == "TextTool")
									goto case "TextTool";
								else if (subTool.Key == "TextLabelTool")
									goto case "TextLabelTool";
							}
						}
					}
					break;
				}
				case "TextTool":
				{
					// A left click shows TextHow1 and continues into that case. A right click
					// calls the text right-click handler and returns, so that handler runs only
					// once. Other buttons also reach TextHow1, which ignores them.
					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							ToolBase menuTool = m_objHowToolbar.Tools["TextHow1"];
							if (menuTool != null)
							{
								menuTool.InstanceProps.Visible = DefaultableBoolean.True;
								m_listInfoMeasure.Add(menuTool);
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}
					}
					else if (mb == MouseButtons.Right)
					{
						Brivelin.CyCore.Text.TextTool.OnTextRightClick(view);
						return;
					}
					goto case "TextHow1";	
				}
				case "TextHow1":
				{	
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Text.TextTool.OnTextHow1Click(view);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Text.TextTool.OnTextRightClick(view);
					break;
				}
				case "TextLabelTool":
				{
					// The label tool uses the same shape with the TextLabelHowLine button and the
					// label right-click handler.
					if (mb == MouseButtons.Left)
					{
						bool restoreOutlookBar = true;
						try
						{
							restoreOutlookBar = this.BeginToolbarUpdate();
							RestoreToolbarVisibilities();

							ToolBase menuTool = m_objHowToolbar.Tools["TextLabelHowLine"];
							if (menuTool != null)
							{
								menuTool.InstanceProps.Visible = DefaultableBoolean.True;
								m_listInfoMeasure.Add(menuTool);
							}
						}
						catch (Exception exc)
						{
							Logging.Log(this, exc);
						}
						finally
						{
							this.EndToolbarUpdate(restoreOutlookBar);
						}
					}
					else if (mb == MouseButtons.Right)
					{
						Brivelin.CyCore.Text.TextLabelTool.OnTextLabelRightClick(view);
						return;
					}
					goto case "TextLabelHowLine";	
				}
				case "TextLabelHowLine":
				{
					if (mb == MouseButtons.Left)
						Brivelin.CyCore.Text.TextLabelTool.OnTextLabelHowLineClick(view);
					else if (mb == MouseButtons.Right)
						Brivelin.CyCore.Text.TextLabelTool.OnTextLabelRightClick(view);
					break;
				}

				// Object Transformation tool
				case "MoveSelection":
				{
					if (mb == MouseButtons.Left)
					{
						// doc is non-null only when view is non-null, so this one check guarantees
						// both for the move and rotate commands.
						if (doc is null)
							return;
						doc.MoveSelection(view, false);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "MoveSelectionPoint":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						// The Point variants pass true as the last argument to the same document
						// method, and the plain variants pass false.
						doc.MoveSelection(view, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RotateSelectionViewPlane":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						doc.RotateSelectionInViewPlane(view, false);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RotateSelectionPointViewPlane":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						doc.RotateSelectionInViewPlane(view, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RotateSelectionXAxis":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						// The axis rotations choose AxisType.X, Y or Z, again with false for the
						// plain variant and true for the Point variant.
						doc.RotateSelection(view, AxisType.X, false);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RotateSelectionXPointAxis":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						doc.RotateSelection(view, AxisType.X, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RotateSelectionYAxis":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						doc.RotateSelection(view, AxisType.Y, false);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RotateSelectionYPointAxis":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						doc.RotateSelection(view, AxisType.Y, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RotateSelectionZAxis":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						doc.RotateSelection(view, AxisType.Z, false);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "RotateSelectionZPointAxis":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						doc.RotateSelection(view, AxisType.Z, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// Object Drawing Priority tool
				case "DrawingPriorityMax":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						// The priority commands act on doc.SelectedObjects and end quietly when it
						// is null or empty.
						BaseObjectCollList selColl = doc.SelectedObjects;
						if ((selColl is null) || (selColl.Count <= 0))
							return;

						foreach (IBaseObject selObj in selColl)
						{
							// Each object leaves the view manager before its DrawingPriority
							// changes and is inserted again afterwards, so it re-enters under the
							// new value. Max sets 20 and Min sets 0, whatever the old value was.
							doc.ViewManRemove(selObj as BaseObject, true);
							selObj.DrawingPriority = 20;
							doc.ViewManInsert(selObj as BaseObject, true);
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "DrawingPriorityMin":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						BaseObjectCollList selColl = doc.SelectedObjects;
						if ((selColl is null) || (selColl.Count <= 0))
							return;

						foreach (IBaseObject selObj in selColl)
						{
							doc.ViewManRemove(selObj as BaseObject, true);
							selObj.DrawingPriority = 0;
							doc.ViewManInsert(selObj as BaseObject, true);
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "DrawingPriorityUp":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						BaseObjectCollList selColl = doc.SelectedObjects;
						if ((selColl is null) || (selColl.Count <= 0))
							return;

						foreach (IBaseObject selObj in selColl)
						{
							doc.ViewManRemove(selObj as BaseObject, true);
							// Up and Down step the current value by one; for example, 5 becomes 6
							// or 4.
							selObj.DrawingPriority++;
							doc.ViewManInsert(selObj as BaseObject, true);
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "DrawingPriorityDown":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						BaseObjectCollList selColl = doc.SelectedObjects;
						if ((selColl is null) || (selColl.Count <= 0))
							return;

						foreach (IBaseObject selObj in selColl)
						{
							doc.ViewManRemove(selObj as BaseObject, true);
							selObj.DrawingPriority--;
							doc.ViewManInsert(selObj as BaseObject, true);
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// Combine Objects tool
				case "GroupObjects":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						// Group and ungroup test the buttons with two separate ifs rather than
						// else if. The effect is the same, since Left and Right exclude each
						// other.
						doc.GroupSelectedObjects(view);
					}
					if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "UngroupObjects":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						doc.UngroupSelectedObjects(view);
					}
					if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "MultiCopySelection":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;

						// starts "multi copy" tool of selection in viewer (only if something is selected)
						IBaseObject selObj = doc.SelectedObjects[0];
						// The multi-copy tool is pushed only when the first selected entry is
						// non-null. It is pushed with false as the second argument, where the
						// other tools pushed in this method pass true.
						if (selObj is null)
							return;
						doc.ToolStack.Push(new ToolMultiCopy(doc, view.ActiveFoil), false);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "CopySelectionPoint":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						// paste selection as a block with user-defined insertion-point
						doc.CopySelection();
						// This runs the same CopySelection and Paste calls as the Copy and Paste
						// commands, in that order. The only difference is true as Paste's second
						// argument.
						doc.Paste(view, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// Properties Assignment tool
				case "AssignProperties":
				{
					if (mb == MouseButtons.Left)
					{
						if (doc is null)
							return;
						// Only the first selected object is handed to AssignObjectProperties.
						Brivelin.CyCore.Editing.AssignProperties.AssignProperties.AssignObjectProperties(
							doc.SelectedObjects[0]);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// Shading Toolbar Item
				// View Menu - Display Mode Sub Menu
				case "DispWire":
				{
					// The display modes need the active MDI child to be a View3D whose ViewMap is
					// a ViewMap3D. The view taken at the top of the method is not used here.
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.DisplayMode = DisplayMode.Wired;
						// When the mode was picked from a menu, the owning menu takes the chosen
						// item's small image, so the parent entry shows the mode now in use. Each
						// display and background mode case below repeats this step.
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "DispInklined":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
					    return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.DisplayMode = DisplayMode.Inklined;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "DispFullFeatured":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.DisplayMode =  DisplayMode.FullFeatured;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "DispGTex":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.DisplayMode =  DisplayMode.GouraudTextured;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "DispHiddenLine":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.DisplayMode =  DisplayMode.HiddenLine;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// View Menu - Background Mode Sub Menu
				case "ViewOrtho":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;

					if (mb == MouseButtons.Left)
					{
						StateButtonTool stateTool = tool as StateButtonTool;
						if (stateTool is null)
							return;
						// Orthographic projection follows the button's Checked value.
						vmap3d.IsOrtho = stateTool.Checked;
						
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				case "InternalLights":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;

					if (mb == MouseButtons.Left)
					{
						StateButtonTool stateTool = tool as StateButtonTool;
						if (stateTool is null)
							return;
						// A left click sets InternalLightsOn from the check state. A right click
						// edits the view foil's SunAndMoonProps and applies them to this map only
						// when the dialog returns OK; ShadowSim's right click also lands here.
						vmap3d.InternalLightsOn = stateTool.Checked;
					}
					else if (mb == MouseButtons.Right)
                    {

						BView3D bView3d = vmap3d.ViewFoil as BView3D;
						if (bView3d is null)
							return;
						SunAndMoonData sunMoonData = bView3d.SunAndMoonProps;
						if ((sunMoonData is null) || (sunMoonData.ShowDialog() != DialogResult.OK))
							return;
						sunMoonData.ApplyToViewMap(vmap3d);
					}
					break;
				}
				
				case "BackPic":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						// The background cases set BackgroundMode to Picture, PictureTile,
						// PictureCenter, Environment, Color or Gradient, and update the menu image
						// in the same way as the display modes.
						vmap3d.BackgroundMode = BackgroundMode.Picture;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "BackPicTile":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.BackgroundMode = BackgroundMode.PictureTile;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "BackPicCenter":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.BackgroundMode = BackgroundMode.PictureCenter;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "BackPicEnvironment":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.BackgroundMode = BackgroundMode.Environment;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "BackColor":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.BackgroundMode = BackgroundMode.Color;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "BackGradient":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						vmap3d.BackgroundMode = BackgroundMode.Gradient;
						if (tool.OwnerIsMenu)
						{
							ToolBase owningMenu = tool.OwningMenu;
							if (owningMenu != null)
								owningMenu.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// cases for complete pulldown menu bar-entry
				case "DisplayMode":
				{
					if (mb == MouseButtons.Left)
					{
						// A left click on the menu entry itself opens its popup. A right click
						// opens the 3D foil's VisuProps dialog and applies it to the view's
						// ViewMap3D only on OK; BackgroundMode's right click reuses this branch.
						PopupMenuTool popupTool = tool as PopupMenuTool;
						if (popupTool is null)
							return;
						popupTool.ShowPopup();
					}
					else if (mb == MouseButtons.Right)
					{
						View3D view3d = this.ActiveMdiChild as View3D;
						if (view3d is null)
							return;
						BView3D bView3d = view3d.ViewMap.ViewFoil as BView3D;
						if (bView3d is null)
							return;
						ViewSettings visuSettings = bView3d.VisuProps;
						if ((visuSettings is null) || (visuSettings.ShowDialog() != DialogResult.OK))
							return;
						visuSettings.ApplyToViewMap(view3d.ViewMap as ViewMap3D);
					}
					break;
				}
				case "BackgroundMode":
				{
					if (mb == MouseButtons.Left)
					{
						PopupMenuTool popupTool = tool as PopupMenuTool;
						// Here a tool that is not a popup ends with break instead of return. Since
						// nothing follows the switch, the result is the same.
						if (popupTool is null)
							break;
						popupTool.ShowPopup();
					}
					else if (mb == MouseButtons.Right)
						goto case "DisplayMode";
					break;
				}

				// View Menu - Renderings
				case "ViewPointCombo":
				{
					// The viewpoint combo reacts only to a right click, which continues into
					// AddViewpointButton's right-click branch and opens the viewpoints dialog.
					if (mb != MouseButtons.Right)
						return;
					goto case "AddViewpointButton";
				}

				// ToolBar - ComboBox

				case "AddViewpointButton":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						// A left click extracts a new viewpoint from the current 3D map and opens
						// it for editing. The document UI is refreshed only when that dialog
						// returns OK; a right click opens ViewPointsHandler for the document under
						// the same OK rule.
						BViewPoint newViewPoint = vmap3d.ExtractViewPoint();
						if ((newViewPoint != null) && (newViewPoint.ShowDialog(this) == DialogResult.OK))
							UpdateDocumentUI();
					}
					else if (mb == MouseButtons.Right)
					{
						ViewPointsHandler dialog = new ViewPointsHandler(view3d.Document);
						if (dialog.ShowDialog() == DialogResult.OK)
							UpdateDocumentUI();
					}
					break;
				}
			
				case "SetPointOfView":
				{
					if (mb == MouseButtons.Left)
					{
						// Placing a point of view needs a graphic view and a document. The tool is
						// pushed onto view.Document's stack, which is the same document as doc.
						if ((view is null) || (!view.IsGraphicView) || (doc is null))
							return;
						Tool tool3d = new ToolPOV(doc, view.ActiveFoil, ResourceHelper.GetString("strPlacingPOV"), null, Tool.ExclusiveMode.Enabled);
						view.Document.ToolStack.Push(tool3d, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "Raytrace":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						// A left click starts a raytrace of the current map. A right click opens
						// the foil's RaytraceProps dialog, whose result is not checked here;
						// RaytraceSection's right click also comes here.
						vmap3d.Raytrace();
					}
					else if (mb == MouseButtons.Right)
					{
						BView3D bView3d = vmap3d.ViewFoil as BView3D;
						if (bView3d is null)
							return;
						RaytraceSettings raySettings = bView3d.RaytraceProps;
						if (raySettings is null)
							return;
						raySettings.ShowDialog();
					}
					break;
				}
				case "RaytraceSection":
				{
					if (mb == MouseButtons.Left)
					{
						// The section raytrace runs only when the IView is a View3D, and it pushes
						// a rectangle render tool bound to the active foil.
						if ((view is null) || (doc is null) || (view is not View3D))
							return;
						Tool rayTool = new ToolRectRender(doc, view.ActiveFoil);
						doc.ToolStack.Push(rayTool, true);
					}
					else if (mb == MouseButtons.Right)
						goto case "Raytrace";
					break;
				}
				case "WalkthroughMode":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						// A left click runs a walkthrough on the map, and a right click opens the
						// foil's WalkthroughProps dialog.
						vmap3d.Walkthrough();
					}
					else if (mb == MouseButtons.Right)
					{
						BView3D bView3d = vmap3d.ViewFoil as BView3D;
						if (bView3d is null)
							return;
						WalkthroughSettings walkSettings = bView3d.WalkthroughProps;
						if (walkSettings is null)
							return;
						walkSettings.ShowDialog();
					}
					break;
				}

				case "SavePicture":
				{
					// Saving a picture chooses its dialog by the type of the active child:
					// RenderHandler for a View3D and SaveBitmapHandler for a View2D, both with the
					// OkCancel, Help and Apply flags. Any other child type does nothing.
					if (this.ActiveMdiChild is View3D)
					{
						View3D view3d = this.ActiveMdiChild as View3D;
						if (view3d is null)
							return;
						ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
						if (vmap3d is null)
							return;
						
						if (mb == MouseButtons.Left)
						{
							RenderHandler dialog = new RenderHandler(vmap3d.View.Document);
							dialog.ShowDialog(this, DialogCreateFlags.OkCancel | DialogCreateFlags.Help | DialogCreateFlags.Apply); 
						}

						else if (mb == MouseButtons.Right)
							return;
					}
					else if (this.ActiveMdiChild is View2D)
					{
						View2D view2d = this.ActiveMdiChild as View2D;
						if (view2d is null)
							return;

						if (mb == MouseButtons.Left)
						{
							Brivelin.CyCore.Graphics2D.SaveBitmapHandler dialog = new Brivelin.CyCore.Graphics2D.SaveBitmapHandler(view2d);
							dialog.ShowDialog(
								this, DialogCreateFlags.OkCancel | DialogCreateFlags.Help | DialogCreateFlags.Apply);
						}

						else if (mb == MouseButtons.Right)
							return;
					}
					break;
				}
				case "ShadowSim":
				{
					if (mb == MouseButtons.Left)
					{
						if ((view is null) || (doc is null) || (view is not View3D))
							return;
						ShadowSimTool tool3d = new ShadowSimTool(doc, view, view.ActiveFoil);
						// The shadow simulation tool is built first and pushed only if it reports
						// HasValidData; otherwise it is dropped.
						if (!tool3d.HasValidData) 
							return;
						doc.ToolStack.Push(tool3d, true);
					}
					else if (mb == MouseButtons.Right)
						goto case "InternalLights";
					break;
				}
				case "ReplaceMaterial":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						// Replace material and replace texture use the same ToolReplaceMaterial
						// class with different titles. The last argument is false for material and
						// true for texture.
						ToolReplaceMaterial replaceTool = new ToolReplaceMaterial(
							view3d.Document, view3d.ActiveFoil, Brivelin.CyCore.ResourceHelper.GetString("strReplaceMaterial"), null, Tool.ExclusiveMode.Enabled, false);
						view3d.Document.ToolStack.Push(replaceTool, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "ReplaceTexture":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
	
					if (mb == MouseButtons.Left)
					{
						ToolReplaceMaterial replaceTool = new ToolReplaceMaterial(
							view3d.Document, view3d.ActiveFoil, ResourceHelper.GetString("strReplaceTexture"), null, Tool.ExclusiveMode.Enabled, true);
						view3d.Document.ToolStack.Push(replaceTool, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}
				case "EditMaterial":
				{
					View3D view3d = this.ActiveMdiChild as View3D;
					if (view3d is null)
						return;
					ViewMap3D vmap3d = view3d.ViewMap as ViewMap3D;
					if (vmap3d is null)
						return;
					if (mb == MouseButtons.Left)
					{
						// EditMaterial pushes a ToolEditMaterial onto the 3D view's document
						// stack, using the active foil and an exclusive tool mode.
						ToolEditMaterial editTool = new ToolEditMaterial(
							view3d.Document, view3d.ActiveFoil, ResourceHelper.GetString("strEditMaterial"), null, Tool.ExclusiveMode.Enabled);
						view3d.Document.ToolStack.Push(editTool, true);
					}
					else if (mb == MouseButtons.Right)
						return;
					break;
				}

				// menu entries without an own action
				case "MDIWindowList":
				// These keys are listed only so that they stop here. Without a case they would run
				// the default chain and end in LogUnhandledTool.
				case "FileMenu":
				case "PrintPreview":
				case "EditMenu":
				case "ViewMenu":
				case "ZoomMenu":
				case "Settings":
				case "Customize":
				case "WindowMenu":
				case "SectionViewHow2":
				case "HelpMenu":
				case "Tools":
					break;

				// the case pick for the GUI Element for the active state button tool state
				default:
				{
					// Any key without its own case goes through this chain of handlers. Each one
					// returns true once it has dealt with the tool, and that ends the chain, so
					// their order decides which handler wins when more than one would accept a
					// key. LogUnhandledTool runs only when no earlier handler claimed the tool. A new key
					// given its own case above never reaches this chain.
					if (HandleClickChecks(tool, mb))
						return;
					// HandleLanguageClick receives tool as StateButtonTool, so any other kind of
					// tool reaches it as null.
					if (HandleLanguageClick(tool as StateButtonTool))
						return;
					if (HandleRecentFileClick(tool))
						return;
					if (HandlePlugInToolKeyClick(tool, mb))
						return;
					// When a tool is recognised as a temporary how button, the click ends here
					// with no action in this method.
					if (IsTemporaryHowButton(tool))
						return;
					if (HandleToolbarsMenuClick(tool))
						return;
					// last resort
					LogUnhandledTool(tool, mb);
					break;
				}
			}

		}

	}
}
