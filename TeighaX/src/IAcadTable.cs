/*
 * Declares the early-bound COM view of a table entity: a ComImport interface with no managed
 * bodies, so each call goes through the runtime-callable wrapper to the native object. Because a
 * ComImport interface gets no vtable slots from its base interface, the entity-level members
 * (handle, XData, transforms, layer, color and similar) are declared again ahead of the table
 * members. The table members then work at four levels: the whole table, a row type, a cell, and a
 * content index inside a cell (the members with a trailing 2 add nContent). Strings cross as
 * BSTRs, points and values as VARIANTs, bools as VARIANT_BOOL, and a failing HRESULT is thrown as
 * a managed exception. No InterfaceType attribute is given, so the interface is dual: declaration
 * order fixes the vtable slot for early-bound calls and DispId fixes the id for late-bound calls,
 * so neither may be changed independently.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Interface: IAcadTable
    /// </summary>
    [TypeLibType(4160)]
    [Guid("62AE6596-74E9-4FC1-9F31-CB9567E550F9")]
    [ComImport()]
    public interface IAcadTable : IAcadEntity
    {
        
        /// <summary>
        /// Property DISPID: 1024
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            // The BSTR result is turned into a managed string by the marshaler, which also frees
            // the native string. There is no setter, so the handle cannot be changed through this
            // interface.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1024)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 1025
        /// </summary>
        [DispId(1025)]
        string ObjectName
        {
            // Early-bound calls reach this getter by its vtable position, which is set by the
            // order of declarations in this interface. Late-bound callers reach it by DispId 1025.
            // Moving the declaration breaks the first kind of call but not the second, so keep
            // members in place.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1025)]
            get;
        }
        
        /// <summary>
        /// DISPID: 1026
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        void GetXData([In()] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// DISPID: 1027
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        void SetXData([In()] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In()] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// DISPID: 1028
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        void Delete();
        
        /// <summary>
        /// Property DISPID: 1029
        /// </summary>
        [DispId(1029)]
        int ObjectID
        {
            // The id is read as a plain 32-bit int with no conversion. Members further down carry
            // the LONG_PTR alias, such as GetFieldId2, SetBlockTableRecordId2 and GetGridLinetype,
            // but they are declared int too. ComAliasName is metadata only, so all of these cross
            // as 32 bits.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1029)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 1030
        /// </summary>
        [DispId(1030)]
        object Application
        {
            // The result is marshaled as IDispatch and typed object, so the caller gets a wrapper
            // with no static type. Its members are reached by casting to a known ComImport
            // interface, which queries the native object, or through dynamic late binding.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1030)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 1031
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database
        {
            // Unlike Application and Document, this returns a typed interface, so callers can use
            // IAcadDatabase members directly. The TypeLibFunc flag is type-library metadata; the
            // call is marshaled as a normal interface return.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1031)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 1032
        /// </summary>
        [DispId(1032)]
        bool HasExtensionDictionary
        {
            // The VARIANT_BOOL result is converted to a managed bool, with any nonzero value read
            // as true. Reading this property does not call GetExtensionDictionary (DispId 1033),
            // so callers can use it to test before making that call.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1032)]
            get;
        }
        
        /// <summary>
        /// DISPID: 1033
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1033)]
        IAcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// Property DISPID: 1034
        /// </summary>
        [DispId(1034)]
        int OwnerID
        {
            // This is a read-only int with no setter, so the owner id can be read here but not
            // reassigned through this interface.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1034)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 1035
        /// </summary>
        [DispId(1035)]
        object Document
        {
            // Like Application, this is an untyped IDispatch result. Each wrapper it yields keeps
            // a reference to the native object until the wrapper is released or collected, so
            // holding many of them in long-lived fields keeps those objects alive.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1035)]
            get;
        }
        
        /// <summary>
        /// DISPID: 1141
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        [DispId(1141)]
        void Erase();
        
        /// <summary>
        /// Property DISPID: 1302
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor
        {
            // This returns an IAcadAcCmColor wrapper. The same interface type is taken by
            // SetBackgroundColor, SetContentColor, SetGridColor and their per-cell and
            // content-index variants, so a color object read here can be passed straight to any of
            // them.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1302)]
            get;
            // The color is passed as an interface pointer, so the native side receives a reference
            // to the caller's object rather than a copy made by the marshaler. Assigning null
            // sends a null pointer, and how that is treated is up to the native object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(1302)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 1281
        /// </summary>
        [DispId(1281)]
        string Layer
        {
            // The layer name arrives as a new managed string on each read. A cached value goes
            // stale as soon as anything else assigns Layer.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1281)]
            get;
            // A null string marshals as a null BSTR. If the native side rejects a name, it returns
            // a failure HRESULT, which surfaces as an exception at this assignment rather than
            // later.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1281)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 1282
        /// </summary>
        [DispId(1282)]
        string Linetype
        {
            // The getter uses the same BSTR-to-string conversion as Layer and returns an
            // independent managed string, so changing the returned string has no effect on the
            // table.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1282)]
            get;
            // The name is copied into a BSTR for the call and freed by the marshaler afterwards,
            // so the caller keeps ownership of its managed string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1282)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 1283
        /// </summary>
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        [DispId(1283)]
        double LinetypeScale
        {
            // The ACAD_NOUNITS alias is metadata only. The value is marshaled as a plain double,
            // with no unit conversion on either side.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [DispId(1283)]
            get;
            // The marshaler does not inspect the double, so 0, negative values and NaN all reach
            // the native object unchanged. Any failure reported there is thrown as an exception at
            // this assignment.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [DispId(1283)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 1284
        /// </summary>
        [DispId(1284)]
        bool Visible
        {
            // The VARIANT_BOOL result is mapped to a managed bool.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1284)]
            get;
            // A managed true is sent as VARIANT_BOOL -1 and false as 0, because VARIANT_BOOL is
            // the default bool marshaling for COM interface members.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(1284)]
            set;
        }
        
        /// <summary>
        /// DISPID: 1285
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1285)]
        object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [In()] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// DISPID: 1286
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1286)]
        object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);
        
        /// <summary>
        /// DISPID: 1287
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1287)]
        void Highlight([In()] bool HighlightFlag);
        
        /// <summary>
        /// DISPID: 1288
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1288)]
        object Copy();
        
        /// <summary>
        /// DISPID: 1289
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1289)]
        void Move([In()] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In()] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        /// <summary>
        /// DISPID: 1290
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1290)]
        void Rotate([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double RotationAngle);
        
        /// <summary>
        /// DISPID: 1291
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1291)]
        void Rotate3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] double RotationAngle);
        
        /// <summary>
        /// DISPID: 1292
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1292)]
        object Mirror([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2);
        
        /// <summary>
        /// DISPID: 1293
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1293)]
        object Mirror3D([In()] [MarshalAs(UnmanagedType.Struct)] object Point1, [In()] [MarshalAs(UnmanagedType.Struct)] object Point2, [In()] [MarshalAs(UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// DISPID: 1294
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1294)]
        void ScaleEntity([In()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double ScaleFactor);
        
        /// <summary>
        /// DISPID: 1295
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1295)]
        void TransformBy([In()] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        /// <summary>
        /// DISPID: 1296
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1296)]
        void Update();
        
        /// <summary>
        /// DISPID: 1297
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// DISPID: 1298
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1298)]
        object IntersectWith([In()] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In()] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        
        /// <summary>
        /// Property DISPID: 1299
        /// </summary>
        [DispId(1299)]
        string PlotStyleName
        {
            // The plot style name is read as a BSTR and converted to a managed string, following
            // the same pattern as Layer and Linetype.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1299)]
            get;
            // The string is sent unchanged. Nothing on the managed side checks that the name
            // exists, so an unknown name is passed through and any failure comes back as an
            // exception from this setter.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1299)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 1300
        /// </summary>
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(1300)]
        AcLineWeight Lineweight
        {
            // AcLineWeight is an enum alias. The value crosses as its underlying integer.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [DispId(1300)]
            get;
            // Any integer cast to AcLineWeight will marshal. Range checking, if any, happens on
            // the native side.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [DispId(1300)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 1301
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks
        {
            // This property is get-only, so a different hyperlinks collection cannot be assigned
            // here. The returned typed wrapper is the only route this interface gives to the
            // collection.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1301)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 1399
        /// </summary>
        [DispId(1399)]
        string Material
        {
            // The material name is read as a BSTR and converted to a managed string on each
            // access.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1399)]
            get;
            // A null string marshals as a null BSTR. As with Layer, whether a given name is
            // accepted is decided by the native object, and a rejection is thrown here as an
            // exception.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1399)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 1397
        /// </summary>
        [DispId(1397)]
        string EntityName
        {
            // This is a read-only BSTR. The TypeLibFunc flag placed between the MarshalAs and
            // DispId attributes is metadata; the order of attributes does not change how the call
            // is marshaled or dispatched.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [TypeLibFunc(64)]
            [DispId(1397)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 1398
        /// </summary>
        [DispId(1398)]
        int EntityType
        {
            // The result is a raw int rather than an enum, so callers compare it with numeric
            // values themselves. Nothing on the managed side validates it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(1398)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 1280
        /// </summary>
        [ComAliasName("TeighaX.ACAD_COLOR")]
        [DispId(1280)]
        ACAD_COLOR color
        {
            // The result is typed as the ACAD_COLOR enum, but any integer the native side returns
            // is kept, even one that matches no named member. The lower-case property name is used
            // exactly as written by early-bound callers.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            [DispId(1280)]
            get;
            // This index-style color and TrueColor (DispId 1302) have separate setters and are
            // separate native calls. If both are assigned, the native object decides which one
            // takes effect; nothing on the managed side links them.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            [DispId(1280)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 1
        /// </summary>
        [DispId(1)]
        string StyleName
        {
            // The table style is exposed only as a name string. This interface returns no style
            // object from which the name could be resolved.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1)]
            get;
            // Assigning a style name sends only the string. Overrides applied locally are read
            // through TableStyleOverrides (a VARIANT) and cleared through
            // ClearTableStyleOverrides, whose int flag is passed through unchanged.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 2
        /// </summary>
        [DispId(2)]
        int Rows
        {
            // The row count is an int, and every row argument in the per-cell members is also a
            // plain int. The marshaler does no bounds checking, so an out-of-range row reaches the
            // native object and any error comes back as an exception.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
            // This setter changes the count in one call. InsertRows(row, Height, Rows) and
            // InsertRowsAndInherit(nIndex, nInheritFrom, nNumRows) change it at a chosen index
            // instead. For example, InsertRows(2, 0.5, 3) passes row 2, height 0.5 and count 3,
            // while InsertRowsAndInherit(2, 1, 3) passes index 2, inherit-from 1 and count 3.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(2)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 3
        /// </summary>
        [DispId(3)]
        int Columns
        {
            // The column count is an int and bounds the col arguments used throughout the
            // interface. As with Rows, no range check is made before the call crosses.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
            // InsertColumns(col, Width, cols) and DeleteColumns(col, cols) are the positional
            // alternatives to this setter. In InsertColumns the width comes before the count, so
            // InsertColumns(1, 2.5, 4) passes col 1, width 2.5 and count 4. The swapped form
            // InsertColumns(1, 4, 2.5) does not compile, because 2.5 has no implicit conversion to
            // int.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(3)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 4
        /// </summary>
        [DispId(4)]
        [ComAliasName("TeighaX.AcTableDirection")]
        AcTableDirection FlowDirection
        {
            // The AcTableDirection enum is marshaled as its underlying integer. The ComAliasName
            // on this accessor and the setter is metadata only.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.AcTableDirection")]
            [DispId(4)]
            get;
            // This is a different property from TableBreakFlowDirection (DispId 65523), which uses
            // a separate enum type, AcTableFlowDirection. The compiler rejects passing one enum
            // where the other is expected unless the caller adds a cast.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcTableDirection")]
            [DispId(4)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 5
        /// </summary>
        [DispId(5)]
        double Width
        {
            // The overall width is a double. GetColumnWidth(col) and MinimumTableWidth are
            // separate native calls, and nothing on the managed side derives one from another.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
            // The double is sent unchanged. Assigning Width does not call SetColumnWidth or the
            // write-only ColumnWidth from managed code; any effect on column widths comes from the
            // native object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(5)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 6
        /// </summary>
        [DispId(6)]
        double Height
        {
            // The overall height is a double, read independently of GetRowHeight(row) and
            // MinimumTableHeight.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
            // The double is sent unchanged. SetRowHeight(row, Height) and the write-only RowHeight
            // are separate members that this setter does not call.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(6)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 7
        /// </summary>
        [DispId(7)]
        double VertCellMargin
        {
            // The table-wide vertical margin is a double. Per-cell margins go through
            // GetMargin(nRow, nCol, nMargin), which takes an AcCellMargin selector instead.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
            // The value is passed as is. SetMargin names its selector parameter nMargins while
            // GetMargin uses nMargin, but both are the same AcCellMargin type.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(7)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 8
        /// </summary>
        [DispId(8)]
        double HorzCellMargin
        {
            // The table-wide horizontal margin is a double, read with no conversion. It sits
            // alongside VertCellMargin as the second of the two table-level margins.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            get;
            // The value is passed as is. Negative values are not filtered on the managed side.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(8)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 9
        /// </summary>
        [DispId(9)]
        object InsertionPoint
        {
            // The point comes back as a VARIANT mapped to object, so the caller must check its
            // runtime type before reading coordinates, for example a double[] when the native side
            // returns a SAFEARRAY of doubles.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(9)]
            get;
            // The assigned object is converted by the standard VARIANT rules: a double[] becomes a
            // SAFEARRAY of doubles, a boxed double becomes a single double, and null becomes an
            // empty VARIANT. The native object decides which of these it accepts.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            [DispId(9)]
            set;
        }
        
        /// <summary>
        /// DISPID: 10
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        double GetColumnWidth([In()] int col);
        
        /// <summary>
        /// DISPID: 11
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void SetColumnWidth([In()] int col, [In()] double Width);
        
        /// <summary>
        /// Property DISPID: 12
        /// </summary>
        [DispId(12)]
        double ColumnWidth
        {
            // This property is write-only: reading ColumnWidth does not compile. The single double
            // carries no column index, so widths are read one column at a time with
            // GetColumnWidth(col), and a single column is set with SetColumnWidth(col, Width).
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// DISPID: 13
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        double GetRowHeight([In()] int row);
        
        /// <summary>
        /// DISPID: 14
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void SetRowHeight([In()] int row, [In()] double Height);
        
        /// <summary>
        /// Property DISPID: 15
        /// </summary>
        [DispId(15)]
        double RowHeight
        {
            // This property is write-only, like ColumnWidth. Row heights are read with
            // GetRowHeight(row), their lower bounds with GetMinimumRowHeight(row), and one row is
            // set with SetRowHeight(row, Height).
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// DISPID: 26
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        double GetMinimumColumnWidth([In()] int col);
        
        /// <summary>
        /// DISPID: 27
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        double GetMinimumRowHeight([In()] int row);
        
        /// <summary>
        /// Property DISPID: 28
        /// </summary>
        [DispId(28)]
        double MinimumTableWidth
        {
            // This is a read-only double. It pairs with GetMinimumColumnWidth(col), which reports
            // the same kind of value for one column.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(28)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 29
        /// </summary>
        [DispId(29)]
        double MinimumTableHeight
        {
            // This is a read-only double. It pairs with GetMinimumRowHeight(row) in the same way
            // that MinimumTableWidth pairs with the per-column call.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(29)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 30
        /// </summary>
        [DispId(30)]
        object Direction
        {
            // The direction is returned as a VARIANT, with the same runtime-type check needed as
            // for InsertionPoint. HitTest and Select take their view vectors as separate object
            // arguments rather than reading this property.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(30)]
            get;
            // The assigned object is converted to a VARIANT just as for InsertionPoint. A null
            // value is sent as an empty VARIANT.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            [DispId(30)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 31
        /// </summary>
        [DispId(31)]
        bool TitleSuppressed
        {
            // The VARIANT_BOOL result is converted to a managed bool.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(31)]
            get;
            // This is a single table-wide flag. Changing it does not rewrite row types from
            // managed code, so GetRowType(row) results come from the native object after the
            // change.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(31)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 32
        /// </summary>
        [DispId(32)]
        bool HeaderSuppressed
        {
            // The VARIANT_BOOL result is converted to a managed bool, in the same way as
            // TitleSuppressed.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(32)]
            get;
            // The row-type members that follow take a single AcRowType in their getters but a
            // plain int rowTypes in their setters, and the grid setters do the same with
            // gridLineTypes. An int lets a caller pass a cast enum value or an OR of several
            // values. The per-cell grid setters likewise take int edges while their getters take
            // one AcCellEdgeMask.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(32)]
            set;
        }
        
        /// <summary>
        /// DISPID: 33
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.AcCellAlignment")]
        [DispId(33)]
        AcCellAlignment GetAlignment([In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 34
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        void SetAlignment([In()] int rowTypes, [In()] [ComAliasName("TeighaX.AcCellAlignment")] AcCellAlignment cellAlignment);
        
        /// <summary>
        /// DISPID: 35
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        bool GetBackgroundColorNone([In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 36
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        void SetBackgroundColorNone([In()] int rowTypes, [In()] bool bValue);
        
        /// <summary>
        /// DISPID: 37
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(37)]
        IAcadAcCmColor GetBackgroundColor([In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 38
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        void SetBackgroundColor([In()] int rowTypes, [In()] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);
        
        /// <summary>
        /// DISPID: 39
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(39)]
        IAcadAcCmColor GetContentColor([In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 40
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        void SetContentColor([In()] int rowTypes, [In()] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);
        
        /// <summary>
        /// DISPID: 41
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(41)]
        string GetTextStyle([In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 42
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        void SetTextStyle([In()] int rowTypes, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrName);
        
        /// <summary>
        /// DISPID: 43
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        double GetTextHeight([In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 44
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        void SetTextHeight([In()] int rowTypes, [In()] double TextHeight);
        
        /// <summary>
        /// DISPID: 45
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(45)]
        AcLineWeight GetGridLineWeight([In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType, [In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 46
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(46)]
        void SetGridLineWeight([In()] int gridLineTypes, [In()] int rowTypes, [In()] [ComAliasName("TeighaX.ACAD_LWEIGHT")] AcLineWeight Lineweight);
        
        /// <summary>
        /// DISPID: 47
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(47)]
        IAcadAcCmColor GetGridColor([In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType, [In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 48
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(48)]
        void SetGridColor([In()] int gridLineTypes, [In()] int rowTypes, [In()] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);
        
        /// <summary>
        /// DISPID: 49
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(49)]
        bool GetGridVisibility([In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType, [In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 50
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void SetGridVisibility([In()] int gridLineTypes, [In()] int rowTypes, [In()] bool bValue);
        
        /// <summary>
        /// Property DISPID: 51
        /// </summary>
        [DispId(51)]
        object TableStyleOverrides
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(51)]
            get;
        }
        
        /// <summary>
        /// DISPID: 52
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        void ClearTableStyleOverrides([In()] int flag);
        
        /// <summary>
        /// DISPID: 53
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.AcCellType")]
        [DispId(53)]
        AcCellType GetCellType([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 54
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        void SetCellType([In()] int row, [In()] int col, [In()] [ComAliasName("TeighaX.AcCellType")] AcCellType CellType);
        
        /// <summary>
        /// DISPID: 55
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(55)]
        object GetCellExtents([In()] int row, [In()] int col, [In()] bool bOuterCell);
        
        /// <summary>
        /// DISPID: 56
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(56)]
        object GetAttachmentPoint([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 58
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.AcCellAlignment")]
        [DispId(58)]
        AcCellAlignment GetCellAlignment([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 59
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        void SetCellAlignment([In()] int row, [In()] int col, [In()] [ComAliasName("TeighaX.AcCellAlignment")] AcCellAlignment cellAlignment);
        
        /// <summary>
        /// DISPID: 60
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        bool GetCellBackgroundColorNone([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 61
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        void SetCellBackgroundColorNone([In()] int row, [In()] int col, [In()] bool bValue);
        
        /// <summary>
        /// DISPID: 62
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(62)]
        IAcadAcCmColor GetCellBackgroundColor([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 63
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        void SetCellBackgroundColor([In()] int row, [In()] int col, [In()] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);
        
        /// <summary>
        /// DISPID: 64
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(64)]
        IAcadAcCmColor GetCellContentColor([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 65
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65)]
        void SetCellContentColor([In()] int row, [In()] int col, [In()] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);
        
        /// <summary>
        /// DISPID: 66
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(66)]
        object GetCellStyleOverrides([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 67
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(67)]
        void DeleteCellContent([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 68
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.AcRowType")]
        [DispId(68)]
        AcRowType GetRowType([In()] int row);
        
        /// <summary>
        /// DISPID: 69
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(69)]
        string GetText([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 70
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(70)]
        void SetText([In()] int row, [In()] int col, [In()] [MarshalAs(UnmanagedType.BStr)] string pStr);
        
        /// <summary>
        /// DISPID: 71
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(71)]
        string GetCellTextStyle([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 72
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(72)]
        void SetCellTextStyle([In()] int row, [In()] int col, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrName);
        
        /// <summary>
        /// DISPID: 73
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(73)]
        double GetCellTextHeight([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 74
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(74)]
        void SetCellTextHeight([In()] int row, [In()] int col, [In()] double TextHeight);
        
        /// <summary>
        /// DISPID: 75
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(75)]
        [return: ComAliasName("TeighaX.AcRotationAngle")]
        AcRotationAngle GetTextRotation([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 76
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(76)]
        void SetTextRotation([In()] int row, [In()] int col, [In()] [ComAliasName("TeighaX.AcRotationAngle")] AcRotationAngle TextRotation);
        
        /// <summary>
        /// DISPID: 77
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(77)]
        bool GetAutoScale([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 78
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(78)]
        void SetAutoScale([In()] int row, [In()] int col, [In()] bool bValue);
        
        /// <summary>
        /// DISPID: 79
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(79)]
        int GetBlockTableRecordId([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 80
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(80)]
        void SetBlockTableRecordId([In()] int row, [In()] int col, [In()] int blkId, [In()] bool bAutoFit);
        
        /// <summary>
        /// DISPID: 81
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(81)]
        double GetBlockScale([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 82
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(82)]
        void SetBlockScale([In()] int row, [In()] int col, [In()] double blkScale);
        
        /// <summary>
        /// DISPID: 83
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(83)]
        double GetBlockRotation([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 84
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(84)]
        void SetBlockRotation([In()] int row, [In()] int col, [In()] double blkRotation);
        
        /// <summary>
        /// DISPID: 112
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(112)]
        string GetBlockAttributeValue([In()] int row, [In()] int col, [In()] int attdefId);
        
        /// <summary>
        /// DISPID: 113
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(113)]
        void SetBlockAttributeValue([In()] int row, [In()] int col, [In()] int attdefId, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrValue);
        
        /// <summary>
        /// DISPID: 85
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(85)]
        AcLineWeight GetCellGridLineWeight([In()] int row, [In()] int col, [In()] [ComAliasName("TeighaX.AcCellEdgeMask")] AcCellEdgeMask edge);
        
        /// <summary>
        /// DISPID: 86
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(86)]
        void SetCellGridLineWeight([In()] int row, [In()] int col, [In()] int edges, [In()] [ComAliasName("TeighaX.ACAD_LWEIGHT")] AcLineWeight Lineweight);
        
        /// <summary>
        /// DISPID: 87
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(87)]
        IAcadAcCmColor GetCellGridColor([In()] int row, [In()] int col, [In()] [ComAliasName("TeighaX.AcCellEdgeMask")] AcCellEdgeMask edge);
        
        /// <summary>
        /// DISPID: 88
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(88)]
        void SetCellGridColor([In()] int row, [In()] int col, [In()] int edges, [In()] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);
        
        /// <summary>
        /// DISPID: 89
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(89)]
        bool GetCellGridVisibility([In()] int row, [In()] int col, [In()] [ComAliasName("TeighaX.AcCellEdgeMask")] AcCellEdgeMask edge);
        
        /// <summary>
        /// DISPID: 90
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(90)]
        void SetCellGridVisibility([In()] int row, [In()] int col, [In()] int edges, [In()] bool bValue);
        
        /// <summary>
        /// DISPID: 95
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(95)]
        void InsertColumns([In()] int col, [In()] double Width, [In()] int cols);
        
        /// <summary>
        /// DISPID: 96
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(96)]
        void DeleteColumns([In()] int col, [In()] int cols);
        
        /// <summary>
        /// DISPID: 97
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(97)]
        void InsertRows([In()] int row, [In()] double Height, [In()] int Rows);
        
        /// <summary>
        /// DISPID: 98
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(98)]
        void DeleteRows([In()] int row, [In()] int Rows);
        
        /// <summary>
        /// DISPID: 99
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(99)]
        void MergeCells([In()] int minRow, [In()] int maxRow, [In()] int minCol, [In()] int maxCol);
        
        /// <summary>
        /// DISPID: 100
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        void UnmergeCells([In()] int minRow, [In()] int maxRow, [In()] int minCol, [In()] int maxCol);
        
        /// <summary>
        /// DISPID: 101
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        bool IsMergedCell([In()] int row, [In()] int col, out int minRow, out int maxRow, out int minCol, out int maxCol);
        
        /// <summary>
        /// DISPID: 114
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(114)]
        int GetFieldId([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 115
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(115)]
        void SetFieldId([In()] int row, [In()] int col, [In()] int fieldId);
        
        /// <summary>
        /// DISPID: 102
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(102)]
        void GenerateLayout();
        
        /// <summary>
        /// DISPID: 103
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(103)]
        void RecomputeTableBlock([In()] bool bForceUpdate);
        
        /// <summary>
        /// DISPID: 104
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(104)]
        bool HitTest([In()] [MarshalAs(UnmanagedType.Struct)] object wpt, [In()] [MarshalAs(UnmanagedType.Struct)] object wviewVec, out int resultRowIndex, out int resultColumnIndex);
        
        /// <summary>
        /// DISPID: 105
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(105)]
        object Select([In()] [MarshalAs(UnmanagedType.Struct)] object wpt, [In()] [MarshalAs(UnmanagedType.Struct)] object wvwVec, [In()] [MarshalAs(UnmanagedType.Struct)] object wvwxVec, [In()] double wxaper, [In()] double wyaper, [In()] bool allowOutside, out int resultRowIndex, out int resultColumnIndex);
        
        /// <summary>
        /// DISPID: 106
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(106)]
        object SelectSubRegion([In()] [MarshalAs(UnmanagedType.Struct)] object wpt1, [In()] [MarshalAs(UnmanagedType.Struct)] object wpt2, [In()] [MarshalAs(UnmanagedType.Struct)] object wvwVec, [In()] [MarshalAs(UnmanagedType.Struct)] object wvwxVec, [In()] [ComAliasName("TeighaX.AcSelectType")] AcSelectType seltype, [In()] bool bIncludeCurrentSelection, out int rowMin, out int rowMax, out int colMin, out int colMax);
        
        /// <summary>
        /// DISPID: 107
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(107)]
        object ReselectSubRegion();
        
        /// <summary>
        /// DISPID: 108
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(108)]
        void GetSubSelection(out int rowMin, out int rowMax, out int colMin, out int colMax);
        
        /// <summary>
        /// DISPID: 109
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(109)]
        void SetSubSelection([In()] int rowMin, [In()] int rowMax, [In()] int colMin, [In()] int colMax);
        
        /// <summary>
        /// DISPID: 110
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(110)]
        void ClearSubSelection();
        
        /// <summary>
        /// Property DISPID: 111
        /// </summary>
        [DispId(111)]
        bool HasSubSelection
        {
            // GetSubSelection has only out parameters and returns no flag, so read this property
            // before it to find out whether a sub-selection exists. SetSubSelection,
            // ClearSubSelection and SelectSubRegion, which also reports its bounds through four
            // out ints, all change what this property reports.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(111)]
            get;
        }
        
        /// <summary>
        /// Property DISPID: 116
        /// </summary>
        [DispId(116)]
        bool RegenerateTableSuppressed
        {
            // The VARIANT_BOOL result is converted to a managed bool. Reading it before a batch of
            // cell changes lets the caller restore the earlier value afterwards.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(116)]
            get;
            // Nothing here resets the flag automatically. After a batch of edits, write back the
            // value read before the batch, or the flag stays as last written. FormatValue, which
            // follows, takes its string by ref, so the native side can replace pVal and the caller
            // sees the new string after the call returns.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(116)]
            set;
        }
        
        /// <summary>
        /// DISPID: 117
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(117)]
        void GetDataType([In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType, [ComAliasName("TeighaX.AcValueDataType")] out AcValueDataType pDataType, [ComAliasName("TeighaX.AcValueUnitType")] out AcValueUnitType pUnitType);
        
        /// <summary>
        /// DISPID: 118
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(118)]
        void SetDataType([In()] int rowTypes, [In()] [ComAliasName("TeighaX.AcValueDataType")] AcValueDataType dataType, [In()] [ComAliasName("TeighaX.AcValueUnitType")] AcValueUnitType unitType);
        
        /// <summary>
        /// DISPID: 119
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(119)]
        string GetFormat([In()] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);
        
        /// <summary>
        /// DISPID: 120
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(120)]
        void SetFormat([In()] int rowTypes, [MarshalAs(UnmanagedType.BStr)] string pFormat);
        
        /// <summary>
        /// DISPID: 121
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(121)]
        void FormatValue([In()] int row, [In()] int col, [ComAliasName("TeighaX.AcFormatOption")] AcFormatOption nOption, [MarshalAs(UnmanagedType.BStr)] ref string pVal);
        
        /// <summary>
        /// DISPID: 1946
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1946)]
        void GetCellDataType([In()] int row, [In()] int col, [ComAliasName("TeighaX.AcValueDataType")] out AcValueDataType pDataType, [ComAliasName("TeighaX.AcValueUnitType")] out AcValueUnitType pUnitType);
        
        /// <summary>
        /// DISPID: 1947
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1947)]
        void SetCellDataType([In()] int row, [In()] int col, [ComAliasName("TeighaX.AcValueDataType")] AcValueDataType dataType, [ComAliasName("TeighaX.AcValueUnitType")] AcValueUnitType unitType);
        
        /// <summary>
        /// DISPID: 1948
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1948)]
        string GetCellFormat([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 1949
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1949)]
        void SetCellFormat([In()] int row, [In()] int col, [MarshalAs(UnmanagedType.BStr)] string pFormat);
        
        /// <summary>
        /// DISPID: 1950
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1950)]
        object GetCellValue([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 1951
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1951)]
        void SetCellValue([In()] int row, [In()] int col, [MarshalAs(UnmanagedType.Struct)] object val);
        
        /// <summary>
        /// DISPID: 2208
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2208)]
        void SetCellValueFromText([In()] int row, [In()] int col, [In()] [MarshalAs(UnmanagedType.BStr)] string val, [In()] [ComAliasName("TeighaX.AcParseOption")] AcParseOption nOption);
        
        /// <summary>
        /// DISPID: 2209
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2209)]
        void ResetCellValue([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 2210
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2210)]
        bool IsEmpty([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// DISPID: 2213
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2213)]
        int CreateContent([In()] int nRow, [In()] int nCol, [In()] int nIndex);
        
        /// <summary>
        /// DISPID: 2214
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2214)]
        void MoveContent([In()] int nRow, [In()] int nCol, [In()] int nFromIndex, [In()] int nToIndex);
        
        /// <summary>
        /// DISPID: 2215
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2215)]
        void DeleteContent([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// DISPID: 2217
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(2217)]
        object GetValue([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2224
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2224)]
        void SetValue([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [MarshalAs(UnmanagedType.Struct)] object acValue);
        
        /// <summary>
        /// DISPID: 2225
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2225)]
        void SetValueFromText([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [MarshalAs(UnmanagedType.BStr)] string szText, [In()] [ComAliasName("TeighaX.AcParseOption")] AcParseOption nOption);
        
        /// <summary>
        /// DISPID: 2227
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2227)]
        string GetDataFormat([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2228
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2228)]
        void SetDataFormat([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [MarshalAs(UnmanagedType.BStr)] string szFormat);
        
        /// <summary>
        /// DISPID: 2229
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2229)]
        string GetTextString([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2231
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2231)]
        void SetTextString([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [MarshalAs(UnmanagedType.BStr)] string Text);
        
        /// <summary>
        /// DISPID: 2232
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.LONG_PTR")]
        [DispId(2232)]
        int GetFieldId2([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2233
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2233)]
        void SetFieldId2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [ComAliasName("TeighaX.LONG_PTR")] int acDbObjectId, [In()] AcCellOption nflag);
        
        /// <summary>
        /// DISPID: 2241
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.LONG_PTR")]
        [DispId(2241)]
        int GetBlockTableRecordId2([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2242
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2242)]
        void SetBlockTableRecordId2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [ComAliasName("TeighaX.LONG_PTR")] int blkId, [In()] bool autoFit);
        
        /// <summary>
        /// DISPID: 2243
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2243)]
        string GetBlockAttributeValue2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [ComAliasName("TeighaX.LONG_PTR")] int blkId);
        
        /// <summary>
        /// DISPID: 2244
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2244)]
        void SetBlockAttributeValue2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [ComAliasName("TeighaX.LONG_PTR")] int blkId, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
        
        /// <summary>
        /// DISPID: 2247
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2247)]
        void GetCustomData([In()] int nRow, [In()] int nCol, [In()] [MarshalAs(UnmanagedType.BStr)] string szKey, [MarshalAs(UnmanagedType.Struct)] out object pData);
        
        /// <summary>
        /// DISPID: 2248
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2248)]
        void SetCustomData([In()] int nRow, [In()] int nCol, [In()] [MarshalAs(UnmanagedType.BStr)] string szKey, [In()] [MarshalAs(UnmanagedType.Struct)] object data);
        
        /// <summary>
        /// DISPID: 2249
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2249)]
        string GetCellStyle([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// DISPID: 2256
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2256)]
        void SetCellStyle([In()] int nRow, [In()] int nCol, [In()] [MarshalAs(UnmanagedType.BStr)] string szCellStyle);
        
        /// <summary>
        /// DISPID: 2260
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(2260)]
        IAcadAcCmColor GetContentColor2([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2261
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2261)]
        void SetContentColor2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);
        
        /// <summary>
        /// DISPID: 2262
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2262)]
        void GetDataType2([In()] int nRow, [In()] int nCol, [In()] int nContent, [ComAliasName("TeighaX.AcValueDataType")] out AcValueDataType pDataType, [ComAliasName("TeighaX.AcValueUnitType")] out AcValueUnitType pUnitType);
        
        /// <summary>
        /// DISPID: 2263
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2263)]
        void SetDataType2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [ComAliasName("TeighaX.AcValueDataType")] AcValueDataType dataType, [In()] [ComAliasName("TeighaX.AcValueUnitType")] AcValueUnitType unitType);
        
        /// <summary>
        /// DISPID: 2264
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2264)]
        string GetTextStyle2([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2265
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2265)]
        void SetTextStyle2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrStyleName);
        
        /// <summary>
        /// DISPID: 2272
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2272)]
        double GetTextHeight2([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2273
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2273)]
        void SetTextHeight2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] double Height);
        
        /// <summary>
        /// DISPID: 36322
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36322)]
        double GetRotation([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2275
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2275)]
        void SetRotation([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] double Value);
        
        /// <summary>
        /// DISPID: 2276
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2276)]
        bool GetAutoScale2([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 36325
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36325)]
        void SetAutoScale2([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] bool bAutoFit);
        
        /// <summary>
        /// DISPID: 2278
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2278)]
        double GetScale([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2279
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2279)]
        void SetScale([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] double scale);
        
        /// <summary>
        /// DISPID: 2280
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2280)]
        void RemoveAllOverrides([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// DISPID: 2281
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(2281)]
        AcLineWeight GetGridLineWeight2([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType);
        
        /// <summary>
        /// DISPID: 2288
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2288)]
        void SetGridLineWeight2([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType, [In()] [ComAliasName("TeighaX.ACAD_LWEIGHT")] AcLineWeight Lineweight);
        
        /// <summary>
        /// DISPID: 2289
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("TeighaX.LONG_PTR")]
        [DispId(2289)]
        int GetGridLinetype([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType);
        
        /// <summary>
        /// DISPID: 2290
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2290)]
        void SetGridLinetype([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType, [In()] [ComAliasName("TeighaX.LONG_PTR")] int idLinetype);
        
        /// <summary>
        /// DISPID: 2291
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(2291)]
        IAcadAcCmColor GetGridColor2([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType);
        
        /// <summary>
        /// DISPID: 2292
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2292)]
        void SetGridColor2([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType, [In()] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);
        
        /// <summary>
        /// DISPID: 2293
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2293)]
        bool GetGridVisibility2([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType);
        
        /// <summary>
        /// DISPID: 2294
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2294)]
        void SetGridVisibility2([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType, [In()] bool bVisible);
        
        /// <summary>
        /// DISPID: 2295
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2295)]
        double GetGridDoubleLineSpacing([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType);
        
        /// <summary>
        /// DISPID: 2296
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2296)]
        void SetGridDoubleLineSpacing([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType, [In()] double fSpacing);
        
        /// <summary>
        /// Property DISPID: 2308
        /// </summary>
        [DispId(2308)]
        bool EnableBreak
        {
            // This property is write-only; the current state is read through BreaksEnabled, a
            // separate property with its own DispId. DispIds are taken from the attributes, not
            // from position, so non-sequential values such as 36322 for GetRotation and 2275 for
            // SetRotation are used exactly as written.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(2308)]
            set;
        }
        
        /// <summary>
        /// DISPID: 2309
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2309)]
        double GetBreakHeight([In()] int nIndex);
        
        /// <summary>
        /// DISPID: 2310
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2310)]
        void SetBreakHeight([In()] int nIndex, [In()] double Height);
        
        /// <summary>
        /// DISPID: 2311
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2311)]
        AcCellContentType GetContentType([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// DISPID: 2324
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2324)]
        double GetMargin([In()] int nRow, [In()] int nCol, [In()] AcCellMargin nMargin);
        
        /// <summary>
        /// DISPID: 2326
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2326)]
        void SetMargin([In()] int nRow, [In()] int nCol, [In()] AcCellMargin nMargins, [In()] double fMargin);
        
        /// <summary>
        /// DISPID: 2327
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2327)]
        AcCellContentLayout GetContentLayout([In()] int row, [In()] int col);
        
        /// <summary>
        /// DISPID: 2328
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2328)]
        void SetContentLayout([In()] int row, [In()] int col, [In()] AcCellContentLayout nLayout);
        
        /// <summary>
        /// DISPID: 2338
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2338)]
        AcCellProperty GetOverride([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2339
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2339)]
        void SetOverride([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] AcCellProperty nProp);
        
        /// <summary>
        /// DISPID: 2340
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2340)]
        AcGridLineStyle GetGridLineStyle([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineType);
        
        /// <summary>
        /// DISPID: 2341
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2341)]
        void SetGridLineStyle([In()] int nRow, [In()] int nCol, [In()] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType nGridLineTypes, [In()] AcGridLineStyle nLineStyle);
        
        /// <summary>
        /// DISPID: 2345
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2345)]
        void InsertRowsAndInherit([In()] int nIndex, [In()] int nInheritFrom, [In()] int nNumRows);
        
        /// <summary>
        /// DISPID: 2353
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2353)]
        void InsertColumnsAndInherit([In()] int col, [In()] int nInheritFrom, [In()] int nNumCols);
        
        /// <summary>
        /// DISPID: 2354
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2354)]
        bool GetHasFormula([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2355
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2355)]
        string GetFormula([In()] int nRow, [In()] int nCol, [In()] int nContent);
        
        /// <summary>
        /// DISPID: 2356
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2356)]
        void SetFormula([In()] int nRow, [In()] int nCol, [In()] int nContent, [In()] [MarshalAs(UnmanagedType.BStr)] string pszFormula);
        
        /// <summary>
        /// DISPID: 2358
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2358)]
        bool IsContentEditable([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// DISPID: 2359
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2359)]
        bool IsFormatEditable([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// DISPID: 2360
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2360)]
        AcCellState GetCellState([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// DISPID: 2361
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2361)]
        void SetCellState([In()] int nRow, [In()] int nCol, [In()] AcCellState nLock);
        
        /// <summary>
        /// DISPID: 2368
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2368)]
        void EnableMergeAll([In()] int nRow, [In()] int nCol, [In()] bool bEnable);
        
        /// <summary>
        /// DISPID: 2369
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2369)]
        bool IsMergeAllEnabled([In()] int nRow, [In()] int nCol);
        
        /// <summary>
        /// Property DISPID: 65520
        /// </summary>
        [DispId(65520)]
        bool BreaksEnabled
        {
            // The VARIANT_BOOL result is converted to a managed bool. This is the readable
            // counterpart to the write-only EnableBreak.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65520)]
            get;
            // The bool is sent as VARIANT_BOOL. This setter and EnableBreak are distinct native
            // calls with different DispIds.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(65520)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 65521
        /// </summary>
        [DispId(65521)]
        bool RepeatTopLabels
        {
            // The VARIANT_BOOL result is converted to a managed bool.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65521)]
            get;
            // This sets one table-wide flag; no row index is involved.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(65521)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 65522
        /// </summary>
        [DispId(65522)]
        bool RepeatBottomLabels
        {
            // This reads the bottom-label counterpart of RepeatTopLabels, converted from
            // VARIANT_BOOL.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65522)]
            get;
            // The bool is sent as VARIANT_BOOL, independently of RepeatTopLabels; setting one does
            // not change the other from managed code.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(65522)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 65523
        /// </summary>
        [DispId(65523)]
        AcTableFlowDirection TableBreakFlowDirection
        {
            // The AcTableFlowDirection enum is marshaled as its underlying integer. Unlike
            // FlowDirection, this property carries no ComAliasName, which affects only metadata.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65523)]
            get;
            // Any value cast to AcTableFlowDirection is marshaled as its integer, including values
            // outside the named members.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(65523)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 65524
        /// </summary>
        [DispId(65524)]
        bool AllowManualPositions
        {
            // The VARIANT_BOOL result is converted to a managed bool.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65524)]
            get;
            // The bool is sent as VARIANT_BOOL. It is separate from AllowManualHeights, so the two
            // flags are set independently.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(65524)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 65525
        /// </summary>
        [DispId(65525)]
        bool AllowManualHeights
        {
            // The VARIANT_BOOL result is converted to a managed bool.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65525)]
            get;
            // The bool is sent as VARIANT_BOOL. Per-break heights are set separately with
            // SetBreakHeight(nIndex, Height), which this setter does not call.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(65525)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 65526
        /// </summary>
        [DispId(65526)]
        double TableBreakHeight
        {
            // This is a table-wide double, read separately from GetBreakHeight(nIndex), which
            // returns one value for a given index.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65526)]
            get;
            // The double is sent unchanged, including 0 or negative values, with no managed-side
            // check.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(65526)]
            set;
        }
        
        /// <summary>
        /// Property DISPID: 65527
        /// </summary>
        [DispId(65527)]
        double BreakSpacing
        {
            // The spacing is a double, returned with no conversion.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(65527)]
            get;
            // The double is sent unchanged. GetColumnName, SetColumnName and SetToolTip, which
            // follow, use DispIds 65528 to 65530, continuing the contiguous block that starts at
            // BreaksEnabled.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [DispId(65527)]
            set;
        }
        
        /// <summary>
        /// DISPID: 65528
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(65528)]
        string GetColumnName([In()] int nIndex);
        
        /// <summary>
        /// DISPID: 65529
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65529)]
        void SetColumnName([In()] int nIndex, [In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// DISPID: 65530
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65530)]
        void SetToolTip([In()] int nRow, [In()] int nCol, [In()] [MarshalAs(UnmanagedType.BStr)] string tip);
    }
}
