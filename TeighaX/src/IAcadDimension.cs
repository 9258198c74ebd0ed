/*
 * Declares how .NET code calls a native COM dimension object through the runtime's interop layer.
 * The interface first redeclares the members it inherits from IAcadEntity using `new`. It then
 * adds dimension-specific text, tolerance and formatting properties, each bound to a fixed DispId.
 * No member has a managed body: the runtime forwards every call to the COM object. On the way it
 * converts strings to BSTRs, object parameters to VARIANTs and interface returns to runtime
 * callable wrappers. Callers get an instance by casting a COM object, which makes the runtime
 * query it for this GUID.
 */
namespace TeighaX {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// ComImport makes the runtime match the interface by its Guid when a COM object is cast to it,
    /// so a changed GUID makes those casts fail. TypeLibType 4160 is FDual plus FDispatchable, so
    /// the object is reachable both by vtable calls and through IDispatch using the DispIds below.
    /// There is no InterfaceType attribute, so the interface is treated as dual and its vtable
    /// slots follow declaration order. Reordering, inserting or removing a member shifts every
    /// later slot and sends early-bound calls to the wrong native method.
    /// </summary>
    [ComImport()]
    [Guid("91BBC3D7-F48C-4703-8867-0F025F95DD56")]
    [TypeLibType(4160)]
    public interface IAcadDimension : TeighaX.IAcadEntity {
        
