/*
 * Declares a dual COM interface that managed code uses to reach a sort-entities table object.
 * Every member has no managed body: the runtime forwards each call to the COM object, either
 * through its vtable or through IDispatch using the DispId. Strings cross as BSTRs and `object`
 * parameters as VARIANTs. The interface repeats the base object members first, then adds
 * draw-order operations.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must equal the interface IID in the type library, or the cast from a COM object to
    /// this interface fails. FDual together with FDispatchable allows both early-bound vtable calls
    /// and late-bound IDispatch calls.
    /// </summary>
    [ComImport, Guid("04C4F44E-99B7-490B-8823-F68ED45A487B"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSortentsTable : IAcadObject
    {
        /// <summary>
        /// COM interop does not put inherited members into a ComImport interface's vtable, so the
        /// IAcadObject members are declared again here. Their declaration order sets the vtable
        /// slots, so reordering or removing them shifts every call that follows.
        /// </summary>
        [DispId(0x400)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x400)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x401)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x401)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Both outputs come back as VARIANTs that the caller unboxes; no value is passed in for
        /// them.
        /// </summary>
        [DispId(0x402), MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        void Delete();

        [DispId(0x405)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x405)] get; }

        [DispId(0x406)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x406)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x407)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x407), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x408)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(0x40a)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40a)] get; }

        [DispId(0x40b)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40b)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// FHidden only hides Erase from type-library browsers. It stays callable, and its DispId
        /// falls outside the 0x400 sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x475), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Erase();
        /// <summary>
        /// Objects goes out as a single VARIANT, so whatever managed value is passed must be
        /// convertible to a VARIANT the callee accepts.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void MoveToBottom([In, MarshalAs(UnmanagedType.Struct)] object Objects);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void MoveToTop([In, MarshalAs(UnmanagedType.Struct)] object Objects);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void MoveBelow([In, MarshalAs(UnmanagedType.Struct)] object Objects, [In, MarshalAs(UnmanagedType.Interface)] IAcadEntity Target);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void MoveAbove([In, MarshalAs(UnmanagedType.Struct)] object Objects, [In, MarshalAs(UnmanagedType.Interface)] IAcadEntity Target);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void SwapOrder([In, MarshalAs(UnmanagedType.Interface)] IAcadEntity Object1, [In, MarshalAs(UnmanagedType.Interface)] IAcadEntity Object2);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadBlock Block();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void GetFullDrawOrder([MarshalAs(UnmanagedType.Struct)] out object Objects, [In] bool honorSortentsSysvar);
        /// <summary>
        /// Objects is passed both ways: the caller's VARIANT goes in and the callee may replace it,
        /// so read the variable again after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void GetRelativeDrawOrder([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Objects, [In] bool honorSortentsSysvar);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void SetRelativeDrawOrder([In, MarshalAs(UnmanagedType.Struct)] object Objects);
    }
}
