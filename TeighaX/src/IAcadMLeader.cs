/*
 * Declares the managed COM interop view of a multileader entity, so .NET code can read and change
 * one through a native COM object and not through any managed implementation. It first lists
 * general entity members, such as identity, extended data, layer, color, transforms and bounding
 * box, and then adds members for leader lines, doglegs, arrowheads, text or block content and text
 * attachment. Each call goes straight to the native object: strings cross as BSTRs, points and
 * arrays inside VARIANTs, and related objects as COM interface pointers. Nothing is held on the
 * managed side, so every property read or write is a round trip to the native object.
 */
namespace TeighaX
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The GUID is the interface ID used in QueryInterface when a COM object is cast to this type,
    /// so it must match the native type library exactly. TypeLibType 4160 is FDual (64) plus
    /// FDispatchable (4096), so the interface can be called both through its vtable and by DispId
    /// through IDispatch. With ComImport, vtable slots follow the order of declaration here, not
    /// DispId order, so inserting, removing or reordering any member shifts every later slot and
    /// sends calls to the wrong native method.
    /// </summary>
    [Guid("A2F0013E-ACE4-41C5-9015-37587663DD30")]
    [TypeLibType(4160)]
    [ComImport()]
    public interface IAcadMLeader : TeighaX.IAcadEntity
    {
        
        /// <summary>
        /// A managed interface that derives from a ComImport interface gets no vtable slots from
        /// its base, so every slot the native interface has must be declared in this body, in
        /// native order. That is why these general entity members appear here even though the
        /// interface also names a base entity interface.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1025)]
        string ObjectName
        {
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Both results arrive only through the out VARIANTs, boxed as plain objects whose shape
        /// the native side decides, so callers must inspect or cast them. No member uses
        /// PreserveSig, so a failing HRESULT from this or any later call surfaces as a COMException
        /// and not as a return code.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXData([In()] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Both arguments are passed as VARIANTs; a managed array boxed in either one is marshaled
        /// as a SAFEARRAY inside the VARIANT, and the native side gets a copy for the call only.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXData(
                    [In()] [MarshalAs(UnmanagedType.Struct)] object XDataType, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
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
        /// The value comes back as an IDispatch pointer typed as object, so callers either use late
        /// binding or cast it to an interface the native object answers through QueryInterface.
        /// </summary>
        [DispId(1030)]
        object Application
        {
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// TypeLibFunc 64 is FHidden: the member is hidden from type library browsers but stays
        /// fully callable from C#; the same holds for Erase, EntityName, EntityType and color
        /// below.
        /// </summary>
        [DispId(1031)]
        TeighaX.IAcadDatabase Database
        {
            [DispId(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [DispId(1032)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The dictionary comes back as a typed interface pointer, so no cast is needed, unlike
        /// Application and Document, which return bare IDispatch objects.
        /// </summary>
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        TeighaX.IAcadDictionary GetExtensionDictionary();
        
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
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Erase has its own DispId, separate from Delete's, and is hidden in the type library; the
        /// two are separate vtable slots and must keep their places.
        /// </summary>
        [DispId(1141)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Erase();
        
        /// <summary>
        /// The getter and setter share one DispId and both pass an interface pointer, so the setter
        /// takes a color object and not a number; compare the enum-valued color property further
        /// down.
        /// </summary>
        [DispId(1302)]
        TeighaX.IAcadAcCmColor TrueColor
        {
            [DispId(1302)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1302)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        [DispId(1281)]
        string Layer
        {
            [DispId(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1281)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(1282)]
        string Linetype
        {
            [DispId(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1282)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ComAliasName only records the type library's alias for the type; it does not change
        /// marshaling, and the value still crosses as a plain double. The same holds for every
        /// other ComAliasName in this interface.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            [DispId(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1283)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        [DispId(1284)]
        bool Visible
        {
            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1284)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// CenterPoint is a VARIANT, so a managed double[] passed here reaches native code as a
        /// SAFEARRAY of doubles. The result also comes back as a VARIANT boxed into object, which
        /// the caller must cast before use.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar(
                    [In()] int NumberOfObjects, 
                    [In()] double AngleToFill, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// All six arguments are ints and doubles passed by value, so no marshaling work is done
        /// beyond copying them; only the VARIANT result needs casting.
        /// </summary>
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object ArrayRectangular(
                    [In()] int NumberOfRows, 
                    [In()] int NumberOfColumns, 
                    [In()] int NumberOfLevels, 
                    [In()] double DistBetweenRows, 
                    [In()] double DistBetweenCols, 
                    [In()] double DistBetweenLevels);
        
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Highlight([In()] bool HighlightFlag);
        
        /// <summary>
        /// The result is marshaled as IDispatch and typed as object; Mirror and Mirror3D below
        /// return the same way.
        /// </summary>
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Copy();
        
        /// <summary>
        /// Both points are VARIANTs; Rotate, Rotate3D, Mirror, Mirror3D, ScaleEntity and
        /// TransformBy also take their points or matrix as VARIANTs, so the array shape is checked
        /// only on the native side and a wrong shape shows up as a COMException.
        /// </summary>
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move(
                    [In()] [MarshalAs(UnmanagedType.Struct)] object FromPoint, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate(
                    [In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, 
                    [In()] double RotationAngle);
        
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate3D(
                    [In()] [MarshalAs(UnmanagedType.Struct)] object Point1, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, 
                    [In()] double RotationAngle);
        
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Mirror(
                    [In()] [MarshalAs(UnmanagedType.Struct)] object Point1, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object Point2);
        
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Mirror3D(
                    [In()] [MarshalAs(UnmanagedType.Struct)] object Point1, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object point3);
        
        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double ScaleFactor);
        
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransformBy([In()] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Update();
        
        /// <summary>
        /// Both corners arrive only through the out VARIANTs; if the native call fails, the call
        /// throws before the caller can use either value.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoundingBox(
                    [MarshalAs(UnmanagedType.Struct)] out object MinPoint, 
                    [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// IntersectObject is marshaled as IDispatch, so the argument must be a COM object that
        /// exposes IDispatch. The enum option is passed as its integer value, and the result is a
        /// VARIANT to cast.
        /// </summary>
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object IntersectWith(
                    [In()] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, 
                    [In()] [ComAliasName("TeighaX.AcExtendOption")] TeighaX.AcExtendOption option);
        
        [DispId(1299)]
        string PlotStyleName
        {
            [DispId(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1299)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        TeighaX.AcLineWeight Lineweight
        {
            [DispId(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        [DispId(1301)]
        TeighaX.IAcadHyperlinks Hyperlinks
        {
            [DispId(1301)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1399)]
        string Material
        {
            [DispId(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1399)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The name is a read-only BSTR and hidden in the type library; EntityType below is its
        /// hidden integer counterpart.
        /// </summary>
        [DispId(1397)]
        string EntityName
        {
            [DispId(1397)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1398)]
        int EntityType
        {
            [DispId(1398)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The lower-case name stands as declared. Both accessors are hidden and pass an ACAD_COLOR
        /// enum by its integer value, while TrueColor above passes an interface pointer.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        TeighaX.ACAD_COLOR color
        {
            [DispId(1280)]
            [TypeLibFunc(64)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1280)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// From here on the members are multileader-specific, and their DispIds (38, 1, 2, …, 51,
        /// 48) are not in declaration order. Vtable callers depend on the declaration order and
        /// late-bound callers only on the DispIds, so both must stay as they are.
        /// </summary>
        [DispId(38)]
        double ScaleFactor
        {
            [DispId(38)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(38)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// An enum property crosses as its integer value in both directions; the same holds for
        /// every enum-typed property below.
        /// </summary>
        [DispId(1)]
        TeighaX.AcMLeaderType LeaderType
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Like TrueColor, the line color is read and written as an interface pointer, not as a
        /// number.
        /// </summary>
        [DispId(2)]
        TeighaX.IAcadAcCmColor LeaderLineColor
        {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// The getter carries both MarshalAs BStr and a ComAliasName on its return; only MarshalAs
        /// affects how the string crosses.
        /// </summary>
        [DispId(3)]
        [ComAliasName("TeighaX.ACAD_LTYPE")]
        string LeaderLineType
        {
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [return: ComAliasName("TeighaX.ACAD_LTYPE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: ComAliasName("TeighaX.ACAD_LTYPE")]
            set;
        }
        
        [DispId(4)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        TeighaX.AcLineWeight LeaderLineWeight
        {
            [DispId(4)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        /// <summary>
        /// The arrowhead is set by an enum here and by a block name through ArrowheadBlock further
        /// down; the two are separate properties with separate DispIds.
        /// </summary>
        [DispId(5)]
        [ComAliasName("TeighaX.AcDimArrowheadType")]
        TeighaX.AcDimArrowheadType ArrowheadType
        {
            [DispId(5)]
            [return: ComAliasName("TeighaX.AcDimArrowheadType")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDimArrowheadType")]
            set;
        }
        
        [DispId(6)]
        double ArrowheadSize
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(7)]
        bool DogLegged
        {
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(8)]
        double DoglegLength
        {
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A BSTR property; a null managed string marshals as a null BSTR, and what the native side
        /// does with that is decided there.
        /// </summary>
        [DispId(9)]
        string ContentBlockName
        {
            [DispId(9)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(10)]
        TeighaX.AcBlockConnectionType BlockConnectionType
        {
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// DispId 51 is the highest in the interface, yet the property sits in the middle of the
        /// declarations; its place in the vtable comes from this position, not from the number.
        /// </summary>
        [DispId(51)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double BlockScale
        {
            [DispId(51)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(51)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// The text crosses as a BSTR in both directions, so each get returns a fresh managed
        /// string and not a live view of the native text.
        /// </summary>
        [DispId(11)]
        string TextString
        {
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(12)]
        string TextStyleName
        {
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(12)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(13)]
        [ComAliasName("TeighaX.AcAttachmentPoint")]
        TeighaX.AcAttachmentPoint TextJustify
        {
            [DispId(13)]
            [return: ComAliasName("TeighaX.AcAttachmentPoint")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(13)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcAttachmentPoint")]
            set;
        }
        
        [DispId(14)]
        [ComAliasName("TeighaX.AcDrawingDirection")]
        TeighaX.AcDrawingDirection TextDirection
        {
            [DispId(14)]
            [return: ComAliasName("TeighaX.AcDrawingDirection")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(14)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDrawingDirection")]
            set;
        }
        
        [DispId(15)]
        double TextWidth
        {
            [DispId(15)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(15)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(16)]
        double TextHeight
        {
            [DispId(16)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(16)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The ACAD_ANGLE alias is a type library label only; the value is a plain double with no
        /// conversion on either side.
        /// </summary>
        [DispId(17)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double TextRotation
        {
            [DispId(17)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(17)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }
        
        /// <summary>
        /// The spacing factor, the spacing distance and the spacing style below are three separate
        /// properties with their own DispIds, read and written independently.
        /// </summary>
        [DispId(18)]
        double TextLineSpacingFactor
        {
            [DispId(18)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(18)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(19)]
        double TextLineSpacingDistance
        {
            [DispId(19)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(19)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(20)]
        [ComAliasName("TeighaX.AcLineSpacingStyle")]
        TeighaX.AcLineSpacingStyle TextLineSpacingStyle
        {
            [DispId(20)]
            [return: ComAliasName("TeighaX.AcLineSpacingStyle")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(20)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcLineSpacingStyle")]
            set;
        }
        
        [DispId(21)]
        bool TextBackgroundFill
        {
            [DispId(21)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(21)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// DispId 48 sits between 21 and 22 by declaration; as with every member, this position
        /// fixes its vtable slot.
        /// </summary>
        [DispId(48)]
        [ComAliasName("TeighaX.AcTextAttachmentDirection")]
        TeighaX.AcTextAttachmentDirection TextAttachmentDirection
        {
            [DispId(48)]
            [return: ComAliasName("TeighaX.AcTextAttachmentDirection")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(48)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcTextAttachmentDirection")]
            set;
        }
        
        /// <summary>
        /// The left and right attachment properties share the AcTextAttachmentType enum, while the
        /// top and bottom ones below use AcVerticalTextAttachmentType, so values from one pair
        /// cannot be assigned to the other without a cast.
        /// </summary>
        [DispId(22)]
        TeighaX.AcTextAttachmentType TextLeftAttachmentType
        {
            [DispId(22)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(22)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(43)]
        TeighaX.AcTextAttachmentType TextRightAttachmentType
        {
            [DispId(43)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(43)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(49)]
        [ComAliasName("TeighaX.AcVerticalTextAttachmentType")]
        TeighaX.AcVerticalTextAttachmentType TextTopAttachmentType
        {
            [DispId(49)]
            [return: ComAliasName("TeighaX.AcVerticalTextAttachmentType")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(49)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcVerticalTextAttachmentType")]
            set;
        }
        
        [DispId(50)]
        [ComAliasName("TeighaX.AcVerticalTextAttachmentType")]
        TeighaX.AcVerticalTextAttachmentType TextBottomAttachmentType
        {
            [DispId(50)]
            [return: ComAliasName("TeighaX.AcVerticalTextAttachmentType")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(50)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcVerticalTextAttachmentType")]
            set;
        }
        
        [DispId(23)]
        double LandingGap
        {
            [DispId(23)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(23)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(24)]
        string ArrowheadBlock
        {
            [DispId(24)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(24)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(25)]
        TeighaX.AcPredefBlockType ContentBlockType
        {
            [DispId(25)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(25)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A read-only count taken from the native object on each read.
        /// </summary>
        [DispId(26)]
        int LeaderCount
        {
            [DispId(26)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Takes no arguments and returns an int from the native side. The methods below take two
        /// kinds of index, named leaderIndex and leaderLineIndex; GetLeaderIndex takes the second
        /// kind and returns an int, so the two must not be mixed up.
        /// </summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int AddLeader();
        
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveLeader([In()] int leaderIndex);
        
        /// <summary>
        /// pointArray is a VARIANT, so a managed double[] arrives as a SAFEARRAY of doubles. The
        /// method returns an int, and AddLeaderLineEx below takes only the array, with no
        /// leaderIndex.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int AddLeaderLine(
                    [In()] int leaderIndex,
                    [In()] [MarshalAs(UnmanagedType.Struct)] object pointArray);
        
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int AddLeaderLineEx([In()] [MarshalAs(UnmanagedType.Struct)] object pointArray);
        
        /// <summary>
        /// Takes a leaderLineIndex, not a leaderIndex, so a value returned by AddLeader is the
        /// wrong kind to pass here.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveLeaderLine([In()] int leaderLineIndex);
        
        /// <summary>
        /// The vertex array is passed as a VARIANT like the one AddLeaderLine takes; its shape is
        /// checked only on the native side.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetLeaderLineVertices(
                    [In()] int leaderLineIndex, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object pointArray);
        
        /// <summary>
        /// Vertices come back as a VARIANT boxed into object, to be cast by the caller;
        /// GetVertexCount below returns an int for the same leaderLineIndex.
        /// </summary>
        [DispId(33)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object GetLeaderLineVertices([In()] int leaderLineIndex);
        
        [DispId(34)]
        TeighaX.AcMLeaderContentType ContentType
        {
            [DispId(34)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(34)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetLeaderIndex([In()] int leaderLineIndex);
        
        /// <summary>
        /// The indexes come back as a VARIANT boxed into object, not as int[], so the caller must
        /// cast the result before indexing it.
        /// </summary>
        [DispId(36)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object GetLeaderLineIndexes([In()] int leaderIndex);
        
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetVertexCount([In()] int leaderLineIndex);
        
        [DispId(39)]
        bool TextFrameDisplay
        {
            [DispId(39)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(39)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The style is read and written by name as a BSTR.
        /// </summary>
        [DispId(40)]
        string StyleName
        {
            [DispId(40)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(40)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The direction comes back as a VARIANT to be cast; SetDoglegDirection below takes it as a
        /// VARIANT too, keyed by the same leaderIndex.
        /// </summary>
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetDoglegDirection([In()] int leaderIndex);
        
        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDoglegDirection([In()] int leaderIndex, [In()] [MarshalAs(UnmanagedType.Struct)] object dirVec);
        
        /// <summary>
        /// attdefId is declared ref int with In, so at the native boundary it is passed as a
        /// pointer to an int; callers must pass a variable, not a literal.
        /// </summary>
        [DispId(44)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string GetBlockAttributeValue([In()] ref int attdefId);
        
        /// <summary>
        /// Like the getter above, attdefId is passed by reference, and the value crosses as a BSTR.
        /// </summary>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetBlockAttributeValue([In()] ref int attdefId, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
    }
}
