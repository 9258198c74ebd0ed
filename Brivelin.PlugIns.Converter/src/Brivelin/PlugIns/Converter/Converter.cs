/*
 * Plugs a converter into the host application. The constructor fills a shared static image list.
 * Initialize first checks the host's application GUID, then registers a tool category with an
 * Explore group and a Replacement group. Only their nested "How" tools carry click handlers, which
 * open the converter view or a replacement dialog. It also adds a help menu entry when a help file
 * is found and stores the registered configuration category in the static Settings. Every trial
 * property calls SevLockApi.InitializeAccess with the application id and trial length before
 * querying.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.PlugIns.Converter
{
	public class Converter : IPlugIn, ILicenseComponent
	{
		public delegate void VoidDelegate();

		/// <summary>
		/// Static and shared by all instances; each constructor clears and refills it in the same
		/// order, so the four adds give indices 0, 1, 2 and 3 every time.
		/// </summary>
		private static readonly ImageList imageList = new ImageList();

		private const string cAppGUID = "CACAD|Converter";
		private const int cTrialDays = 5;
		public const string CygObjWriterExtension = ".cyg";
		/// <summary>
		/// Set by the constructor and read by Initialize when building tool entries; static, so the
		/// last constructed instance's values apply to all.
		/// </summary>
		private static int imgCategoryIndex;
		private static int imgFolderIndex;
		private static int imgReplacementIndex;
		private static int imgReplacementRemoveIndex;
		/// <summary>
		/// Null until Initialize has run; static so other classes can reach it through Settings
		/// without an instance.
		/// </summary>
		private static CyConfigCategory _Settings;

		private readonly string m_sName = ResourceHelper.GetString("strPlugInName");
		private readonly string m_sDescription = ResourceHelper.GetString("strPlugInDescription");
		private readonly string m_sAuthor = ResourceHelper.GetString("strPlugInAuthor");
		private readonly string m_sVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

		private ConvBrowser _convBrowser;
		private ConvControl _convControl;
		private string _sHelpFile;

		public Converter()
		{
			// The same color is passed to every Images.Add call, so magenta pixels in each bitmap
			// are treated as transparent.
			imageList.TransparentColor = System.Drawing.Color.Magenta;
			imageList.Images.Clear();
			imgCategoryIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("ObjConverter.bmp"), imageList.TransparentColor);
			imgFolderIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("Folder.bmp"), imageList.TransparentColor);
			imgReplacementIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("imgReplacement"), imageList.TransparentColor);
			imgReplacementRemoveIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("imgReplacementRemove"), imageList.TransparentColor);
		}

		#region IPlugIn Members
		public void Initialize(IPlugInHost plugInHost)
		{
			// Runs before anything is registered, so a host with a different GUID gets no tools,
			// menu entry or config category.
			if (!Brivelin.CyCore.Application.AppGuid.Equals(new Guid("FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542")))
				throw new InvalidHostAppException();

			CategoryToolsData categoryTools = new CategoryToolsData(ResourceHelper.GetGuid("ObjConverter"));
			categoryTools.CategoryPlugIn = this;
			categoryTools.CategoryAndToolsImageList = imageList;
			categoryTools.CategoryImageIndex = imgCategoryIndex;
			categoryTools.CategoryName = ResourceHelper.GetString("strCategoryName");
			categoryTools.CategoryToolTipText = categoryTools.CategoryName;
			categoryTools.DocumentRelated = false;

			// Builds two levels: the category holds the Explore and Replacement tools, and each of
			// those holds its own SubOrHowTools list of clickable entries.
			categoryTools.CategoryTools = new ToolsDataList();
			ToolsData showModelsTools = new ToolsData(ResourceHelper.GetGuid("Folder"));
			showModelsTools.ToolName = ResourceHelper.GetString("strExplore");
			showModelsTools.ToolType = ToolsData.TypeOfTool.Tool;
			showModelsTools.ToolImageIndex = imgFolderIndex;
			showModelsTools.ToolTipText = showModelsTools.ToolName;
			showModelsTools.SubOrHowTools = new ToolsDataList();
			categoryTools.CategoryTools.Add(showModelsTools);
			// Reuses the Explore name and folder image of its parent tool; its click starts the
			// converter view.
			ToolsData startConverterHowTools = new ToolsData(ResourceHelper.GetGuid("FolderHow"));
			startConverterHowTools.ToolType = ToolsData.TypeOfTool.Tool;
			startConverterHowTools.ToolName = ResourceHelper.GetString("strExplore");
			startConverterHowTools.ToolTipText = startConverterHowTools.ToolName;
			startConverterHowTools.ToolImageIndex = imgFolderIndex;
			startConverterHowTools.ToolClickHandler += new ToolClickEventHandler(OnConverterStart);
			showModelsTools.SubOrHowTools.Add(startConverterHowTools);
			ToolsData replacementsTools = new ToolsData(ResourceHelper.GetGuid("Replacement"));
			replacementsTools.ToolName = ResourceHelper.GetString("strReplacement");
			replacementsTools.ToolType = ToolsData.TypeOfTool.Tool;
			replacementsTools.ToolImageIndex = imgReplacementIndex;
			replacementsTools.ToolTipText = replacementsTools.ToolName;
			replacementsTools.SubOrHowTools = new ToolsDataList();
			categoryTools.CategoryTools.Add(replacementsTools);
			ToolsData createReplacementsHowTools = new ToolsData(ResourceHelper.GetGuid("ReplacementHowCreate"));
			createReplacementsHowTools.ToolType = ToolsData.TypeOfTool.Tool;
			createReplacementsHowTools.ToolName = ResourceHelper.GetString("strReplacementCreate");
			createReplacementsHowTools.ToolTipText = createReplacementsHowTools.ToolName;
			createReplacementsHowTools.ToolImageIndex = imgReplacementIndex;
			createReplacementsHowTools.ToolClickHandler += new ToolClickEventHandler(OnReplacementCreate);
			replacementsTools.SubOrHowTools.Add(createReplacementsHowTools);
			ToolsData removeReplacementsHowTools = new ToolsData(ResourceHelper.GetGuid("ReplacementHowRemove"));
			removeReplacementsHowTools.ToolType = ToolsData.TypeOfTool.Tool;
			removeReplacementsHowTools.ToolName = ResourceHelper.GetString("strReplacementRemove");
			removeReplacementsHowTools.ToolTipText = removeReplacementsHowTools.ToolName;
			removeReplacementsHowTools.ToolImageIndex = imgReplacementRemoveIndex;
			removeReplacementsHowTools.ToolClickHandler += new ToolClickEventHandler(OnReplacementRemove);
			replacementsTools.SubOrHowTools.Add(removeReplacementsHowTools);

			plugInHost.CategoryAddTools(categoryTools);

			_sHelpFile = plugInHost.GetHelpFilePath(ResourceHelper.GetString("strHelpFile"));
			// The help menu entry is added only when the host returns a path; OnClickConvHelp
			// relies on this to have a non-null file.
			if (_sHelpFile != null)
			{
				PlugInMenuEntry helpMenu = new PlugInMenuEntry(this, ResourceHelper.GetString("strPlugInName"), MenuCategories.Help, SubMenuCategories.Help_About, new MenuEntryEventHandler(OnClickConvHelp));
				plugInHost.MenuAddEntry(helpMenu);
			}

			// Registration comes last, so Settings stays null if any earlier step throws.
			_Settings = (CyConfigCategory)plugInHost.RegisterConfigCategory(this);
		}

		public void Dispose()
		{
		}

		public string Description
		{
			get
			{
				return this.m_sDescription;
			}
		}

		public string Author
		{
			get
			{
				return this.m_sAuthor;
			}
		}

		public string Name
		{
			get
			{
				return this.m_sName;
			}
		}

		public string Version
		{
			get
			{
				return this.m_sVersion;
			}
		}
		#endregion

		#region ILicenseComponent Members
		public string ApplicationID
		{
			get { return cAppGUID; }
		}

		public bool IsLicensed
		{
			get
			{
				return true;
			}
		}

		public int TrialDaysLeft
		{
			get
			{
				SevLockApi.InitializeAccess(cAppGUID, cTrialDays);
				// No clamping is applied; for example, 2 days used gives 5 - 2 = 3.
				return cTrialDays - SevLockApi.DaysUsed();
			}
		}

		public bool TrialExpired
		{
			get
			{
				SevLockApi.InitializeAccess(cAppGUID, cTrialDays);

				return SevLockApi.TrialExpired(cTrialDays);
			}
		}

		public int ReadLicenseFile(string path)
		{
			// A missing file returns 9 without touching SevLockApi; otherwise the ReadKeyFile
			// result is passed through unchanged.
			if (!File.Exists(path))
				return 9;

			SevLockApi.InitializeAccess(cAppGUID, cTrialDays);
			return SevLockApi.ReadKeyFile(path, 0);
		}

		#endregion

		public static CyConfigCategory Settings
		{
			get { return _Settings; }
		}

		private void OnConverterStart(IView parentView, Guid toolGUID)
		{
			try
			{
				// The browser and control are created once and reused, so later clicks add the
				// same view object again instead of building a new one.
				if (this._convBrowser == null && this._convControl == null)
				{
					_convBrowser = new ConvBrowser(Brivelin.CyCore.Application.MDIForm);
					_convControl = new ConvControl(this);
					_convControl.Dock = DockStyle.Fill;
					_convBrowser.Controls.Add(_convControl);
				}

				Brivelin.CyCore.Application.MDIParent.AddCustomView(this._convBrowser);
			}
			catch (Exception ex)
			{
				// Errors are both logged and shown to the user here, whereas the replacement
				// handlers only log them.
				Logging.Log(this, "OnConverterStart", ex, LoggingType.Error);
				MessageBox.Show(ex.Message);
			}
		}

		private void OnReplacementCreate(IView parentView, Guid toolGUID)
		{
			try
			{
				// The handler's mode decides the work done; OnReplacementRemove differs only in
				// passing Remove.
				ReplacementHandler.WorkingMode workingMode = ReplacementHandler.WorkingMode.Create;
				ReplacementHandler replacementHandler = new ReplacementHandler(workingMode);

				using (ReplacementDialog dialog = new ReplacementDialog(replacementHandler))
				if (dialog.ShowDialog(Brivelin.CyCore.Application.MDIWindow) == DialogResult.OK)
				{
					// Runs only when the dialog closes with OK; cancelling leaves the handler
					// unused, and the using block disposes the dialog either way.
					replacementHandler.HandleReplacementChunks();
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}

		private void OnReplacementRemove(IView parentView, Guid toolGUID)
		{
			try
			{
				ReplacementHandler.WorkingMode workingMode = ReplacementHandler.WorkingMode.Remove;
				ReplacementHandler replacementHandler = new ReplacementHandler(workingMode);

				// Same flow as OnReplacementCreate: chunks are handled only on OK, and any
				// exception is logged without a message box.
				using (ReplacementDialog dialog = new ReplacementDialog(replacementHandler))
				if (dialog.ShowDialog(Brivelin.CyCore.Application.MDIWindow) == DialogResult.OK)
				{
					replacementHandler.HandleReplacementChunks();
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}

		private void OnClickConvHelp(IView parentView, string strTag)
		{
			// Opens the table of contents of the path stored by Initialize, with the main MDI form
			// as owner.
			Help.ShowHelp(Brivelin.CyCore.Application.MDIForm, this._sHelpFile, HelpNavigator.TableOfContents);
		}
	}
}
