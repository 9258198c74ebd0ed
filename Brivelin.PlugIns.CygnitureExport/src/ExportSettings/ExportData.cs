/*
 * Holds the export settings that the properties page edits and the writer consumes: the chosen
 * stories, file name, target folder and optional subfolder. Copies go through CloneIt, and
 * defaults for TargetPath and CreateSubDir are read from and written to a config category.
 * AddDialogPages attaches the properties page bound to this instance, and CreateOutputFile turns
 * the settings into a .dpf path.
 */
using System;
using System.Collections.Generic;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PlugIns.CygnitureExport;
using System.IO;

namespace ExportSettings
{
	class ExportData : CyDialogData, ICyDialogDefaultsProvider, ICyDialogPageProvider
	{
		/// <summary>
		/// Guids of the stories to export; more than one makes CreateOutputFile add a per-story
		/// suffix.
		/// </summary>
		private List<Guid> iStoryGuids = new List<Guid>();
		private string iSubDirectory;
		private bool iCreateSubDir;
		private string iFileName;
		private string iTargetPath;

		#region Constructors
		public ExportData(ExportData source)
		{
			CloneIt(source, this);
		}

		public ExportData()
		{
		}
		#endregion Constructors

		#region CyDialogData Members

		public override void CopyValuesTo(CyDialogData destination)
		{
			// The cast throws InvalidCastException when destination is not an ExportData.
			CloneIt(this, (ExportData)destination);
		}

		#region ICloneable Members

		public override object Clone()
		{
			return new ExportData(this);
		}

		#endregion

		#endregion CyDialogData Members

		#region ICyDialogDefaultsProvider Members

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory lCategory = eventArgs.ConfigCategory;
			if (lCategory != null)
			{
				iTargetPath = lCategory.GetValue<string>("TargetPath", string.Empty);
				iCreateSubDir = lCategory.GetValue<bool>("CreateSubDir", false);
			}
			// Only TargetPath and CreateSubDir are restored; returns false without touching any
			// field when there is no category.
			return lCategory != null;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory lCategory = eventArgs.ConfigCategory;
			if (lCategory == null)
			{
				return false;
			}
			lCategory.SetValue("TargetPath", iTargetPath);
			lCategory.SetValue("CreateSubDir", iCreateSubDir);

			// The result is whether the configuration persisted the changes.
			return lCategory.Configuration.PersistChanges();
		}

		#endregion

		#region ICyDialogPageProvider Members

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
				return false;

			CygnitureExportPropertiesPage lDialogPage = new CygnitureExportPropertiesPage();
			// Binds the page to this instance, so its UpdateDialogData writes directly into these
			// fields.
			lDialogPage.SetDataReference(this);
			lDialogPage.ListImage = Brivelin.PlugIns.CygnitureExport.ResourceHelper.LoadBitmap("imgExport32");

			// With a parent node, the page goes under it; otherwise it goes at the top level of
			// the container.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(lDialogPage);
			}
			else
			{
				args.PageContainer.PageNodes.Add(lDialogPage);
			}

			return true;
		}

		#endregion

		private void CloneIt(ExportData o, ExportData n)
		{
			// The story list is copied into a new list so edits to the copy's selection do not
			// change the source; the other fields are plain value or string copies.
			n.StoryGuids = new List<Guid>(o.iStoryGuids);
			n.iFileName = o.iFileName;
			n.iSubDirectory = o.iSubDirectory;
			n.iCreateSubDir = o.iCreateSubDir;
			n.iTargetPath = o.iTargetPath;
		}

		public List<Guid> StoryGuids
		{
			get { return iStoryGuids; }
			set { iStoryGuids = value; }
		}

		public string FileName
		{
			get { return iFileName; }
			set { iFileName = value; }
		}

		public string SubDirectory
		{
			get { return iSubDirectory; }
			set { iSubDirectory = value; }
		}

		public string TargetPath
		{
			get { return iTargetPath; }
			set { iTargetPath = value; }
		}

		public bool CreateSubDir
		{
			get { return iCreateSubDir; }
			set { iCreateSubDir = value; }
		}

		public string CreateOutputFile(string subName)
		{
			string lOutPath = iTargetPath;
			// The subfolder is used only when CreateSubDir is true.
			if (iCreateSubDir)
				lOutPath = Path.Combine(iTargetPath, iSubDirectory);

			lOutPath = Path.Combine(lOutPath, iFileName);

			// For example, TargetPath "C:\Out", CreateSubDir true, SubDirectory "Plans", FileName
			// "House", two stories and subName "Ground" give "C:\Out\Plans\House - Ground.dpf";
			// with one story, subName is ignored and the result is "C:\Out\Plans\House.dpf".
			if (iStoryGuids.Count > 1)
			{
				lOutPath += " - " + subName;
			}

			// The check is case-sensitive, so "House.DPF" becomes "House.DPF.dpf".
			if (!lOutPath.EndsWith(".dpf"))
				lOutPath += ".dpf";

			return lOutPath;
		}
	}
}