        /// <summary>
        /// The `new` members hide IAcadEntity's declarations. Redeclaring them here is what puts
        /// the inherited methods into this interface's own vtable, because a COM import interface
        /// takes its layout only from the members declared on it, not from its base interfaces.
        /// </summary>
        [DispId(1024)]
        new string Handle {
            // The accessor repeats the property's DispId so late-bound gets resolve to the same
            // dispatch member. The returned BSTR is copied into a managed string and the native
            // copy is then freed by the marshaler.
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        [DispId(1025)]
        new string ObjectName {
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        /// <summary>
        /// Both outputs are VARIANTs filled in by the COM object and unwrapped into managed
        /// objects. Their runtime types are decided by the native implementation, so callers must
        /// inspect each object's type before casting it.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void GetXData([In()] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        
        /// <summary>
        /// Each argument's managed runtime type decides the VARIANT the native side receives. For
        /// example, an int arrives as a 4-byte integer VARIANT and a double[] arrives as a
        /// SAFEARRAY of doubles.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void SetXData([In()] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In()] [MarshalAs(UnmanagedType.Struct)] object XDataValue);

        
        /// <summary>
        /// PreserveSig is not set, so a failing HRESULT from the native call is raised as a managed
        /// exception instead of being returned.
        /// </summary>
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Delete();

        
        [DispId(1029)]
        new int ObjectID {
            [DispId(1029)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        /// <summary>
        /// The object arrives as an IDispatch pointer typed as object. Callers therefore get a
        /// late-bound wrapper and need a cast or dynamic to reach its members.
        /// </summary>
        [DispId(1030)]
        new object Application {
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        /// <summary>
        /// TypeLibFunc(64) is FHidden. It hides the member from type-library browsers but does not
        /// stop calls to it, and the interface pointer comes back wrapped as IAcadDatabase.
        /// </summary>
        [DispId(1031)]
        new TeighaX.IAcadDatabase Database {
            [DispId(1031)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        [DispId(1032)]
        new bool HasExtensionDictionary {
            [DispId(1032)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        /// <summary>
        /// The dictionary is returned as a typed interface wrapper. Like every wrapper returned
        /// here, it holds a COM reference until it is released or collected.
        /// </summary>
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new TeighaX.IAcadDictionary GetExtensionDictionary();

        
        [DispId(1034)]
        new int OwnerID {
            [DispId(1034)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        /// <summary>
        /// Like Application, this is returned as IDispatch behind object, so its concrete type is
        /// known only at run time.
        /// </summary>
        [DispId(1035)]
        object Document {
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        /// <summary>
        /// Here the DispId jumps from 1035 to 1141. Late binding looks members up by id, while
        /// early binding uses vtable position, so this member's place in the declaration list
        /// matters independently of its id.
        /// </summary>
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [TypeLibFunc(64)]
        new void Erase();

        
        /// <summary>
        /// Both accessors marshal an interface pointer. Assigning null to the setter passes a null
        /// interface pointer to the native object.
        /// </summary>
        [DispId(1302)]
        TeighaX.IAcadAcCmColor TrueColor {
            [DispId(1302)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            // Like every setter in this interface, it repeats the DispId so a late-bound put
            // reaches the same member as the get.
            [DispId(1302)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        
        /// <summary>
        /// The setter allocates a BSTR from the managed string for the duration of the call and
        /// releases it afterwards. A null string is passed as a null BSTR.
        /// </summary>
        [DispId(1281)]
        new string Layer {
            [DispId(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1281)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        [DispId(1282)]
        new string Linetype {
            [DispId(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1282)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        /// <summary>
        /// ComAliasName only records the type-library alias ACAD_NOUNITS for tools. It changes no
        /// marshaling, so the value travels as a plain 8-byte double.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        new double LinetypeScale {
            [DispId(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1283)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        
        /// <summary>
        /// A bool in a COM interface defaults to VARIANT_BOOL marshaling, so true travels as -1 and
        /// false as 0. The other bool members of this interface work the same way.
        /// </summary>
        [DispId(1284)]
        new bool Visible {
            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        /// <summary>
        /// The count and the angle pass by value and the center point passes as a VARIANT. The
        /// result is the VARIANT the native method returns, unwrapped, so callers must check its
        /// type before casting.
        /// </summary>
        [DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [In()] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);

        
        /// <summary>
        /// All six arguments are matched by position, not by name: three int counts first, then
        /// three double distances. Reordering the parameters here would pair values with the wrong
        /// native arguments.
        /// </summary>
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);

        
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Highlight([In()] bool HighlightFlag);

        
        /// <summary>
        /// The copy comes back as an IDispatch object. The wrapper keeps a COM reference to the new
        /// native object until it is released or collected.
        /// </summary>
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new object Copy();

        
        /// <summary>
        /// Both points are marshaled as VARIANTs built from the managed objects passed in.
        /// </summary>
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Move([In()] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In()] [MarshalAs(UnmanagedType.Struct)] object ToPoint);

        
        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Rotate([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double RotationAngle);

        
        /// <summary>
        /// The two axis points pass as VARIANTs and the angle passes as a by-value double.
        /// </summary>
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Rotate3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] double RotationAngle);

        
        /// <summary>
        /// Returns the mirrored result as an IDispatch-backed object, in the same way as Copy.
        /// </summary>
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new object Mirror([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2);

        
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new object Mirror3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] [MarshalAs(UnmanagedType.Struct)] object point3);

        
        /// <summary>
        /// The base point travels as a VARIANT and the factor as a by-value double. No range is
        /// checked on the managed side.
        /// </summary>
        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void ScaleEntity([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double ScaleFactor);

        
        /// <summary>
        /// A managed multidimensional array passes as a multidimensional SAFEARRAY. For example, a
        /// double[4,4] arrives as a two-dimensional SAFEARRAY of doubles with bounds 4 and 4.
        /// </summary>
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void TransformBy([In()] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

        
        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Update();

        
        /// <summary>
        /// Both corners come back as VARIANTs. If the native call fails, the exception is raised
        /// before the caller can read either output.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        
        /// <summary>
        /// IntersectObject is marshaled as an IDispatch pointer, so the argument must expose
        /// IDispatch. The option enum passes as its underlying integer.
        /// </summary>
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new object IntersectWith([In()] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In()] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        
        [DispId(1299)]
        new string PlotStyleName {
            [DispId(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1299)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        /// <summary>
        /// AcLineWeight is an enum, so only its defined values should be set here.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        new AcLineWeight Lineweight {
            // The getter casts whatever integer the native side holds to AcLineWeight, so the
            // result can be a number that no enum member names.
            [DispId(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            // The setter sends the enum's underlying integer unchanged.
            [DispId(1300)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        
        /// <summary>
        /// Read-only. The collection comes back as a typed interface wrapper.
        /// </summary>
        [DispId(1301)]
        new TeighaX.IAcadHyperlinks Hyperlinks {
            [DispId(1301)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        [DispId(1399)]
        new string Material {
            [DispId(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1399)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        /// <summary>
        /// Hidden by TypeLibFunc(64) like Database, but still callable and read-only.
        /// </summary>
        [DispId(1397)]
        new string EntityName {
            [DispId(1397)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        
        /// <summary>
        /// Also hidden. It returns a plain 32-bit int with no enum mapping.
        /// </summary>
        [DispId(1398)]
        new int EntityType {
            [DispId(1398)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [TypeLibFunc(64)]
            get;
        }

        
        /// <summary>
        /// The member name is lowercase `color` and is used as it stands. Both accessors carry the
        /// hidden flag, and the ACAD_COLOR value passes as its underlying integer.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        new ACAD_COLOR color {
            [DispId(1280)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [TypeLibFunc(64)]
            get;
            [DispId(1280)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [TypeLibFunc(64)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        
        /// <summary>
        /// Begins the dimension-specific members, whose DispIds start at 1537. The value is read
        /// and written as a VARIANT.
        /// </summary>
        [DispId(1537)]
        object Normal {
            [DispId(1537)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1537)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        
        /// <summary>
        /// The ACAD_ANGLE alias performs no conversion, so whatever double is set reaches the
        /// native object unchanged.
        /// </summary>
        [DispId(1538)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation {
            [DispId(1538)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1538)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }

        
        /// <summary>
        /// Read and written as a VARIANT whose contents are decided by the managed object passed in
        /// or by the native getter.
        /// </summary>
        [DispId(1539)]
        object TextPosition {
            [DispId(1539)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1539)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        
        [DispId(1540)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double TextRotation {
            [DispId(1540)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1540)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }

        
        /// <summary>
        /// Setting null passes a null BSTR. Any other string is copied into a fresh BSTR for the
        /// call.
        /// </summary>
        [DispId(1541)]
        string TextOverride {
            [DispId(1541)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1541)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        [DispId(1542)]
        string StyleName {
            [DispId(1542)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1542)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        /// <summary>
        /// The ACAD_COLOR enum is exchanged as its underlying integer in both directions.
        /// </summary>
        [DispId(1546)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextColor {
            [DispId(1546)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1546)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        
        /// <summary>
        /// Typed as a full string, so the interface itself puts no limit on its length.
        /// </summary>
        [DispId(1548)]
        string DecimalSeparator {
            [DispId(1548)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1548)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        /// <summary>
        /// A plain double with no alias. Values pass through without any checking on the managed
        /// side.
        /// </summary>
        [DispId(1549)]
        double TextGap {
            [DispId(1549)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1549)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        /// <summary>
        /// The setter marshals the string to a BSTR, the same as TextSuffix.
        /// </summary>
        [DispId(1551)]
        string TextPrefix {
            [DispId(1551)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1551)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        [DispId(1552)]
        string TextSuffix {
            [DispId(1552)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1552)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        /// <summary>
        /// Marshaled as a raw double. The ACAD_NOUNITS alias only labels it.
        /// </summary>
        [DispId(1553)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor {
            [DispId(1553)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1553)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        
        /// <summary>
        /// DispId 1554 continues after a skipped 1553... The ids in this run leave gaps at 1547,
        /// 1550, 1564, 1567 and 1568. Late binding does not need contiguous ids, and a member added
        /// for one of those ids must also take the matching vtable position.
        /// </summary>
        [DispId(1554)]
        [ComAliasName("TeighaX.AcDimVerticalJustification")]
        AcDimVerticalJustification VerticalTextPosition {
            [DispId(1554)]
            [return: ComAliasName("TeighaX.AcDimVerticalJustification")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1554)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimVerticalJustification")]
            set;
        }

        
        /// <summary>
        /// The getter returns the native integer cast to AcDimPrecision, even if no member is
        /// defined for it.
        /// </summary>
        [DispId(1555)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision TolerancePrecision {
            [DispId(1555)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1555)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }

        
        /// <summary>
        /// A plain double carrying only the ACAD_NOUNITS alias.
        /// </summary>
        [DispId(1556)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ToleranceHeightScale {
            [DispId(1556)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1556)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        
        /// <summary>
        /// This lower limit and ToleranceUpperLimit are separate DispIds (1557 and 1561). Nothing
        /// in this interface ties their values together.
        /// </summary>
        [DispId(1557)]
        double ToleranceLowerLimit {
            [DispId(1557)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1557)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        /// <summary>
        /// The enum travels as an integer, with no validation on the managed side.
        /// </summary>
        [DispId(1558)]
        [ComAliasName("TeighaX.AcDimTextMovement")]
        AcDimTextMovement TextMovement {
            [DispId(1558)]
            [return: ComAliasName("TeighaX.AcDimTextMovement")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1558)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimTextMovement")]
            set;
        }

        
        /// <summary>
        /// Marshaled as the underlying integer of AcDimToleranceMethod.
        /// </summary>
        [DispId(1559)]
        [ComAliasName("TeighaX.AcDimToleranceMethod")]
        AcDimToleranceMethod ToleranceDisplay {
            [DispId(1559)]
            [return: ComAliasName("TeighaX.AcDimToleranceMethod")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1559)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimToleranceMethod")]
            set;
        }

        
        /// <summary>
        /// Marshaled as the underlying integer of AcDimToleranceJustify.
        /// </summary>
        [DispId(1560)]
        [ComAliasName("TeighaX.AcDimToleranceJustify")]
        AcDimToleranceJustify ToleranceJustification {
            [DispId(1560)]
            [return: ComAliasName("TeighaX.AcDimToleranceJustify")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1560)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimToleranceJustify")]
            set;
        }

        
        [DispId(1561)]
        double ToleranceUpperLimit {
            [DispId(1561)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1561)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        /// <summary>
        /// The name passes as a BSTR. It is a separate member from StyleName, which has its own
        /// DispId.
        /// </summary>
        [DispId(1562)]
        string TextStyle {
            [DispId(1562)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1562)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        /// <summary>
        /// A raw double passed by value. Nothing on the managed side checks its range.
        /// </summary>
        [DispId(1563)]
        double TextHeight {
            [DispId(1563)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1563)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        /// <summary>
        /// With SuppressTrailingZeros, this forms one pair of VARIANT_BOOL flags, and the tolerance
        /// variants at 1569 and 1570 form a second, independent pair.
        /// </summary>
        [DispId(1565)]
        bool SuppressLeadingZeros {
            [DispId(1565)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1565)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        [DispId(1566)]
        bool SuppressTrailingZeros {
            [DispId(1566)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1566)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        [DispId(1569)]
        bool ToleranceSuppressLeadingZeros {
            [DispId(1569)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1569)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        [DispId(1570)]
        bool ToleranceSuppressTrailingZeros {
            [DispId(1570)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1570)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        /// <summary>
        /// The VARIANT_BOOL flag here and TextFillColor below are set through separate calls with
        /// separate DispIds.
        /// </summary>
        [DispId(1571)]
        bool TextFill {
            [DispId(1571)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1571)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }

        
        /// <summary>
        /// The last member, so its vtable slot comes after every member above it. The color is
        /// exchanged as the ACAD_COLOR integer.
        /// </summary>
        [DispId(1572)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextFillColor {
            [DispId(1572)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1572)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
    }
}
