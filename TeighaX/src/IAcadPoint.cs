/*
 * Declares the managed side of a COM dual interface so that .NET code can work with a point object
 * from the TeighaX type library. No member has a managed body: each is marked InternalCall with
 * the Runtime code type, so the interop layer forwards every call to the COM object. Along the way
 * it marshals strings as BSTR, untyped values as VARIANT boxed into object, and object references
 * as IDispatch or typed interface pointers. The members in the 0x400 and 0x500 DispId ranges come
 * first, and the point-specific Coordinates, Normal and Thickness come last.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport means the CLR only wraps an existing COM interface, so the Guid must equal that
    /// interface's IID or QueryInterface fails when a COM object is cast to this type. TypeLibType
    /// 0x1040 combines FDispatchable and FDual, so callers can bind early through the vtable or
    /// late through IDispatch. A ComImport interface does not inherit vtable slots from
    /// IAcadEntity, so its slots follow the order of the members declared here. Reordering,
    /// inserting or removing a member shifts every later slot.
    /// </summary>
    [ComImport, TypeLibType(0x1040), Guid("C0CA40EE-60A1-4E76-AAEF-801E2CCC97A1")]
    public interface IAcadPoint : IAcadEntity
    {
        /// <summary>
        /// Read-only; the BSTR the COM object returns becomes a managed string. The DispId is what
        /// late-bound callers use, so it must match the type library entry.
        /// </summary>
        [DispId(0x400)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x400)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x401)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x401)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// AppName goes in as a BSTR, and both results come back as VARIANTs boxed into object. The
        /// caller must test their runtime types before using them.
        /// </summary>
        [DispId(0x402), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Both arguments are marshalled as VARIANTs, the same way GetXData returns its two
        /// outputs.
        /// </summary>
        [DispId(0x403), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [DispId(0x404), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Delete();

        [DispId(0x405)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x405)] get; }

        [DispId(0x406)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x406)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x407)]
        TeighaX.IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x407)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x408)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x408)] get; }

        /// <summary>
        /// The returned interface pointer is wrapped as an IAcadDictionary runtime callable
        /// wrapper.
        /// </summary>
        [DispId(0x409), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
        TeighaX.IAcadDictionary GetExtensionDictionary();

        [DispId(0x40a)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40a)] get; }

        [DispId(0x40b)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40b)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// DispId 0x475 is out of sequence with its neighbours, but the vtable slot comes from this
        /// declaration position, not the DispId. TypeLibFunc 0x40 is FHidden, which hides the
        /// method from type library browsers but still leaves it callable.
        /// </summary>
        [DispId(0x475), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)]
        void Erase();

        /// <summary>
        /// The getter returns an interface pointer and the setter passes one in, so the value
        /// crosses as a COM object reference, not as a copied struct.
        /// </summary>
        [DispId(0x516)]
        TeighaX.IAcadAcCmColor TrueColor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x516)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x516)][param: In][param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(0x501)]
        string Layer { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x501)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x501)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x502)]
        string Linetype { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x502)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x502)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// ComAliasName only records the type library alias, and the value still marshals as a
        /// plain double.
        /// </summary>
        [DispId(0x503), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x503)][return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x503)][param: In][param: ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

        [DispId(0x504)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x504)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x504)][param: In] set; }

        /// <summary>
        /// CenterPoint goes in and the result comes back as VARIANTs boxed into object, so neither
        /// is checked for type on the managed side.
        /// </summary>
        [DispId(0x505), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// Only the DispId attribute order differs from its neighbours, and that has no effect on
        /// marshalling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x506)][return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [DispId(0x507), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The copy is returned as an IDispatch reference in an object. Casting it to a typed
        /// interface makes the runtime call QueryInterface.
        /// </summary>
        [DispId(0x508), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x509)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x50a)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [DispId(0x50b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Like Copy, the result crosses as an IDispatch reference, and both points cross as
        /// VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(0x50c)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x50d)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x50e)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        [DispId(0x50f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x510)]
        void Update();
        /// <summary>
        /// Both out parameters are filled with VARIANTs written by the COM object, and nothing
        /// needs to be set before the call.
        /// </summary>
        [DispId(0x511), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetBoundingBox([Out, MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out, MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is marshalled as IDispatch, so the argument must be a COM object that
        /// exposes IDispatch. The enum option is passed as its underlying integer value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)][DispId(0x512), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] TeighaX.AcExtendOption option);

        /// <summary>
        /// The getter returns a BSTR and the setter passes one in, converting between it and a
        /// managed string each way.
        /// </summary>
        [DispId(0x513)]
        string PlotStyleName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x513)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x513)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// The ComAliasName attributes record the type library alias on the property and both
        /// accessors, while the value marshals as the AcLineWeight enum.
        /// </summary>
        [DispId(0x514), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        TeighaX.AcLineWeight Lineweight { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x514)][return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x514)][param: In][param: ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }

        /// <summary>
        /// Read-only; the interface pointer is wrapped as an IAcadHyperlinks runtime callable
        /// wrapper.
        /// </summary>
        [DispId(0x515)]
        TeighaX.IAcadHyperlinks Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x515)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x577)]
        string Material { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x577)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x577)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// TypeLibFunc 0x40 marks this getter FHidden, like the one on Database.
        /// </summary>
        [DispId(0x575)]
        string EntityName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x575)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Also hidden with TypeLibFunc 0x40, and it returns a plain int with no marshalling
        /// attribute.
        /// </summary>
        [DispId(0x576)]
        int EntityType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x576)] get; }

        /// <summary>
        /// The lowercase name is the member name, so code and late-bound lookups must use it as
        /// written. Both accessors carry the FHidden flag 0x40, and ACAD_COLOR is the alias
        /// recorded for the value type.
        /// </summary>
        [DispId(0x500), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x500), TypeLibFunc(0x40)][return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x500), TypeLibFunc(0x40)][param: In][param: ComAliasName("TeighaX.ACAD_COLOR")] set; }

        /// <summary>
        /// DispIds 1 to 3 sit in a separate low range from the members above. The coordinates cross
        /// in both directions as a VARIANT boxed into object, with no managed check of the value's
        /// shape.
        /// </summary>
        [DispId(1)]
        object Coordinates { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)][return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)][param: In][param: MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Normal is marshalled as a VARIANT in both directions, like Coordinates.
        /// </summary>
        [DispId(2)]
        object Normal { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)][return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)][param: In][param: MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Thickness is a plain double with no marshalling attribute, so the getter and setter pass
        /// it by value.
        /// </summary>
        [DispId(3)]
        double Thickness { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)][param: In] set; }
    }
}
