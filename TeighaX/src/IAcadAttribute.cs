#pragma warning disable 1591

namespace TeighaX
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID the runtime passes to QueryInterface when a COM object is cast
    /// to this type, so it must match the native interface exactly or the cast throws
    /// InvalidCastException. TypeLibType 4160 is FDual (64) plus FDispatchable (4096). ComImport
    /// tells the runtime the interface is defined natively and must not be generated from this
    /// declaration.
    /// </summary>
    [Guid("E6A50EDF-A944-4172-8B2B-737EC047AD0F")]
    [TypeLibType(4160)]
    [ComImport()]
    public interface IAcadAttribute : IAcadEntity
    {    
        /// <summary>
        /// From here on, declaration order sets the vtable slot of each member, and a ComImport
        /// interface's vtable holds only the members it declares itself. Inserting, removing or
        /// reordering a member shifts every later slot, so early-bound calls would reach the wrong
        /// native method. DispId numbers matter only to IDispatch callers and need not rise with
        /// the order, as the jumps to 1141 and back to 1302 and 1281 below show.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            // Each accessor repeats its property's DispId and carries InternalCall, which marks it
            // as having no managed body; the runtime routes it through its COM stub. The returned
            // BSTR is copied into a managed string and freed by the marshaller.
            [DispId(1024)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1025)]
        string ObjectName
        {
            [DispId(1025)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// AppName goes in as a BSTR, and both outputs come back as VARIANTs unpacked into object.
        /// A SAFEARRAY inside a VARIANT arrives as a managed array, so callers must cast to
        /// whatever element type the native side placed there.
        /// </summary>
        [DispId(1026)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Both arguments are packed into VARIANTs. A managed array becomes a SAFEARRAY whose
        /// element type follows the array's type: a short[] is sent as VT_I2 elements and an
        /// object[] as VT_VARIANT elements. The array type therefore decides what the native side
        /// receives.
        /// </summary>
        [DispId(1027)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from this or any other member is turned into a
        /// managed exception, usually COMException. No error comes back as a return value.
        /// </summary>
        [DispId(1028)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();
        
        [DispId(1029)]
        int ObjectID
        {
            [DispId(1029)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The object arrives as an IDispatch pointer wrapped in a runtime callable wrapper.
        /// Callers use it late-bound, for example through dynamic, or cast it to a ComImport
        /// interface, which triggers a QueryInterface for that interface's Guid.
        /// </summary>
        [DispId(1030)]
        object Application
        {
            [DispId(1030)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// UnmanagedType.Interface wraps the returned pointer directly as IAcadDatabase.
        /// TypeLibFunc 64 is FHidden, which hides the member from type-library browsers but does
        /// not stop calls to it.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database
        {
            [DispId(1031)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// A VARIANT_BOOL comes back here, converted by default bool marshalling on COM interfaces:
        /// -1 for true, 0 for false.
        /// </summary>
        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [DispId(1032)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The returned interface pointer is wrapped as IAcadDictionary. The wrapper holds a native
        /// reference until it is collected or passed to Marshal.ReleaseComObject.
        /// </summary>
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IAcadDictionary GetExtensionDictionary();
        
        [DispId(1034)]
        int OwnerID
        {
            [DispId(1034)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Like Application, this is an IDispatch pointer typed as object, so early-bound use needs
        /// a cast to a declared interface.
        /// </summary>
        [DispId(1035)]
        object Document
        {
            [DispId(1035)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// DispId 1141 sits out of sequence between 1035 and 1302. The vtable slot still comes from
        /// this position, and FHidden only keeps the method out of browsers.
        /// </summary>
        [DispId(1141)]
        [TypeLibFunc(64)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Erase();
        
        /// <summary>
        /// The getter wraps the native color interface. The setter hands the wrapper's underlying
        /// COM pointer back to the native side.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor
        {
            [DispId(1302)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // [param: In] marks the value as input only, so nothing is copied back into the
            // managed wrapper after the set.
            [DispId(1302)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Strings cross as BSTRs both ways, and a null managed string is sent as a null BSTR.
        /// </summary>
        [DispId(1281)]
        string Layer
        {
            [DispId(1281)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1281)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(1282)]
        string Linetype
        {
            [DispId(1282)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1282)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ComAliasName only records the type-library typedef name. The value travels as a plain
        /// double, and no unit conversion happens on the managed side.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            [DispId(1283)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [DispId(1283)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// The bool is marshalled as VARIANT_BOOL in both directions.
        /// </summary>
        [DispId(1284)]
        bool Visible
        {
            [DispId(1284)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(1284)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// CenterPoint is packed into a VARIANT, and the two numbers pass by value. The result
        /// VARIANT is unpacked into object, so callers cast it to the array or wrapper type the
        /// native side returned.
        /// </summary>
        [DispId(1285)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [In(), MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// The three counts are ints and the three distances are doubles, all by value. The result
        /// comes back as a VARIANT unpacked into object.
        /// </summary>
        [DispId(1286)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);
        
        /// <summary>
        /// HighlightFlag is sent as VARIANT_BOOL.
        /// </summary>
        [DispId(1287)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Highlight([In()] bool HighlightFlag);
        
        /// <summary>
        /// The result is a new runtime callable wrapper over an IDispatch pointer, usable
        /// late-bound or after a cast to a declared interface.
        /// </summary>
        [DispId(1288)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        
        /// <summary>
        /// Both points go as VARIANTs, so a double[] is sent as a SAFEARRAY of VT_R8 values. A
        /// float[] would arrive with VT_R4 elements instead, because the managed array type chooses
        /// the element type.
        /// </summary>
        [DispId(1289)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Move([In(), MarshalAs(UnmanagedType.Struct)] object FromPoint, [In(), MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        /// <summary>
        /// BasePoint is a VARIANT and RotationAngle a plain double; the managed side does not check
        /// or convert the angle.
        /// </summary>
        [DispId(1290)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate([In(), MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double RotationAngle);
        
        /// <summary>
        /// Point1 and Point2 are both VARIANTs, packed the same way as the points of Move.
        /// </summary>
        [DispId(1291)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate3D([In(), MarshalAs(UnmanagedType.Struct)] object Point1, [In(), MarshalAs(UnmanagedType.Struct)] object Point2, [In()] double RotationAngle);
        
        /// <summary>
        /// The points go in as VARIANTs, and the result comes back as an IDispatch wrapper typed as
        /// object.
        /// </summary>
        [DispId(1292)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In(), MarshalAs(UnmanagedType.Struct)] object Point1, [In(), MarshalAs(UnmanagedType.Struct)] object Point2);
        
        /// <summary>
        /// The three points are packed as VARIANTs, and the result is wrapped like that of Mirror.
        /// </summary>
        [DispId(1293)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In(), MarshalAs(UnmanagedType.Struct)] object Point1, [In(), MarshalAs(UnmanagedType.Struct)] object Point2, [In(), MarshalAs(UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// This scales the object itself, unlike the ScaleFactor property further down, which is a
        /// separate value under its own DispId.
        /// </summary>
        [DispId(1294)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ScaleEntity([In(), MarshalAs(UnmanagedType.Struct)] object BasePoint, [In()] double ScaleFactor);
        
        /// <summary>
        /// TransformationMatrix is packed into a VARIANT, so a two-dimensional double[,] travels as
        /// a two-dimensional SAFEARRAY of VT_R8.
        /// </summary>
        [DispId(1295)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TransformBy([In(), MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        [DispId(1296)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Update();
        
        /// <summary>
        /// Both corners return as VARIANTs in out parameters. If the native call fails, an
        /// exception is thrown and the out values must not be used.
        /// </summary>
        [DispId(1297)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// IntersectObject is marshalled as IDispatch, so the argument must be a COM object that
        /// exposes IDispatch. The enum option crosses as its underlying integer.
        /// </summary>
        [DispId(1298)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In(), MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In(), ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        
        [DispId(1299)]
        string PlotStyleName
        {
            [DispId(1299)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1299)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// An enum crosses COM as its underlying integer, so a value outside AcLineWeight's named
        /// members still passes the cast unchecked and reaches the native side.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight
        {
            [DispId(1300)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [DispId(1300)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        /// <summary>
        /// This is read-only here. The getter wraps the returned interface pointer as
        /// IAcadHyperlinks.
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks
        {
            [DispId(1301)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// DispId 1399 is declared ahead of 1397 and 1398, which shows again that slots follow
        /// position and not number.
        /// </summary>
        [DispId(1399)]
        string Material
        {
            [DispId(1399)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1399)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// FHidden on the getter hides the name from browsers, but the value can still be read
        /// through this interface.
        /// </summary>
        [DispId(1397)]
        string EntityName
        {
            [DispId(1397)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// This is a plain int with no enum or alias, so the managed side places no limit on the
        /// value returned.
        /// </summary>
        [DispId(1398)]
        int EntityType
        {
            [DispId(1398)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// DispId 1280 is the lowest of this group yet comes last, after EntityType. Both accessors
        /// are marked FHidden.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color
        {
            [DispId(1280)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            get;
            [DispId(1280)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            set;
        }
        
        /// <summary>
        /// DispIds restart at 1 for the members from here down. They share one IDispatch number
        /// space with the 1024-and-up members above, so every number must stay unique within the
        /// interface.
        /// </summary>
        [DispId(1)]
        int FieldLength
        {
            [DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// TagString, PromptString and TextString are three independent BSTR properties, and
        /// setting one sends nothing for the others.
        /// </summary>
        [DispId(2)]
        string TagString
        {
            [DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(3)]
        string PromptString
        {
            [DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The value string is marshalled like TagString. An empty managed string becomes an empty
        /// BSTR, while null becomes a null BSTR.
        /// </summary>
        [DispId(4)]
        string TextString
        {
            [DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(5)]
        string StyleName
        {
            [DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The value crosses as the enum's underlying integer. The two alignment properties below
        /// cover related settings under separate DispIds, both hidden.
        /// </summary>
        [DispId(6)]
        [ComAliasName("TeighaX.AcAlignment")]
        AcAlignment Alignment
        {
            [DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.AcAlignment")]
            get;
            [DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcAlignment")]
            set;
        }
        
        /// <summary>
        /// Both accessors carry FHidden, so the property stays callable early-bound and by DispId
        /// 7.
        /// </summary>
        [DispId(7)]
        [ComAliasName("TeighaX.AcHorizontalAlignment")]
        AcHorizontalAlignment HorizontalAlignment
        {
            [DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.AcHorizontalAlignment")]
            [TypeLibFunc(64)]
            get;
            [DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcHorizontalAlignment")]
            set;
        }
        
        /// <summary>
        /// Both accessors are hidden like HorizontalAlignment. Here TypeLibFunc comes before the
        /// return or param attribute, but attribute order has no effect.
        /// </summary>
        [DispId(8)]
        [ComAliasName("TeighaX.AcVerticalAlignment")]
        AcVerticalAlignment VerticalAlignment
        {
            [DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: ComAliasName("TeighaX.AcVerticalAlignment")]
            get;
            [DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcVerticalAlignment")]
            set;
        }
        
        /// <summary>
        /// Height is a plain double in both directions, with no alias or range check on the managed
        /// side.
        /// </summary>
        [DispId(9)]
        double Height
        {
            [DispId(9)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(9)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// ACAD_ANGLE is only a typedef name. The double is passed unchanged, so any unit handling
        /// is up to the native side.
        /// </summary>
        [DispId(10)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation
        {
            [DispId(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [DispId(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }
        
        /// <summary>
        /// This is a value property, separate from the ScaleEntity method above.
        /// </summary>
        [DispId(11)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor
        {
            [DispId(11)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [DispId(11)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// ObliqueAngle is marshalled like Rotation: a plain double tagged with the ACAD_ANGLE
        /// typedef.
        /// </summary>
        [DispId(12)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double ObliqueAngle
        {
            [DispId(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [DispId(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }
        
        /// <summary>
        /// The getter returns whatever VARIANT the native side supplies, unpacked into object. The
        /// setter packs the given managed value into a VARIANT.
        /// </summary>
        [DispId(13)]
        object TextAlignmentPoint
        {
            [DispId(13)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(13)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// InsertionPoint is packed and unpacked as a VARIANT, like TextAlignmentPoint.
        /// </summary>
        [DispId(14)]
        object InsertionPoint
        {
            [DispId(14)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(14)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Normal also crosses as a VARIANT, so an array given here is sent as a SAFEARRAY typed by
        /// its element type.
        /// </summary>
        [DispId(15)]
        object Normal
        {
            [DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// This is a plain int with no enum or alias, so no managed check limits what is passed.
        /// </summary>
        [DispId(16)]
        int TextGenerationFlag
        {
            [DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(17)]
        double Thickness
        {
            [DispId(17)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(17)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Mode is a plain int like TextGenerationFlag, and any value is passed through unchanged.
        /// </summary>
        [DispId(18)]
        int Mode
        {
            [DispId(18)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(18)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// UpsideDown and every other bool property down to MTextAttribute are marshalled as
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(19)]
        bool UpsideDown
        {
            [DispId(19)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(19)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(20)]
        bool Backward
        {
            [DispId(20)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(20)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(21)]
        bool Invisible
        {
            [DispId(21)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(21)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(22)]
        bool Constant
        {
            [DispId(22)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(22)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(23)]
        bool Verify
        {
            [DispId(23)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(23)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(24)]
        bool Preset
        {
            [DispId(24)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(24)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// This is one more independent bool under its own DispId; setting it does not touch the
        /// other flags.
        /// </summary>
        [DispId(25)]
        bool LockPosition
        {
            [DispId(25)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(25)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(26)]
        bool MTextAttribute
        {
            [DispId(26)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(26)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The content is a BSTR, separate from TextString under DispId 4.
        /// </summary>
        [DispId(27)]
        string MTextAttributeContent
        {
            [DispId(27)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(27)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This method takes no arguments and returns nothing. Any failure surfaces only as an
        /// exception.
        /// </summary>
        [DispId(28)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void UpdateMTextAttribute();
        
        /// <summary>
        /// Unlike the other setters, this one has no [param: In]. A double passed by value is
        /// input-only anyway, so the marshalling is the same.
        /// </summary>
        [DispId(29)]
        double MTextBoundaryWidth
        {
            [DispId(29)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [DispId(29)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// The value crosses as the enum's underlying integer, with ComAliasName recording only the
        /// typedef name.
        /// </summary>
        [DispId(30)]
        [ComAliasName("TeighaX.AcDrawingDirection")]
        AcDrawingDirection MTextDrawingDirection
        {
            [DispId(30)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: ComAliasName("TeighaX.AcDrawingDirection")]
            get;
            [DispId(30)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("TeighaX.AcDrawingDirection")]
            set;
        }
    }
}
#pragma warning restore 1591
