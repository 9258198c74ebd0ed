/*
 * Declares kernel32.dll calls for drive types, the DLL search path, memory copies, critical
 * sections and named pipes, along with enums for pipe open modes and file access rights. For
 * imports marked SetLastError, Marshal.GetLastWin32Error gives the reason after a false result or
 * an invalid handle. Pipe and file handles come back as SafeFileHandle, so disposing the handle
 * closes it.
 */
namespace Brivelin.PrilaZo.Win32
{
	using System;
	using System.Runtime.InteropServices;
	using Microsoft.Win32.SafeHandles;

	/// <summary>
	/// Win32 Kernel32 functions.
	/// </summary>
	public sealed class Kernel32Api
	{
		private Kernel32Api() { }

		#region Enums and structures

		/// <summary>
		/// The values match what GetDriveType returns; a path without a valid root gives
		/// NoRootDirectory (1).
		/// </summary>
		public enum DriveType : uint
		{
			Unknown = 0,
			NoRootDirectory = 1,
			Removable = 2,
			Fixed = 3,
			Remote = 4,
			CDROM = 5,
			RAMDisk = 6
		}

		/// <summary>
		/// The native calls treat these fields as lock state, so the same instance must go to
		/// InitializeCriticalSection before any Enter or Leave.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct CRITICAL_SECTION
		{
			public IntPtr DebugInfo;
			public int LockCount;
			public int RecursionCount;
			public IntPtr OwningThread;
			public IntPtr LockSemaphore;
			public UIntPtr SpinCount;
		}

		#endregion

		#region Functions

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		public static extern DriveType GetDriveType(string lpRootPathName);

		/// <summary>
		/// This changes where later DLL loads look, including imports not yet resolved; passing
		/// null restores the default search order.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern bool SetDllDirectory(string lpPathName);

		/// <summary>
		/// Copies size bytes, and the source and destination ranges may overlap.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern void RtlMoveMemory(IntPtr dest, IntPtr src, int size);

		[DllImport("kernel32.dll")]
		public static extern void InitializeCriticalSection(ref CRITICAL_SECTION lpCriticalSection);

		[DllImport("kernel32.dll")]
		public static extern void EnterCriticalSection(ref CRITICAL_SECTION lpCriticalSection);

		[DllImport("kernel32.dll")]
		public static extern void LeaveCriticalSection(ref CRITICAL_SECTION lpCriticalSection);

		/// <summary>
		/// On failure the returned handle has IsInvalid set rather than being null.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern SafeFileHandle CreateNamedPipe(string lpName, uint dwOpenMode, uint dwPipeMode, uint nMaxInstances,
			uint nOutBufferSize, uint nInBufferSize, uint nDefaultTimeOut, IntPtr lpSecurityAttributes);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
			uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		/// <summary>
		/// With a zero lpOverlapped the call blocks until a client connects.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool ConnectNamedPipe(SafeFileHandle hNamedPipe, IntPtr lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool DisconnectNamedPipe(SafeFileHandle hNamedPipe);

		#endregion
	}
}

namespace Brivelin.PrilaZo.Win32
{
	/// <summary>
	/// Open modes of CreateNamedPipe.
	/// </summary>
	public enum PIPE_ACCESS : uint
	{
		/// <summary>
		/// DUPLEX is INBOUND | OUTBOUND, 1 | 2 = 3.
		/// </summary>
		PIPE_ACCESS_INBOUND = 0x00000001,
		PIPE_ACCESS_OUTBOUND = 0x00000002,
		PIPE_ACCESS_DUPLEX = 0x00000003
	}

	/// <summary>
	/// Access rights of CreateFile.
	/// </summary>
	[System.Flags]
	public enum EFileAccess : uint
	{
		/// <summary>
		/// Combine as GenericRead | GenericWrite = 0xC0000000 for read-write access, cast to uint
		/// for dwDesiredAccess.
		/// </summary>
		GenericRead = 0x80000000,
		GenericWrite = 0x40000000
	}
}
