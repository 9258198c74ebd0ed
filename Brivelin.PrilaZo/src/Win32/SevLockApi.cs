namespace Brivelin.PrilaZo.Win32
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// P/Invoke wrapper of the native licence library (sevlock.dll): trial periods, licence key
	/// files and the registered user. Every call throws DllNotFoundException when the library cannot
	/// be loaded.
	/// </summary>
	public sealed class SevLockApi
	{
		private const string LibraryName = "sevlock.dll";

		private SevLockApi() { }

		#region Enums

		/// <summary>
		/// Fields of the registered user data.
		/// </summary>
		public enum UserData
		{
			Name = 0,
			Company = 1,
			SerialNumber = 2
		}

		/// <summary>
		/// Error results of the library.
		/// </summary>
		public enum SevLockError
		{
			Ok = 0,
			FileNotFound = -1
		}

		/// <summary>
		/// Access modes of ReadKeyFile.
		/// </summary>
		public enum SevLockAccessMode
		{
			Default = 0,
			LoadJvdIdAllowRead = 1
		}

		#endregion

		#region Functions

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		public static extern int Init(string part1, string part2, string part3);

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		public static extern int StartUp(string applicationId);

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		public static extern int InitializeAccess(string applicationId, int trialDays);

		[DllImport(LibraryName)]
		public static extern int DaysUsed();

		[DllImport(LibraryName)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool TrialExpired(int trialDays);

		[DllImport(LibraryName)]
		public static extern int SetExpired(int expired);

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		public static extern int ReadKeyFile(string path, int mode);

		[DllImport(LibraryName)]
		public static extern int RemoveData(int mode);

		[DllImport(LibraryName)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool IsRegisteredWithSerial([MarshalAs(UnmanagedType.Bool)] ref bool wrongSerial);

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string GetSerial();

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string GetUserData(UserData field);

		[DllImport(LibraryName, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public static extern string AppID();

		#endregion
	}

	/// <summary>
	/// The library's results under the names the plug-ins' key checks give them.
	/// </summary>
	public enum SevTrialCode
	{
		kFileNotFound = (int)SevLockApi.SevLockError.FileNotFound
	}

	/// <summary>
	/// ReadKeyFile's access modes under the names the plug-ins' key checks give them.
	/// </summary>
	public enum SevReadKeyMode
	{
		kReadAsAdmin = (int)SevLockApi.SevLockAccessMode.LoadJvdIdAllowRead
	}
}
