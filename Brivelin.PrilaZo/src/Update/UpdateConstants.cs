using System;

namespace Brivelin.PrilaZo.Update
{
	/// <summary>
	/// Possible types of common info classes.
	/// </summary>
	public enum CommonInfoType
	{
		/// <summary>
		/// Software update info.
		/// </summary>
		Update,

		/// <summary>
		/// Plug in info.
		/// </summary>
		PlugIn,

		/// <summary>
		/// Add on info.
		/// </summary>
		AddOn,

		/// <summary>
		/// News info.
		/// </summary>
		News
	}

	/// <summary>
	/// Possible types of news info.
	/// </summary>
	public enum NewsInfoType
	{
		/// <summary>
		/// All around info.
		/// </summary>
		Common,

		/// <summary>
		/// Product info.
		/// </summary>
		Product,

		/// <summary>
		/// Software upgrade info.
		/// </summary>
		Upgrade,

		/// <summary>
		/// Plugin info.
		/// </summary>
		PlugIn,

		/// <summary>
		/// Add on info.
		/// </summary>
		AddOn,

		/// <summary>
		/// No known type; such news are skipped.
		/// </summary>
		None
	}

	/// <summary>
	/// Possible types of update categories.
	/// </summary>
	public enum UpdateCategoryType
	{
		/// <summary>
		/// Software updates.
		/// </summary>
		Updates,

		/// <summary>
		/// Plug in updates.
		/// </summary>
		PlugIns,

		/// <summary>
		/// Add on updates.
		/// </summary>
		AddOns,

		/// <summary>
		/// Names the callers use for the categories above.
		/// </summary>
		Component = Updates,
		PlugIn = PlugIns,
		AddOn = AddOns
	}

	/// <summary>
	/// Flags for the update provider.
	/// </summary>
	[Flags]
	public enum UpdateFlags
	{
		/// <summary>
		/// Show the user downloaded updates on application startup, if installation is optional.
		/// </summary>
		ShowDownloadedUpdatesOnStartup = 0x0001
	}

	/// <summary>
	/// Possible automatic update search options.
	/// </summary>
	public enum UpdateSearchType
	{
		/// <summary>
		/// Values are spaced by 10, leaving room to insert new options without renumbering.
		/// </summary>
		OnApplicationStartup = 0,
		UseUpdateInterval = 10,
		NoAutomaticUpdates = 20,

		/// <summary>
		/// Names the callers use: search periodically, or only when asked.
		/// </summary>
		Period = UseUpdateInterval,
		Manual = NoAutomaticUpdates
	}

	/// <summary>
	/// Possible types of an update status.
	/// </summary>
	public enum UpdateStatusType
	{
		/// <summary>
		/// Unknown status or staus not set.
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// The update file has been confirmed on the remote server.
		/// </summary>
		Confirmed = 10,

		/// <summary>
		/// Starts the background file download.
		/// </summary>
		DownloadInitialized = 20,

		/// <summary>
		/// Download is in progress.
		/// </summary>
		DownloadInProgress = 30,

		/// <summary>
		/// The file download has been completed.
		/// </summary>
		DownloadCompleted = 40,

		/// <summary>
		/// The download failed.
		/// </summary>
		DownloadFailed = 50,

		/// <summary>
		/// The installation will overwrite the orignal file.
		/// </summary>
		InstallationConfirmed = 60,

		/// <summary>
		/// Was the file downloaded correctly (hash or file size).
		/// </summary>
		DownloadValidated = 70, 

		/// <summary>
		/// Starts the file overwrite operation.
		/// </summary>
		InstallationInitialized = 80,
		
		/// <summary>
		/// The file overwrite is complete.
		/// </summary>
		InstallationCompleted = 90,

		/// <summary>
		/// Confirmed for download in the background.
		/// </summary>
		DownloadBackground = Confirmed,

		/// <summary>
		/// Picked for installation once downloaded.
		/// </summary>
		InstallAfterDownload = InstallationConfirmed
	}
}
