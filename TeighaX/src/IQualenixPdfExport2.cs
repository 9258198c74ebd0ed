/*
 * Declares a COM interface for exporting an IAcadDatabase to a PDF file at a chosen OdPdfVersion
 * and for editing a page list by layout name; the runtime forwards each call to the underlying COM
 * object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace TeighaX
{
	[Guid("10710C85-A31F-40AA-9B45-1E2251E36E05")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IQualenixPdfExport2 : IQualenixPdfExport
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ExportPdf([MarshalAs(UnmanagedType.Interface), In] IAcadDatabase Database, [MarshalAs(UnmanagedType.BStr), In] string FileName, [ComAliasName("TeighaX.OdPdfVersion"), In] OdPdfVersion Version);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int AddPage([MarshalAs(UnmanagedType.BStr), In] string LayoutName);

		/// <summary>
		/// Index crosses as a VARIANT, so which kinds of value it accepts is up to the COM object,
		/// while AddPage hands back a plain int.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemovePage([MarshalAs(UnmanagedType.Struct), In] object Index);

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemoveAllPages();
	}
}
