/*
 * Declares the early-bound COM contract for an arc-length dimension object: a dual interface that
 * the runtime binds to a native object through a runtime-callable wrapper, so no member has a
 * managed body. Most members are redeclared with new over IAcadDimension, because a ComImport
 * interface carries only its own methods in its vtable, and member order here fixes each vtable
 * slot. Reordering, inserting or removing a member therefore shifts every later early-bound call
 * onto another native function. Each member also carries a DISPID, which late-bound callers use
 * through IDispatch instead of the vtable. Strings cross as BSTR, points as VARIANT, related
 * objects as interface or IDispatch pointers, and enums and flags as integers or VARIANT_BOOL.
 */
namespace TeighaX {
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// IAcadDimArcLength インターフェイスの定義。
    /// IID: {2E0ED9F5-20D4-45D5-9241-93E3B1BF56D3}
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("2E0ED9F5-20D4-45D5-9241-93E3B1BF56D3")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadDimArcLength : IAcadDimension {
        
        /// <summary>
        /// IAcadDimArcLength:Handle プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1024
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1024)]
        new string Handle {
            // Handle comes back as a BSTR that interop copies into a new managed string and then
            // frees. With no setter there is no put slot in this interface, so assigning Handle
            // from C# does not compile.
            [System.Runtime.InteropServices.DispId(1024)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ObjectName プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1025
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1025)]
        new string ObjectName {
            // Read-only like Handle: the native side allocates the BSTR and interop copies it. A
            // null BSTR arrives as null rather than as an empty string, so callers can tell the
            // two apart.
            [System.Runtime.InteropServices.DispId(1025)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:GetXData メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1026
        /// 名前付き引数のない付属 DISPID: 1026
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1026)]
        void GetXData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataType, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// IAcadDimArcLength:SetXData メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1027
        /// 名前付き引数のない付属 DISPID: 1027
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1027)]
        void SetXData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataType, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// IAcadDimArcLength:Delete メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1028
        /// 名前付き引数のない付属 DISPID: 1028
        /// 戻り値の実際の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1028)]
        new void Delete();
        
        /// <summary>
        /// IAcadDimArcLength:ObjectID プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1029
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1029)]
        new int ObjectID {
            // ObjectID crosses as a plain 32-bit int with no conversion. The interface does not
            // use PreserveSig, so a failing HRESULT from the native getter is raised as an
            // exception instead of being returned.
            [System.Runtime.InteropServices.DispId(1029)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Application プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1030
        /// 戻り値の実際の型: IDispatch
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1030)]
        new object Application {
            // Application is marshaled as a raw IDispatch and typed as object. Casting the result
            // to a typed interface performs a QueryInterface, which throws InvalidCastException
            // when the native object lacks that interface.
            [System.Runtime.InteropServices.DispId(1030)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Database プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1031
        /// 戻り値の実際の型: TeighaX.IAcadDatabase
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1031)]
        new TeighaX.IAcadDatabase Database {
            // FHidden only keeps Database out of type-library browsers that honour the flag; the
            // getter is still callable early-bound. The returned interface pointer is wrapped for
            // managed use, and a null pointer yields null.
            [System.Runtime.InteropServices.DispId(1031)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:HasExtensionDictionary プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1032
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1032)]
        new bool HasExtensionDictionary {
            // HasExtensionDictionary crosses as a VARIANT_BOOL: native true is -1 and false is 0,
            // and interop maps any nonzero value to true. It occupies its own slot, separate from
            // GetExtensionDictionary.
            [System.Runtime.InteropServices.DispId(1032)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:GetExtensionDictionary メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1033
        /// 名前付き引数のない付属 DISPID: 1033
        /// 戻り値の実際の型: TeighaX.IAcadDictionary
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1033)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IAcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// IAcadDimArcLength:OwnerID プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1034
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1034)]
        new int OwnerID {
            // OwnerID is a 32-bit int that needs no marshaling conversion. Like ObjectID, it has
            // only a get accessor, so this interface exposes no put for it.
            [System.Runtime.InteropServices.DispId(1034)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Document プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1035
        /// 戻り値の実際の型: IDispatch
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1035)]
        new object Document {
            // Document, like Application, is returned as an untyped IDispatch wrapper. Late-bound
            // callers reach the same property by DISPID 1035 instead of through this vtable slot.
            [System.Runtime.InteropServices.DispId(1035)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// IAcadDimArcLength:Erase メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1141
        /// 名前付き引数のない付属 DISPID: 1141
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1141)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        new void Erase();
        
        /// <summary>
        /// IAcadDimArcLength:TrueColor プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1302
        /// 戻り値の実際の型: TeighaX.IAcadAcCmColor
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1302)]
        new TeighaX.IAcadAcCmColor TrueColor {
            // The getter returns an interface pointer that interop wraps. Both accessors carry
            // DISPID 1302, and IDispatch tells them apart by the property-get versus property-put
            // invoke flag.
            [System.Runtime.InteropServices.DispId(1302)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter passes the wrapper's underlying interface pointer into the call. In marks
            // the pointer as input only, so nothing is marshaled back when the call returns.
            [System.Runtime.InteropServices.DispId(1302)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Layer プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1281
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1281)]
        new string Layer {
            // Layer is read as a BSTR copied into a new managed string, so the returned value is
            // detached from the entity. Only the setter below writes the layer.
            [System.Runtime.InteropServices.DispId(1281)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Assigning Layer builds a BSTR from the managed string for the duration of the call
            // and frees it afterwards. A null string crosses as a null BSTR, and an empty string
            // crosses as a zero-length BSTR.
            [System.Runtime.InteropServices.DispId(1281)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Linetype プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1282
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1282)]
        new string Linetype {
            // Linetype's getter copies the native BSTR into a managed string. The accessor's
            // DISPID repeats the property's 1282, so late-bound reads and writes both resolve to
            // this property.
            [System.Runtime.InteropServices.DispId(1282)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter's string becomes a BSTR only for this call. The In attribute marks it as
            // input, so no changed text comes back into the managed string.
            [System.Runtime.InteropServices.DispId(1282)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:LinetypeScale プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1283
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1283)]
        new double LinetypeScale {
            // ComAliasName only records the type library's alias name on the double; it adds no
            // conversion. The value is a plain 8-byte double, so a stored 2.5 reads back as 2.5.
            [System.Runtime.InteropServices.DispId(1283)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The parameter's alias matches the getter's, so both accessors present the same
            // type-library type. No managed range check exists here, so any limit on the scale is
            // applied, if at all, on the native side.
            [System.Runtime.InteropServices.DispId(1283)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Visible プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1284
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1284)]
        new bool Visible {
            // Visible crosses as a two-byte VARIANT_BOOL, the COM default for bool in interface
            // members, not as a four-byte Win32 BOOL. Interop translates it in both directions.
            [System.Runtime.InteropServices.DispId(1284)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setting Visible to false sends 0 and setting it to true sends -1. No MarshalAs
            // attribute overrides that VARIANT_BOOL default.
            [System.Runtime.InteropServices.DispId(1284)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ArrayPolar メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1285
        /// 名前付き引数のない付属 DISPID: 1285
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1285)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        new object ArrayPolar([System.Runtime.InteropServices.In()] int NumberOfObjects, [System.Runtime.InteropServices.In()] double AngleToFill, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// IAcadDimArcLength:ArrayRectangular メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1286
        /// 名前付き引数のない付属 DISPID: 1286
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1286)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        new object ArrayRectangular([System.Runtime.InteropServices.In()] int NumberOfRows, [System.Runtime.InteropServices.In()] int NumberOfColumns, [System.Runtime.InteropServices.In()] int NumberOfLevels, [System.Runtime.InteropServices.In()] double DistBetweenRows, [System.Runtime.InteropServices.In()] double DistBetweenCols, [System.Runtime.InteropServices.In()] double DistBetweenLevels);
        
        /// <summary>
        /// IAcadDimArcLength:Highlight メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1287
        /// 名前付き引数のない付属 DISPID: 1287
        /// 戻り値の実際の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1287)]
        new void Highlight([System.Runtime.InteropServices.In()] bool HighlightFlag);
        
        /// <summary>
        /// IAcadDimArcLength:Copy メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1288
        /// 名前付き引数のない付属 DISPID: 1288
        /// 戻り値の実際の型: IDispatch
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1288)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object Copy();
        
        /// <summary>
        /// IAcadDimArcLength:Move メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1289
        /// 名前付き引数のない付属 DISPID: 1289
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1289)]
        new void Move([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object FromPoint, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ToPoint);
        
        /// <summary>
        /// IAcadDimArcLength:Rotate メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1290
        /// 名前付き引数のない付属 DISPID: 1290
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1290)]
        new void Rotate([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [System.Runtime.InteropServices.In()] double RotationAngle);
        
        /// <summary>
        /// IAcadDimArcLength:Rotate3D メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1291
        /// 名前付き引数のない付属 DISPID: 1291
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1291)]
        new void Rotate3D([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [System.Runtime.InteropServices.In()] double RotationAngle);
        
        /// <summary>
        /// IAcadDimArcLength:Mirror メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1292
        /// 名前付き引数のない付属 DISPID: 1292
        /// 戻り値の実際の型: IDispatch
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1292)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object Mirror([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2);
        
        /// <summary>
        /// IAcadDimArcLength:Mirror3D メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1293
        /// 名前付き引数のない付属 DISPID: 1293
        /// 戻り値の実際の型: IDispatch
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1293)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object Mirror3D([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// IAcadDimArcLength:ScaleEntity メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1294
        /// 名前付き引数のない付属 DISPID: 1294
        /// 戻り値の実際の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1294)]
        new void ScaleEntity([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [System.Runtime.InteropServices.In()] double ScaleFactor);
        
        /// <summary>
        /// IAcadDimArcLength:TransformBy メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1295
        /// 名前付き引数のない付属 DISPID: 1295
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1295)]
        new void TransformBy([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object TransformationMatrix);
        
        /// <summary>
        /// IAcadDimArcLength:Update メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1296
        /// 名前付き引数のない付属 DISPID: 1296
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1296)]
        new void Update();
        
        /// <summary>
        /// IAcadDimArcLength:GetBoundingBox メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1297
        /// 名前付き引数のない付属 DISPID: 1297
        /// 戻り値の型: void
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1297)]
        new void GetBoundingBox([System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object MinPoint, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// IAcadDimArcLength:IntersectWith メソッド
        /// </summary>
        /// <remarks>
        /// ID: 1298
        /// 名前付き引数のない付属 DISPID: 1298
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1298)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        new object IntersectWith([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IntersectObject, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("TeighaX.AcExtendOption")] TeighaX.AcExtendOption option);
        
        /// <summary>
        /// IAcadDimArcLength:PlotStyleName プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1299
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1299)]
        new string PlotStyleName {
            // PlotStyleName uses the same copy-on-read BSTR marshaling as Layer. A failure
            // reported by the native getter surfaces as an exception, not as an empty string.
            [System.Runtime.InteropServices.DispId(1299)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Writing PlotStyleName passes a temporary BSTR. Any error the native side reports for
            // the name is raised as an exception from this assignment.
            [System.Runtime.InteropServices.DispId(1299)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Lineweight プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1300
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1300)]
        new TeighaX.AcLineWeight Lineweight {
            // Slot 46. AcLineWeight crosses as its underlying integer.
            [System.Runtime.InteropServices.DispId(1300)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter repeats the getter's ACAD_LWEIGHT alias, so both accessors pass the enum
            // the same way. An integer cast to AcLineWeight that matches no named member is still
            // sent unchanged, because no managed code validates it.
            [System.Runtime.InteropServices.DispId(1300)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Hyperlinks プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1301
        /// 戻り値の実際の型: TeighaX.IAcadHyperlinks
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1301)]
        new TeighaX.IAcadHyperlinks Hyperlinks {
            // Hyperlinks returns a collection interface that interop wraps. There is no setter, so
            // the collection is reached only through this getter and cannot be replaced through
            // this interface.
            [System.Runtime.InteropServices.DispId(1301)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Material プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1399
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1399)]
        new string Material {
            // Material is read as a copied BSTR. Its DISPID, 1399, is out of step with its
            // neighbours; this is harmless because late binding finds members by id, and early
            // binding finds them by declaration position.
            [System.Runtime.InteropServices.DispId(1399)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Writing Material sends a temporary BSTR that is freed after the call. A null name
            // crosses as a null BSTR.
            [System.Runtime.InteropServices.DispId(1399)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:EntityName プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1397
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1397)]
        new string EntityName {
            // EntityName is both hidden and read-only. An early-bound call still returns a managed
            // copy of the BSTR, because FHidden affects only browsing tools.
            [System.Runtime.InteropServices.DispId(1397)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:EntityType プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1398
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1398)]
        new int EntityType {
            // EntityType returns a bare int rather than an enum type, so this declaration gives no
            // names for its values. FHidden does not restrict the call.
            [System.Runtime.InteropServices.DispId(1398)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Color プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1280
        /// 戻り値の実際の型: TeighaX.ACAD_COLOR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1280)]
        new TeighaX.ACAD_COLOR color {
            // Managed callers use the lowercase name color, while late-bound callers reach the
            // same accessor by DISPID 1280 alone. The value crosses as the value behind the
            // ACAD_COLOR alias, not as an object.
            [System.Runtime.InteropServices.DispId(1280)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            // Both accessors of color carry FHidden, so the hiding applies to reads and writes
            // alike. The setter passes the ACAD_COLOR value in by value.
            [System.Runtime.InteropServices.DispId(1280)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Normal プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1537
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1537)]
        new object Normal {
            // Normal returns a VARIANT unpacked into object. An array inside it arrives as a
            // managed array, so the caller must cast the result to the array type it holds before
            // indexing.
            [System.Runtime.InteropServices.DispId(1537)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // A managed array assigned to Normal is packed into a VARIANT holding a SAFEARRAY, and
            // a null reference becomes an empty VARIANT. The native setter decides whether it
            // accepts what arrives.
            [System.Runtime.InteropServices.DispId(1537)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Rotation プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1538
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1538)]
        new double Rotation {
            // Rotation is a plain double tagged with the ACAD_ANGLE alias. The alias adds no
            // conversion, so the value read is exactly what the native getter returns.
            [System.Runtime.InteropServices.DispId(1538)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter copies the double into the call unchanged: 1.5 is sent as 1.5, and
            // managed code applies no unit conversion or normalisation.
            [System.Runtime.InteropServices.DispId(1538)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:TextPosition プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1539
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1539)]
        new object TextPosition {
            // TextPosition returns a VARIANT typed as object. A wrong cast on the result therefore
            // fails only at run time, not at compile time.
            [System.Runtime.InteropServices.DispId(1539)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter wraps whatever object is passed into a VARIANT. A single double becomes a
            // scalar VARIANT rather than an array, and any rejection by the native setter comes
            // back as an exception.
            [System.Runtime.InteropServices.DispId(1539)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextRotation プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1540
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1540)]
        new double TextRotation {
            // TextRotation, like Rotation, is a double carrying the ACAD_ANGLE alias. The two have
            // separate DISPIDs, 1540 and 1538, so late-bound code cannot reach one through the
            // other.
            [System.Runtime.InteropServices.DispId(1540)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Writing TextRotation sends the double by value. The parameter's alias matches the
            // getter's, so both accessors present the same type.
            [System.Runtime.InteropServices.DispId(1540)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextOverride プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1541
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1541)]
        new string TextOverride {
            // TextOverride reads back as a managed copy of the native BSTR. A null BSTR arrives as
            // null and an empty BSTR arrives as an empty string, so the two stay distinct.
            [System.Runtime.InteropServices.DispId(1541)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The assigned text crosses as a BSTR built from the managed string. An empty string
            // and null are marshaled differently, as a zero-length BSTR and a null BSTR.
            [System.Runtime.InteropServices.DispId(1541)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:StyleName プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1542
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1542)]
        new string StyleName {
            // StyleName returns a string copy. Its getter and setter share DISPID 1542 and are
            // distinguished by the invoke flag during late binding.
            [System.Runtime.InteropServices.DispId(1542)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The style name is passed in as a temporary BSTR. If the native side rejects the
            // name, the rejection is raised as an exception from this setter.
            [System.Runtime.InteropServices.DispId(1542)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextColor プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1546
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1546)]
        new TeighaX.ACAD_COLOR TextColor {
            // TextColor crosses as the value behind the ACAD_COLOR alias, the same way color and
            // DimensionLineColor do. It does not use an interface pointer the way TrueColor does.
            [System.Runtime.InteropServices.DispId(1546)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter takes that value by value and returns nothing. A failing HRESULT from the
            // native write is raised as an exception.
            [System.Runtime.InteropServices.DispId(1546)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:DecimalSeparator プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1548
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1548)]
        new string DecimalSeparator {
            // DecimalSeparator is typed as a full string, not a char, so this declaration places
            // no limit on its length. The returned BSTR is copied into a managed string.
            [System.Runtime.InteropServices.DispId(1548)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Any string length is accepted by this declaration. Whether only one character is
            // kept is decided by the native setter.
            [System.Runtime.InteropServices.DispId(1548)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:TextGap プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1549
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1549)]
        new double TextGap {
            // TextGap has no ComAliasName, so it is a bare double in the type library, unlike the
            // scale properties tagged ACAD_NOUNITS.
            [System.Runtime.InteropServices.DispId(1549)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The double is copied in unchanged. A negative value is not blocked in managed code.
            [System.Runtime.InteropServices.DispId(1549)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextPrefix プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1551
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1551)]
        new string TextPrefix {
            // TextPrefix reads as a copied BSTR. The prefix for alternate units is AltTextPrefix,
            // which has its own DISPID, so the two never alias each other.
            [System.Runtime.InteropServices.DispId(1551)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The prefix is written as a BSTR that lives only for the duration of the call.
            [System.Runtime.InteropServices.DispId(1551)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextSuffix プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1552
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1552)]
        new string TextSuffix {
            // TextSuffix uses the same copy-on-read BSTR marshaling as TextPrefix, on DISPID 1552.
            [System.Runtime.InteropServices.DispId(1552)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Assigning null sends a null BSTR, and assigning an empty string sends a zero-length
            // BSTR; the native side receives the two differently.
            [System.Runtime.InteropServices.DispId(1552)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ScaleFactor プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1553
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1553)]
        new double ScaleFactor {
            // ScaleFactor, LinearScaleFactor and AltUnitsScale are separate properties on DISPIDs
            // 1553, 21 and 5. Each is a plain double carrying the ACAD_NOUNITS alias.
            [System.Runtime.InteropServices.DispId(1553)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // This declaration passes a zero or negative factor through unchecked. Only the native
            // setter can refuse such a value.
            [System.Runtime.InteropServices.DispId(1553)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:VerticalTextPosition プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1554
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1554)]
        new TeighaX.AcDimVerticalJustification VerticalTextPosition {
            // The enum crosses as its underlying integer. ComAliasName names the type-library enum
            // so that tools can show the member names.
            [System.Runtime.InteropServices.DispId(1554)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimVerticalJustification")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // An integer cast to AcDimVerticalJustification outside its named members is sent as
            // is. Only the native side can refuse it.
            [System.Runtime.InteropServices.DispId(1554)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimVerticalJustification")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TolerancePrecision プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1555
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1555)]
        new TeighaX.AcDimPrecision TolerancePrecision {
            // TolerancePrecision shares the AcDimPrecision enum with PrimaryUnitsPrecision,
            // AltUnitsPrecision and AltTolerancePrecision. Each has its own DISPID, so setting one
            // does not set the others through this interface.
            [System.Runtime.InteropServices.DispId(1555)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimPrecision")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The precision crosses as its integer. No managed clamp to the enum's range exists.
            [System.Runtime.InteropServices.DispId(1555)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimPrecision")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ToleranceHeightScale プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1556
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1556)]
        new double ToleranceHeightScale {
            // ToleranceHeightScale is a plain double with the ACAD_NOUNITS alias and is read
            // without conversion.
            [System.Runtime.InteropServices.DispId(1556)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value, and the parameter's alias repeats the getter's.
            [System.Runtime.InteropServices.DispId(1556)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ToleranceLowerLimit プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1557
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1557)]
        new double ToleranceLowerLimit {
            // The lower limit is a bare double with no alias. The interface does not tie it to
            // ToleranceUpperLimit, so this declaration enforces no ordering between the two.
            [System.Runtime.InteropServices.DispId(1557)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setting the lower limit is one put call of its own; it leaves ToleranceUpperLimit
            // untouched through this interface.
            [System.Runtime.InteropServices.DispId(1557)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextMovement プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1558
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1558)]
        new TeighaX.AcDimTextMovement TextMovement {
            // TextMovement crosses as the integer behind AcDimTextMovement, named in the type
            // library by its alias.
            [System.Runtime.InteropServices.DispId(1558)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimTextMovement")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Values go in as integers, and the In attribute marks the parameter as input only.
            [System.Runtime.InteropServices.DispId(1558)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimTextMovement")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ToleranceDisplay プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1559
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1559)]
        new TeighaX.AcDimToleranceMethod ToleranceDisplay {
            // ToleranceDisplay returns the AcDimToleranceMethod enum as its underlying integer.
            [System.Runtime.InteropServices.DispId(1559)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimToleranceMethod")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // ToleranceDisplay, ToleranceJustification and the two limits are separate put calls,
            // so changing several of them takes one COM call each.
            [System.Runtime.InteropServices.DispId(1559)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimToleranceMethod")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ToleranceJustification プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1560
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1560)]
        new TeighaX.AcDimToleranceJustify ToleranceJustification {
            // ToleranceJustification is read as the integer behind AcDimToleranceJustify.
            [System.Runtime.InteropServices.DispId(1560)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimToleranceJustify")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that integer. An enum value that matches no named member is not
            // rejected in managed code.
            [System.Runtime.InteropServices.DispId(1560)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimToleranceJustify")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ToleranceUpperLimit プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1561
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1561)]
        new double ToleranceUpperLimit {
            // The upper limit is a bare double, read without conversion.
            [System.Runtime.InteropServices.DispId(1561)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The upper limit is written by value, with no check here against ToleranceLowerLimit.
            [System.Runtime.InteropServices.DispId(1561)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextStyle プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1562
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1562)]
        new string TextStyle {
            // TextStyle is a name copied from a BSTR rather than an object reference, so callers
            // work with style names through this property.
            [System.Runtime.InteropServices.DispId(1562)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The style name goes out as a temporary BSTR that is freed once the call returns.
            [System.Runtime.InteropServices.DispId(1562)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextHeight プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1563
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1563)]
        new double TextHeight {
            // TextHeight is a bare double with no alias.
            [System.Runtime.InteropServices.DispId(1563)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // A zero or negative height is not filtered by this declaration.
            [System.Runtime.InteropServices.DispId(1563)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:SuppressLeadingZeros プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1565
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1565)]
        new bool SuppressLeadingZeros {
            // SuppressLeadingZeros is a VARIANT_BOOL: native -1 maps to true and 0 maps to false.
            [System.Runtime.InteropServices.DispId(1565)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(1565)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:SuppressTrailingZeros プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1566
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1566)]
        new bool SuppressTrailingZeros {
            // This VARIANT_BOOL flag is separate from SuppressLeadingZeros, and each has its own
            // get and put.
            [System.Runtime.InteropServices.DispId(1566)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter passes the flag as a VARIANT_BOOL, using the COM default.
            [System.Runtime.InteropServices.DispId(1566)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:ToleranceSuppressLeadingZeros プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1569
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1569)]
        new bool ToleranceSuppressLeadingZeros {
            // ToleranceSuppressLeadingZeros is distinct from SuppressLeadingZeros: it sits on
            // DISPID 1569 rather than 1565.
            [System.Runtime.InteropServices.DispId(1569)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setting this flag does not affect the primary-unit flag through this interface.
            [System.Runtime.InteropServices.DispId(1569)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ToleranceSuppressTrailingZeros プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1570
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1570)]
        new bool ToleranceSuppressTrailingZeros {
            // ToleranceSuppressTrailingZeros is its own VARIANT_BOOL on DISPID 1570, independent
            // of the other zero-suppression flags.
            [System.Runtime.InteropServices.DispId(1570)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True goes out as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(1570)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextFill プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1571
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1571)]
        new bool TextFill {
            // TextFill is a VARIANT_BOOL flag. TextFillColor is a separate property, so reading
            // one never returns the other.
            [System.Runtime.InteropServices.DispId(1571)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setting TextFill sends a single VARIANT_BOOL and does not set TextFillColor.
            [System.Runtime.InteropServices.DispId(1571)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextFillColor プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 1572
        /// 戻り値の実際の型: TeighaX.ACAD_COLOR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1572)]
        new TeighaX.ACAD_COLOR TextFillColor {
            // TextFillColor is read as the value behind the ACAD_COLOR alias.
            [System.Runtime.InteropServices.DispId(1572)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that value, passed by value and marked as input only.
            [System.Runtime.InteropServices.DispId(1572)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:AltUnits プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 3
        /// </remarks>
        [System.Runtime.InteropServices.DispId(3)]
        new bool AltUnits {
            // AltUnits has DISPID 3, far below the ids from 1024 up used by the entity members.
            // DISPIDs need only be unique, not contiguous.
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Switching AltUnits sends one VARIANT_BOOL. The other Alt properties stay separate
            // calls.
            [System.Runtime.InteropServices.DispId(3)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:AltUnitsPrecision プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 4
        /// </remarks>
        [System.Runtime.InteropServices.DispId(4)]
        new TeighaX.AcDimPrecision AltUnitsPrecision {
            // AltUnitsPrecision crosses as the integer behind AcDimPrecision.
            [System.Runtime.InteropServices.DispId(4)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimPrecision")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The precision is written as that integer, and no range check runs in managed code.
            [System.Runtime.InteropServices.DispId(4)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimPrecision")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltUnitsScale プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 5
        /// </remarks>
        [System.Runtime.InteropServices.DispId(5)]
        new double AltUnitsScale {
            // AltUnitsScale is a plain double carrying the ACAD_NOUNITS alias.
            [System.Runtime.InteropServices.DispId(5)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The scale is written by value. A zero or negative scale passes through this
            // declaration unchecked.
            [System.Runtime.InteropServices.DispId(5)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltRoundDistance プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 6
        /// </remarks>
        [System.Runtime.InteropServices.DispId(6)]
        new double AltRoundDistance {
            // AltRoundDistance is a bare double, read without conversion.
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value and kept separate from RoundDistance, which has DISPID 24.
            [System.Runtime.InteropServices.DispId(6)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltTolerancePrecision プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 7
        /// </remarks>
        [System.Runtime.InteropServices.DispId(7)]
        new TeighaX.AcDimPrecision AltTolerancePrecision {
            // AltTolerancePrecision is read as the integer behind AcDimPrecision, on DISPID 7.
            [System.Runtime.InteropServices.DispId(7)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimPrecision")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that integer.
            [System.Runtime.InteropServices.DispId(7)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimPrecision")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltUnitsFormat プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 9
        /// </remarks>
        [System.Runtime.InteropServices.DispId(9)]
        new TeighaX.AcDimUnits AltUnitsFormat {
            // AltUnitsFormat uses the AcDimUnits enum, while UnitsFormat uses AcDimLUnits, so the
            // two formats are typed by different enums.
            [System.Runtime.InteropServices.DispId(9)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimUnits")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The format is written as its integer. A value outside AcDimUnits is passed on
            // unchanged.
            [System.Runtime.InteropServices.DispId(9)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimUnits")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltTextPrefix プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 11
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(11)]
        new string AltTextPrefix {
            // AltTextPrefix is a copied BSTR, independent of TextPrefix.
            [System.Runtime.InteropServices.DispId(11)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The prefix is written through a temporary BSTR.
            [System.Runtime.InteropServices.DispId(11)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltTextSuffix プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 12
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(12)]
        new string AltTextSuffix {
            // AltTextSuffix is a copied BSTR on DISPID 12.
            [System.Runtime.InteropServices.DispId(12)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // A null suffix is sent as a null BSTR and an empty suffix as a zero-length BSTR.
            [System.Runtime.InteropServices.DispId(12)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:DimensionLineColor プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 13
        /// 戻り値の実際の型: TeighaX.ACAD_COLOR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(13)]
        new TeighaX.ACAD_COLOR DimensionLineColor {
            // DimensionLineColor is read as the value behind the ACAD_COLOR alias.
            [System.Runtime.InteropServices.DispId(13)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that value, separately from ExtensionLineColor.
            [System.Runtime.InteropServices.DispId(13)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtensionLineColor プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 14
        /// 戻り値の実際の型: TeighaX.ACAD_COLOR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(14)]
        new TeighaX.ACAD_COLOR ExtensionLineColor {
            // ExtensionLineColor has its own DISPID, 14, so reading it never reaches the
            // dimension-line color.
            [System.Runtime.InteropServices.DispId(14)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The color value is passed in by value.
            [System.Runtime.InteropServices.DispId(14)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:PrimaryUnitsPrecision プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 15
        /// </remarks>
        [System.Runtime.InteropServices.DispId(15)]
        new TeighaX.AcDimPrecision PrimaryUnitsPrecision {
            // PrimaryUnitsPrecision crosses as the integer behind AcDimPrecision.
            [System.Runtime.InteropServices.DispId(15)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimPrecision")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that integer, and no clamp applies here.
            [System.Runtime.InteropServices.DispId(15)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimPrecision")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:DimensionLineExtend プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 16
        /// </remarks>
        [System.Runtime.InteropServices.DispId(16)]
        new double DimensionLineExtend {
            // DimensionLineExtend is a bare double.
            [System.Runtime.InteropServices.DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value, and a negative value is not blocked in managed code.
            [System.Runtime.InteropServices.DispId(16)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtensionLineExtend プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 17
        /// </remarks>
        [System.Runtime.InteropServices.DispId(17)]
        new double ExtensionLineExtend {
            // ExtensionLineExtend is a bare double, separate from ExtensionLineOffset.
            [System.Runtime.InteropServices.DispId(17)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value.
            [System.Runtime.InteropServices.DispId(17)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Fit プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 18
        /// </remarks>
        [System.Runtime.InteropServices.DispId(18)]
        new TeighaX.AcDimFit Fit {
            // Fit crosses as the integer behind AcDimFit.
            [System.Runtime.InteropServices.DispId(18)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimFit")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that integer, and an undefined value is not rejected here.
            [System.Runtime.InteropServices.DispId(18)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimFit")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:FractionFormat プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 19
        /// </remarks>
        [System.Runtime.InteropServices.DispId(19)]
        new TeighaX.AcDimFractionType FractionFormat {
            // FractionFormat is read as the integer behind AcDimFractionType.
            [System.Runtime.InteropServices.DispId(19)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimFractionType")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that integer.
            [System.Runtime.InteropServices.DispId(19)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimFractionType")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:HorizontalTextPosition プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 20
        /// </remarks>
        [System.Runtime.InteropServices.DispId(20)]
        new TeighaX.AcDimHorizontalJustification HorizontalTextPosition {
            // HorizontalTextPosition uses AcDimHorizontalJustification, while VerticalTextPosition
            // uses a different enum, AcDimVerticalJustification.
            [System.Runtime.InteropServices.DispId(20)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimHorizontalJustification")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as its integer.
            [System.Runtime.InteropServices.DispId(20)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimHorizontalJustification")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:LinearScaleFactor プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 21
        /// </remarks>
        [System.Runtime.InteropServices.DispId(21)]
        new double LinearScaleFactor {
            // LinearScaleFactor is a plain double with the ACAD_NOUNITS alias, distinct from
            // ScaleFactor.
            [System.Runtime.InteropServices.DispId(21)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value. A factor of zero passes through this declaration unchecked.
            [System.Runtime.InteropServices.DispId(21)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:UnitsFormat プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 22
        /// </remarks>
        [System.Runtime.InteropServices.DispId(22)]
        new TeighaX.AcDimLUnits UnitsFormat {
            // UnitsFormat returns the integer behind AcDimLUnits.
            [System.Runtime.InteropServices.DispId(22)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimLUnits")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that integer.
            [System.Runtime.InteropServices.DispId(22)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimLUnits")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtensionLineWeight プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 23
        /// </remarks>
        [System.Runtime.InteropServices.DispId(23)]
        new TeighaX.AcLineWeight ExtensionLineWeight {
            // Slot 147, AcLineWeight as an integer.
            [System.Runtime.InteropServices.DispId(23)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter repeats the ACAD_LWEIGHT alias of the getter. An AcLineWeight value that
            // matches no named member is still sent unchanged.
            [System.Runtime.InteropServices.DispId(23)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:RoundDistance プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 24
        /// </remarks>
        [System.Runtime.InteropServices.DispId(24)]
        new double RoundDistance {
            // RoundDistance is a bare double.
            [System.Runtime.InteropServices.DispId(24)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value. No managed check stops a negative value.
            [System.Runtime.InteropServices.DispId(24)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:DimLine1Suppress プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 25
        /// </remarks>
        [System.Runtime.InteropServices.DispId(25)]
        new bool DimLine1Suppress {
            // DimLine1Suppress crosses as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(25)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True goes out as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(25)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:DimLine2Suppress プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 26
        /// </remarks>
        [System.Runtime.InteropServices.DispId(26)]
        new bool DimLine2Suppress {
            // DimLine2Suppress is a separate VARIANT_BOOL on DISPID 26, independent of
            // DimLine1Suppress.
            [System.Runtime.InteropServices.DispId(26)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setting this flag leaves DimLine1Suppress untouched through this interface.
            [System.Runtime.InteropServices.DispId(26)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtLine1Suppress プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 27
        /// </remarks>
        [System.Runtime.InteropServices.DispId(27)]
        new bool ExtLine1Suppress {
            // ExtLine1Suppress crosses as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(27)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The flag is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(27)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtLine2Suppress プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 28
        /// </remarks>
        [System.Runtime.InteropServices.DispId(28)]
        new bool ExtLine2Suppress {
            // ExtLine2Suppress is independent of ExtLine1Suppress and has its own DISPID, 28.
            [System.Runtime.InteropServices.DispId(28)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(28)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:DimLineInside プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 29
        /// </remarks>
        [System.Runtime.InteropServices.DispId(29)]
        new bool DimLineInside {
            // DimLineInside is a VARIANT_BOOL flag.
            [System.Runtime.InteropServices.DispId(29)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(29)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextInsideAlign プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 30
        /// </remarks>
        [System.Runtime.InteropServices.DispId(30)]
        new bool TextInsideAlign {
            // TextInsideAlign is a VARIANT_BOOL, separate from TextOutsideAlign.
            [System.Runtime.InteropServices.DispId(30)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setting it does not change TextOutsideAlign.
            [System.Runtime.InteropServices.DispId(30)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextInside プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 31
        /// </remarks>
        [System.Runtime.InteropServices.DispId(31)]
        new bool TextInside {
            // TextInside is a VARIANT_BOOL on DISPID 31.
            [System.Runtime.InteropServices.DispId(31)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(31)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ForceLineInside プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 32
        /// </remarks>
        [System.Runtime.InteropServices.DispId(32)]
        new bool ForceLineInside {
            // ForceLineInside is a VARIANT_BOOL flag.
            [System.Runtime.InteropServices.DispId(32)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(32)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:TextOutsideAlign プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 33
        /// </remarks>
        [System.Runtime.InteropServices.DispId(33)]
        new bool TextOutsideAlign {
            // TextOutsideAlign is a VARIANT_BOOL on DISPID 33.
            [System.Runtime.InteropServices.DispId(33)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL, independent of TextInsideAlign.
            [System.Runtime.InteropServices.DispId(33)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:ExtensionLineOffset プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 35
        /// </remarks>
        [System.Runtime.InteropServices.DispId(35)]
        new double ExtensionLineOffset {
            // ExtensionLineOffset is a bare double.
            [System.Runtime.InteropServices.DispId(35)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value, and no managed range check applies.
            [System.Runtime.InteropServices.DispId(35)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:AltSuppressLeadingZeros プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 48
        /// </remarks>
        [System.Runtime.InteropServices.DispId(48)]
        new bool AltSuppressLeadingZeros {
            // AltSuppressLeadingZeros is a VARIANT_BOOL that affects the alternate-unit text only
            // as far as its name goes; here it is its own DISPID, 48.
            [System.Runtime.InteropServices.DispId(48)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(48)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltSuppressTrailingZeros プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 49
        /// </remarks>
        [System.Runtime.InteropServices.DispId(49)]
        new bool AltSuppressTrailingZeros {
            // AltSuppressTrailingZeros is a VARIANT_BOOL on DISPID 49.
            [System.Runtime.InteropServices.DispId(49)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(49)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltSuppressZeroFeet プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 50
        /// </remarks>
        [System.Runtime.InteropServices.DispId(50)]
        new bool AltSuppressZeroFeet {
            // AltSuppressZeroFeet is a VARIANT_BOOL, independent of AltSuppressZeroInches.
            [System.Runtime.InteropServices.DispId(50)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(50)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltSuppressZeroInches プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 51
        /// </remarks>
        [System.Runtime.InteropServices.DispId(51)]
        new bool AltSuppressZeroInches {
            // AltSuppressZeroInches is a VARIANT_BOOL on DISPID 51.
            [System.Runtime.InteropServices.DispId(51)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(51)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltToleranceSuppressLeadingZeros プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 52
        /// </remarks>
        [System.Runtime.InteropServices.DispId(52)]
        new bool AltToleranceSuppressLeadingZeros {
            // AltToleranceSuppressLeadingZeros is a VARIANT_BOOL on DISPID 52.
            [System.Runtime.InteropServices.DispId(52)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(52)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltToleranceSuppressTrailingZeros プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 53
        /// </remarks>
        [System.Runtime.InteropServices.DispId(53)]
        new bool AltToleranceSuppressTrailingZeros {
            // AltToleranceSuppressTrailingZeros is a VARIANT_BOOL on DISPID 53.
            [System.Runtime.InteropServices.DispId(53)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(53)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltToleranceSuppressZeroFeet プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 54
        /// </remarks>
        [System.Runtime.InteropServices.DispId(54)]
        new bool AltToleranceSuppressZeroFeet {
            // AltToleranceSuppressZeroFeet is a VARIANT_BOOL on DISPID 54.
            [System.Runtime.InteropServices.DispId(54)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(54)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltToleranceSuppressZeroInches プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 55
        /// </remarks>
        [System.Runtime.InteropServices.DispId(55)]
        new bool AltToleranceSuppressZeroInches {
            // AltToleranceSuppressZeroInches is a VARIANT_BOOL on DISPID 55.
            [System.Runtime.InteropServices.DispId(55)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(55)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:SuppressZeroFeet プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 56
        /// </remarks>
        [System.Runtime.InteropServices.DispId(56)]
        new bool SuppressZeroFeet {
            // SuppressZeroFeet is the primary-unit VARIANT_BOOL on DISPID 56, separate from the
            // Alt and Tolerance variants.
            [System.Runtime.InteropServices.DispId(56)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(56)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:SuppressZeroInches プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 57
        /// </remarks>
        [System.Runtime.InteropServices.DispId(57)]
        new bool SuppressZeroInches {
            // SuppressZeroInches is a VARIANT_BOOL on DISPID 57.
            [System.Runtime.InteropServices.DispId(57)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(57)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ToleranceSuppressZeroFeet プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 58
        /// </remarks>
        [System.Runtime.InteropServices.DispId(58)]
        new bool ToleranceSuppressZeroFeet {
            // ToleranceSuppressZeroFeet is a VARIANT_BOOL on DISPID 58.
            [System.Runtime.InteropServices.DispId(58)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(58)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ToleranceSuppressZeroInches プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 59
        /// </remarks>
        [System.Runtime.InteropServices.DispId(59)]
        new bool ToleranceSuppressZeroInches {
            // ToleranceSuppressZeroInches is a VARIANT_BOOL on DISPID 59.
            [System.Runtime.InteropServices.DispId(59)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(59)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:DimensionLineWeight プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 60
        /// </remarks>
        [System.Runtime.InteropServices.DispId(60)]
        new TeighaX.AcLineWeight DimensionLineWeight {
            // Slot 195, AcLineWeight as an integer.
            [System.Runtime.InteropServices.DispId(60)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter repeats the getter's ACAD_LWEIGHT alias, so the line weight is written as
            // its integer.
            [System.Runtime.InteropServices.DispId(60)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ArrowheadSize プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 61
        /// </remarks>
        [System.Runtime.InteropServices.DispId(61)]
        new double ArrowheadSize {
            // ArrowheadSize is a bare double.
            [System.Runtime.InteropServices.DispId(61)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value. A zero or negative size is not blocked in managed code.
            [System.Runtime.InteropServices.DispId(61)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Arrowhead1Type プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 62
        /// </remarks>
        [System.Runtime.InteropServices.DispId(62)]
        new TeighaX.AcDimArrowheadType Arrowhead1Type {
            // Arrowhead1Type crosses as the integer behind AcDimArrowheadType. It is separate from
            // Arrowhead1Block, which names a block as a string.
            [System.Runtime.InteropServices.DispId(62)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimArrowheadType")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as that integer.
            [System.Runtime.InteropServices.DispId(62)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimArrowheadType")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Arrowhead2Type プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 63
        /// </remarks>
        [System.Runtime.InteropServices.DispId(63)]
        new TeighaX.AcDimArrowheadType Arrowhead2Type {
            // Arrowhead2Type is independent of Arrowhead1Type and has its own DISPID, 63.
            [System.Runtime.InteropServices.DispId(63)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimArrowheadType")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as the integer behind AcDimArrowheadType.
            [System.Runtime.InteropServices.DispId(63)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimArrowheadType")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Measurement プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 64
        /// </remarks>
        [System.Runtime.InteropServices.DispId(64)]
        new double Measurement {
            // Measurement has only a getter, so this interface cannot write it. The double is
            // copied exactly as the native getter returns it.
            [System.Runtime.InteropServices.DispId(64)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Arrowhead1Block プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 65
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(65)]
        new string Arrowhead1Block {
            // Arrowhead1Block is a block name copied from a BSTR.
            [System.Runtime.InteropServices.DispId(65)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The name is written through a temporary BSTR. Any rejection by the native side is
            // raised as an exception.
            [System.Runtime.InteropServices.DispId(65)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Arrowhead2Block プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 66
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(66)]
        new string Arrowhead2Block {
            // Arrowhead2Block is a copied BSTR on DISPID 66.
            [System.Runtime.InteropServices.DispId(66)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The name is written through a temporary BSTR.
            [System.Runtime.InteropServices.DispId(66)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:ArcPoint プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 68
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(68)]
        new object ArcPoint {
            // ArcPoint returns a VARIANT unpacked into object, so the caller casts it to the array
            // type it holds.
            [System.Runtime.InteropServices.DispId(68)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // An array assigned to ArcPoint is packed as a SAFEARRAY in a VARIANT, and null
            // becomes an empty VARIANT.
            [System.Runtime.InteropServices.DispId(68)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtLine1Point プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 69
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(69)]
        new object ExtLine1Point {
            // ExtLine1Point returns a VARIANT typed as object.
            [System.Runtime.InteropServices.DispId(69)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The point is passed in as a VARIANT built from the managed object.
            [System.Runtime.InteropServices.DispId(69)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtLine2Point プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 70
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(70)]
        new object ExtLine2Point {
            // ExtLine2Point returns a VARIANT on DISPID 70.
            [System.Runtime.InteropServices.DispId(70)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The point is written as a VARIANT, and nothing is marshaled back.
            [System.Runtime.InteropServices.DispId(70)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:CenterPoint プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 71
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(71)]
        new object CenterPoint {
            // This CenterPoint is a property on DISPID 71. It is unrelated to the CenterPoint
            // parameter of ArrayPolar, which is passed per call.
            [System.Runtime.InteropServices.DispId(71)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The point is written as a VARIANT built from the managed object.
            [System.Runtime.InteropServices.DispId(71)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Leader1Point プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 72
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(72)]
        new object Leader1Point {
            // Leader1Point returns a VARIANT typed as object.
            [System.Runtime.InteropServices.DispId(72)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The point is written as a VARIANT.
            [System.Runtime.InteropServices.DispId(72)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:Leader2Point プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 73
        /// 戻り値の実際の型: VARIANT
        /// </remarks>
        [System.Runtime.InteropServices.DispId(73)]
        new object Leader2Point {
            // Leader2Point returns a VARIANT on DISPID 73.
            [System.Runtime.InteropServices.DispId(73)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The point is written as a VARIANT, marked as input only.
            [System.Runtime.InteropServices.DispId(73)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:IsPartial プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 74
        /// </remarks>
        [System.Runtime.InteropServices.DispId(74)]
        new bool IsPartial {
            // IsPartial crosses as a VARIANT_BOOL.
            [System.Runtime.InteropServices.DispId(74)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(74)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ArcStartParam プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 75
        /// </remarks>
        [System.Runtime.InteropServices.DispId(75)]
        new double ArcStartParam {
            // ArcStartParam is a bare double, read without conversion.
            [System.Runtime.InteropServices.DispId(75)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value. This declaration does not tie it to ArcEndParam or order the
            // two.
            [System.Runtime.InteropServices.DispId(75)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ArcEndParam プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 76
        /// </remarks>
        [System.Runtime.InteropServices.DispId(76)]
        new double ArcEndParam {
            // ArcEndParam is a bare double on DISPID 76.
            [System.Runtime.InteropServices.DispId(76)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value in its own put call.
            [System.Runtime.InteropServices.DispId(76)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:HasLeader プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 77
        /// </remarks>
        [System.Runtime.InteropServices.DispId(77)]
        new bool HasLeader {
            // HasLeader is a VARIANT_BOOL, separate from the Leader1Point and Leader2Point
            // properties.
            [System.Runtime.InteropServices.DispId(77)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setting HasLeader sends one VARIANT_BOOL and does not write either leader point.
            [System.Runtime.InteropServices.DispId(77)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:SymbolPosition プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 67
        /// </remarks>
        [System.Runtime.InteropServices.DispId(67)]
        new TeighaX.AcDimArcLengthSymbol SymbolPosition {
            // SymbolPosition has DISPID 67 but is declared after DISPID 77; its vtable slot comes
            // from this declaration position, and its DISPID matters only for late binding.
            [System.Runtime.InteropServices.DispId(67)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimArcLengthSymbol")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written as the integer behind AcDimArcLengthSymbol.
            [System.Runtime.InteropServices.DispId(67)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcDimArcLengthSymbol")]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:DimensionLinetype プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 80
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(80)]
        new string DimensionLinetype {
            // DimensionLinetype is a linetype name copied from a BSTR, separate from the entity's
            // own Linetype.
            [System.Runtime.InteropServices.DispId(80)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The name is written through a temporary BSTR.
            [System.Runtime.InteropServices.DispId(80)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:ExtLine1Linetype プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 81
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(81)]
        new string ExtLine1Linetype {
            // ExtLine1Linetype is a copied BSTR on DISPID 81.
            [System.Runtime.InteropServices.DispId(81)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The name is written through a temporary BSTR.
            [System.Runtime.InteropServices.DispId(81)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:ExtLine2Linetype プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 82
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(82)]
        new string ExtLine2Linetype {
            // ExtLine2Linetype is independent of ExtLine1Linetype.
            [System.Runtime.InteropServices.DispId(82)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // A null name is sent as a null BSTR.
            [System.Runtime.InteropServices.DispId(82)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtLineFixedLenSuppress プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 83
        /// </remarks>
        [System.Runtime.InteropServices.DispId(83)]
        new bool ExtLineFixedLenSuppress {
            // ExtLineFixedLenSuppress is a VARIANT_BOOL, separate from the ExtLineFixedLen length.
            [System.Runtime.InteropServices.DispId(83)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // True is sent as -1 and false as 0.
            [System.Runtime.InteropServices.DispId(83)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:ExtLineFixedLen プロパティ
        /// </summary>
        /// <remarks>
        /// ID: 84
        /// </remarks>
        [System.Runtime.InteropServices.DispId(84)]
        new double ExtLineFixedLen {
            // ExtLineFixedLen is a bare double.
            [System.Runtime.InteropServices.DispId(84)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value and does not change ExtLineFixedLenSuppress.
            [System.Runtime.InteropServices.DispId(84)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// IAcadDimArcLength:SubUnitsSuffix プロパティ
        /// IAcadDimension の SubUnitsSuffix プロパティをオーバーライド。
        /// </summary>
        /// <remarks>
        /// ID: 1574
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1574)]
        new string SubUnitsSuffix {
            // With new, this member hides the base member rather than overriding it: a call
            // through an IAcadDimension reference uses that interface's own slot. The value is a
            // copied BSTR.
            [System.Runtime.InteropServices.DispId(1574)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The suffix is written through a temporary BSTR.
            [System.Runtime.InteropServices.DispId(1574)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:SubUnitsFactor プロパティ
        /// IAcadDimension の SubUnitsFactor プロパティをオーバーライド。
        /// </summary>
        /// <remarks>
        /// ID: 1575
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1575)]
        new double SubUnitsFactor {
            // SubUnitsFactor is a bare double that hides the base declaration in the same way.
            [System.Runtime.InteropServices.DispId(1575)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value, and a zero factor is not blocked in managed code.
            [System.Runtime.InteropServices.DispId(1575)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltSubUnitsSuffix プロパティ
        /// IAcadDimension の AltSubUnitsSuffix プロパティをオーバーライド。
        /// </summary>
        /// <remarks>
        /// ID: 1576
        /// 戻り値の実際の型: BSTR
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1576)]
        new string AltSubUnitsSuffix {
            // AltSubUnitsSuffix is a copied BSTR on DISPID 1576.
            [System.Runtime.InteropServices.DispId(1576)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The suffix is written through a temporary BSTR that is freed after the call.
            [System.Runtime.InteropServices.DispId(1576)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IAcadDimArcLength:AltSubUnitsFactor プロパティ
        /// IAcadDimension の AltSubUnitsFactor プロパティをオーバーライド。
        /// </summary>
        /// <remarks>
        /// ID: 1577
        /// </remarks>
        [System.Runtime.InteropServices.DispId(1577)]
        new double AltSubUnitsFactor {
            // AltSubUnitsFactor is a bare double on DISPID 1577.
            [System.Runtime.InteropServices.DispId(1577)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // It is written by value, and no managed range check applies.
            [System.Runtime.InteropServices.DispId(1577)]
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
    }
}
