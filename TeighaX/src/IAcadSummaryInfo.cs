/*
 * Declares the managed view of a COM object that holds a document's summary information. It has
 * eight read/write string properties and a set of custom key/value entries that can be counted,
 * read, set, added and removed, either by position or by key. Callers get an object from the COM
 * side and cast it to this interface. Calls then reach native code through vtable slots in
 * declaration order, or through IDispatch by the listed dispatch IDs. No state is kept on the
 * managed side, so every read or write crosses into the native object.
 */
namespace TeighaX
{
using System.Runtime.InteropServices;
using System;

/// <summary>
/// The GUID is the interface ID the runtime passes to QueryInterface when a COM object is cast to
/// this type, so it must match the native interface exactly. The value 4160 combines
/// TypeLibTypeFlags.FDispatchable (4096) and FDual (64). Because no InterfaceType attribute is
/// given, the runtime treats the interface as dual, and the order of members here fixes their
/// vtable slots. Reordering or inserting members would send early-bound calls to the wrong native
/// method.
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("95D1CD9E-63E7-4860-9BE2-8F684047E102")]
[System.Runtime.InteropServices.TypeLibTypeAttribute(4160)]
[System.Runtime.InteropServices.ComImport()]
public interface IAcadSummaryInfo {
    
    ///DISPID: 1
    [System.Runtime.InteropServices.DispIdAttribute(1)]
    string Author {
        // The accessor repeats the property's dispatch ID so a late-bound property-get and the
        // vtable getter name the same member. The BSTR the native side returns is copied into a
        // managed string by the marshaler, which then frees the native copy.
        [System.Runtime.InteropServices.DispId(1)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        // The value crosses as an in-only BSTR built from the managed string. Any change the
        // native side makes to that buffer is not copied back.
        [System.Runtime.InteropServices.DispId(1)]
        [param: System.Runtime.InteropServices.In()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
    }
    
    ///DISPID: 2
    [System.Runtime.InteropServices.DispIdAttribute(2)]
    string Comments {
        // Uses dispatch ID 2 for both get and put, so IDispatch callers see one property with a
        // getter and a setter, the same as Author with ID 1.
        [System.Runtime.InteropServices.DispId(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        [System.Runtime.InteropServices.DispId(2)]
        [param: System.Runtime.InteropServices.In()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
    }
    
    ///DISPID: 3
    [System.Runtime.InteropServices.DispIdAttribute(3)]
    string HyperlinkBase {
        // The value comes back as a plain string. Nothing in this interface checks or parses its
        // form.
        [System.Runtime.InteropServices.DispId(3)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        [System.Runtime.InteropServices.DispId(3)]
        [param: System.Runtime.InteropServices.In()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
    }
    
    ///DISPID: 4
    [System.Runtime.InteropServices.DispIdAttribute(4)]
    string Keywords {
        // Like the others, this getter allocates a new managed string on every call, so callers
        // reading it repeatedly in a loop should keep a local copy.
        [System.Runtime.InteropServices.DispId(4)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        [System.Runtime.InteropServices.DispId(4)]
        [param: System.Runtime.InteropServices.In()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
    }
    
    ///DISPID: 5
    [System.Runtime.InteropServices.DispIdAttribute(5)]
    string LastSavedBy {
        // Though read/write here, any rule about whether this value may be set is enforced only by
        // the native object, not by this declaration.
        [System.Runtime.InteropServices.DispId(5)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        [System.Runtime.InteropServices.DispId(5)]
        [param: System.Runtime.InteropServices.In()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
    }
    
    ///DISPID: 6
    [System.Runtime.InteropServices.DispIdAttribute(6)]
    string RevisionNumber {
        // The revision value is typed as a BSTR, not an integer, so numeric handling is left to
        // the caller.
        [System.Runtime.InteropServices.DispId(6)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        [System.Runtime.InteropServices.DispId(6)]
        [param: System.Runtime.InteropServices.In()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
    }
    
    ///DISPID: 7
    [System.Runtime.InteropServices.DispIdAttribute(7)]
    string Subject {
        // Dispatch ID 7 pairs with the setter below. Late-bound clients rely on IDs 1 through 8
        // staying unchanged.
        [System.Runtime.InteropServices.DispId(7)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        [System.Runtime.InteropServices.DispId(7)]
        [param: System.Runtime.InteropServices.In()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
    }
    
    ///DISPID: 8
    [System.Runtime.InteropServices.DispIdAttribute(8)]
    string Title {
        // Title is the last property slot, and the custom-entry methods after it continue the
        // vtable with dispatch IDs 9 through 16.
        [System.Runtime.InteropServices.DispId(8)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        // Setting Title follows the same in-only BSTR rule as the other setters. The custom-entry
        // methods that follow also pass keys and values as in-only BSTRs and return strings
        // through out parameters.
        [System.Runtime.InteropServices.DispId(8)]
        [param: System.Runtime.InteropServices.In()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
    }
    
    ///DISPID: 9
    [System.Runtime.InteropServices.DispIdAttribute(9)]
    int NumCustomInfo();
    
    ///DISPID: 10
    [System.Runtime.InteropServices.DispIdAttribute(10)]
    void GetCustomByIndex([System.Runtime.InteropServices.In()] int Index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pValue);
    
    ///DISPID: 11
    [System.Runtime.InteropServices.DispIdAttribute(11)]
    void GetCustomByKey([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pValue);
    
    ///DISPID: 12
    [System.Runtime.InteropServices.DispIdAttribute(12)]
    void SetCustomByIndex([System.Runtime.InteropServices.In()] int Index, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);
    
    ///DISPID: 13
    [System.Runtime.InteropServices.DispIdAttribute(13)]
    void SetCustomByKey([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);
    
    ///DISPID: 14
    [System.Runtime.InteropServices.DispIdAttribute(14)]
    void AddCustomInfo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);
    
    ///DISPID: 15
    [System.Runtime.InteropServices.DispIdAttribute(15)]
    void RemoveCustomByIndex([System.Runtime.InteropServices.In()] int Index);
    
    ///DISPID: 16
    [System.Runtime.InteropServices.DispIdAttribute(16)]
    void RemoveCustomByKey([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string key);
}
}
