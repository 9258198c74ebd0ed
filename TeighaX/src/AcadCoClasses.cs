/*
 * Declares managed views of COM classes and enumerations so .NET code can drive the automation
 * objects through interop. Each class has ComImport and a Guid, so creating one with new asks COM
 * for the object registered under that class id. Each extern method marked InternalCall has no
 * managed body; the runtime forwards the call through the COM interop layer. Strings cross as
 * BSTRs and object parameters as VARIANTs, as their MarshalAs attributes say. The DispId values
 * must match the dispatch ids the native object exposes, because late-bound callers look up
 * members by those ids.
 */
namespace TeighaX
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid ties this enum to its type library entry. Native code compares the raw integer, so
    /// the member's value must not be renumbered.
    /// </summary>
    [Guid("B3ADD4CF-E2DF-4284-99E9-884CA2C785DF")]
    public enum AcadSecurityParamsConstants
    {
        ACADSECURITYPARAMS_ALGID_RC4 = 0x6801
    }

    [Guid("43D29C36-7EDA-42DD-BA0D-BF76DF7D8DFB")]
    public enum AcadSecurityParamsType
    {
        /// <summary>
        /// Each member is a separate bit (0x1, 0x2, 0x10, 0x20), so the values can be combined with
        /// OR without clashing. For example, ENCRYPT_DATA | SIGN_DATA gives 0x11, and all four
        /// together give 0x33. Source order has no effect; only the numeric values matter.
        /// </summary>
        ACADSECURITYPARAMS_ADD_TIMESTAMP = 0x20,
        ACADSECURITYPARAMS_ENCRYPT_DATA = 1,
        ACADSECURITYPARAMS_ENCRYPT_PROPS = 2,
        ACADSECURITYPARAMS_SIGN_DATA = 0x10
    }

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated for this type. Callers reach
    /// its members through the listed interfaces, and each extern member forwards to the native
    /// object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("34FC1C43-ED01-4FD4-8C8C-EB025AC92EE8"), ComImport]
    public class AcadPreferencesClass : IAcadPreferences, AcadPreferences, IAcadPreferencesFiles, IAcadPreferencesDisplay, IAcadPreferencesOpenSave
    {
        /// <summary>
        /// Both arguments are marshaled as BSTRs. For GetProjectFilePath, the runtime turns the
        /// returned BSTR into a managed string and frees the native copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetProjectFilePath([In, MarshalAs(UnmanagedType.BStr)] string ProjectName, [In, MarshalAs(UnmanagedType.BStr)] string ProjectFilePath);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProjectFilePath([In, MarshalAs(UnmanagedType.BStr)] string ProjectName);
        /// <summary>
        /// Three interfaces each declare an Application property. Explicit implementations let one
        /// object satisfy all three, so a caller must cast to one of those interfaces to read it.
        /// The native object is returned as an interface pointer wrapped as AcadApplication.
        /// </summary>
        extern AcadApplication IAcadPreferencesFiles.Application { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
        extern AcadApplication IAcadPreferencesDisplay.Application { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
        extern AcadApplication IAcadPreferencesOpenSave.Application { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// DefaultMember("Item") together with DispId(0) on Item makes Item the default member. As a
    /// result, late-bound callers that index the set directly resolve to Item.
    /// </summary>
    [Guid("A822139E-B9E6-4C2E-845F-C7F14EA53097"), ClassInterface(ClassInterfaceType.None), DefaultMember("Item"), ComImport]
    public class AcadSelectionSetClass : IAcadSelectionSet, AcadSelectionSet, IEnumerable
    {
        /// <summary>
        /// Index is sent as a VARIANT, so its type is not fixed at compile time and the native side
        /// decides what it accepts. The returned interface pointer is exposed as IAcadEntity.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0)]
        public virtual extern IAcadEntity Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// DispId -4 is the standard enumerator id. The custom marshaler wraps the IEnumVARIANT the
        /// native object returns as a managed IEnumerator, which is what lets foreach walk the set.
        /// TypeLibFunc 65 combines the restricted (1) and hidden (64) flags, which hide the member
        /// from object browsers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(65)]
        [DispId(-4)]
        public virtual extern IEnumerator GetEnumerator();

        /// <summary>
        /// The flag crosses as a Boolean with default marshaling, so no MarshalAs is needed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Highlight([In] bool bFlag);

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Erase();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void Update();

        /// <summary>
        /// The argument is a VARIANT with no fixed element type. Callers must therefore pass a
        /// value the native side can read as a collection of objects.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddItems([In, MarshalAs(UnmanagedType.Struct)] object pSelSet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void RemoveItems([In, MarshalAs(UnmanagedType.Struct)] object Objects);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void Clear();

        /// <summary>
        /// Mode is typed as the AcSelect enum. The Optional attribute on the remaining VARIANT
        /// parameters lets C# callers leave out trailing arguments they do not need.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Select([In, ComAliasName("TeighaX.AcSelect")] AcSelect Mode, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Point1, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Point2, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterType, [Optional, MarshalAs(UnmanagedType.Struct), In] object FilterData);

        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SelectAtPoint([In, MarshalAs(UnmanagedType.Struct)] object Point, [Optional, MarshalAs(UnmanagedType.Struct), In] object FilterType, [Optional, MarshalAs(UnmanagedType.Struct), In] object FilterData);

        /// <summary>
        /// PointsList is required, unlike the points in Select, while the two filter arguments stay
        /// optional.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void SelectByPolygon([In, ComAliasName("TeighaX.AcSelect")] AcSelect Mode, [In, MarshalAs(UnmanagedType.Struct)] object PointsList, [In, MarshalAs(UnmanagedType.Struct), Optional] object FilterType, [Optional, MarshalAs(UnmanagedType.Struct), In] object FilterData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void SelectOnScreen([In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FilterData);

        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
    }

    /// <summary>
    /// The dispatch ids run consecutively from 0x60020000 to 0x6002001A in declaration order. A
    /// member added or moved here must keep the id the native object assigns to it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("8951F560-B9AF-43D7-9D4D-6C7DF5150947"), ComImport]
    public class AcadUtilityClass : IAcadUtility, AcadUtility
    {
        /// <summary>
        /// The angle comes in as a BSTR and the result as a double. The unit enum tells the native
        /// parser how to read the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        public virtual extern double AngleToReal([In, MarshalAs(UnmanagedType.BStr)] string Angle, [In, ComAliasName("TeighaX.AcAngleUnits")] AcAngleUnits Unit);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)]
        public virtual extern string AngleToString([In] double Angle, [In, ComAliasName("TeighaX.AcAngleUnits")] AcAngleUnits Unit, [In] int precision);

        [DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double DistanceToReal([In, MarshalAs(UnmanagedType.BStr)] string Distance, [In, ComAliasName("TeighaX.AcUnits")] AcUnits Unit);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string RealToString([In] double Value, [In, ComAliasName("TeighaX.AcUnits")] AcUnits Unit, [In] int precision);

        /// <summary>
        /// Point and OCSNormal go in as VARIANTs and the translated point comes back as one.
        /// Displacement is an int rather than a bool, so callers pass a number.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
        public virtual extern object TranslateCoordinates([In, MarshalAs(UnmanagedType.Struct)] object Point, [In, ComAliasName("TeighaX.AcCoordinateSystem")] AcCoordinateSystem FromCoordSystem, [In, ComAliasName("TeighaX.AcCoordinateSystem")] AcCoordinateSystem ToCoordSystem, [In] int Displacement, [Optional, MarshalAs(UnmanagedType.Struct), In] object OCSNormal);

        [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeUserInput([In] int Bits, [Optional, MarshalAs(UnmanagedType.Struct), In] object KeyWordList);

        /// <summary>
        /// Prompt is an optional VARIANT rather than a string, so it can be left out entirely.
        /// </summary>
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetInteger([In, Optional, MarshalAs(UnmanagedType.Struct)] object Prompt);

        [DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetReal([In, Optional, MarshalAs(UnmanagedType.Struct)] object Prompt);

        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60020008)]
        public virtual extern string GetInput();

        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60020009)]
        public virtual extern string GetKeyword([In, Optional, MarshalAs(UnmanagedType.Struct)] object Prompt);

        /// <summary>
        /// HasSpaces is passed as an int, not a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6002000a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetString([In] int HasSpaces, [In, MarshalAs(UnmanagedType.Struct), Optional] object Prompt);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000b)]
        public virtual extern double GetAngle([In, Optional, MarshalAs(UnmanagedType.Struct)] object Point, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Prompt);

        [DispId(0x6002000c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double AngleFromXAxis([In, MarshalAs(UnmanagedType.Struct)] object StartPoint, [In, MarshalAs(UnmanagedType.Struct)] object EndPoint);

        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6002000d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object GetCorner([In, MarshalAs(UnmanagedType.Struct)] object Point, [Optional, MarshalAs(UnmanagedType.Struct), In] object Prompt);

        [DispId(0x6002000e), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetDistance([In, Optional, MarshalAs(UnmanagedType.Struct)] object Point, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Prompt);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000f)]
        public virtual extern double GetOrientation([Optional, MarshalAs(UnmanagedType.Struct), In] object Point, [In, MarshalAs(UnmanagedType.Struct), Optional] object Prompt);

        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60020010)]
        public virtual extern object GetPoint([In, Optional, MarshalAs(UnmanagedType.Struct)] object Point, [In, MarshalAs(UnmanagedType.Struct), Optional] object Prompt);

        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60020011), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object PolarPoint([In, MarshalAs(UnmanagedType.Struct)] object Point, [In] double Angle, [In] double Distance);

        /// <summary>
        /// The result comes back through the out VARIANT rather than as a return value. Because
        /// inArgs is params, C# callers can list the values directly and the compiler packs them
        /// into an object array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020012)]
        public virtual extern void CreateTypedArray([MarshalAs(UnmanagedType.Struct)] out object varArr, [In] int Type, [In] params object[] inArgs);

        /// <summary>
        /// The picked object is marshaled as IDispatch into a plain object, so callers must cast it
        /// to a concrete interface. The picked point comes back as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020013)]
        public virtual extern void GetEntity([MarshalAs(UnmanagedType.IDispatch)] out object Object, [MarshalAs(UnmanagedType.Struct)] out object PickedPoint, [MarshalAs(UnmanagedType.Struct), In, Optional] object Prompt);

        [DispId(0x60020014), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Prompt([In, MarshalAs(UnmanagedType.BStr)] string Message);

        /// <summary>
        /// Four results come back through out parameters: the object as IDispatch, plus the point,
        /// transformation matrix and context data as VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020015)]
        public virtual extern void GetSubEntity([MarshalAs(UnmanagedType.IDispatch)] out object Object, [MarshalAs(UnmanagedType.Struct)] out object PickedPoint, [MarshalAs(UnmanagedType.Struct)] out object transMatrix, [MarshalAs(UnmanagedType.Struct)] out object ContextData, [Optional, MarshalAs(UnmanagedType.Struct), In] object Prompt);

        [DispId(0x60020016), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsURL([In, MarshalAs(UnmanagedType.BStr)] string URL);

        /// <summary>
        /// The local path is returned through the out BSTR. IgnoreCache is passed on to the native
        /// call unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020017)]
        public virtual extern void GetRemoteFile([In, MarshalAs(UnmanagedType.BStr)] string URL, [MarshalAs(UnmanagedType.BStr)] out string LocalFile, [In] bool IgnoreCache);

        [DispId(0x60020018), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutRemoteFile([In, MarshalAs(UnmanagedType.BStr)] string URL, [In, MarshalAs(UnmanagedType.BStr)] string LocalFile);

        /// <summary>
        /// The bool return and the out URL come back together. Callers should read the URL together
        /// with the returned bool rather than on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020019)]
        public virtual extern bool IsRemoteFile([In, MarshalAs(UnmanagedType.BStr)] string LocalFile, [MarshalAs(UnmanagedType.BStr)] out string URL);

        /// <summary>
        /// The selected URL is the first parameter and is an out BSTR. The remaining five arguments
        /// are inputs, and the bool return comes from the native call.
        /// </summary>
        [DispId(0x6002001a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool LaunchBrowserDialog([MarshalAs(UnmanagedType.BStr)] out string SelectedURL, [In, MarshalAs(UnmanagedType.BStr)] string DialogTitle, [In, MarshalAs(UnmanagedType.BStr)] string OpenButtonCaption, [In, MarshalAs(UnmanagedType.BStr)] string StartPageURL, [In, MarshalAs(UnmanagedType.BStr)] string RegistryRootKey, [In] bool OpenButtonAlwaysEnabled);
    }
}
