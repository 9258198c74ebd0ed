/*
 * Hosts the application's main MDI window and its process entry point. Main prepares
 * configuration, updates, plug-ins and the scene manager before it creates the form and runs the
 * message loop. If the loop fails, Main saves open documents through the document manager and
 * tells the user. The constructor builds the designer controls, then finds the named toolbars and
 * adjusts their tools. WndProc keeps the closing flag that IsApplicationClosing reads, reacts to
 * display changes, and handles a registered interop message. For that message it loads the file
 * named by m_strRemoteProcessingPipeMessage as a scene node and pushes a placement tool onto the
 * active document's tool stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Brivelin.PrilaZo.Update;

using Brivelin.CyGUI.Base;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Printing;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Update;

using Brivelin.CyAEC;

using Brivelin.CyCatalog;

using Brivelin.CyDocMan;

using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Files;

namespace Brivelin.CyApp
{
	using Catalog = Brivelin.CyCatalog.Catalog;

	public partial class MDIParent : Form, IMDIParent
	{

		#region Constant definitions
    
		public readonly string MDIParentPath = "MDIParent";

		#endregion
		
		#region Member variables
		
		readonly ArrayList   m_arlMinWindows;
		readonly ArrayList   m_arlMaxWindows;
		readonly ArrayList   m_arlSplitWindows;
		readonly Hashtable   m_htbMdiDocSaveStates;
		readonly Hashtable   m_htbMdiDocSaveMenuItems;
		readonly ArrayList   m_arlOpenCatalogs;

		bool                 m_bInitialized;
		bool                 m_bToolTipsEnabled = true;
		ICyPersistFormProps  m_objCyPersistFormProps;
		StringObjectDictionary m_objStatusControlsByToolKey;
		StringObjectDictionary m_objContextMenusByToolKey;
		StringObjectDictionary m_objMeasuringToolsByToolKey;
		StringObjectDictionary m_objMeasuringWhatToolsByToolKey;
		StringObjectDictionary m_objProjectTreeDropDownMenusByToolKey;
		ImageList              m_imlModificationIcons;
		readonly DefaultWindowHandler m_objDefaultWindowHandler;
		/// <summary>
		/// Set once in Main through RegisterWindowMessage, before any form exists. Every process
		/// that registers the same string gets the same ID, and WndProc compares each message
		/// against it.
		/// </summary>
		static          int    s_iTraceViewWindowMessageID;
		ManagedPipe            m_objRemoteProcessingPipe;
		Thread                 m_objRemoteProcessingThread;
		string                 m_strRemoteProcessingPipeMessage;
		string                 m_strStartView = string.Empty;
		readonly CacheContextMenu                  m_objCacheContextMenu;
		readonly CatalogProperties                 m_objProperties;
		/// <summary>
		/// Started at the top of Main and raises CollectMemory every 2000 ms for the life of the
		/// process. A System.Timers.Timer without a synchronizing object raises Elapsed on a
		/// thread-pool thread, not on the UI thread.
		/// </summary>
		static System.Timers.Timer s_tmrEmergencyCloseTimer;
		/// <summary>
		/// True only while a 0x10 message is inside WndProc; see the try/finally there.
		/// </summary>
		bool                     m_isApplicationClosing = false;
		bool                     m_isMinimized = false;
		bool                     m_isDLFunction = false;
		string                   m_strInitCurrentDir;
		readonly PrintDocument   m_DocumentPrintDocument = new PrintDocument();
		#endregion

		#region Designer variables

		System.ComponentModel.IContainer components;
		protected UltraToolbarsManager MainToolbarsManager;
		internal UltraStatusBar        MainStatusBar;
		UltraToolbarsDockArea          _MDIParent_Toolbars_Dock_Area_Left;
		UltraToolbarsDockArea          _MDIParent_Toolbars_Dock_Area_Right;
		UltraToolbarsDockArea          _MDIParent_Toolbars_Dock_Area_Top;
		UltraToolbarsDockArea          _MDIParent_Toolbars_Dock_Area_Bottom;
		UltraToolbar                   m_objMainMenubar;
		UltraToolbar                   m_objStandardToolbar;
		UltraToolbar                   m_objWindowToolbar;
		UltraToolbar                   m_objView3DToolbar;
		UltraToolbar                   m_objWhatToolbar;
		UltraToolbar                   m_objHowToolbar;
		UltraToolbar                   m_objPlugInToolbar;
		UltraToolbar                   m_objModificationToolbar;
		UltraToolbar                   m_objPlugInMenubar;
		StateButtonTool                tlsWhatSelect;
		PopupMenuTool                  tlsWhatTools;
		PopupMenuTool                  t_Modifications;
		UltraStatusPanel               lblStatus;
		UltraStatusPanel               lblCoordinateX;
		UltraStatusPanel               lblCoordinateY;
		UltraStatusPanel               lblCoordinateZ;
		ComboBoxTool                   cmbView3DViewPoint;
		ImageList                      imlToolbarImages;
		UltraTabbedMdiManager          MainTabbedMdiManager;
		UltraDockManager               MainDockManager;
		UnpinnedTabArea                _MDIParentUnpinnedTabAreaLeft;
		UnpinnedTabArea                _MDIParentUnpinnedTabAreaRight;
		UnpinnedTabArea                _MDIParentUnpinnedTabAreaTop;
		UnpinnedTabArea                _MDIParentUnpinnedTabAreaBottom;
		AutoHideControl                _MDIParentAutoHideControl;
		WindowDockingArea              windowDockingArea1;
		DockableWindow                 dockableWindow1;
		DockableWindow                 dockableWindow2;
		ListView                       listView1;
		Catalog                        catalog1;
		DocumentViewer                 documentViewer1;
		ImageList                      imlListView;
		ListBox                        listBox1;
		TextBox                        textBox1;
		UltraGroupBox                  groupBox1;
		UltraGroupBox                  groupBox2;
		ListBox                        listBox2;
		TextBox                        textBox2;

		#endregion

		#region Construction and Destruction

		[STAThread]
		public static void Main(string[] args)
		{

			// The timer starts before any initialization, so it also runs while the splash screen,
			// update checks and plug-in loading are under way.
			s_tmrEmergencyCloseTimer                = new System.Timers.Timer();
			s_tmrEmergencyCloseTimer.Interval       = 2000d;
			s_tmrEmergencyCloseTimer.Elapsed       += CollectMemory;
			s_tmrEmergencyCloseTimer.Start();

			try
			{
				// The registry value holds file paths separated by ';'. If any delete throws, the
				// remaining files are skipped and the key is left in place, so the list is tried
				// again on the next start.
				string strExpiredPlugInFiles = RegistryAccess.GetStringRegistryValue("RemoveExpiredPlugIns", string.Empty);

				if (string.IsNullOrEmpty(strExpiredPlugInFiles) == false)
				{
					try
					{
						string[] astrFiles = strExpiredPlugInFiles.Split(';');

						foreach (string strFile in astrFiles)
						{
							File.Delete(strFile);
						}
						RegistryAccess.RemoveRegistryKey("RemoveExpiredPlugIns");

					}
					catch(Exception exc)
					{
						Logging.Log(null, exc);
					}
				}

				// TrySetApartmentState can fail once the apartment is set; the STAThread attribute
				// on Main already requests STA. Mono throws instead of failing for a running thread.
				try { Thread.CurrentThread.TrySetApartmentState(ApartmentState.STA); }
				catch (ThreadStateException) { }
				ErrorHandling.ThreadExceptionHandler app = new ErrorHandling.ThreadExceptionHandler();
            
				// Unhandled UI-thread exceptions then go to the handler object instead of the
				// default Windows Forms dialog.
				System.Windows.Forms.Application.ThreadException += app.OnThreadException;
            
				GlobalConfig.Initialize();
				VersionResources.Initialize();
				
				// When this initialization reports false, Main returns without any message. This
				// path skips the finally block of the second try, so FinalizePlugIns is not
				// called.
				if (AshInet2Api.Initialize() == false)
					return;

				IOManager.Initialize();
				GlobalConfig.ReadExeConfigFile();
				Brivelin.CyCore.Application.Initialize();
				
				// The update-specific settings are added only when an update manager is available.
				// A check can then request shutdown through ShutDownApp, which ends Main before
				// the splash screen appears.
				UpdateManager.Initialize();
				if (UpdateManager.IsAvailable == true)
				{
					Brivelin.CyCore.Application.Settings.AppendUpdateSettings();

					// With online checks enabled, pending updates are shown at startup. Otherwise
					// only a local check runs.
					if (UpdateManager.Options.ShouldCheckForUpdates == true)
					{
						UpdateManager.CheckForUpdates(true);

						Updater.ShowUpdatesOnStartup();
					}
						
					else
						UpdateManager.CheckLocally(true);

					if (UpdateManager.ShutDownApp == true)
					{
						System.Windows.Forms.Application.Exit();	
						return;
					}
				}
				
				SplashScreen.ShowSplashScreen();
				
				s_iTraceViewWindowMessageID = User32Api.RegisterWindowMessage("BriveLinCyViewerInterop");

				// Plug-ins are collected before the core object types and properties are
				// registered, and SceneManager is prepared before OnAppInitialized signals that
				// startup is complete.
				Brivelin.CyCore.Application.CollectPlugIns();
				Brivelin.CyCore.Application.RegisterCoreBaseObjectTypes();
				Brivelin.CyCore.Application.RegisterCoreBaseProperties();

				SceneManager.StartupInitialize();	
			
				Brivelin.CyCore.Application.OnAppInitialized();
			}
			catch (Exception e)
			{
				Logging.Log(null, "Main", e, LoggingType.MessageBox);

				// A BaseUserException carries its own localized text for the user. Any other
				// exception shows the generic fatal-error resource string instead.
				BaseUserException objBue = e as BaseUserException;
				string strMessage;

				if (objBue != null)
					strMessage = objBue.LocalizedUserMessage;
				else
					strMessage = ResourceHelper.GetString("strFatalErrorApplicationExit");

				MessageBox.Show(strMessage, ResourceHelper.GetString("strFatalErrorTitle"),
					MessageBoxButtons.OK, MessageBoxIcon.Stop);

				System.Windows.Forms.Application.Exit();
				return;
			}

			try
			{
				System.Windows.Forms.Application.EnableVisualStyles();
				// DoEvents lets pending messages, such as painting of the splash screen, be
				// processed before the form is built.
				System.Windows.Forms.Application.DoEvents();

				MDIParent objMainForm = new MDIParent();
				// InitializeFormComponent runs after the constructor has found the toolbars and
				// before the message loop starts.
				objMainForm.InitializeFormComponent();
				System.Windows.Forms.Application.Run(objMainForm);
			}
			catch (Exception e)
			{
				Logging.Log(null, e.Message + e.StackTrace, LoggingType.MessageBox);
				Logging.Log(null, "MDIParent.Main", "Fatal Error - Closing Application", LoggingType.Critical);
				// Only exceptions that escape the message loop or form construction arrive here.
				// The finally block below still finalizes plug-ins after an emergency close or a
				// normal exit.
				EmergencyClose(e);
			}
			finally
			{
				Brivelin.CyCore.Application.FinalizePlugIns();
			}
		}

		/// <summary>
		/// Asks the document manager to save every open document, then shows one message naming the
		/// files it returned. Without a document manager nothing is shown.
		/// </summary>
		static void EmergencyClose(Exception exc)
		{
			IDocumentManager objDocManager = Brivelin.CyCore.Application.DocManager;
			if (objDocManager == null)
				return;

			List<string> lstSavedFiles = objDocManager.EmergencySaveAllDocuments();
			// Starts as null; concatenating null with a string yields the string. For returned
			// entries "a.cy", "" and "b.cy" the result is "a.cy\nb.cy\n", because empty entries
			// are skipped.
			string strSavedFiles = null;

			foreach (string strFile in lstSavedFiles)
			{
				if (string.IsNullOrEmpty(strFile) == false)
					strSavedFiles = strSavedFiles + strFile + "\n";
			}

			string strTitle = ResourceHelper.GetString("strFatalErrorTitle");
			string strMessage = ResourceHelper.GetString("strPostMortemMessage");
			strMessage += "\n\n";

			// The saved-files line is added only when at least one non-empty path came back. The
			// exception line is always appended.
			if (string.IsNullOrEmpty(strSavedFiles) == false)
			{
				strMessage += ResourceHelper.GetString("strPostMortemSaveMessage");
				strMessage += strSavedFiles;
			}

			strMessage = strMessage + "\n" + ResourceHelper.GetString("strPostMortemExceptionMessage");

			MessageBox.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		public MDIParent()
		{
			// The designer and menu setup must run first: the toolbar lookup below reads
			// MainToolbarsManager, which they populate.
			InitializeComponent();
			InitializeExtComponent();
			InitializeMenuItems();

			// Window placement is persisted to a file under the key "MainMDIParent" and bounded by
			// the whole virtual screen, so multi-monitor positions are kept.
			m_objCyPersistFormProps = new CyPersistFormProps(this, CyPersistFormProps.PersistType.File, null, SystemInformation.VirtualScreen,
				true, "MainMDIParent");

			m_arlMinWindows        = new ArrayList();
			m_arlMaxWindows        = new ArrayList();
			m_arlSplitWindows      = new ArrayList();

			m_htbMdiDocSaveStates     = new Hashtable();
			m_htbMdiDocSaveMenuItems  = new Hashtable();
			m_arlOpenCatalogs         = new ArrayList();

			m_objDefaultWindowHandler = new DefaultWindowHandler();
			m_objCacheContextMenu = new CacheContextMenu();
			m_objProperties       = new CatalogProperties();

			// Each toolbar is matched by its key. A toolbar whose key is missing leaves its field
			// null, so code that uses these fields depends on the designer providing those keys.
			foreach (UltraToolbar objToolbar in this.MainToolbarsManager.Toolbars)
			{
				if (objToolbar.Key == "MainMenubar")
					m_objMainMenubar = objToolbar;
				else if (objToolbar.Key == "Standard")
					m_objStandardToolbar = objToolbar;
				else if (objToolbar.Key == "Window")
					m_objWindowToolbar = objToolbar;
				else if (objToolbar.Key == "What")
				{
					m_objWhatToolbar = objToolbar;

					tlsWhatSelect      = m_objWhatToolbar.Tools["Select"]          as StateButtonTool;
					tlsWhatTools       = m_objWhatToolbar.Tools["Tools"]           as PopupMenuTool;
				}
				else if (objToolbar.Key == "How")
					m_objHowToolbar = objToolbar;
				else if (objToolbar.Key == "View3D")
				{
					m_objView3DToolbar = objToolbar;

					// Tools up to and including ViewPointCombo are disabled. The break leaves any
					// tools after the combo unchanged. The combo gets an empty ValueList to be
					// filled later.
					foreach (ToolBase objTool in m_objView3DToolbar.Tools)
					{
						objTool.SharedProps.Enabled = false;

						if (objTool.Key == "ViewPointCombo")
						{
							cmbView3DViewPoint = (ComboBoxTool)objTool;
							if (cmbView3DViewPoint == null)
								break;

							cmbView3DViewPoint.ValueList = new ValueList();
							break;
						}
					}
				}
				else if (objToolbar.Key == "PlugIn")
					m_objPlugInToolbar = objToolbar;
				else if (objToolbar.Key == "Modification")
				{
					m_objModificationToolbar = objToolbar;
					t_Modifications       = m_objModificationToolbar.Tools["ModificationCategories"] as PopupMenuTool;
				}
				else if (objToolbar.Key == "PlugInMenubar")
					m_objPlugInMenubar = objToolbar;
			}

			// When the manager contains a MeasuringAngle tool, three tools on the How toolbar are
			// hidden only in that toolbar instance, through InstanceProps.
			if (MainToolbarsManager.Tools.IndexOf("MeasuringAngle") >= 0)
			{
				m_objHowToolbar.Tools["MeasuringDistancePolygon"].InstanceProps.Visible =
					DefaultableBoolean.False;
				m_objHowToolbar.Tools["MeasuringAngle"].InstanceProps.Visible =
					DefaultableBoolean.False;
				m_objHowToolbar.Tools["AngleMeasurementHow1"].InstanceProps.Visible =
					DefaultableBoolean.False;
			}

			BuildMeasuringToolsByToolKey();

			// Without a training-videos URL the tool is removed from the manager entirely.
			// Otherwise its caption is read from version resources, and the designer caption is
			// the fallback.
			if (VersionResources.TrainingVideosUrl == null)
			{
				int iToolIndex = MainToolbarsManager.Tools.IndexOf("TrainingVideos");

				if (iToolIndex >= 0)
					MainToolbarsManager.Tools.RemoveAt(iToolIndex);
			}
			else
			{
				VersionResources.ReadOpen();

				string strTitle = VersionResources.ReadValue<string>("strWizardMenuBarVideos",
					MainToolbarsManager.Tools["TrainingVideos"].SharedProps.Caption);

				MainToolbarsManager.Tools["TrainingVideos"].SharedProps.Caption = strTitle;
				VersionResources.ReadClose();
			}
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Overrides

		protected override void WndProc(ref Message m)
		{
			// Set while the base window procedure runs for message 0x10, so IsApplicationClosing
			// reads true for code called during that message's handling, also through the messages
			// a save prompt dispatches meanwhile; the finally block restores it even if a handler
			// throws.
			bool wasApplicationClosing = m_isApplicationClosing;
			try
			{
				// The flag is OR-ed with its earlier value, so a nested WndProc call for another
				// message during closing does not clear it before the outer call's finally runs.
				m_isApplicationClosing = wasApplicationClosing || m.Msg == 0x10;

				// The base procedure runs first, so the display and composition handlers see the
				// form after default processing.
				base.WndProc (ref m);

				switch (m.Msg)
				{
					case 0x7E: // WM_DISPLAYCHANGE
						SystemConfig.OnDisplayChanged(this);
						break;

					case 0x31E: // WM_DWMCOMPOSITIONCHANGED
						SystemConfig.OnDwmCompositionChanged();
						break;
				}

				// Only a WParam of 1 triggers the import. Any other value of the registered
				// message is ignored after base processing.
				if (m.Msg == s_iTraceViewWindowMessageID)
				{
					if (m.WParam.ToInt32() == 1)
					{
						Brivelin.CyCore.IView objActiveView = Brivelin.CyCore.Application.ActiveView;
						// Nothing happens without an active view with a document and an active
						// foil, or when the path is not an existing file. These returns still pass
						// through the finally block.
						if (objActiveView == null || objActiveView.Document == null ||
							objActiveView.ActiveFoil == null)
							return;

						if (File.Exists(m_strRemoteProcessingPipeMessage) == false)
							return;

						try
						{
							// Running tools are aborted first, so the new placement tool becomes
							// the only tool on the document's stack.
							objActiveView.Document.ToolStack.AbortAllTools();

							// Stays ToolPlaceObject unless an info chunk in the loaded node
							// supplies an object type.
							Type objType = typeof(ToolPlaceObject);

							ISceneNode objNode = SceneManager.LoadSceneNode(m_strRemoteProcessingPipeMessage);

							if (objNode == null)
							{
								throw new BaseInvalidOperationException(
									string.Format("Failed to load {0}!", m_strRemoteProcessingPipeMessage));
							}

							foreach (FileChunk objChunk in objNode.NonVisualChunks)
							{
								if (objChunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
								{
									CygFileInfo file = CygFile.DecodeInfoChunk(objChunk);

									if (file != null)
									{
										// Object types outside the four listed cases keep the
										// Unspecified category for the lookup.
										IFileTypeCategory objCat = FileTypeCategory.Unspecified;

										switch (file.ObjectType)
										{
											case CygObjectType.Bulkhead:
												objCat = IOManager.IOCategories[AECCategoryType.Bulkheads];
												break;
											case CygObjectType.C4C:
												objCat = IOManager.IOCategories[AECCategoryType.CutForClosure];
												break;
											case CygObjectType.FasteningMethod:
												objCat = IOManager.IOCategories[AECCategoryType.FasteningMethods];
												break;
											case CygObjectType.Helper:
												objCat = IOManager.IOCategories[AECCategoryType.Helpers];
												break;
											default:
												break;
										}

										// If several info chunks exist, the last one decides the
										// tool type.
										objType = ToolPlaceObject.SpecializedToolTypes[objCat];
									}
								}
							}

							// Holding Ctrl forces plain mesh placement even when a specialized
							// tool type was found. The same path is taken when the lookup yields
							// ToolPlaceObject itself.
							if (objType == typeof(ToolPlaceObject) ||
								(Control.ModifierKeys & Keys.Control) != 0)
							{
								BMeshObject objMesh = new BMeshObject(objActiveView.Document, m_strRemoteProcessingPipeMessage);
								ToolPlaceObject objTool = new ToolPlaceObject(
									objMesh, objActiveView.Document, objActiveView.ActiveFoil,
									ResourceHelper.GetString("strMeshObjectSingular"),
									Tool.ExclusiveMode.OtherExclusiveToolsByControl);
								objActiveView.Document.ToolStack.Push(objTool, true);
							}
							else
							{
								// The specialized type is constructed through a (document, foil)
								// constructor. If the result is not a Tool, it becomes null and
								// nothing is pushed.
								Tool objTool = Activator.CreateInstance(objType, new object[] { objActiveView.Document, objActiveView.ActiveFoil }) as Tool;
								// File-based tools receive the source path before they are pushed.
								IFileBasedTool objFileTool = objTool as IFileBasedTool;
								if (objFileTool != null)
									objFileTool.Initialize(m_strRemoteProcessingPipeMessage);

								if (objTool != null)
									objActiveView.Document.ToolStack.Push(objTool, true);
							}

							// Setting TopMost and clearing it again raises the window above others
							// without leaving it permanently on top.
							this.TopMost = true;
							this.BringToFront();
							this.TopMost = false;		
						}
						catch (Exception exc)
						{
							// Load failures, including the null-node exception above, are reported
							// in a message box and do not leave WndProc.
							Logging.Log(this, "WndProc - cyViewerInteropMessage", exc.Message, LoggingType.MessageBox);
						}
					}
				}
			}
			finally
			{
				m_isApplicationClosing = wasApplicationClosing;
			}
		}

		#endregion

		#region Properties

		public string StatusText
		{
			get { return lblStatus.Text; }
			set { lblStatus.Text = value; }
		}

		public string StatusCoord
		{
			// Joins the three coordinate panels with tabs, the same format the setter splits.
			get { return string.Format("{0}\t{1}\t{2}", lblCoordinateX.Text, lblCoordinateY.Text,
				lblCoordinateZ.Text); }
			set
			{
				// A null or empty value clears all three panels.
				if (string.IsNullOrEmpty(value))
				{
					lblCoordinateX.Text = string.Empty;
					lblCoordinateY.Text = string.Empty;
					lblCoordinateZ.Text = string.Empty;

					return;
				}

				string[] astrStatus = value.Split( '\t' );

				// For "1.5\t2\t-3" the three panels get "1.5", "2" and "-3". Any other number of
				// parts puts the whole text into X and leaves Y and Z unchanged.
				if (astrStatus.Length == 3)
				{
					lblCoordinateX.Text = astrStatus[0];
					lblCoordinateY.Text = astrStatus[1];
					lblCoordinateZ.Text = astrStatus[2];
				}
				else
				{
					lblCoordinateX.Text = value;
				}
			}
		}

		public PrintDocument PrintDocument
		{
			// The same instance is returned on every call, created with the form.
			get { return m_DocumentPrintDocument; }
		}

		public bool IsApplicationClosing
		{
			get { return m_isApplicationClosing; }
		}

		internal bool ToolTipsEnabled
		{
			get { return m_bToolTipsEnabled; }
		}

		#endregion
	}
}
