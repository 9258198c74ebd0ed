/*
 * Declares the COM dispatch interface for a selection set of drawing entities, so .NET code can
 * call the native object through runtime interop. Each member is an InternalCall stub with a
 * dispatch ID, so the runtime forwards the call to the COM object instead of running a managed
 * body. Item and the enumerator read entities out of the set, and the Select methods, AddItems and
 * RemoveItems take VARIANT arguments.
 */
namespace TeighaX
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;

    /// <summary>
    /// DefaultMember marks Item as the default member for late-bound callers. The Guid must match
    /// the native interface, or casting the COM object to this interface fails.
    /// </summary>
    [ComImport, DefaultMember("Item"), Guid("8E847445-AF8D-40D9-BBE3-0F2ECD68556A"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSelectionSet : IEnumerable
    {
        /// <summary>
        /// Index travels as a VARIANT, so the native side decides which index types it accepts. The
        /// entity comes back as a COM interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadEntity Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// Dispatch ID -4 is the standard COM enumerator slot. The custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator so that foreach works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        [TypeLibFunc(65), DispId(-4)]
        new IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Highlight([In] bool bFlag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Erase();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Update();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void AddItems([In, MarshalAs(UnmanagedType.Struct)] object pSelSet);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void RemoveItems([In, MarshalAs(UnmanagedType.Struct)] object Objects);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void Clear();
        /// <summary>
        /// C# callers may leave out the Optional VARIANT parameters, and Type.Missing is then
        /// passed for them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Select([In, ComAliasName("TeighaX.AcSelect")] AcSelect Mode, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Point1, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Point2, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void SelectAtPoint([In, MarshalAs(UnmanagedType.Struct)] object Point, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void SelectByPolygon([In, ComAliasName("TeighaX.AcSelect")] AcSelect Mode, [In, MarshalAs(UnmanagedType.Struct)] object PointsList, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        void SelectOnScreen([In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void Delete();
    }
}
