/*
 * Declares the managed view of a dual COM interface for a shape entity, so .NET code can call a
 * native object through a runtime-callable wrapper. Each member is an InternalCall runtime stub
 * with no managed body: the CLR forwards an early-bound call through the vtable slot fixed by
 * declaration order, and a late-bound call through IDispatch with the member's DispId. Strings
 * cross as BSTRs, points and arrays as VARIANTs boxed into object, and object references as
 * IDispatch or typed interface pointers. The first block restates the inherited entity members,
 * and the final eight, with DispIds 1 to 8, belong to this interface alone.
 */
namespace TeighaX {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes a cast of a wrapped COM object to this interface query the
    /// native object for that IID, and the cast throws InvalidCastException if the object does not
    /// answer; FDual with FDispatchable marks the interface as callable both through its vtable and
    /// through IDispatch with the DispIds below.
    /// </summary>
    [ComImport()]
    [Guid("24F52F8C-7BC3-41CC-93E7-ADC6A0F75A83")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadShape : IAcadEntity {
        /// <summary>
        /// Members are listed in vtable order, including the ones already on IAcadEntity, because
        /// an imported COM interface does not take its base's slots, so moving, adding or removing
        /// a member shifts every later slot and early-bound calls land on the wrong native
        /// function. DispIds do not follow this order (1141, 1302, 1399 and 1280 appear out of
        /// sequence), so sorting by DispId would break the layout too.
        /// </summary>
        [DispId(1024)]
        string Handle {
            // BStr makes the marshaler turn the returned BSTR into a managed string and release
            // the native copy.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1024)]
            get;
        }
        [DispId(1025)]
        string ObjectName {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1025)]
            get;
        }
        /// <summary>
        /// AppName goes in as a BSTR; the two out parameters are VARIANTs filled by the native side
        /// and unwrapped into object, so their runtime types are whatever the server writes into
        /// them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1026)]
        void GetXData([In()] [MarshalAs(UnmanagedType.BStr)] string AppName, [Out()] [MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out()] [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Takes the same pair of VARIANT-wrapped values that GetXData hands out; each boxed object
        /// is converted to a VARIANT by its managed type, for example a double becomes VT_R8 and a
        /// double[] becomes a SAFEARRAY of VT_R8.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1027)]
        void SetXData([In()] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In()] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1028)]
        void Delete();
        /// <summary>
        /// An int is blittable, so this getter needs no MarshalAs and the value crosses as a 32-bit
        /// integer.
        /// </summary>
        [DispId(1029)]
        int ObjectID {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1029)]
            get;
        }
        /// <summary>
        /// Returned as a bare IDispatch wrapped into object, so its members are reached late-bound,
        /// for example through dynamic, unless it is cast to a known interface.
        /// </summary>
        [DispId(1030)]
        object Application {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1030)]
            get;
        }
        /// <summary>
        /// FHidden only hides the member from type-library browsers; it still owns its vtable slot
        /// and stays callable from managed code.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database {
            [return: MarshalAs(UnmanagedType.Interface)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1031)]
            get;
        }
        [DispId(1032)]
        bool HasExtensionDictionary {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1032)]
            get;
        }
        /// <summary>
        /// Interface marshals the pointer as the typed interface rather than IDispatch, so the
        /// result can be used directly as IAcadDictionary without a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(1034)]
        int OwnerID {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1034)]
            get;
        }
        [DispId(1035)]
        object Document {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1035)]
            get;
        }
        /// <summary>
        /// Hidden like Database, and declared after Document with DispId 1141, far from its
        /// neighbours, so its place here comes from the slot order, not from its number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        void Erase();
        /// <summary>
        /// Getter and setter share DispId 1302 and form one dispatch property, but each accessor
        /// takes its own vtable slot; the setter passes the native side an interface pointer for
        /// the given color object.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1302)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1302)]
            set;
        }
        /// <summary>
        /// Read and written as a BSTR in both directions, with In on the setter so nothing is
        /// copied back after the call.
        /// </summary>
        [DispId(1281)]
        string Layer {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1281)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1281)]
            set;
        }
        [DispId(1282)]
        string Linetype {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1282)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1282)]
            set;
        }
        /// <summary>
        /// ComAliasName only records the type library's alias; the value still crosses as a plain
        /// double.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1283)]
            get;
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1283)]
            set;
        }
        /// <summary>
        /// In a COM interface a bool marshals by default as VARIANT_BOOL, so true crosses as -1 and
        /// false as 0; the same holds for Highlight and HasExtensionDictionary.
        /// </summary>
        [DispId(1284)]
        bool Visible {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1284)]
            get;
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1284)]
            set;
        }
        /// <summary>
        /// CenterPoint goes in as a VARIANT and the result comes back as a VARIANT unwrapped into
        /// object, so the caller must cast it to whatever type the server actually returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [In()] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// All six arguments are value types passed by value, so unlike ArrayPolar no VARIANT
        /// conversion happens on the way in; only the result is a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1287)]
        void Highlight([In()] bool HighlightFlag);
        /// <summary>
        /// Returns a bare IDispatch like Application, so the new object is reached late-bound or by
        /// casting to a known interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        /// <summary>
        /// Both points go in as VARIANTs, so their managed type decides the VARIANT type the native
        /// side receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1289)]
        void Move([In()] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In()] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1290)]
        void Rotate([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1291)]
        void Rotate3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] double RotationAngle);
        /// <summary>
        /// Mirror and Mirror3D each return an IDispatch result, while Rotate and Rotate3D return
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] [MarshalAs(UnmanagedType.Struct)] object point3);
        /// <summary>
        /// Shares the word scale with the ScaleFactor property (DispId 5) and LinetypeScale, but is
        /// a separate method with its own DispId 1294 and slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1294)]
        void ScaleEntity([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double ScaleFactor);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1295)]
        void TransformBy([In()] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1296)]
        void Update();
        /// <summary>
        /// Both corners are out VARIANTs that the native side fills, so their values cannot be read
        /// until the call returns without error.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1297)]
        void GetBoundingBox([Out()] [MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out()] [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject goes in as an IDispatch pointer and option as the enum's underlying
        /// integer; the result is a VARIANT unwrapped into object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In()] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In()] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        [DispId(1299)]
        string PlotStyleName {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1299)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1299)]
            set;
        }
        /// <summary>
        /// The enum crosses as its underlying integer; the alias is metadata only and does not
        /// change marshaling.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1300)]
            get;
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1300)]
            set;
        }
        /// <summary>
        /// Returned as a typed interface pointer, so the collection is used directly as
        /// IAcadHyperlinks.
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1301)]
            get;
        }
        [DispId(1399)]
        string Material {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1399)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1399)]
            set;
        }
        /// <summary>
        /// Hidden from browsers like EntityType and color, but each of the three keeps its slot in
        /// the layout.
        /// </summary>
        [DispId(1397)]
        string EntityName {
            [return: MarshalAs(UnmanagedType.BStr)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1397)]
            get;
        }
        [DispId(1398)]
        int EntityType {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1398)]
            get;
        }
        /// <summary>
        /// A second colour property beside TrueColor, typed as the ACAD_COLOR enum and hidden; the
        /// two have different DispIds (1280 and 1302) and separate slots.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1280)]
            get;
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1280)]
            set;
        }
        /// <summary>
        /// DispIds restart at 1 here, well below the inherited 1024-and-up range; both ranges are
        /// served by one IDispatch, so a number reused across them would send late-bound calls to
        /// the wrong member.
        /// </summary>
        [DispId(1)]
        object InsertionPoint {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1)]
            set;
        }
        /// <summary>
        /// Like Layer and Linetype, a BSTR property in both directions.
        /// </summary>
        [DispId(2)]
        string Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(2)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(2)]
            set;
        }
        [DispId(3)]
        double Height {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(3)]
            get;
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(3)]
            set;
        }
        /// <summary>
        /// ACAD_ANGLE is only an alias on a double, as with ObliqueAngle below.
        /// </summary>
        [DispId(4)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation {
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(4)]
            get;
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(4)]
            set;
        }
        /// <summary>
        /// Distinct from the ScaleEntity method and from LinetypeScale; this property has DispId 5
        /// in the interface's own range.
        /// </summary>
        [DispId(5)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(5)]
            get;
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(5)]
            set;
        }
        [DispId(6)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double ObliqueAngle {
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(6)]
            get;
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(6)]
            set;
        }
        /// <summary>
        /// Read and written as a VARIANT, like InsertionPoint, so the setter's managed argument
        /// type decides the VARIANT type sent.
        /// </summary>
        [DispId(7)]
        object Normal {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(7)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(7)]
            set;
        }
        /// <summary>
        /// Last slot in the vtable; a member added after it would need a matching slot on the
        /// native object, and one added anywhere earlier shifts this one.
        /// </summary>
        [DispId(8)]
        double Thickness {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(8)]
            get;
            [param: In()]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(8)]
            set;
        }
    }
}
