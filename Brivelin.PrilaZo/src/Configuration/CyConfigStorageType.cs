namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// The types of storage available to hosting applications.
	/// </summary>
	public enum CyConfigStorageType
	{
		/// <summary>
		/// The non-roaming part of the User profile. Typically "C:\Documents and Settings\<username>\Local Settings\Application Data
		/// </summary>
		LocalUserAppData,

		/// <summary>
		/// The application data folder shared by all users.
		/// </summary>
		AllUsersAppData,

		/// <summary>
		/// The temporary path. A directory used for writing temporary files. Typically "C:\Documents and Settings\<username>\Local Settings\Temp"
		/// </summary>
		TempPath,

		/// <summary>
		/// The path of the hosting executable assembly.
		/// </summary>
		AppPath,

		/// <summary>
		/// The local user's storage, as LocalUserAppData.
		/// </summary>
		Local = LocalUserAppData
	}
}
