namespace Brivelin.PrilaZo.Update
{
	using System;
	using Brivelin.PrilaZo.Configuration;

	/// <summary>
	/// The user's choices for searching updates and showing news, kept in the update options file.
	/// </summary>
	public class UpdateOptions : ICopyable<UpdateOptions>
	{
		public UpdateOptions()
		{
			SearchType = UpdateSearchType.OnApplicationStartup;
			UpdateInterval = 7;
			Flags = UpdateFlags.ShowDownloadedUpdatesOnStartup;
		}

		public UpdateOptions(UpdateOptions source)
		{
			CopyValuesFrom(source);
		}

		public void CopyValuesTo(UpdateOptions destination)
		{
			destination.CopyValuesFrom(this);
		}

		public void CopyValuesFrom(UpdateOptions source)
		{
			DownloadPath = source.DownloadPath;
			SearchType = source.SearchType;
			UpdateInterval = source.UpdateInterval;
			Flags = source.Flags;
			LastUpdateSearchDate = source.LastUpdateSearchDate;
			LastNewsShownDate = source.LastNewsShownDate;
		}

		public string DownloadPath { get; set; }
		public UpdateSearchType SearchType { get; set; }

		/// <summary>
		/// Days between two automatic searches with UseUpdateInterval.
		/// </summary>
		public int UpdateInterval { get; set; }

		public UpdateFlags Flags { get; set; }
		public DateTime LastUpdateSearchDate { get; set; }
		public DateTime LastNewsShownDate { get; set; }

		public bool ShowDownloadedUpdatesOnStartup
		{
			get { return (Flags & UpdateFlags.ShowDownloadedUpdatesOnStartup) != 0; }
			set { Flags = value ? Flags | UpdateFlags.ShowDownloadedUpdatesOnStartup : Flags & ~UpdateFlags.ShowDownloadedUpdatesOnStartup; }
		}

		/// <summary>
		/// Whether to search for updates now: always at start, never without automatic updates, or
		/// once the update interval has passed since the last search.
		/// </summary>
		public bool ShouldCheckForUpdates
		{
			get
			{
				switch (SearchType)
				{
					case UpdateSearchType.OnApplicationStartup:
						return true;
					case UpdateSearchType.UseUpdateInterval:
						return DateTime.Now - LastUpdateSearchDate >= TimeSpan.FromDays(UpdateInterval);
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// News are shown once a day.
		/// </summary>
		public bool ShouldShowNews
		{
			get { return LastNewsShownDate.Date < DateTime.Today; }
		}

		public void RememberLastUpdateSearchDate()
		{
			LastUpdateSearchDate = DateTime.Now;
			UpdateManager.WriteDefaults();
		}

		public void RememberLastNewsShownDate()
		{
			LastNewsShownDate = DateTime.Now;
			UpdateManager.WriteDefaults();
		}

		public bool ReadDefaults(CyConfigCategory category)
		{
			if (category == null)
			{
				return false;
			}
			DownloadPath = category.GetValue("DownloadPath", DownloadPath);
			SearchType = category.GetValue("SearchType", SearchType);
			UpdateInterval = category.GetValue("UpdateInterval", UpdateInterval);
			Flags = category.GetValue("Flags", Flags);
			LastUpdateSearchDate = category.GetValue("LastUpdateSearchDate", LastUpdateSearchDate);
			LastNewsShownDate = category.GetValue("LastNewsShownDate", LastNewsShownDate);
			return true;
		}

		/// <summary>
		/// Stores the options in the category and saves its configuration.
		/// </summary>
		public bool WriteDefaults(CyConfigCategory category)
		{
			if (category == null)
			{
				return false;
			}
			category.SetValue("DownloadPath", DownloadPath);
			category.SetValue("SearchType", SearchType);
			category.SetValue("UpdateInterval", UpdateInterval);
			category.SetValue("Flags", Flags);
			category.SetValue("LastUpdateSearchDate", LastUpdateSearchDate);
			category.SetValue("LastNewsShownDate", LastNewsShownDate);
			return category.Configuration.PersistChanges();
		}
	}
}
