using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Collections;

namespace TeighaX {

/// <summary>
/// The interface is a dual interface, so the order of its members must match the native vtable
/// exactly. The IAcadObject members are repeated first for the same reason, and new members may
/// only be added at the end. The getter and setter of each property share one DispId, which makes
/// them a single property for IDispatch callers.
/// </summary>
[ComImport]
[Guid("EE473D68-C42F-4A9D-8393-C3975C17BC4A")]
[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
public interface IAcadTextStyle : IAcadObject {
    // Summary signature for property Handle;
    [DispId(1024)]
    string Handle { [MethodImpl(MethodImplOptions.InternalCall), DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    // Summary signature for property ObjectName;
    [DispId(1025)]
    string ObjectName { [MethodImpl(MethodImplOptions.InternalCall), DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    // Summary signature for method GetXData;
    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
    // Summary signature for method SetXData;
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1027)]
    void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
    // Summary signature for method Delete;
    [DispId(1028)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Delete();
    // Summary signature for property ObjectID;
    [DispId(1029)]
    int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1029)] get; }
    // Summary signature for property Application;
    [DispId(1030)]
    object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    // Summary signature for property Database;
    [DispId(1031)]
    IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1031)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    // Summary signature for property HasExtensionDictionary;
    [DispId(1032)]
    bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(1032)] get; }
    // Summary signature for method GetExtensionDictionary;
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1033)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IAcadDictionary GetExtensionDictionary();
    // Summary signature for property OwnerID;
    [DispId(1034)]
    int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1034)] get; }
    // Summary signature for property Document;
    [DispId(1035)]
    object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    // Summary signature for method Erase;
    [DispId(1141)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Erase();
    // Summary signature for property BigFontFile;
    [DispId(1)]
    string BigFontFile {
        // BStr marshaling allocates a native string for each call; a null string is sent as a null
        // BSTR rather than an empty one.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get;
        // A set takes effect at once on the native style object, since no value is buffered on the
        // .NET side.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set;
    }
    // Summary signature for property fontFile;
    [DispId(2)]
    string fontFile {
        // The lowercase name is kept because vtable calls bind by slot order, while IDispatch
        // callers look members up by their type-library name.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get;
        // This setter has the same BStr rules as BigFontFile, including that null is sent as a
        // null BSTR.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set;
    }
    // Summary signature for property Height;
    [DispId(3)]
    double Height {
        // Height and LastHeight are separate properties with their own DispIds, so setting one
        // never writes the other through this interface.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get;
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [param: In] set;
    }
    // Summary signature for property LastHeight;
    [DispId(4)]
    double LastHeight {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get;
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In] set;
    }
    // Summary signature for property Name;
    [DispId(5)]
    string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    // Summary signature for property ObliqueAngle;
    [DispId(6)]
    [ComAliasName("TeighaX.ACAD_ANGLE")]
    double ObliqueAngle {
        // ComAliasName only records the type library alias; the value still crosses the boundary
        // as a plain double.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] get;
        // The setter keeps the same alias as the getter so both sides describe one property type.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [param: In] [param: ComAliasName("TeighaX.ACAD_ANGLE")] set;
    }
    // Summary signature for property TextGenerationFlag;
    [DispId(7)]
    int TextGenerationFlag {
        // This is a raw integer passed through unchanged, so any bit combination reaches the
        // native object and no bits are checked here.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get;
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] [param: In] set;
    }
    // Summary signature for property Width;
    [DispId(8)]
    double Width {
        // Width is a plain double, and any range checks on it happen in the native object, not
        // here.
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get;
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] [param: In] set;
    }
    // Summary signature for method GetFont;
    [DispId(9)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetFont([MarshalAs(UnmanagedType.BStr)] out string TypeFace, out bool Bold, out bool Italic, out int Charset, out int PitchAndFamily);
    // Summary signature for method SetFont;
    [DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
    void SetFont([In] [MarshalAs(UnmanagedType.BStr)] string TypeFace, [In] bool Bold, [In] bool Italic, [In] int Charset, [In] int PitchAndFamily);
}

/// <summary>
/// Item is the default member and carries DispId 0, so late-bound callers can index the collection
/// directly. Its Index is marshaled as a VARIANT, so any value that converts to a VARIANT can be
/// passed; how that value is read is decided on the native side. GetEnumerator uses DispId -4 and a
/// custom marshaler that wraps the native enumerator as an IEnumerator, which is what lets foreach
/// walk the styles. The inherited IAcadObject members are declared again first because a COM import
/// interface does not take vtable slots from its base; moving or removing them would shift every
/// later call to the wrong slot.
/// </summary>
[ComImport]
[Guid("2D0D8EA6-992A-4CF8-966F-3DE39A3BF22F")]
[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
[DefaultMember("Item")]
public interface IAcadTextStyles : IAcadObject, IEnumerable {
    // Summary signature for property Handle;
    [DispId(1024)]
    string Handle { [MethodImpl(MethodImplOptions.InternalCall), DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    // Summary signature for property ObjectName;
    [DispId(1025)]
    string ObjectName { [MethodImpl(MethodImplOptions.InternalCall), DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    // Summary signature for method GetXData;
    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
    // Summary signature for method SetXData;
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1027)]
    void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
    // Summary signature for method Delete;
    [DispId(1028)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Delete();
    // Summary signature for property ObjectID;
    [DispId(1029)]
    int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1029)] get; }
    // Summary signature for property Application;
    [DispId(1030)]
    object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    // Summary signature for property Database;
    [DispId(1031)]
    IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), DispId(1031), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    // Summary signature for property HasExtensionDictionary;
    [DispId(1032)]
    bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(1032)] get; }
    // Summary signature for method GetExtensionDictionary;
    [DispId(1033)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IAcadDictionary GetExtensionDictionary();
    // Summary signature for property OwnerID;
    [DispId(1034)]
    int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1034)] get; }
    // Summary signature for property Document;
    [DispId(1035)]
    object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    // Summary signature for method Erase;
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(1141)]
    void Erase();
    // Summary signature for method Item;
    [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IAcadTextStyle Item([In] [MarshalAs(UnmanagedType.Struct)] object Index);
    // Summary signature for property Count;
    [DispId(1)]
    int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
    // Summary signature for method GetEnumerator;
    [DispId(-4)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    IEnumerator GetEnumerator();
    // Summary signature for method Add;
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IAcadTextStyle Add([In] [MarshalAs(UnmanagedType.BStr)] string Name);
}

}
