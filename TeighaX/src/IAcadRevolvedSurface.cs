/*
 * Declares two COM interfaces through which managed code drives objects of a native drawing
 * library: a collection of registered applications and a revolved surface entity. Neither
 * interface has a managed body. Every member is InternalCall, so the runtime forwards each call to
 * the COM object behind its runtime-callable wrapper, either through the vtable or, for late-bound
 * callers, through IDispatch by DispId. Each interface first repeats the members it inherits, so
 * declaration order is the vtable layout and must match the native type library. Strings cross as
 * BSTR, untyped values as VARIANT, and sub-objects as interface or IDispatch pointers.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;
    using System.Collections;
    using System.Reflection; //DefaultMemberAttribute

    /// <summary>
    /// ComImport with this Guid makes a cast from a COM object to this interface run QueryInterface
    /// for this IID. If the Guid does not match the native one, that cast fails with
    /// InvalidCastException.
    /// </summary>
    [ComImport]
    [Guid("AD2DE5AD-7787-4890-A818-BF9E0B1D4F43")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    public interface IAcadRegisteredApplications : IAcadObject, IEnumerable
    {
        /// <summary>
        /// In a ComImport interface, members of base interfaces take no vtable slots, so Handle
        /// through Erase are redeclared here in base order, ahead of the collection members. Moving
        /// or removing one shifts every later slot, and calls then land on the wrong native method.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            [DispId(1024)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1025)]
        string ObjectName
        {
            [DispId(1025)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Only AppName goes in. Both results come back as VARIANTs boxed into object, and nothing
        /// here fixes their shape, so the caller has to inspect their runtime types.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Takes a type and value pair marshaled as the same two VARIANTs that GetXData hands out.
        /// Unlike GetXData, it has no application-name argument.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();

        [DispId(1029)]
        int ObjectID
        {
            [DispId(1029)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Typed as object and marshaled as IDispatch, so the result is used late-bound, for
        /// example through dynamic, unless the caller casts it to a known interface.
        /// </summary>
        [DispId(1030)]
        object Application
        {
            [DispId(1030)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// FHidden only hides the property from type-library browsers; it can still be called from
        /// code.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database
        {
            [DispId(1031)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [DispId(1032)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID
        {
            [DispId(1034)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1035)]
        object Document
        {
            [DispId(1035)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Its DispId 1141 is out of sequence, yet it stays after Document because vtable position
        /// comes from declaration order, not from DispId.
        /// </summary>
        [DispId(1141)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Erase();

        /// <summary>
        /// DispId 0 is the COM default-value member, matching DefaultMember("Item"). The index
        /// crosses as a VARIANT, so any boxed value can be passed and the native side decides how
        /// to read it. A lookup that fails there surfaces as an exception mapped from its HRESULT.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadRegisteredApplication Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// This DispId 1 has nothing to do with DispId 1 on the surface interface below, because
        /// DispIds are scoped to each interface.
        /// </summary>
        [DispId(1)]
        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the returned IEnumVARIANT as an
        /// IEnumerator, and that is what makes foreach over this interface work. Restricted and
        /// hidden keep it out of browsers and scripting member lists.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// The name crosses as a BSTR, and the result is an interface pointer of the same
        /// single-entry type that Item returns.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadRegisteredApplication Add([In][MarshalAs(UnmanagedType.BStr)] string Name);
    }

    /// <summary>
    /// Revolved surface entity interface. It inherits IAcadSurface, but as a ComImport interface it
    /// must redeclare every inherited member in slot order: the base object members first, then the
    /// entity members (DispIds 1280 to 1399), then the surface members, then the revolve-specific
    /// ones. Reordering any of them breaks early-bound calls.
    /// </summary>
    [ComImport]
    [Guid("2AA6DCC2-C242-49CB-A576-545E4F500722")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadRevolvedSurface : IAcadSurface
    {
        /// <summary>
        /// DispIds 1024 through 1035 and 1141 match those in the collection interface, so
        /// late-bound code reads these common members by the same IDs on either object.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            [DispId(1024)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1025)]
        string ObjectName
        {
            [DispId(1025)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        void Delete();

        [DispId(1029)]
        int ObjectID
        {
            [DispId(1029)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1030)]
        object Application
        {
            [DispId(1030)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1031)]
        IAcadDatabase Database
        {
            [DispId(1031)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [DispId(1032)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID
        {
            [DispId(1034)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1035)]
        object Document
        {
            [DispId(1035)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Erase();

        /// <summary>
        /// Declared before Layer despite its higher DispId, because the slot order has to match,
        /// not the numbers. Both accessors pass an interface pointer, so the value is a live COM
        /// object; the hidden color property further down is a separate member.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor
        {

            [DispId(1302)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;

            [DispId(1302)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// The setter passes the name as an input-only BSTR. If the native side rejects the value,
        /// the failing HRESULT comes back as an exception.
        /// </summary>
        [DispId(1281)]
        string Layer
        {

            [DispId(1281)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            [DispId(1281)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1282)]
        string Linetype
        {

            [DispId(1282)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            [DispId(1282)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ComAliasName only records the type-library alias; the value itself travels as a plain
        /// double in both directions.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {

            [DispId(1283)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;

            [DispId(1283)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// In a COM interface, bool marshals as VARIANT_BOOL by default, so true and false map to
        /// that type's values rather than to a 1-byte flag.
        /// </summary>
        [DispId(1284)]
        bool Visible
        {

            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;

            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// The center point goes in as a VARIANT, and the result comes back as one VARIANT whose
        /// contents the caller unpacks.
        /// </summary>
        [DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object ArrayPolar([In]int NumberOfObjects, [In]double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

        /// <summary>
        /// Takes three counts and three spacings as plain int and double. As with ArrayPolar, the
        /// outcome returns as a single VARIANT.
        /// </summary>
        [DispId(1286)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In]int NumberOfRows, [In]int NumberOfColumns, [In]int NumberOfLevels, [In]double DistBetweenRows, [In]double DistBetweenCols, [In]double DistBetweenLevels);

        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In]bool HighlightFlag);

        /// <summary>
        /// Returns IDispatch typed as object. To work with the result, cast it to the wanted
        /// interface (a QueryInterface) or use late binding.
        /// </summary>
        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        /// <summary>
        /// Both points cross as VARIANTs, so the compiler checks nothing about their shape; a value
        /// the native side cannot use shows up only as a runtime exception.
        /// </summary>
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);

        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In]double RotationAngle);

        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In]double RotationAngle);

        /// <summary>
        /// Like Copy, the result is an IDispatch typed as object. Mirror3D below returns the same
        /// way but takes a third point.
        /// </summary>
        [DispId(1292)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);

        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);

        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In]double ScaleFactor);

        /// <summary>
        /// The whole matrix crosses as one VARIANT argument rather than as typed elements.
        /// </summary>
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Update();

        /// <summary>
        /// Both corners come back through out parameters as VARIANTs, which the caller casts after
        /// the call returns.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// The other object is passed as IDispatch, so any COM object can be supplied.
        /// AcExtendOption crosses as its integer value, and the result returns as one VARIANT.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In][ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName
        {
            [DispId(1299)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            [DispId(1299)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// AcLineWeight is an enum alias, and the value travels as the enum's integer.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight
        {

            [DispId(1300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;

            [DispId(1300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// Read-only. The getter returns an interface pointer to a separate collection object.
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks
        {

            [DispId(1301)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// DispId 1399 is declared before 1397 and 1398, so these three must stay in this sequence
        /// to keep their vtable slots.
        /// </summary>
        [DispId(1399)]
        string Material
        {
            [DispId(1399)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            [DispId(1399)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Hidden read-only string. The hidden flag is on the accessor, not on the property
        /// declaration.
        /// </summary>
        [DispId(1397)]
        string EntityName
        {
            [DispId(1397)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1398)]
        int EntityType
        {
            [DispId(1398)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// The name is lower case as it stands. Both accessors are hidden, and this member is
        /// separate from TrueColor; ACAD_COLOR is carried as a type alias through ComAliasName.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color
        {

            [DispId(1280)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;

            [DispId(1280)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// First of the surface members. Its small DispId cannot collide with the entity range of
        /// 1280 and up on the same interface.
        /// </summary>
        [DispId(1)]
        string SurfaceType
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// UIsolineDensity and VIsolineDensity are plain ints with separate DispIds, 10 and 11, and
        /// each can be read and written.
        /// </summary>
        [DispId(10)]
        int UIsolineDensity
        {
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(11)]
        int VIsolineDensity
        {
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// ACAD_ANGLE is only a type-library alias; the angle travels as a double.
        /// </summary>
        [DispId(2)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double RevolutionAngle
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }

        /// <summary>
        /// The position is read and written as a VARIANT, so the caller builds and unpacks its
        /// contents.
        /// </summary>
        [DispId(3)]
        object AxisPosition
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Declares only a getter, unlike AxisPosition, so the direction cannot be changed through
        /// this interface.
        /// </summary>
        [DispId(4)]
        object AxisDirection
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
