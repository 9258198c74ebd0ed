/*
 * Declares a COM-imported interface that lets .NET code call a block reference object from the
 * TeighaX type library. It has no bodies: the runtime makes a wrapper that sends each call to the
 * COM object, marshaling strings as BSTR, object values as VARIANT and object references as
 * IDispatch or interface pointers. Each member has a DispId for late-bound calls, and the order of
 * the declarations sets the vtable slots used by early-bound calls. The members run from the
 * generic object and entity members to block-specific ones such as insertion point, scale factors,
 * attributes and dynamic block properties.
 */
namespace TeighaX {
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid binds the interface to an existing COM interface with that IID, so
    /// the Guid must match the type library exactly. .NET interop does not add base-interface
    /// members to a derived vtable, so every member is listed here in slot order. Reordering,
    /// adding or removing a member shifts the slots of all later members.
    /// </summary>
    [ComImport, Guid("A40DEA37-8356-415A-B3AC-E087819C6301"), TypeLibType(4160)]
    public interface IAcadBlockReference : IAcadEntity
    {
        /// <summary>
        /// Each accessor repeats the property's DispId. The two values must stay equal, or
        /// late-bound and early-bound access would resolve to different members.
        /// </summary>
        [DispId(0x400)]
        string Handle { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x400)] get; }
        [DispId(0x401)]
        string ObjectName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x401)] get; }
        /// <summary>
        /// GetXData returns its type and value arrays as two VARIANT out parameters. SetXData takes
        /// a VARIANT pair of the same shape. The element types are not fixed at this level, so
        /// callers must unwrap the objects themselves.
        /// </summary>
        [DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [DispId(0x403)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [DispId(0x404)]
        void Delete();
        [DispId(0x405)]
        int ObjectID { [DispId(0x405)] get; }
        [DispId(0x406)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0x406)] get; }
        [DispId(0x407)]
        IAcadDatabase Database { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x407), TypeLibFunc(0x40)] get; }
        [DispId(0x408)]
        bool HasExtensionDictionary { [DispId(0x408)] get; }
        /// <summary>
        /// This returns a typed interface pointer, not IDispatch. HasExtensionDictionary above
        /// reports whether a dictionary exists.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x409)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID { [DispId(0x40a)] get; }
        [DispId(0x40b)]
        object Document { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0x40b)] get; }
        /// <summary>
        /// Erase has DispId 0x46d, which is out of numeric sequence, and it carries a TypeLibFunc
        /// flag like Database. Its vtable slot comes from its position here, not from its DispId,
        /// so it must stay between Document and TrueColor.
        /// </summary>
        [DispId(0x46d), TypeLibFunc(0x40)]
        void Erase();
        /// <summary>
        /// TrueColor (0x516) comes before Layer (0x501), and Material (0x577) comes before
        /// EntityName (0x575). Declaration order, not DispId order, is what must be kept.
        /// </summary>
        [DispId(0x516)]
        IAcadAcCmColor TrueColor
        {
            [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x516)] get;
            [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(0x516)] set;
        }
        [DispId(0x501)]
        string Layer
        {
            [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x501)] get;
            [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x501)] set;
        }
        [DispId(0x502)]
        string Linetype
        {
            [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x502)] get;
            [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x502)] set;
        }
        /// <summary>
        /// ComAliasName only records the type-library alias. At run time the value is a plain
        /// double with no unit conversion in this wrapper.
        /// </summary>
        [DispId(0x503), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(0x503)] get;
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(0x503)] set;
        }

        [DispId(0x504)]
        bool Visible
        {
            [DispId(0x504)] get;
            [param: In] [DispId(0x504)] set;
        }
        /// <summary>
        /// CenterPoint and the result are VARIANTs, typed as object. Building the point value and
        /// unpacking the returned array are left to the caller.
        /// </summary>
        [DispId(0x505)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        [DispId(0x506)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [DispId(0x507)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// Copy, Mirror and Mirror3D return the resulting object as an IDispatch reference typed as
        /// object. A cast to a typed interface is needed for early-bound calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x508)]
        object Copy();
        [DispId(0x509)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [DispId(0x50a)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [DispId(0x50b)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x50c)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x50d)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [DispId(0x50e)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        [DispId(0x50f)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [DispId(0x510)]
        void Update();
        /// <summary>
        /// Both corners come back as VARIANT out parameters. Nothing is returned through the method
        /// result.
        /// </summary>
        [DispId(0x511)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// The other object is passed as IDispatch, so any COM entity wrapper can be supplied. The
        /// result is a VARIANT that holds whatever the COM side produces.
        /// </summary>
        [DispId(0x512)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        [DispId(0x513)]
        string PlotStyleName
        {
            [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x513)] get;
            [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x513)] set;
        }

        [DispId(0x514), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight
        {
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] [DispId(0x514)] get;
            [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] [DispId(0x514)] set;
        }
        [DispId(0x515)]
        IAcadHyperlinks Hyperlinks { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x515)] get; }
        [DispId(0x577)]
        string Material
        {
            [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x577)] get;
            [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x577)] set;
        }
        /// <summary>
        /// EntityName and EntityType are read-only and carry the same TypeLibFunc flag as Database,
        /// Erase and color.
        /// </summary>
        [DispId(0x575)]
        string EntityName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x575), TypeLibFunc(0x40)] get; }
        [DispId(0x576)]
        int EntityType { [DispId(0x576), TypeLibFunc(0x40)] get; }
        
        /// <summary>
        /// The lowercase name color must stay as written. Late binding goes through DispId 0x500,
        /// and early binding goes through this slot position.
        /// </summary>
        [DispId(0x500), ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color
        {
            [return: ComAliasName("TeighaX.ACAD_COLOR")] [DispId(0x500), TypeLibFunc(0x40)] get;
            [param: In, ComAliasName("TeighaX.ACAD_COLOR")] [DispId(0x500), TypeLibFunc(0x40)] set;
        }
        /// <summary>
        /// The insertion point is a VARIANT in both directions. The setter passes whatever object
        /// it gets straight to COM, with no type checks.
        /// </summary>
        [DispId(1)]
        object InsertionPoint
        {
            [return: MarshalAs(UnmanagedType.Struct)] [DispId(1)] get;
            [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(1)] set;
        }
        /// <summary>
        /// Name and the members after it begin the block-specific DispId range at 1. They follow
        /// all the shared members in the vtable.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get;
            [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(2)] set;
        }
        [DispId(3)]
        object Normal
        {
            [return: MarshalAs(UnmanagedType.Struct)] [DispId(3)] get;
            [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(3)] set;
        }
        [DispId(4), ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation
        {
            [return: ComAliasName("TeighaX.ACAD_ANGLE")] [DispId(4)] get;
            [param: In, ComAliasName("TeighaX.ACAD_ANGLE")] [DispId(4)] set;
        }
        /// <summary>
        /// The X, Y and Z scale factors are separate properties. Setting one sends one COM call and
        /// leaves the others unchanged on this side.
        /// </summary>
        [DispId(5), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double XScaleFactor
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(5)] get;
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(5)] set;
        }
        [DispId(6), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double YScaleFactor
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(6)] get;
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(6)] set;
        }
        [DispId(7), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ZScaleFactor
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(7)] get;
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(7)] set;
        }
        /// <summary>
        /// Explode, GetAttributes and GetConstantAttributes each return a single VARIANT. The
        /// caller has to unwrap it into the element type it needs.
        /// </summary>
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Explode();
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttributes();
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetConstantAttributes();
        [DispId(11)]
        bool HasAttributes { [DispId(11)] get; }
        /// <summary>
        /// EffectiveName, IsDynamicBlock and the dynamic block methods occupy DispIds 0x200 to
        /// 0x205, in slot order after HasAttributes.
        /// </summary>
        [DispId(0x200)]
        string EffectiveName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x200)] get; }
        [DispId(0x201)]
        bool IsDynamicBlock { [DispId(0x201)] get; }
        [DispId(0x202)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetDynamicBlockProperties();
        [DispId(0x203)]
        void ResetBlock();
        [DispId(0x204)]
        void ConvertToAnonymousBlock();
        [DispId(0x205)]
        void ConvertToStaticBlock([In, MarshalAs(UnmanagedType.BStr)] string newBlockName);
        /// <summary>
        /// The effective scale factors use DispIds 0x206 and 0x207 and then decimal 520, which is
        /// 0x208, so the three stay consecutive.
        /// </summary>
        [DispId(0x206), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double XEffectiveScaleFactor
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(0x206)] get;
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(0x206)] set;
        }
        [DispId(0x207), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double YEffectiveScaleFactor
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(0x207)] get;
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(0x207)] set;
        }
        [DispId(520), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ZEffectiveScaleFactor
        {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(520)] get;
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(520)] set;
        }
        /// <summary>
        /// InsUnits (0x209) and InsUnitsFactor (0x210) are read-only and have no setters, so
        /// neither value can be assigned through this interface.
        /// </summary>
        [DispId(0x209)]
        string InsUnits { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x209)] get; }
        [DispId(0x210)]
        double InsUnitsFactor { [DispId(0x210)] get; }
    }
}
