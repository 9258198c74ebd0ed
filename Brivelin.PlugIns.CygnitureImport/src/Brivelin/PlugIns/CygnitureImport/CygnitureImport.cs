/*
 * Adds a File > Import menu entry and a file-type register so the user can pick a project file and
 * load it into the active document. Initialize sets the native DLL search directory, adds the menu
 * entry inactive, registers an IORegister holding a CygnitureLoader, keeps its id and then
 * activates the entry. OnImport reads two install paths from the local-machine registry, builds an
 * open dialog from the stored register, checks the file extension and passes the file and catalog
 * path to the chosen loader. OnImport relies on the id that Initialize stores.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI;
using System.IO;
using System.Reflection;
using Brivelin.PrilaZo.Win32;
using CygnitureLoading;


namespace Brivelin.PlugIns.CygnitureImport
{
	/// <summary>
	/// Cygniture Import PlugIn
	/// </summary>
	public class CygnitureImport: IPlugIn
	{
		#region Consts and Declarations

		//Fields
        readonly string _Name = ResourceHelper.GetString("strPlugInName");
        readonly string _Description = ResourceHelper.GetString("strPlugInDescription");
		string _Author = ResourceHelper.GetString("strPlugInAuthor");
		/// <summary>
		/// Taken from the executing assembly's metadata, so it follows the build's assembly version
		/// rather than a resource string.
		/// </summary>
		string _Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        
        // <summary>
        // IORegister for (multiple) Cygnitures.
        // </summary>
        private int _IoRegisterCoaId;
		#endregion // Consts and Declarations


        #region IPlugIn Members

		public void Initialize(IPlugInHost plugInHost)
		{
            string dllPath = Path.Combine(GlobalConfig.AppPlugInPath, "CreativeQualero\\Cygniture");
            // SetDllDirectory adds the plug-in subfolder to the process DLL search path, so native
            // libraries loaded later are also found there.
            Kernel32Api.SetDllDirectory(dllPath);

            PlugInMenuEntry menuEntry;
            menuEntry = new PlugInMenuEntry(this, ResourceHelper.GetString("mnuFileImport"), MenuCategories.File, SubMenuCategories.FileImport, new MenuEntryEventHandler(OnImport));

            // The entry stays inactive until the register below has been added and its id stored,
            // because OnImport looks the register up by that id.
            menuEntry.Activate = MenuEntryActivation.No;

            plugInHost.MenuAddEntry(menuEntry);

			// Register Cygniture for designing (multiple) coas.
			IORegister ioRegisterCoa = new IORegister(ResourceHelper.GetString("strXmlFileDescription"));
			ioRegisterCoa.Loaders.Add(new CygnitureLoader());
			// Refreshes the supported file types after the loader is added, so the list reflects
			// the CygnitureLoader.
			ioRegisterCoa.UpdateSupportedFileTypes();
			// The registry returns the index under which OnImport later finds this register.
			_IoRegisterCoaId = IOManager.IORegistry.Add(ioRegisterCoa);

			// PlugIn jetzt erst aktivieren!
            menuEntry.Activate = MenuEntryActivation.Yes;
        }

		/// <summary>
		/// Importiert ein Cygniture Project.
		/// </summary>
		/// <param name="sender">Der Sender</param>
		/// <param name="itemName">Der Menüpunkt</param>
		private void OnImport(IView sender, string itemName)
		{
			// Both paths stay empty if any registry key along the chain is missing.
			string homeDesignerPath = string.Empty;
			string catalogDirPath = string.Empty;

			// Zuerst gültige Pfade ermitteln
			#region Get pathes from registry
			using (Microsoft.Win32.RegistryKey hklmSubKeySoftware = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software"))
			if (hklmSubKeySoftware != null)
			{
				using (Microsoft.Win32.RegistryKey hklmSubKeyCreativeQualero = hklmSubKeySoftware.OpenSubKey("Creative Qualero GmbH"))
				if (hklmSubKeyCreativeQualero != null)
				{
					using (Microsoft.Win32.RegistryKey hklmSubKeyCygniture = hklmSubKeyCreativeQualero.OpenSubKey("Pelmerel Home Designer"))
					if (hklmSubKeyCygniture != null)
					{
						using (Microsoft.Win32.RegistryKey hklmSubKeyTargetDir = hklmSubKeyCygniture.OpenSubKey("TargetDir"))
						if (hklmSubKeyTargetDir != null)
						{
							// GetValue("") reads the key's default (unnamed) value.
							homeDesignerPath = (string)hklmSubKeyTargetDir.GetValue("");
						}
						using (Microsoft.Win32.RegistryKey hklmSubKeyCatalogDir = hklmSubKeyCygniture.OpenSubKey("CatalogDir"))
						if (hklmSubKeyCatalogDir != null)
						{
							catalogDirPath = (string)hklmSubKeyCatalogDir.GetValue("");
						}
					}
				}
			}
			#endregion

			#region Dialog Öffnen etc.
			// CoaDesigner FileRegister holen
			IORegister cygnitureCoaDesignerRegister = IOManager.IORegistry[_IoRegisterCoaId];
			CyOpenFileDialog dlgImportFile = new CyOpenFileDialog(_IoRegisterCoaId, cygnitureCoaDesignerRegister.Loaders);

			// CoreImages FileRegister holen
            IORegister cyioregBmp = IOManager.IORegistry[CyFileType.Generic];
            IFolder fldDefBmp = cyioregBmp.DefaultPaths.GetDefaultPath();

			// With an empty or missing install path the dialog keeps its own starting folder.
			if (Directory.Exists(homeDesignerPath))
			{
				dlgImportFile.InitialFolder = new FileSystemFolder(Path.Combine(homeDesignerPath, "Projects"));
			}

			if (dlgImportFile.ShowDialog() != DialogResult.OK)
				return;
			#endregion

			// Check ChosenFile is a .cygniture File and supported by the plugin
            if ((Path.GetExtension(dlgImportFile.ChosenFile).ToLower() != CygnitureCore.ResourceHelper.GetString("strProjectExtensionWithDot")) &&
				(Path.GetExtension(dlgImportFile.ChosenFile).ToLower() != ".plo"))
			return;

			// Import The Cygniture...
			CygnitureLoader cygnitures = dlgImportFile.ChosenLoader as CygnitureLoader;
			// The as-cast gives null when the chosen loader is not a CygnitureLoader, and then
			// nothing is loaded.
			if (cygnitures != null)
			{
				// The catalog path may still be empty here if its registry key was not found.
				cygnitures.Load(dlgImportFile.ChosenFile, Brivelin.CyCore.Application.ActiveDocument, catalogDirPath);
			}
		}



		/// <summary>
		/// Cleanup the Plugin
		/// </summary>
		public void Dispose()
		{
		}


		/// <summary>
		/// These properties return values fixed when the plug-in object is constructed.
		/// </summary>
		public string Description
		{
			get { return _Description; }
		}
		public string Author
		{
			get { return _Author; }
		}
		public string Name
		{
			get { return _Name; }
		}
		public string Version
		{
			get { return _Version; }
		}
		#endregion
	}
}
