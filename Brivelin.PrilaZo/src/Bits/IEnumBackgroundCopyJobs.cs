/*
 * Declares, for COM interop, the enumerator over background copy jobs, matched by its GUID; with
 * IUnknown binding, the order of its methods must follow the native vtable.
 */
using System;
using System.Runtime.InteropServices;

namespace Brivelin.PrilaZo.Bits
{
	[ComImport]
	[Guid("1AF4F612-3B71-466F-8F58-7B6F73AC57AD")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEnumBackgroundCopyJobs
	{
		void Next(uint celt, [MarshalAs(UnmanagedType.Interface)]out IBackgroundCopyJob rgelt, out uint pceltFetched);
		void Skip(uint celt);
		void Reset();
		void Clone([MarshalAs(UnmanagedType.Interface)]out IEnumBackgroundCopyJobs ppenum);
		void GetCount(out uint puCount);
	}
}
