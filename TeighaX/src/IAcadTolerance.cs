/*
 * Declares a managed COM view of a drawing entity that carries a text string, a text style, an
 * insertion point, a direction and a dimension line color, so .NET code can call the native object
 * through its vtable or by dispatch ID. Every member is an InternalCall stub with no managed body,
 * and the runtime forwards each call to the COM object. String values cross as BSTRs, object
 * values cross as VARIANTs, and interface results come back as runtime-callable wrappers. The
 * shared object and entity members come first, followed by the entity's own geometry, text and
 * color properties.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TeighaX
{
    /// <summary>
    /// The Guid is the interface identifier that the runtime asks the native object for. FDual with
    /// FDispatchable lets each member be reached both by vtable slot and through IDispatch with the
    /// DispIds below. .NET COM interop does not place inherited interface members in a derived
    /// interface's vtable, so the IAcadEntity members are declared again here. Slots follow
    /// declaration order, so moving any member shifts every slot after it.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("C7ECDEAB-7E7A-40DE-90D4-7D009D03266D")]
    public interface IAcadTolerance : IAcadEntity
    {
        /// <summary>
        /// The getter returns a BSTR, which the marshaler copies into a managed string.
        /// </summary>
        [DispId(1024)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1024)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1025)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1025)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Both results arrive as VARIANTs. The caller gets plain objects whose runtime types
        /// depend on what the native side returns, and must cast them.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Both arguments are sent as VARIANTs, so a managed array passed here is marshaled as a
        /// SAFEARRAY inside the VARIANT.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();

        [DispId(1029)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1029)] get; }

        /// <summary>
        /// This is returned as a bare IDispatch rather than a typed interface. Callers must cast it
        /// or use late binding to reach its members.
        /// </summary>
        [DispId(1030)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1030)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// FHidden only hides this member from type-library browsers. It still occupies its vtable
        /// slot and stays callable.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1031)][TypeLibFunc(TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1032)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1032)] get; }

        /// <summary>
        /// Unlike Application and Document, this returns a typed interface wrapper, so its members
        /// can be called directly.
        /// </summary>
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1034)] get; }

        [DispId(1035)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1035)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Its DispId is out of sequence with its neighbours. The position in this list, not the
        /// DispId, decides the vtable slot.
        /// </summary>
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Erase();

        /// <summary>
        /// Both accessors pass an interface pointer, so the setter takes an IAcadAcCmColor wrapper
        /// rather than a color number.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1302)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1302)][param: In][param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(1281)]
        string Layer { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1281)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1281)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1282)]
        string Linetype { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1282)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1282)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// ComAliasName only records the type-library alias name. The value seen from managed code
        /// is a plain double.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1283)][return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1283)][param: In][param: ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

        [DispId(1284)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1284)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1284)][param: In] set; }

        /// <summary>
        /// CenterPoint goes out as a VARIANT, and the result comes back as a VARIANT. Callers
        /// receive an object and must cast it to the array type the native side returns.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

        /// <summary>
        /// All six counts and distances are passed by value. The created copies come back as a
        /// single VARIANT result.
        /// </summary>
        [DispId(1286)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In] bool HighlightFlag);

        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        /// <summary>
        /// Both points are passed as VARIANTs, so a managed double array becomes a SAFEARRAY.
        /// </summary>
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);

        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

        /// <summary>
        /// Mirror and Mirror3D return the new object as a bare IDispatch, like Copy.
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
        void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

        /// <summary>
        /// The matrix is passed as one VARIANT, so a managed two-dimensional array is marshaled as
        /// a multi-dimensional SAFEARRAY.
        /// </summary>
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Update();

        /// <summary>
        /// Both corners are out VARIANTs, so each arrives as an object that the caller must cast.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// IntersectObject is passed as IDispatch, so any COM entity wrapper can be given. The enum
        /// option crosses as its integer value, and the points come back in one VARIANT.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In][ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1299)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1299)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// The alias is recorded for the type library. Managed code reads and writes the
        /// AcLineWeight enum.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1300)][return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1300)][param: In][param: ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }

        [DispId(1301)]
        IAcadHyperlinks Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1301)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1399)]
        string Material { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1399)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1399)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// EntityName and EntityType are hidden from type-library browsers through FHidden on their
        /// getters, but they remain in the vtable.
        /// </summary>
        [DispId(1397)]
        string EntityName { [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(TypeLibFuncFlags.FHidden)][DispId(1397)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1398)]
        int EntityType { [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(TypeLibFuncFlags.FHidden)][DispId(1398)] get; }

        /// <summary>
        /// The lowercase name is kept as declared because dispatch callers resolve members by name.
        /// Its accessors are hidden, which leaves TrueColor as the visible color member.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(TypeLibFuncFlags.FHidden)][DispId(1280)][return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(TypeLibFuncFlags.FHidden)][DispId(1280)][param: In][param: ComAliasName("TeighaX.ACAD_COLOR")] set; }

        /// <summary>
        /// DirectionVector, InsertionPoint and Normal are each read and written as a VARIANT.
        /// Assigned values go out as SAFEARRAYs when arrays are passed, and read values must be
        /// cast by the caller.
        /// </summary>
        [DispId(80)]
        object DirectionVector { [MethodImpl(MethodImplOptions.InternalCall)][DispId(80)][return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(80)][param: In][param: MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(81)]
        object InsertionPoint { [MethodImpl(MethodImplOptions.InternalCall)][DispId(81)][return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(81)][param: In][param: MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(82)]
        object Normal { [MethodImpl(MethodImplOptions.InternalCall)][DispId(82)][return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(82)][param: In][param: MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// StyleName and TextStyle are separate string properties with different DispIds, and each
        /// has its own getter and setter.
        /// </summary>
        [DispId(1542)]
        string StyleName { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1542)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1542)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Uses the same ACAD_COLOR alias as color, but it is a separate property with its own
        /// DispId.
        /// </summary>
        [DispId(1546)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextColor { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1546)][return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1546)][param: In][param: ComAliasName("TeighaX.ACAD_COLOR")] set; }

        [DispId(1541)]
        string TextString { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1541)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1541)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1562)]
        string TextStyle { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1562)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1562)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Unlike ScaleFactor, this double carries no ComAliasName.
        /// </summary>
        [DispId(1563)]
        double TextHeight { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1563)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1563)][param: In] set; }

        [DispId(1553)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1553)][return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1553)][param: In][param: ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

        /// <summary>
        /// This is the last vtable slot of the interface, so a member added after it does not move
        /// any existing slot.
        /// </summary>
        [DispId(13)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR DimensionLineColor { [MethodImpl(MethodImplOptions.InternalCall)][DispId(13)][return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(13)][param: In][param: ComAliasName("TeighaX.ACAD_COLOR")] set; }
    }
}
