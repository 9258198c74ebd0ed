/*
 * Declares the managed view of a native COM solid-entity object, so .NET code can call it through
 * the runtime's COM interop layer. No member has a body and each is marked InternalCall; the
 * runtime forwards every call to the native object. Along the way it marshals strings as BSTRs,
 * object parameters and results as VARIANTs, and interface results as COM pointers. The
 * declarations must keep their current order, because a ComImport interface's vtable comes only
 * from the members it declares itself, one slot per method or accessor in declaration order.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identifier the runtime asks the native object for when code casts
    /// to IAcadSolid; if it changes, that cast fails at run time.
    /// </summary>
    [Guid("A2F8C6B2-C9D6-4A48-9B9D-8CA3E604166C"), TypeLibType(0x1040), ComImport]
    public interface IAcadSolid : IAcadEntity
    {
        /// <summary>
        /// The members from here to Document carry dispatch IDs 0x400 to 0x40b and lead the
        /// declared order; moving any of them would shift every later slot and send calls to the
        /// wrong native method.
        /// </summary>
        [DispId(0x400)]
        string Handle { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x401)]
        string ObjectName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// XDataType and XDataValue are filled by the native call and arrive as unpacked VARIANT
        /// contents, so callers must cast them to whatever shape the native side returns.
        /// </summary>
        [DispId(0x402), MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Takes a type and value pair as VARIANTs, passed in only; a native failure comes back as
        /// an exception raised by the runtime, since nothing is returned.
        /// </summary>
        [DispId(0x403), MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [DispId(0x404), MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();

        [DispId(0x405)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x406)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x407)]
        IAcadDatabase Database { [return: MarshalAs(UnmanagedType.Interface)] [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x408)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x409), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(0x40a)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x40b)]
        object Document { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Erase sits at 0x475, out of step with its neighbours; dispatch IDs matter to late-bound
        /// IDispatch callers, while calls through this interface use declaration position.
        /// </summary>
        [DispId(0x475), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Erase();

        /// <summary>
        /// TrueColor is declared before Layer although its ID 0x516 is above Layer's 0x501, showing
        /// that slot order here follows the declarations, not the IDs.
        /// </summary>
        [DispId(0x516)]
        IAcadAcCmColor TrueColor { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x501)]
        string Layer { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x502)]
        string Linetype { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// ComAliasName only records that this double is typed under the alias ACAD_NOUNITS; it
        /// does not change how the value is marshaled.
        /// </summary>
        [DispId(0x503), ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

        /// <summary>
        /// The bool uses default COM interop marshaling, a VARIANT_BOOL, so true and false travel
        /// as -1 and 0.
        /// </summary>
        [DispId(0x504)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// CenterPoint is typed as object and sent as a VARIANT, so its contents are checked by the
        /// native side rather than the compiler; the result also returns as a VARIANT.
        /// </summary>
        [DispId(0x505), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        [DispId(0x506), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [DispId(0x507), MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// Copy, Mirror and Mirror3D return the new object as an IDispatch pointer wrapped in
        /// object, so callers cast it to a typed interface for early-bound use.
        /// </summary>
        [DispId(0x508), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [DispId(0x509), MethodImpl(MethodImplOptions.InternalCall)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [DispId(0x50a), MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [DispId(0x50b), MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        [DispId(0x50c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [DispId(0x50d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [DispId(0x50e), MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        [DispId(0x50f), MethodImpl(MethodImplOptions.InternalCall)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [DispId(0x510), MethodImpl(MethodImplOptions.InternalCall)]
        void Update();
        /// <summary>
        /// Both corners come back only through the out parameters; the method has no return value,
        /// so a failure shows up only as an exception.
        /// </summary>
        [DispId(0x511), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// The other entity goes in as an IDispatch pointer, option as the AcExtendOption enum, and
        /// the intersection result comes back as a VARIANT.
        /// </summary>
        [DispId(0x512), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(0x513)]
        string PlotStyleName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x514), ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }

        [DispId(0x515)]
        IAcadHyperlinks Hyperlinks { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Material (0x577) precedes EntityName (0x575) and EntityType (0x576); here too the
        /// declaration order, not the ID, fixes each slot.
        /// </summary>
        [DispId(0x577)]
        string Material { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x575)]
        string EntityName { [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x576)]
        int EntityType { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Its dispatch ID 0x500 is the lowest of the 0x5xx block, yet it comes after all the
        /// others in that block.
        /// </summary>
        [DispId(0x500), ComAliasName("TeighaX.ACAD_COLOR")]
        TeighaX.ACAD_COLOR color { [return: ComAliasName("TeighaX.ACAD_COLOR")] [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set; }

        /// <summary>
        /// The four members from here use a separate dispatch-ID range, 1 to 4, and are declared
        /// after both the 0x4xx and the 0x5xx blocks.
        /// </summary>
        [DispId(1)]
        object Coordinates { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(2)]
        object Normal { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Thickness is a plain double passed by value both ways, with no alias or VARIANT
        /// wrapping, unlike Coordinates and Normal.
        /// </summary>
        [DispId(0x3)]
        double Thickness { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// IndexerName gives this indexer the metadata name Coordinate, so it is exposed as
        /// get_Coordinate and set_Coordinate under dispatch ID 4; C# callers write solid[i], and
        /// Index is passed unchanged to the native side.
        /// </summary>
        [DispId(4), IndexerName("Coordinate")]
        object this[[In] int Index] { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }
}
