/*
 * COM interop declaration for a collection of line type objects that is reached through a dual
 * IDispatch interface. The general object members come first and the collection members (Item,
 * Count, enumerator, Add, Load) follow. For a ComImport interface, the declaration order sets the
 * vtable slot order, so members must not be reordered, added or removed.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
	/// <summary>
	/// ComImport with this Guid binds the interface to an existing COM type, and the runtime
	/// supplies the calls, so no managed class implements it.
	/// </summary>
	[ComImport]
	[Guid("669E518F-46F5-4E21-8447-7F8D1435AE94")]
	[DefaultMember("Item")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAcadLineTypes : IAcadObject, IEnumerable
	{
		[DispId(1024)]
		string Handle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(1025)]
		string ObjectName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>
		/// Both results come back as VARIANT out parameters, so callers receive plain objects and
		/// must cast them.
		/// </summary>
		[DispId(1026)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

		[DispId(1027)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

		[DispId(1028)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Delete();

		[DispId(1029)]
		int ObjectID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1029)] get; }

		[DispId(1030)]
		object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		[DispId(1031)]
		IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1031)] [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(1032)]
		bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1032)] get; }

		[DispId(1033)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IAcadDictionary GetExtensionDictionary();

		[DispId(1034)]
		int OwnerID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1034)] get; }

		[DispId(1035)]
		object Document { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		[DispId(1141)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
		void Erase();

		/// <summary>
		/// DispId 0 is the COM default member, matching DefaultMember("Item"); Index is marshaled
		/// as a VARIANT, so its accepted key types depend on the COM side.
		/// </summary>
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IAcadLineType Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(1)]
		int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }

		/// <summary>
		/// DispId -4 is the standard enumerator ID; the custom marshaler wraps the returned
		/// enumerator as an IEnumerator so foreach works, and new hides IEnumerable.GetEnumerator.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FNonBrowsable)]
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IAcadLineType Add([In][MarshalAs(UnmanagedType.BStr)] string Name);

		/// <summary>
		/// Both arguments are marshaled as BSTR strings, and nothing is returned to the caller.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Load([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string FileName);
	}
}
