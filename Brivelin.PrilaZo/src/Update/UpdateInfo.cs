namespace Brivelin.PrilaZo.Update
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;
	using Brivelin.PrilaZo.Bits;

	/// <summary>
	/// A component offered for download: an update of the application, a plug-in or an add-on. It
	/// names the file (Identifier, relative to the application folder) it installs in its Version.
	/// </summary>
	public class UpdateInfo : ICommonInfo
	{
		private readonly StatusInfo status = new StatusInfo();
		private UpdateInfoCollection parent;
		private Guid guid;
		private string identifier = string.Empty;
		private VersionInfo version;

		public UpdateInfoCollection Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		public CommonInfoType InfoType
		{
			get
			{
				UpdateCategory category = parent != null ? parent.Parent : null;
				if (category == null || category.CategoryType == UpdateCategoryType.Updates)
				{
					return CommonInfoType.Update;
				}
				return category.CategoryType == UpdateCategoryType.PlugIns ? CommonInfoType.PlugIn : CommonInfoType.AddOn;
			}
		}

		public Guid Guid
		{
			get { return guid; }
			set { guid = value; status.UniqueStatusID = UniqueStatusID; }
		}

		public string Identifier
		{
			get { return identifier; }
			set { identifier = value ?? string.Empty; }
		}

		public VersionInfo Version
		{
			get { return version; }
			set { version = value; status.UniqueStatusID = UniqueStatusID; }
		}

		public string Name { get; set; }
		public string Description { get; set; }
		public string ToolTipURL { get; set; }
		public string MoreInfoURL { get; set; }
		public string Url { get; set; }
		public string Md5 { get; set; }
		public long Size { get; set; }
		public bool ShutDownAppToInstall { get; set; }

		public StatusInfo Status
		{
			get { return status; }
		}

		/// <summary>
		/// The key of the component's status and of its download job: guid and version.
		/// </summary>
		public string UniqueStatusID
		{
			get { return string.Format("{0}_{1}", guid, version); }
		}

		/// <summary>
		/// The version of the installed file the component replaces, or null when it is not installed.
		/// </summary>
		private Version InstalledVersion
		{
			get
			{
				if (identifier.Length == 0)
				{
					return null;
				}
				string file = Path.Combine(Application.StartupPath, identifier);
				if (!File.Exists(file))
				{
					return null;
				}
				FileVersionInfo info = FileVersionInfo.GetVersionInfo(file);
				return new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
			}
		}

		public bool IsAlreadyInstalled
		{
			get
			{
				Version installed = InstalledVersion;
				return installed != null && version != null && installed >= version.GetVersion();
			}
		}

		public bool IsUpdateOfInstalledComponent
		{
			get
			{
				Version installed = InstalledVersion;
				return installed != null && version != null && installed < version.GetVersion();
			}
		}

		/// <summary>
		/// Where the download is stored: the file name of the URL in the download path.
		/// </summary>
		public string GetLocalPath()
		{
			string fileName = Path.GetFileName(new Uri(Url).LocalPath);
			return Path.Combine(UpdateManager.Options.DownloadPath, fileName);
		}

		/// <summary>
		/// Brings the status up to date with the component's download job.
		/// </summary>
		public void UpdateStatus()
		{
			BitsJob job = UpdateManager.GetDownloadJob(UniqueStatusID);
			if (job == null)
			{
				if (status.UpdateStatusAvailable)
				{
					status.UpdateStatus = File.Exists(status.LocalFile) ? UpdateStatusType.DownloadCompleted : UpdateStatusType.DownloadFailed;
				}
				return;
			}
			switch (job.State)
			{
				case JobState.Transferred:
				case JobState.Acknowledged:
					status.UpdateStatus = UpdateStatusType.DownloadCompleted;
					status.DownloadProgress = 1;
					break;
				case JobState.Error:
				case JobState.Cancelled:
					status.UpdateStatus = UpdateStatusType.DownloadFailed;
					break;
				default:
					JobProgress progress = job.Progress;
					status.UpdateStatus = UpdateStatusType.DownloadInProgress;
					status.DownloadProgress = progress.BytesTotal > 0 ? (double)progress.BytesTransferred / progress.BytesTotal : 0;
					break;
			}
		}

		internal static UpdateInfo Read(XmlElement element)
		{
			UpdateInfo info = new UpdateInfo();
			info.Guid = new Guid(element.GetAttribute("Guid"));
			info.Identifier = element.GetAttribute("Identifier");
			info.Version = new VersionInfo(element.GetAttribute("Version"));
			info.Name = element.GetAttribute("Name");
			info.Description = element.InnerText;
			info.ToolTipURL = element.GetAttribute("ToolTipURL");
			info.MoreInfoURL = element.GetAttribute("MoreInfoURL");
			info.Url = element.GetAttribute("Url");
			info.Md5 = element.GetAttribute("Md5");
			info.Size = element.HasAttribute("Size") ? long.Parse(element.GetAttribute("Size"), CultureInfo.InvariantCulture) : 0;
			info.ShutDownAppToInstall = element.GetAttribute("ShutDownAppToInstall") == "true";
			return info;
		}
	}

	/// <summary>
	/// The components of one update category.
	/// </summary>
	public class UpdateInfoCollection : List<UpdateInfo>
	{
		public UpdateCategory Parent { get; set; }

		public new void Add(UpdateInfo info)
		{
			info.Parent = this;
			base.Add(info);
		}
	}

	public class UpdateCategory
	{
		private readonly UpdateCategoryType categoryType;
		private readonly UpdateInfoCollection infos = new UpdateInfoCollection();

		public UpdateCategory(UpdateCategoryType categoryType)
		{
			this.categoryType = categoryType;
			infos.Parent = this;
		}

		public UpdateCategoryType CategoryType
		{
			get { return categoryType; }
		}

		public UpdateInfoCollection Infos
		{
			get { return infos; }
		}
	}

	/// <summary>
	/// The components offered for download, read from the update info file:
	/// &lt;UpdateInfo&gt;&lt;Category Type="Updates"&gt;&lt;Component Guid=".." Identifier="App.exe"
	/// Version="1.2.0.0" Name=".." Url=".." Md5=".." Size=".." ShutDownAppToInstall="true"
	/// ToolTipURL=".." MoreInfoURL=".."&gt;description&lt;/Component&gt;...
	/// </summary>
	public class UpdateInfoFile
	{
		private readonly List<UpdateCategory> categories = new List<UpdateCategory>();

		public UpdateInfoFile()
		{
		}

		public UpdateInfoFile(string path)
		{
			Path = path;
			Read();
		}

		public string Path { get; set; }

		public List<UpdateCategory> Categories
		{
			get { return categories; }
		}

		public void Read()
		{
			categories.Clear();
			XmlDocument document = new XmlDocument();
			document.Load(Path);
			foreach (XmlElement categoryElement in document.DocumentElement.SelectNodes("Category"))
			{
				UpdateCategory category = new UpdateCategory((UpdateCategoryType)Enum.Parse(typeof(UpdateCategoryType), categoryElement.GetAttribute("Type")));
				foreach (XmlElement element in categoryElement.SelectNodes("Component"))
				{
					category.Infos.Add(UpdateInfo.Read(element));
				}
				categories.Add(category);
			}
		}
	}
}
