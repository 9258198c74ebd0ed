/*
 * Declares the managed view of a COM dual interface from the TeighaX type library for an attribute
 * reference object, so .NET code can call it through the vtable or late-bound through IDispatch by
 * each member's DispId. No member has a body: every accessor and method is marked InternalCall,
 * and the runtime turns each call into a COM call. Along the way it converts strings to and from
 * BSTRs, object parameters marked Struct to VARIANTs, and IDispatch results to plain object
 * references. DispIds fall into three groups: 0x400–0x40b plus 0x475, 0x500–0x577, and 1–0x1f for
 * the members that come last.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport binds this interface to the COM interface with this GUID, and FDual with
    /// FDispatchable marks it as reachable both by vtable and by IDispatch. The CLR lays out the
    /// vtable from the declarations in source order, so moving, removing or inserting a member
    /// shifts the slot of every later member and breaks early-bound calls.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("090EF3DE-E74D-44C0-8B8B-89D0A79FBE52")]
    public interface IAcadAttributeReference : IAcadEntity
    {
        /// <summary>
        /// The getter receives a BSTR, and the runtime copies it into a managed string and frees
        /// the native one, so the caller never handles BSTR memory.
        /// </summary>
        [DispId(0x400)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x400)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x401)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x401)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// AppName goes in as a BSTR, and both results come back as VARIANTs that the runtime
        /// unwraps into managed objects. A VARIANT holding a SAFEARRAY, for example, arrives as a
        /// managed array, so callers cast the out values themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Both arguments are typed object and converted to VARIANTs only at call time. A value the
        /// marshaler cannot convert, or one the server rejects, fails at run time rather than at
        /// compile time.
        /// </summary>
        [DispId(0x403), MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        void Delete();
        /// <summary>
        /// ObjectID and OwnerID are plain 32-bit integers with no marshaling attributes, passed
        /// through unchanged.
        /// </summary>
        [DispId(0x405)]
        int ObjectID { [DispId(0x405), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Marshaled as IDispatch, so the managed type is just object; callers cast it or use late
        /// binding to reach its members.
        /// </summary>
        [DispId(0x406)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x406)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// TypeLibFunc(0x40) is the hidden flag, which keeps this property out of type-library
        /// browsers. It is still an ordinary vtable member and can be called like the others.
        /// </summary>
        [DispId(0x407)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x407)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x408)]
        bool HasExtensionDictionary { [DispId(0x408), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper typed as
        /// IAcadDictionary, so the result can be used early-bound without casting.
        /// </summary>
        [DispId(0x409), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID { [DispId(0x40a), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x40b)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40b)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// Its DispId, 0x475, sits apart from its neighbours, but that only matters for late
        /// binding. The vtable slot comes from this declaration's position, so the DispId and the
        /// position must each match the server independently.
        /// </summary>
        [DispId(0x475), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Erase();
        /// <summary>
        /// DispId 0x516 comes before 0x501 in the list, which is fine because declaration order,
        /// not DispId order, fixes the vtable slot. Both accessors carry the same DispId, which is
        /// how IDispatch pairs a property get with its put.
        /// </summary>
        [DispId(0x516)]
        IAcadAcCmColor TrueColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x516)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x516)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(0x501)]
        string Layer { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x501)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x501)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x502)]
        string Linetype { [DispId(0x502), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x502), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// ComAliasName only records the type-library alias for documentation and tooling;
        /// marshaling still treats the value as a plain double.
        /// </summary>
        [DispId(0x503), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [DispId(0x503), MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [DispId(0x503), MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }
        [DispId(0x504)]
        bool Visible { [DispId(0x504), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x504), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// The result is a VARIANT unwrapped into whatever managed object it holds, so callers
        /// inspect or cast it, typically to an array, before use.
        /// </summary>
        [DispId(0x505), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);
        [DispId(0x506), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        /// <summary>
        /// The bool is marshaled with the default rules for a COM interface parameter, so the
        /// managed true or false crosses as the server's boolean representation without extra code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x507)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// Returned as IDispatch, so a copy comes back as an untyped object that callers must cast
        /// to the interface they expect.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x508), MethodImpl(MethodImplOptions.InternalCall)]
        object Copy();
        [DispId(0x509), MethodImpl(MethodImplOptions.InternalCall)]
        void Move([MarshalAs(UnmanagedType.Struct), In] object FromPoint, [MarshalAs(UnmanagedType.Struct), In] object ToPoint);
        [DispId(0x50a), MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
        void Rotate3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Mirror and Mirror3D, like Copy, return a new object as IDispatch rather than changing
        /// this one in place through the return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x50c), MethodImpl(MethodImplOptions.InternalCall)]
        object Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);
        [DispId(0x50d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);
        [DispId(0x50e), MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double ScaleFactor);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50f)]
        void TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);
        [DispId(0x510), MethodImpl(MethodImplOptions.InternalCall)]
        void Update();
        /// <summary>
        /// Both corners come back through out VARIANTs, so callers must unwrap and cast each one
        /// before reading coordinates.
        /// </summary>
        [DispId(0x511), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is marshaled as IDispatch, so the argument must be a COM object exposing
        /// IDispatch. The option enum crosses as its underlying integer value, and the result is a
        /// VARIANT the caller unwraps.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        [DispId(0x513)]
        string PlotStyleName { [DispId(0x513), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x513), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The enum type is used directly in managed code, while ComAliasName keeps the
        /// type-library alias for tooling; the value crosses as the enum's integer.
        /// </summary>
        [DispId(0x514), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { [DispId(0x514), MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [DispId(0x514), MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }
        [DispId(0x515)]
        IAcadHyperlinks Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x515)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x577)]
        string Material { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x577)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x577)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// EntityName and EntityType are hidden and read-only; no setter is declared, so assigning
        /// to them does not compile.
        /// </summary>
        [DispId(0x575)]
        string EntityName { [DispId(0x575), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x576)]
        int EntityType { [DispId(0x576), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The lower-case name is what the CLR binds to, and this member is hidden like the other
        /// TypeLibFunc(0x40) members. The value crosses as an enum under the ACAD_COLOR alias.
        /// </summary>
        [DispId(0x500), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x500)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x500), TypeLibFunc(0x40)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }
        /// <summary>
        /// From here the DispIds restart at 1 for the members specific to this interface, and
        /// late-bound callers reach them by these numbers.
        /// </summary>
        [DispId(1)]
        double Height { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// Hidden in type-library browsers, like VerticalAlignment, while Alignment at 0x10 is
        /// visible and uses a separate enum.
        /// </summary>
        [DispId(2), ComAliasName("TeighaX.AcHorizontalAlignment")]
        AcHorizontalAlignment HorizontalAlignment { [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(0x40)] [return: ComAliasName("TeighaX.AcHorizontalAlignment")] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(2)] [param: In, ComAliasName("TeighaX.AcHorizontalAlignment")] set; }
        /// <summary>
        /// Point-like properties such as InsertionPoint, Normal and TextAlignmentPoint carry
        /// VARIANTs both ways. Reading yields an object to cast, and writing accepts any object the
        /// marshaler can convert to a VARIANT.
        /// </summary>
        [DispId(3)]
        object InsertionPoint { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(4)]
        object Normal { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        [ComAliasName("TeighaX.ACAD_ANGLE"), DispId(5)]
        double ObliqueAngle { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set; }
        [DispId(6), ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set; }
        [ComAliasName("TeighaX.ACAD_NOUNITS"), DispId(7)]
        double ScaleFactor { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }
        [DispId(8)]
        string StyleName { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(9)]
        string TagString { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(10)]
        object TextAlignmentPoint { [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// A plain int with no alias or enum, so any integer passes through unchecked on the
        /// managed side.
        /// </summary>
        [DispId(11)]
        int TextGenerationFlag { [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] [param: In] set; }
        [DispId(12)]
        string TextString { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(13)]
        double Thickness { [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] [param: In] set; }
        [DispId(14), ComAliasName("TeighaX.AcVerticalAlignment")]
        AcVerticalAlignment VerticalAlignment { [MethodImpl(MethodImplOptions.InternalCall), DispId(14), TypeLibFunc(0x40)] [return: ComAliasName("TeighaX.AcVerticalAlignment")] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(14)] [param: In, ComAliasName("TeighaX.AcVerticalAlignment")] set; }
        /// <summary>
        /// FieldLength is an int passed by value in both directions without conversion.
        /// </summary>
        [DispId(15)]
        int FieldLength { [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] [param: In] set; }
        [DispId(0x10), ComAliasName("TeighaX.AcAlignment")]
        AcAlignment Alignment { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)] [return: ComAliasName("TeighaX.AcAlignment")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)] [param: In, ComAliasName("TeighaX.AcAlignment")] set; }
        [DispId(0x11)]
        bool UpsideDown { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)] [param: In] set; }
        [DispId(0x12)]
        bool Backward { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)] [param: In] set; }
        [DispId(0x13)]
        bool Invisible { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)] [param: In] set; }
        /// <summary>
        /// Constant and LockPosition expose only getters, so they can be read but never set through
        /// this interface.
        /// </summary>
        [DispId(20)]
        bool Constant { [MethodImpl(MethodImplOptions.InternalCall), DispId(20)] get; }
        [DispId(0x19)]
        bool LockPosition { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)] get; }
        /// <summary>
        /// MTextAttribute and MTextAttributeContent are ordinary read-write members; nothing here
        /// ties a write to one to a change in the other.
        /// </summary>
        [DispId(0x1a)]
        bool MTextAttribute { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)] [param: In] set; }
        [DispId(0x1b)]
        string MTextAttributeContent { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Takes no arguments and returns nothing, so any effect shows only through later reads of
        /// other members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)]
        void UpdateMTextAttribute();
        /// <summary>
        /// The setter has no [param: In] attribute, which makes no difference for a double passed
        /// by value.
        /// </summary>
        [DispId(30)]
        double MTextBoundaryWidth { [MethodImpl(MethodImplOptions.InternalCall), DispId(30)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(30)] set; }
        /// <summary>
        /// The drawing direction crosses as its enum's integer value under the AcDrawingDirection
        /// alias.
        /// </summary>
        [ComAliasName("TeighaX.AcDrawingDirection"), DispId(0x1f)]
        AcDrawingDirection MTextDrawingDirection { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)] [return: ComAliasName("TeighaX.AcDrawingDirection")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)] [param: In, ComAliasName("TeighaX.AcDrawingDirection")] set; }
    }
}
