/*
 * Turns menu items from the native AshInet2Api library into host menu entries, and sends the
 * user's clicks back to that library as command IDs. The constructor reads the display strings
 * from resources and takes the version from the executing assembly. Initialize registers a plug-in
 * menubar menu and a training-videos entry, then walks the PlugIn, Cyberd and Help item lists. As
 * it goes, it fills two lookup tables that map each created entry's key to its native command ID.
 * The click handlers read those tables, so they resolve nothing until Initialize has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Brivelin.CyCore;
using static Brivelin.CyCore.Application;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;


namespace Brivelin.PlugIns.AshWeb
{
	public partial class AshWeb : IPlugIn
	{
		private readonly string _mName = "";
		private readonly string _mDescription = "";
		private readonly string _mAuthor = "";
		private readonly string _mVersion = "";

		/// <summary>
		/// Filled only from the Cyberd group, where each entry gets a fresh Guid key; read by
		/// OnMenuEntryCyberdClick.
		/// </summary>
		private readonly Dictionary<Guid, AshInet2Api.AinetMenuID> _mMenuCommandTable;
		/// <summary>
		/// Keyed by PlugInMenuEntry.Key for the PlugIn and Help groups; Dictionary.Add throws
		/// ArgumentException if two entries yield the same key.
		/// </summary>
		private readonly Dictionary<string, AshInet2Api.AinetMenuID> _mMenuTextCommandTable;

		public AshWeb()
		{
			_mName        = ResourceHelper.GetString("strPlugInName");
			_mDescription = ResourceHelper.GetString("strPlugInDescription");
			_mAuthor      = ResourceHelper.GetString("strPlugInAuthor");
			_mVersion     = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

			#region Menu Command Hash Table
			_mMenuCommandTable = new Dictionary<Guid, AshInet2Api.AinetMenuID>();
			_mMenuTextCommandTable = new Dictionary<string, AshInet2Api.AinetMenuID>();
			#endregion
		}

		#region IPlugIn Interface Members
		/// <summary>
		/// If the menubar menu cannot be registered, the exception is logged and the method returns
		/// at once, so no entries are added and both tables stay empty.
		/// </summary>
		public void Initialize(IPlugInHost plugInHost)
		{
			#region Menu

			Guid guid;
			try
			{
				guid = ResourceHelper.GetGuid("PlugInMenu");
				// The version resources are opened only to fetch the menu image; the finally block
				// closes them whether the registration succeeds or throws.
				VersionResources.ReadOpen();
				plugInHost.PlugInMenubarAddMenu(guid, 
					ResourceHelper.GetString("strPlugInMenu"),
					VersionResources.ReadValue<Bitmap>("img3DCad", null));
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return;
			}
			finally
			{
				VersionResources.ReadClose();
			}

			// Holds only the Cyberd icons, because those entries go to the host in one batch at
			// the end; PlugIn and Help icons are registered one at a time through MenuAddImage.
			var imageList = new ImageList();
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.ImageSize = new Size(16, 16);

			var menuEntries = new MenuEntryList();

			var videoMenuEntry = new PlugInMenuEntry(
				this, ResourceHelper.GetString("strTrainingVideos"),
				MenuCategories.HELP,
				SubMenuCategories.OPEN_WEB_DOCUMENTS,
				OnMenuEntryTrainingVideosClick) {
				EntryIndex = 5,
				Activate = MenuEntryActivation.Always,
				ImageIndex = plugInHost.MenuAddImage(
															ResourceHelper.LoadBitmap("imgVideo"),
															Color.Transparent)
			};
			plugInHost.MenuAddEntry(videoMenuEntry);

			#region PLugIn menu

			// The count is queried again on every pass, and slots holding NULL_MENU_ID are
			// skipped.
			for (var i = 0; i < AshInet2Api.ainet_GetMenuItemsCount(AshInet2Api.AinetMenuType.PlugIn); ++i)
			{
				var menuCommandId = AshInet2Api.ainet_GetMenuItemsID(AshInet2Api.AinetMenuType.PlugIn, i);
				if (menuCommandId == AshInet2Api.AinetMenuID.NULL_MENU_ID)
					continue;

				var menuEntryText = AshInet2Api.ainet_GetMenuItemsText(AshInet2Api.AinetMenuType.PlugIn, i);
				// The native text is copied into a managed string before ainet_FreeWideString
				// releases the buffer below, so the entry never points at freed memory.
				var menuEntryMarshaledValue = Marshal.PtrToStringUni(menuEntryText);
				var pluginMenuEntry = new PlugInMenuEntry(
					this, menuEntryMarshaledValue,
					MenuCategories.TOOLS, SubMenuCategories.PLUG_INS,
					OnMenuPlugInClick);
				AshInet2Api.ainet_FreeWideString(menuEntryText);
				_mMenuTextCommandTable.Add(pluginMenuEntry.Key, menuCommandId);

				var icon = AshInet2Api.ainet_GetMenuItemsImage(AshInet2Api.AinetMenuType.PlugIn, i);
				if (icon != IntPtr.Zero)
				{
					// Icon.FromHandle does not take ownership of the handle, and ToBitmap makes a
					// copy, so the native icon can be destroyed right after the copy.
					var logo = Icon.FromHandle(icon);
					pluginMenuEntry.ImageIndex = plugInHost.MenuAddImage(logo.ToBitmap(), Color.Transparent);
					User32Api.DestroyIcon(icon);
				}

				plugInHost.MenuAddEntry(pluginMenuEntry);
			}
			#endregion

			#region Menu Cyberd

			// In this group a NULL_MENU_ID item acts as a separator and starts a new group. For
			// IDs [A, NULL, B, C], A and B are marked FirstInGroup and C is not.
			var firstInGroup = true;
			for (var i = 0; i < AshInet2Api.ainet_GetMenuItemsCount(AshInet2Api.AinetMenuType.Cyberd); ++i)
			{
				var menuCommandId = AshInet2Api.ainet_GetMenuItemsID(AshInet2Api.AinetMenuType.Cyberd, i);
				if (menuCommandId == AshInet2Api.AinetMenuID.NULL_MENU_ID)
				{
					firstInGroup = true;
					continue;
				}

				// A new Guid is the only link between this entry and its native command ID.
				var key = Guid.NewGuid();
				_mMenuCommandTable.Add(key, menuCommandId);
				var menuEntry = new MenuEntry(key) {DocumentRelated = false, FirstInGroup = firstInGroup};
				var menuEntryText = AshInet2Api.ainet_GetMenuItemsText(AshInet2Api.AinetMenuType.Cyberd, i);
				menuEntry.Text = Marshal.PtrToStringUni(menuEntryText);
				AshInet2Api.ainet_FreeWideString(menuEntryText);
				var icon = AshInet2Api.ainet_GetMenuItemsImage(AshInet2Api.AinetMenuType.Cyberd, i);
				if (icon != IntPtr.Zero)
				{
					var logo = Icon.FromHandle(icon);
					menuEntry.ImageIndex = imageList.Images.Add(logo.ToBitmap(), Color.Transparent);
					User32Api.DestroyIcon(icon);
				}
				menuEntry.ClickHandler = OnMenuEntryCyberdClick;
				menuEntries.Add(menuEntry);
				
				#region Group first
				firstInGroup = false; 
				#endregion
			}
			#endregion

			#region Menu Help

			for (int i = 0; i < AshInet2Api.ainet_GetMenuItemsCount(AshInet2Api.AinetMenuType.Help); ++i)
			{
				var menuCommandId = AshInet2Api.ainet_GetMenuItemsID(AshInet2Api.AinetMenuType.Help, i);
				if (menuCommandId == AshInet2Api.AinetMenuID.NULL_MENU_ID)
					continue;

				var menuEntryText = AshInet2Api.ainet_GetMenuItemsText(AshInet2Api.AinetMenuType.Help, i);
				var menuEntryMarshaledValue = Marshal.PtrToStringUni(menuEntryText);
				var pluginMenuEntry = new PlugInMenuEntry(
					this, menuEntryMarshaledValue,
					MenuCategories.HELP, SubMenuCategories.OPEN_WEB_DOCUMENTS,
					OnMenuPlugInClick);
				AshInet2Api.ainet_FreeWideString(menuEntryText);
				_mMenuTextCommandTable.Add(pluginMenuEntry.Key, menuCommandId);

				var icon = AshInet2Api.ainet_GetMenuItemsImage(AshInet2Api.AinetMenuType.Help, i);
				if (icon != IntPtr.Zero)
				{
					var logo = Icon.FromHandle(icon);
					pluginMenuEntry.ImageIndex = plugInHost.MenuAddImage(logo.ToBitmap(), Color.Transparent);
					User32Api.DestroyIcon(icon);
				}

				plugInHost.MenuAddEntry(pluginMenuEntry);
			}
			#endregion

			// Reaching this line means the guid assignment above succeeded, since a failure would
			// have returned early.
			plugInHost.PlugInMenubarAddMenuEntries(guid, imageList, menuEntries);
			#endregion
		}

		public void Dispose()
		{
		}

		public string Description
		{
			get { return _mDescription; }
		}

		public string Author
		{
			get { return _mAuthor; }
		}

		public string Name
		{
			get { return _mName; }
		}

		public string Version
		{
			get { return _mVersion; }
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Keys missing from the table are ignored. The command runs against the main window
		/// handle, and the main form is closed if the library answers CLOSE_WINDOW.
		/// </summary>
		private void OnMenuEntryCyberdClick(IView window, Guid key, bool activated)
		{
			if (_mMenuCommandTable.ContainsKey(key))
			{
				var result = AshInet2Api.ainet_ProcessMenuItem(MDIForm.Handle, (int)_mMenuCommandTable[key]);
				if (result == AshInet2Api.AinetResult.CLOSE_WINDOW)
				{
					MDIForm.Close();
				}
			}
		}

		/// <summary>
		/// Uses the same lookup as the Cyberd handler but keyed by entry text, and the library's
		/// result is not checked.
		/// </summary>
		private void OnMenuPlugInClick(IView window, string key)
		{
			if (_mMenuTextCommandTable.ContainsKey(key))
			{
				AshInet2Api.ainet_ProcessMenuItem(MDIForm.Handle, (int)_mMenuTextCommandTable[key]);
			}
		}

		/// <summary>
		/// Uses no instance state; exceptions are logged so they do not escape into the host's menu
		/// dispatch.
		/// </summary>
		private static void OnMenuEntryTrainingVideosClick(IView window, string key)
		{
			try
			{
				AshInet2Api.ainet_OpenWebTargetInBrowser("tutorials");
			}
			catch (Exception ex)
			{
				Logging.Log("OnMenuEntryTrainingVideosClick", ex);
			}
		}
		#endregion
	}
}
