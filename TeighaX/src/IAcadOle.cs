/*
 * Gives .NET code typed access to a COM object that exposes general entity operations plus a set
 * of OLE-item settings: insertion point, size, scale, aspect lock, item type, plot quality and
 * source application. The runtime binds the interface by its GUID. Casting a COM object to it
 * performs a QueryInterface, and early-bound calls then go through the native vtable slot that
 * matches each member's position in this declaration. A ComImport interface takes its vtable
 * layout only from its own declared members, so the order of all of them fixes which native slot a
 * call reaches, not only the order of the OLE ones. No member uses PreserveSig, so a failing
 * HRESULT from the COM side surfaces as a .NET exception rather than a return value.
 */
namespace TeighaX {
    /// <summary>
    /// The flags value is TypeLibTypeFlags.FDual plus FDispatchable. Callers can therefore reach
    /// the object early-bound through the vtable, or late-bound through IDispatch using the DispId
    /// on each member. Early binding depends on slot position, so moving, inserting or removing a
    /// member here shifts every later slot and routes calls to the wrong native function.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibType(4160)]
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.Guid("5A90AA1A-8525-49B7-9F44-62E6A958DE82")]
    public interface IAcadOle : IAcadEntity {
        
        /// <summary>
        /// Read-only here because only a getter is declared, so assigning Handle does not compile.
        /// The BSTR the COM side returns is converted to a managed string by the marshaler.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1024)]
        string Handle {
            // The accessor carries the same DispId as its property, a pattern all accessors in
            // this interface follow; keep the two values in step when editing one.
            [global::System.Runtime.InteropServices.DispId(1024)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Another getter-only BSTR property, so the value can be read but not changed through this
        /// interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1025)]
        string ObjectName {
            [global::System.Runtime.InteropServices.DispId(1025)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// AppName goes in as a BSTR, and the two results come back as VARIANTs through out
        /// parameters. Callers receive plain objects and must check their runtime types before
        /// casting. The out modifier guarantees both variables are assigned once the call returns,
        /// so callers need not initialise them.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1026)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetXData(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In()] string AppName, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.Out()] out object XDataType, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.Out()] out object XDataValue);
        
        /// <summary>
        /// Unlike GetXData there is no application-name argument, and both type and value go in as
        /// VARIANTs. Any managed object the marshaler can turn into a VARIANT therefore compiles,
        /// and a pair the COM object rejects is only reported at run time, as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1027)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetXData(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object XDataType, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object XDataValue);
        
        /// <summary>
        /// Takes no arguments and returns nothing; a failure reported by the COM object arrives as
        /// an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1028)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Marshaled as a 32-bit int, the same type as OwnerID below, so the two can be compared
        /// directly.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1029)]
        int ObjectID {
            [global::System.Runtime.InteropServices.DispId(1029)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Marshaled as a raw IDispatch pointer wrapped in a runtime callable wrapper and typed
        /// object. To call it early-bound, cast it to the matching interface. That cast performs a
        /// QueryInterface and throws InvalidCastException if the interface is not supported.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1030)]
        object Application {
            [global::System.Runtime.InteropServices.DispId(1030)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// TypeLibFunc value 64 is TypeLibFuncFlags.FHidden, which hides the member in type-library
        /// browsers but does not stop C# from calling it. Unlike Application and Document, the
        /// result is marshaled as a typed interface pointer, so no cast is needed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1031)]
        IAcadDatabase Database {
            [global::System.Runtime.InteropServices.DispId(1031)]
            [global::System.Runtime.InteropServices.TypeLibFunc(64)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// In a COM interface signature a bool is marshaled as VARIANT_BOOL by default, and the
        /// marshaler maps any nonzero value to true.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1032)]
        bool HasExtensionDictionary {
            [global::System.Runtime.InteropServices.DispId(1032)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returns a typed IAcadDictionary interface pointer, so the result can be used without a
        /// cast.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1033)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IAcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// Getter-only 32-bit int, with the same shape as ObjectID.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1034)]
        int OwnerID {
            [global::System.Runtime.InteropServices.DispId(1034)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Like Application, this is returned as IDispatch and typed object; cast it to a concrete
        /// interface before making early-bound calls.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1035)]
        object Document {
            [global::System.Runtime.InteropServices.DispId(1035)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// DispId 1141 stands apart from the 1024 to 1035 run and the 1280s, so the ids are set per
        /// member and not derived from position. Late-bound callers depend on these numbers,
        /// early-bound callers on declaration order. The member is also hidden through FHidden.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1141)]
        [global::System.Runtime.InteropServices.TypeLibFunc(64)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Erase();
        
        /// <summary>
        /// Both accessors marshal an IAcadAcCmColor interface pointer, so a color object obtained
        /// elsewhere can be assigned directly. The lowercase color property further down, hidden in
        /// the type library, carries an ACAD_COLOR enum value instead.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1302)]
        IAcadAcCmColor TrueColor {
            [global::System.Runtime.InteropServices.DispId(1302)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The In attribute marks the interface pointer as input-only, so nothing is marshaled
            // back into the caller's reference after the call.
            [global::System.Runtime.InteropServices.DispId(1302)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Read-write BSTR property. A null managed string crosses as a null BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1281)]
        string Layer {
            [global::System.Runtime.InteropServices.DispId(1281)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // A value the COM side refuses is reported as an exception from this setter, not
            // through a return code.
            [global::System.Runtime.InteropServices.DispId(1281)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Has the same BSTR get/set shape as Layer, with its own DispId 1282.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1282)]
        string Linetype {
            [global::System.Runtime.InteropServices.DispId(1282)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispId(1282)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ComAliasName only records the type-library alias ACAD_NOUNITS as metadata. It does not
        /// alter marshaling, so the value crosses as a plain double.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1283)]
        [global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
            [global::System.Runtime.InteropServices.DispId(1283)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [global::System.Runtime.InteropServices.DispId(1283)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// Marshaled as VARIANT_BOOL in both directions, like the other bool members here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1284)]
        bool Visible {
            [global::System.Runtime.InteropServices.DispId(1284)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(1284)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// The center point goes in as a VARIANT, and the result comes back as a VARIANT typed
        /// object, so callers must check its runtime type to reach the created items.
        /// NumberOfObjects crosses as a 32-bit int and AngleToFill as a double. This declaration
        /// checks no ranges, and values the COM side rejects surface as exceptions.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1285)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayPolar(
                        [global::System.Runtime.InteropServices.In()] int NumberOfObjects, 
                        [global::System.Runtime.InteropServices.In()] double AngleToFill, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object CenterPoint);
        
        /// <summary>
        /// The arguments come in the order rows, columns, levels, then the row, column and level
        /// distances. All three counts are ints and all three distances are doubles, so swapping
        /// two of the same kind still compiles. For example, a 2 by 3 by 1 layout passes 2, 3, 1
        /// followed by the three spacings in the same order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1286)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayRectangular(
                        [global::System.Runtime.InteropServices.In()] int NumberOfRows, 
                        [global::System.Runtime.InteropServices.In()] int NumberOfColumns, 
                        [global::System.Runtime.InteropServices.In()] int NumberOfLevels, 
                        [global::System.Runtime.InteropServices.In()] double DistBetweenRows, 
                        [global::System.Runtime.InteropServices.In()] double DistBetweenCols, 
                        [global::System.Runtime.InteropServices.In()] double DistBetweenLevels);
        
        /// <summary>
        /// A single bool input, marshaled as VARIANT_BOOL; nothing is returned.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1287)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Highlight(
                        [global::System.Runtime.InteropServices.In()] bool HighlightFlag);
        
        /// <summary>
        /// Returns the new object as IDispatch typed object; cast it to the expected interface
        /// before early-bound use.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1288)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Copy();
        
        /// <summary>
        /// Both points cross as input VARIANTs, so their shape is not checked at compile time.
        /// Nothing is returned, unlike Copy, Mirror and Mirror3D, which each return an IDispatch
        /// result.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1289)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Move(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object FromPoint, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object ToPoint);
        
        /// <summary>
        /// Takes one VARIANT base point and a double angle. The ACAD_ANGLE alias used on the
        /// Rotation property is not attached to this parameter, so in metadata it is a plain
        /// double.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1290)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object BasePoint, 
                        [global::System.Runtime.InteropServices.In()] double RotationAngle);
        
        /// <summary>
        /// Takes two VARIANT points that define the axis, plus a double angle; like Rotate it
        /// returns nothing.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1291)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate3D(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object Point1, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object Point2, 
                        [global::System.Runtime.InteropServices.In()] double RotationAngle);
        
        /// <summary>
        /// Takes two input VARIANT points and returns an IDispatch result typed object, which needs
        /// a cast before typed use.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1292)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object Point1, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object Point2);
        
        /// <summary>
        /// Same pattern as Mirror with a third VARIANT point. The third parameter is named point3
        /// in lower case, which matters to callers using C# named arguments because names are
        /// case-sensitive.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1293)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror3D(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object Point1, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object Point2, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object point3);
        
        /// <summary>
        /// Takes a VARIANT base point and a double factor and returns nothing. A factor the COM
        /// object rejects surfaces as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1294)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ScaleEntity(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object BasePoint, 
                        [global::System.Runtime.InteropServices.In()] double ScaleFactor);
        
        /// <summary>
        /// The whole matrix crosses as a single VARIANT, so the compiler does not check its
        /// dimensions or element type. The COM side must accept whatever VARIANT the marshaler
        /// builds from the managed object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1295)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TransformBy(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object TransformationMatrix);
        
        /// <summary>
        /// Takes no parameters and returns no result; errors still surface as exceptions.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1296)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Update();
        
        /// <summary>
        /// Fills two out VARIANTs, both assigned by the call. Check their runtime types before
        /// casting them to a concrete point representation.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1297)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetBoundingBox(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.Out()] out object MinPoint, 
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.Out()] out object MaxPoint);
        
        /// <summary>
        /// The other object is passed as an IDispatch pointer, so the argument must be something
        /// the marshaler can expose through IDispatch. The option is the AcExtendOption enum,
        /// passed as its underlying integer. The result returns as a VARIANT typed object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1298)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object IntersectWith(
                        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.In()] object IntersectObject, 
                        [global::System.Runtime.InteropServices.ComAliasName("TeighaX.AcExtendOption")] [global::System.Runtime.InteropServices.In()] AcExtendOption option);
        
        /// <summary>
        /// Read-write BSTR with the same shape as Layer and Linetype.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1299)]
        string PlotStyleName {
            [global::System.Runtime.InteropServices.DispId(1299)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispId(1299)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// AcLineWeight is a real enum here, not only an alias. Casting an integer that is not a
        /// defined member still compiles and is passed through unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1300)]
        [global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {
            // ACAD_LWEIGHT is alias metadata on both accessors. The value crosses as the enum's
            // underlying integer.
            [global::System.Runtime.InteropServices.DispId(1300)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [global::System.Runtime.InteropServices.DispId(1300)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        /// <summary>
        /// Getter-only typed interface pointer; with no setter declared, the collection object can
        /// be read from but not replaced through this property.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1301)]
        IAcadHyperlinks Hyperlinks {
            [global::System.Runtime.InteropServices.DispId(1301)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Read-write BSTR with the same marshaling as the other string properties.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1399)]
        string Material {
            [global::System.Runtime.InteropServices.DispId(1399)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispId(1399)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The getter is hidden through FHidden. EntityType below is hidden the same way.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1397)]
        string EntityName {
            [global::System.Runtime.InteropServices.DispId(1397)]
            [global::System.Runtime.InteropServices.TypeLibFunc(64)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Returns a raw int; no enum in this interface gives names to its values.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1398)]
        int EntityType {
            [global::System.Runtime.InteropServices.DispId(1398)]
            [global::System.Runtime.InteropServices.TypeLibFunc(64)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Both accessors are hidden through FHidden, and the value crosses as the underlying
        /// integer of the ACAD_COLOR enum. C# callers must write the lowercase name exactly,
        /// because C# member names are case-sensitive.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1280)]
        [global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            [global::System.Runtime.InteropServices.DispId(1280)]
            [global::System.Runtime.InteropServices.TypeLibFunc(64)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [global::System.Runtime.InteropServices.DispId(1280)]
            [global::System.Runtime.InteropServices.TypeLibFunc(64)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// The members from here to the end use DispIds 1 to 10 and carry the OLE-item settings.
        /// InsertionPoint crosses as a VARIANT in both directions, so the point's shape is not
        /// checked at compile time.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        object InsertionPoint {
            [global::System.Runtime.InteropServices.DispId(1)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [global::System.Runtime.InteropServices.DispId(1)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// ACAD_ANGLE is alias metadata only; the value crosses as a plain double in both
        /// directions.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation {
            [global::System.Runtime.InteropServices.DispId(2)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [global::System.Runtime.InteropServices.DispId(2)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }
        
        /// <summary>
        /// Width and Height are independent double properties in this declaration. Whether setting
        /// one adjusts the other, for example when LockAspectRatio is set, is decided by the COM
        /// object and not by anything shown here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(3)]
        double Width {
            [global::System.Runtime.InteropServices.DispId(3)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(3)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        [global::System.Runtime.InteropServices.DispId(4)]
        double Height {
            [global::System.Runtime.InteropServices.DispId(4)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(4)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ScaleWidth and ScaleHeight are separate doubles. This interface does not tie them to
        /// Width and Height, so any relation between the four values lives on the COM side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(5)]
        double ScaleWidth {
            [global::System.Runtime.InteropServices.DispId(5)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(5)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        [global::System.Runtime.InteropServices.DispId(6)]
        double ScaleHeight {
            [global::System.Runtime.InteropServices.DispId(6)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(6)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// A bool marshaled as VARIANT_BOOL in both directions; its effect on the size properties
        /// is not expressed in this declaration.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(7)]
        bool LockAspectRatio {
            [global::System.Runtime.InteropServices.DispId(7)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(7)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// The AcOleType enum crosses as its underlying integer. An int cast to it compiles even
        /// when it is not a defined member, as with Lineweight.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(8)]
        [global::System.Runtime.InteropServices.ComAliasName("TeighaX.AcOleType")]
        AcOleType OleItemType {
            [global::System.Runtime.InteropServices.DispId(8)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.ComAliasName("TeighaX.AcOleType")]
            get;
            [global::System.Runtime.InteropServices.DispId(8)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.ComAliasName("TeighaX.AcOleType")]
            set;
        }
        
        /// <summary>
        /// Same enum pattern as OleItemType, using AcOlePlotQuality, with the alias recorded only
        /// as metadata.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(9)]
        [global::System.Runtime.InteropServices.ComAliasName("TeighaX.AcOlePlotQuality")]
        AcOlePlotQuality OlePlotQuality {
            [global::System.Runtime.InteropServices.DispId(9)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.ComAliasName("TeighaX.AcOlePlotQuality")]
            get;
            [global::System.Runtime.InteropServices.DispId(9)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.ComAliasName("TeighaX.AcOlePlotQuality")]
            set;
        }
        
        /// <summary>
        /// Read-write BSTR with DispId 10, the last of the 1 to 10 run used by the OLE-item
        /// members.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(10)]
        string OleSourceApp {
            [global::System.Runtime.InteropServices.DispId(10)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter passes the string one way only. A null string reaches the COM side as a
            // null BSTR pointer, and how the object treats that is not defined in this
            // declaration.
            [global::System.Runtime.InteropServices.DispId(10)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
}
