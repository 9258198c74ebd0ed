/*
 * Registers a plug-in that adds an Export entry to the File menu and an IO register holding a
 * PlanFileWriter, keeping the register's index for later lookups. When the menu command runs, it
 * works out a target folder from a remembered value, the registry or the catalog path. It then
 * builds ExportData from stored defaults and the active document, shows the settings dialog and,
 * on OK, writes through the chosen PlanFileWriter. After a confirmed dialog, the folder is stored
 * in a static field, so later exports in the same process skip the registry lookup for it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using ExportSettings;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.CygnitureExport
{
	public class CygnitureImport : IPlugIn
	{
		private readonly string iName = ResourceHelper.GetString("strPlugInName");
		private readonly string iDescription = ResourceHelper.GetString("strPlugInDescription");
		private string iAuthor = ResourceHelper.GetString("strPlugInAuthor");
		private string iVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		/// <summary>
		/// Index returned by IOManager.IORegistry.Add in Initialize; the menu command uses it to
		/// find this register and its writers, so Initialize must run first.
		/// </summary>
		private int FileRegIdx;
		/// <summary>
		/// Static, so the folder from the last confirmed export is shared by all instances for the
		/// life of the process; empty means not yet known.
		/// </summary>
		private static string _TargetDir = string.Empty;

		#region IPlugIn Members

		public void Initialize(IPlugInHost plugInHost)
		{
			string ImportPulugInPath = Path.Combine(GlobalConfig.AppPlugInPath, @"CreativeQualero\Cygniture");

			// Sets the DLL search directory to the plug-in's own subfolder so native libraries
			// placed there can be loaded.
			Kernel32Api.SetDllDirectory(ImportPulugInPath);

			PlugInMenuEntry lPlugInEntry = new PlugInMenuEntry(this,
				ResourceHelper.GetString("mnuFileExport"),
				MenuCategories.File,
				SubMenuCategories.Export,
				MenuOnFileExportCmd)
			{ Activate = MenuEntryActivation.AnyActiveView };
			plugInHost.MenuAddEntry(lPlugInEntry);

			IORegister lDfpFileRegister = new IORegister(ResourceHelper.GetString("strDpfFileDescription"));
			lDfpFileRegister.Writers.Add(new PlanFileWriter());
			// Refreshes the register's file types after the writer is added, so the list includes
			// PlanFileWriter's types.
			lDfpFileRegister.UpdateSupportedFileTypes();
			FileRegIdx = IOManager.IORegistry.Add(lDfpFileRegister);
		}

		private void MenuOnFileExportCmd(IView aView, string aMenuEntryParameter)
		{
			string lTargetDir = _TargetDir;
			string lCatDir = string.Empty;

			// Each key is opened read-only and closed innermost first; a missing key at any level
			// skips everything below it, leaving lTargetDir and lCatDir as they were.
			RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
			if (hklm != null)
			{
				RegistryKey cav = hklm.OpenSubKey("Creative Qualero GmbH");
				if (cav != null)
				{
					RegistryKey ashh = cav.OpenSubKey("Pelmerel Home Designer");
					if (ashh != null)
					{
						// The registry target folder is read only when no folder was remembered
						// from an earlier export, while the catalog folder is read every time.
						if (lTargetDir == string.Empty)
						{
							RegistryKey desigentDoc = ashh.OpenSubKey(@"TargetDir");
							if (desigentDoc != null)
							{
								// Reads the key's default (unnamed) value.
								lTargetDir = (string)desigentDoc.GetValue("");
								desigentDoc.Close();
							}
						}

						RegistryKey catalogueDoc = ashh.OpenSubKey(@"CatalogDir");
						if (catalogueDoc != null)
						{
							lCatDir = (string)catalogueDoc.GetValue("");
							catalogueDoc.Close();
						}
						ashh.Close();
					}
					cav.Close();
				}
				hklm.Close();
			}

			if (string.IsNullOrEmpty(lTargetDir))
			{
				// Falls back to the catalog path when neither the remembered folder nor the
				// registry gave one.
				lTargetDir = GlobalConfig.CatalogPath;
			}

			IORegister lFileRegister = IOManager.IORegistry[FileRegIdx];

			CySaveFileDialog lSaveFileDlg = new CySaveFileDialog(FileRegIdx, lFileRegister.Writers);

			ExportData lDefaultSettings = new ExportData();

			CyDialogDefaultsEventArgs lDefaultsEventArgs = new CyDialogDefaultsEventArgs();
			// Looks up the config category for ExportData's plug-in data, so ReadDefaults restores
			// the last saved TargetPath and CreateSubDir.
			lDefaultsEventArgs.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.PlugInData, lDefaultSettings)];
			lDefaultSettings.ReadDefaults(lDefaultsEventArgs);

			BEnvironment lEnvironment = AECManager.GetEnvironment(Application.ActiveDocument);
			// Only the current story is preselected; the page lets the user add others.
			lDefaultSettings.StoryGuids.Add(lEnvironment.CurrentBuilding.CurrentStory.ObjectGuid);

			// A saved document gives its file name without extension, e.g. "C:\Plans\House.abc"
			// gives "House"; an unsaved one gives its document name.
			lDefaultSettings.FileName = Application.ActiveDocument.DocumentFileName != string.Empty ?
				Path.GetFileNameWithoutExtension(Application.ActiveDocument.DocumentFileName) : Application.ActiveDocument.DocumentName;

			// Use the dpf filetype info of the filre dialog
			IORegister lIOReg = IOManager.IORegistry[CyFileType.Dpf];
			lIOReg.DefaultPaths.GetDefaultPath();
			// A stored TargetPath wins. Otherwise the Projects subfolder of lTargetDir is used,
			// but only if lTargetDir exists, e.g. "D:\Data" becomes "D:\Data\Projects".
			if (string.IsNullOrEmpty(lDefaultSettings.TargetPath))
			{
				if (Directory.Exists(lTargetDir))
				{
					lDefaultSettings.TargetPath = Path.Combine(lTargetDir, "Projects");
				}
			}
			// Cancelling returns before writing and before _TargetDir is updated.
			if (lDefaultSettings.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// Writing happens only when the save dialog's chosen writer is a PlanFileWriter; the
			// catalog folder from the registry is passed along, empty if none was found.
			PlanFileWriter lDpfWriter = lSaveFileDlg.ChosenWriter as PlanFileWriter;
			if (lDpfWriter != null)
			{
				lDpfWriter.Write(lDefaultSettings, lCatDir);
			}
			_TargetDir = lTargetDir;
		}

		public void Dispose()
		{
		}

		public string Description
		{
			get { return iDescription; }
		}

		public string Author
		{
			get { return iAuthor; }
		}

		public string Name
		{
			get { return iName; }
		}

		public string Version
		{
			get { return iVersion; }
		}

		#endregion IPlugIn Members

		private void UpdateAvailableObjects(IView aView, Guid aGuid)
		{
		}
	}
}
