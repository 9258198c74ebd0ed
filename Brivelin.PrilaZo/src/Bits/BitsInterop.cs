/*
 * Declares, for managed code, the native types of the Background Intelligent Transfer Service.
 * These include structs matching the native progress, range and time layouts, and enums whose
 * member order fixes their numeric values. There is also the manager coclass, plus the manager,
 * job, error and callback interfaces. A BackgroundCopyManager instance is used through
 * IBackgroundCopyManager to create or find jobs, and a job hands out an IBackgroundCopyError,
 * which BitsError reads. Win32 adds P/Invoke entry points for volume paths and file version data.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;
	using System.Runtime.InteropServices;

	// COM declarations of the Background Intelligent Transfer Service (bits.h), in vtable order.

	[StructLayout(LayoutKind.Sequential)]
	internal struct FILETIME
	{
		/// <summary>
		/// Together the two halves form one 64-bit count of 100-nanosecond intervals since 1601
		/// (UTC), with the low half first.
		/// </summary>
		public uint dwLowDateTime;
		public uint dwHighDateTime;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct BG_FILE_RANGE
	{
		public ulong InitialOffset;
		public ulong Length;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct BG_FILE_PROGRESS
	{
		public ulong BytesTotal;
		public ulong BytesTransferred;
		/// <summary>
		/// A Win32 BOOL: nonzero once the file has been fully transferred.
		/// </summary>
		public int Completed;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct BG_JOB_PROGRESS
	{
		/// <summary>
		/// Byte counts are unsigned 64-bit values, matching the native layout field for field.
		/// </summary>
		public ulong BytesTotal;
		public ulong BytesTransferred;
		public uint FilesTotal;
		public uint FilesTransferred;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct BG_JOB_REPLY_PROGRESS
	{
		public ulong BytesTotal;
		public ulong BytesTransferred;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct BG_JOB_TIMES
	{
		public FILETIME CreationTime;
		public FILETIME ModificationTime;
		public FILETIME TransferCompletionTime;
	}

	/// <summary>
	/// Members start at 0 in native order, so each value equals its native counterpart.
	/// </summary>
	internal enum BG_JOB_PROXY_USAGE
	{
		BG_JOB_PROXY_USAGE_PRECONFIG,
		BG_JOB_PROXY_USAGE_NO_PROXY,
		BG_JOB_PROXY_USAGE_OVERRIDE,
		BG_JOB_PROXY_USAGE_AUTODETECT
	}

	/// <summary>
	/// GetError returns these values, so the order must stay as declared.
	/// </summary>
	internal enum BG_ERROR_CONTEXT
	{
		BG_ERROR_CONTEXT_NONE,
		BG_ERROR_CONTEXT_UNKNOWN,
		BG_ERROR_CONTEXT_GENERAL_QUEUE_MANAGER,
		BG_ERROR_CONTEXT_QUEUE_MANAGER_NOTIFICATION,
		BG_ERROR_CONTEXT_LOCAL_FILE,
		BG_ERROR_CONTEXT_REMOTE_FILE,
		BG_ERROR_CONTEXT_GENERAL_TRANSPORT,
		BG_ERROR_CONTEXT_REMOTE_APPLICATION
	}

	/// <summary>
	/// Creating this class with new activates the COM object registered under the GUID, which is
	/// then used through IBackgroundCopyManager.
	/// </summary>
	[ComImport]
	[Guid("4991D34B-80A1-4291-83B6-3328366B9097")]
	[ClassInterface(ClassInterfaceType.None)]
	internal class BackgroundCopyManager
	{
	}

	[ComImport]
	[Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IBackgroundCopyManager
	{
		/// <summary>
		/// The service returns the new job's identifier and interface through the out parameters.
		/// </summary>
		void CreateJob([MarshalAs(UnmanagedType.LPWStr)] string DisplayName, JobType Type, out Guid pJobId, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob ppJob);
		void GetJob(ref Guid jobID, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob ppJob);
		void EnumJobs(uint dwFlags, [MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyJobs ppenum);
		/// <summary>
		/// UnmanagedType.Error passes the int as an HRESULT.
		/// </summary>
		void GetErrorDescription([MarshalAs(UnmanagedType.Error)] int hResult, uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pErrorDescription);
	}

	[ComImport]
	[Guid("37668D37-507E-4160-9316-26306D150B12")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IBackgroundCopyJob
	{
		/// <summary>
		/// Members sit in native slot order, so inserting, removing or reordering one would make
		/// every later call reach the wrong native method. AddFileSet takes a raw pointer to
		/// cFileCount native file entries, which the caller must lay out.
		/// </summary>
		void AddFileSet(uint cFileCount, IntPtr pFileSet);
		void AddFile([MarshalAs(UnmanagedType.LPWStr)] string RemoteUrl, [MarshalAs(UnmanagedType.LPWStr)] string LocalName);
		/// <summary>
		/// The enumerator comes back untyped and must be cast by the caller.
		/// </summary>
		void EnumFiles([MarshalAs(UnmanagedType.IUnknown)] out object pEnum);
		void Suspend();
		void Resume();
		void Cancel();
		void Complete();
		void GetId(out Guid pVal);
		/// <summary>
		/// Takes an out parameter, so it overloads object.GetType() rather than hiding it.
		/// </summary>
		void GetType(out JobType pVal);
		void GetProgress(out BG_JOB_PROGRESS pVal);
		void GetTimes(out BG_JOB_TIMES pVal);
		void GetState(out JobState pVal);
		void GetError([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyError ppError);
		void GetOwner([MarshalAs(UnmanagedType.LPWStr)] out string pVal);
		void SetDisplayName([MarshalAs(UnmanagedType.LPWStr)] string Val);
		void GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);
		void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string Val);
		void GetDescription([MarshalAs(UnmanagedType.LPWStr)] out string pVal);
		void SetPriority(JobPriority Val);
		void GetPriority(out JobPriority pVal);
		/// <summary>
		/// The value is a bit mask of notification kinds.
		/// </summary>
		void SetNotifyFlags(uint Val);
		void GetNotifyFlags(out uint pVal);
		/// <summary>
		/// Accepts any COM object, for example a managed implementation of IBackgroundCopyCallback.
		/// </summary>
		void SetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] object Val);
		void GetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] out object pVal);
		/// <summary>
		/// Both the retry delay and the no-progress timeout are in seconds.
		/// </summary>
		void SetMinimumRetryDelay(uint Seconds);
		void GetMinimumRetryDelay(out uint Seconds);
		void SetNoProgressTimeout(uint Seconds);
		void GetNoProgressTimeout(out uint Seconds);
		void GetErrorCount(out uint Errors);
		/// <summary>
		/// The two lists are wide strings, used together with the chosen proxy usage.
		/// </summary>
		void SetProxySettings(BG_JOB_PROXY_USAGE ProxyUsage, [MarshalAs(UnmanagedType.LPWStr)] string ProxyList, [MarshalAs(UnmanagedType.LPWStr)] string ProxyBypassList);
		void GetProxySettings(out BG_JOB_PROXY_USAGE pProxyUsage, [MarshalAs(UnmanagedType.LPWStr)] out string pProxyList, [MarshalAs(UnmanagedType.LPWStr)] out string pProxyBypassList);
		void TakeOwnership();
	}

	[ComImport]
	[Guid("19C613A0-FCB8-4F28-81AE-897C3D078F81")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IBackgroundCopyError
	{
		/// <summary>
		/// The code comes back as an HRESULT, marshalled to int through UnmanagedType.Error.
		/// </summary>
		void GetError(out BG_ERROR_CONTEXT pContext, [MarshalAs(UnmanagedType.Error)] out int pCode);
		void GetFile([MarshalAs(UnmanagedType.IUnknown)] out object pVal);
		void GetErrorDescription(uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pErrorDescription);
		void GetErrorContextDescription(uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pContextDescription);
		void GetProtocol([MarshalAs(UnmanagedType.LPWStr)] out string pProtocol);
	}

	[ComImport]
	[Guid("97EA99C7-0186-4AD4-8DF9-C5B4E0ED6B22")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IBackgroundCopyCallback
	{
		/// <summary>
		/// Implemented on the managed side; the service calls these methods when a job finishes,
		/// fails or changes.
		/// </summary>
		void JobTransferred([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob);
		void JobError([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob, [MarshalAs(UnmanagedType.Interface)] IBackgroundCopyError pError);
		void JobModification([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob, uint dwReserved);
	}

	/// <summary>
	/// Versions of the transfer service, detected from qmgr.dll.
	/// </summary>
	public enum BitsVersion
	{
		/// <summary>
		/// Declared in ascending order, so comparing values compares versions.
		/// </summary>
		Bits0_0,
		Bits1_0,
		Bits1_2,
		Bits1_5,
		Bits2_0,
		Bits2_5,
		Bits3_0
	}

	/// <summary>
	/// The Win32 functions the BITS utilities use.
	/// </summary>
	internal static class Win32
	{
		/// <summary>
		/// With SetLastError set, callers can read Marshal.GetLastWin32Error after a false return.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern bool GetVolumeNameForVolumeMountPoint(string lpszVolumeMountPoint, ref IntPtr lpszVolumeName);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern bool GetVolumePathName(string lpszFileName, IntPtr lpszVolumeName, System.Text.StringBuilder lpszRootPath, ref long cchRootPath,
			System.Text.StringBuilder lpszMountPoint, ref long cchMountPoint, ref int rootType);

		/// <summary>
		/// Returns the size of the version block, or 0 on failure; GetFileVersionInfo then needs a
		/// byte array of that length.
		/// </summary>
		[DllImport("version.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern int GetFileVersionInfoSize(string lptstrFilename, out int lpdwHandle);

		[DllImport("version.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern bool GetFileVersionInfo(string lptstrFilename, int dwHandle, int dwLen, byte[] lpData);

		/// <summary>
		/// Returns a pointer into pBlock, which is valid only while that array is alive.
		/// </summary>
		[DllImport("version.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern bool VerQueryValue(byte[] pBlock, string lpSubBlock, out IntPtr lplpBuffer, out uint puLen);

		/// <summary>
		/// This overload marshals the queried value straight into a string, for text entries of the
		/// version block.
		/// </summary>
		[DllImport("version.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		internal static extern bool VerQueryValue(byte[] pBlock, string lpSubBlock, [MarshalAs(UnmanagedType.LPWStr)] out string lplpBuffer, out uint puLen);
	}
}
