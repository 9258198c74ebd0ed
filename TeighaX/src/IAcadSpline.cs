/*
 * Declares the COM interface that managed code uses to drive a spline entity held by a native
 * object model. Each member is a bodiless InternalCall stub tagged with a DispId, so a call passes
 * through the runtime's COM interop to the native object, and no logic runs in managed code. The
 * entity members of IAcadEntity are declared again ahead of the spline members. This is because a
 * ComImport interface takes its vtable slots from its own declaration order, and position decides
 * which native method a call reaches. Points, arrays and matrices cross as VARIANTs typed as
 * object, and strings cross as BSTRs.
 */
namespace TeighaX
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    #pragma warning disable 1591

    /// <summary>
    /// The interface ID the runtime requests from the native object when code casts a COM object to
    /// this interface; if the object does not support it, the cast throws InvalidCastException.
    /// </summary>
    [Guid("B05C2404-6A45-4A57-8075-F98464C350BE")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IAcadSpline : IAcadEntity
    {
        /// <summary>
        /// Handle and ObjectName are read-only and come back as BSTRs marshalled to managed
        /// strings.
        /// </summary>
        [DispId(1024)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1024)] get; }

        [DispId(1025)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1025)] get; }

        /// <summary>
        /// Both results come back through the out parameters as VARIANTs, so callers cast the
        /// returned objects themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
        void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();

        [DispId(1029)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1029)] get; }

        /// <summary>
        /// Marshalled as IDispatch, so the result is a late-bound object rather than a typed
        /// interface. Document below works the same way, while Database returns a typed
        /// IAcadDatabase.
        /// </summary>
        [DispId(1030)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(1031)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), DispId(1031)] [return: MarshalAs(UnmanagedType.Interface)] [TypeLibFunc(64)] get; }

        [DispId(1032)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(1032)] get; }

        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1034)] get; }

        [DispId(1035)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Erase's DispId breaks the numbering sequence. That only matters to late-bound callers,
        /// since vtable calls use the member's position, not its DispId.
        /// </summary>
        [DispId(1141)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Erase();

        [DispId(1302)]
        IAcadAcCmColor TrueColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(1302)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1302)] set; }

        [DispId(1281)]
        string Layer { [MethodImpl(MethodImplOptions.InternalCall), DispId(1281)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1281)] set; }

        [DispId(1282)]
        string Linetype { [MethodImpl(MethodImplOptions.InternalCall), DispId(1282)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1282)] set; }

        /// <summary>
        /// ComAliasName only records the type-library alias; the value still marshals as a plain
        /// double.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        [DispId(1283)]
        double LinetypeScale { [MethodImpl(MethodImplOptions.InternalCall), DispId(1283)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1283)] set; }

        [DispId(1284)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall), DispId(1284)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1284)] set; }

        /// <summary>
        /// The center point goes in as a VARIANT, and the result comes back as a single VARIANT
        /// that the caller unpacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);

        [DispId(1286)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In] bool HighlightFlag);

        /// <summary>
        /// Copy, Mirror and Mirror3D return IDispatch, so the returned object is reached late-bound
        /// unless the caller casts it to a typed interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([MarshalAs(UnmanagedType.Struct), In] object FromPoint, [MarshalAs(UnmanagedType.Struct), In] object ToPoint);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(1290)]
        void Rotate([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double RotationAngle);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(1291)]
        void Rotate3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);

        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);

        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double ScaleFactor);

        /// <summary>
        /// The matrix is passed as one VARIANT, and nothing in managed code checks its shape before
        /// the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1295)]
        void TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(1296)]
        void Update();

        /// <summary>
        /// Both corners are returned through separate out VARIANTs, each of which the caller must
        /// unpack.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct), Out] out object MinPoint, [MarshalAs(UnmanagedType.Struct), Out] out object MaxPoint);

        /// <summary>
        /// The other entity is passed as IDispatch and the option as an AcExtendOption enum value;
        /// the result comes back packed in one VARIANT.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [In] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName { [MethodImpl(MethodImplOptions.InternalCall), DispId(1299)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1299)] set; }

        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { [MethodImpl(MethodImplOptions.InternalCall), DispId(1300)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1300)] set; }

        [DispId(1301)]
        IAcadHyperlinks Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall), DispId(1301)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1399)]
        string Material { [MethodImpl(MethodImplOptions.InternalCall), DispId(1399)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1399)] set; }

        [DispId(1397)]
        string EntityName { [MethodImpl(MethodImplOptions.InternalCall), DispId(1397)] [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc(64)] get; }

        [DispId(1398)]
        int EntityType { [MethodImpl(MethodImplOptions.InternalCall), DispId(1398), TypeLibFunc(64)] get; }

        /// <summary>
        /// Gets and sets color as an ACAD_COLOR enum value, separate from TrueColor above, which
        /// exchanges an IAcadAcCmColor object.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_COLOR")]
        [DispId(1280)]
        ACAD_COLOR color { [TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(1280)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [TypeLibFunc(64), DispId(1280), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The spline members start here, with DispIds counting from 1. Because they follow the
        /// inherited block, they occupy the later vtable slots, and inserting a member anywhere
        /// above shifts the slot of every member below it.
        /// </summary>
        [DispId(1)]
        int NumberOfControlPoints { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }

        /// <summary>
        /// ControlPoints and FitPoints read and write the whole point set as a single VARIANT,
        /// while NumberOfControlPoints and NumberOfFitPoints are read-only.
        /// </summary>
        [DispId(2)]
        object ControlPoints { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }

        [DispId(3)]
        int NumberOfFitPoints { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }

        [DispId(4)]
        object FitPoints { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }

        /// <summary>
        /// Degree, Closed, IsPlanar, IsRational and IsPeriodic have getters only, so this interface
        /// cannot assign them directly.
        /// </summary>
        [DispId(5)]
        int Degree { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; }

        [DispId(6)]
        bool Closed { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; }

        [DispId(7)]
        bool IsPlanar { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; }

        [DispId(8)]
        bool IsRational { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get; }

        [DispId(9)]
        bool IsPeriodic { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; }

        /// <summary>
        /// StartTangent and EndTangent exchange their vectors as VARIANTs in both directions.
        /// </summary>
        [DispId(10)]
        object StartTangent { [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] set; }

        [DispId(11)]
        object EndTangent { [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] set; }

        [DispId(12)]
        double FitTolerance { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] set; }

        [DispId(13)]
        double Area { [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] get; }

        /// <summary>
        /// The index is passed through unchanged as a 32-bit int, and nothing in managed code
        /// compares it with NumberOfControlPoints. Because these stubs do not preserve signatures,
        /// a failure the native object reports surfaces as an exception from the interop call.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetControlPoint([In] int Index, [MarshalAs(UnmanagedType.Struct), In] object controlPoint);

        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetControlPoint([In] int Index);

        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetFitPoint([In] int Index, [MarshalAs(UnmanagedType.Struct), In] object fitPoint);

        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetFitPoint([In] int Index);

        /// <summary>
        /// Sets one weight by index; the Weights property below exchanges all of them at once.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetWeight([In] int Index, [In] double weight);

        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetWeight([In] int Index);

        /// <summary>
        /// Takes an index and point in the same form as SetFitPoint, with the point passed as a
        /// VARIANT.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddFitPoint([In] int Index, [MarshalAs(UnmanagedType.Struct), In] object fitPoint);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
        void DeleteFitPoint([In] int Index);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
        void ElevateOrder([In] int Order);

        /// <summary>
        /// Offset returns its result as one VARIANT rather than as a typed entity.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Offset([In] double Distance);

        /// <summary>
        /// PurgeFitData and Reverse take no arguments and return nothing, so any effect can only be
        /// seen in later reads of the properties above.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PurgeFitData();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        void Reverse();

        /// <summary>
        /// Knots and Weights exchange their whole arrays as VARIANTs in both directions.
        /// </summary>
        [DispId(26)]
        object Knots { [MethodImpl(MethodImplOptions.InternalCall), DispId(26)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(26)] set; }

        [DispId(27)]
        object Weights { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] set; }
    }

    #pragma warning restore 1591
}
