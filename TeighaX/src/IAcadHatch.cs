/*
 * Declares the managed view of a COM hatch object so .NET code can call it through the runtime's
 * COM interop layer. Every method and accessor carries InternalCall and has no managed body. A
 * call goes through the runtime callable wrapper, which converts strings to BSTR, object to
 * VARIANT and bool to VARIANT_BOOL, invokes the native slot, and raises any failing HRESULT as an
 * exception. Members fall into three DispId bands: 1024–1141, 1280–1399, and 1–26 for the pattern,
 * loop and gradient members. Declaration order, not DispId, fixes each vtable slot. Points, arrays
 * and extended data travel as untyped object values, so their shape is checked only at call time,
 * not by the compiler.
 */
namespace TeighaX {
    /// <summary>
    /// ComImport with this Guid makes the runtime treat the interface as an existing COM interface.
    /// Casting a COM object to it issues QueryInterface for this IID, and the cast fails if the
    /// object does not expose that interface. FDual means each member is reachable both by vtable
    /// slot and through IDispatch by DispId. Calls made through this C# interface use the vtable,
    /// so both declaration order and DispId values have to match the native type library.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("173ED161-3D64-4EF5-85F4-6AACA83CD382")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IAcadHatch : IAcadEntity {
        
        /// <summary>
        /// Handle comes first, so after the seven IUnknown and IDispatch slots a dual interface
        /// begins with, its getter takes zero-based vtable slot 7, ObjectName's getter slot 8 and
        /// GetXData slot 9. Inserting a member above shifts every later slot. These members are
        /// declared here in full because, for a ComImport interface, the runtime lays out the
        /// vtable only from members the interface itself declares, not from those of IAcadEntity.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1024)]
        string Handle {
            // The accessor repeats the property's DispId and carries its own marshaling. The
            // string comes back as a BSTR that the runtime copies into a managed string and frees,
            // so the caller owns no native memory.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1024)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Read-only: with only a getter, assigning ObjectName does not compile. Each read crosses
        /// into native code and converts a fresh BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1025)]
        string ObjectName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1025)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The AppName string selects what is read, and the result comes back as two VARIANT out
        /// values filled as a pair, XDataType and XDataValue. Both arrive typed only as object, so
        /// the caller must inspect or cast them. On a failing HRESULT the exception is raised
        /// before either out value can be used.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1026)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetXData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataType, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Takes the same two-VARIANT pair that GetXData hands out, so the signatures line up. Both
        /// arguments are In-only, so they are not marshaled back to the caller after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1027)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetXData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataType, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so the only failure signal is the exception
        /// raised from a failing HRESULT. The managed wrapper object itself stays alive after the
        /// call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1028)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// A plain 32-bit int with no marshaling attribute, so it crosses unchanged as the native
        /// 32-bit value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1029)]
        int ObjectID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1029)]
            get;
        }

        /// <summary>
        /// Declared as object and marshaled as IDispatch, so the result is a late-bound COM object.
        /// To use it through a typed interface the caller casts it, which triggers a QueryInterface
        /// that can fail.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1030)]
        object Application {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1030)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Unlike Application and Document, this getter is typed as IAcadDatabase and marshaled as
        /// an interface pointer, so the runtime wraps it directly. TypeLibFunc(64) is the FHidden
        /// flag, which only hides the member from type-library browsers and does not change how the
        /// call works.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1031)]
        IAcadDatabase Database {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1031)]
            [System.Runtime.InteropServices.TypeLibFunc(64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// A bool in a COM interface marshals by default as a 2-byte VARIANT_BOOL, where true is
        /// -1. That is why neither this member nor the other bool members need a MarshalAs.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1032)]
        bool HasExtensionDictionary {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1032)]
            get;
        }

        /// <summary>
        /// Returns the dictionary as a typed interface rather than IDispatch.
        /// HasExtensionDictionary lets a caller test for a dictionary before calling this.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1033)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IAcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// Same 32-bit integer shape as ObjectID.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1034)]
        int OwnerID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1034)]
            get;
        }

        /// <summary>
        /// Same late-bound IDispatch shape as Application: cast it to a typed interface before use.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1035)]
        object Document {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1035)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Erase sits out of numeric sequence at DispId 1141 and is hidden with FHidden. Its place
        /// between Document and TrueColor still fixes its vtable slot, so moving it next to Delete
        /// would shift every later member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1141)]
        [System.Runtime.InteropServices.TypeLibFunc(64)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Erase();
        
        /// <summary>
        /// TrueColor opens the next band but carries DispId 1302, the highest of 1280–1302, while
        /// color with 1280 comes last. Declaration order follows the native vtable, not the
        /// DispIds, so this block must not be sorted.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1302)]
        IAcadAcCmColor TrueColor {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1302)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter is its own vtable slot and is marshaled In as an interface pointer. In
            // means the argument is not marshaled back to the caller after the call.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1302)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Read/write string marshaled as BSTR both ways; for the setter the runtime allocates the
        /// In BSTR and frees it around the call. Linetype, PlotStyleName, Material and GradientName
        /// follow the same pattern.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1281)]
        string Layer {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1281)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1281)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Same BSTR get/set shape as Layer; the managed side passes the text through with no check
        /// of its own.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1282)]
        string Linetype {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1282)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1282)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ComAliasName only records the type-library alias ACAD_NOUNITS and does not alter
        /// marshaling, so the value travels as a plain 8-byte double. The same holds for every
        /// ComAliasName here, including those on enum-typed members.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1283)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1283)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1283)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Uses the same VARIANT_BOOL marshaling as HasExtensionDictionary, in both the getter and
        /// the In setter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1284)]
        bool Visible {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1284)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1284)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// NumberOfObjects and AngleToFill cross as an int and a double, while CenterPoint and the
        /// result are VARIANTs typed only as object. The caller must inspect the result to learn
        /// what the server placed in it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1285)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayPolar([System.Runtime.InteropServices.In()] int NumberOfObjects, [System.Runtime.InteropServices.In()] double AngleToFill, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// All six arguments are positional scalars, three int counts then three double distances.
        /// A call such as ArrayRectangular(2, 3, 1, ...) sends 2, 3 and 1 in that order, and
        /// swapping rows and columns still compiles. The result is a VARIANT, as with ArrayPolar.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1286)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayRectangular([System.Runtime.InteropServices.In()] int NumberOfRows, [System.Runtime.InteropServices.In()] int NumberOfColumns, [System.Runtime.InteropServices.In()] int NumberOfLevels, [System.Runtime.InteropServices.In()] double DistBetweenRows, [System.Runtime.InteropServices.In()] double DistBetweenCols, [System.Runtime.InteropServices.In()] double DistBetweenLevels);
        
        /// <summary>
        /// HighlightFlag crosses as an In VARIANT_BOOL, and the method returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1287)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Highlight([System.Runtime.InteropServices.In()] bool HighlightFlag);
        
        /// <summary>
        /// Returns a late-bound IDispatch object, the same shape as Mirror and Mirror3D. A caller
        /// wanting IAcadHatch members on the result casts it, which issues QueryInterface for this
        /// interface's IID.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1288)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Copy();
        
        /// <summary>
        /// Both points are In VARIANTs typed as object; neither is written back, and swapping them
        /// still compiles.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1289)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Move([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object FromPoint, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ToPoint);
        
        /// <summary>
        /// BasePoint is a VARIANT while RotationAngle is a plain double, so only the point's shape
        /// goes unchecked by the compiler.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1290)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [System.Runtime.InteropServices.In()] double RotationAngle);
        
        /// <summary>
        /// Point1 and Point2 are VARIANT points passed in order ahead of the double angle; swapping
        /// the two points still compiles.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1291)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate3D([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [System.Runtime.InteropServices.In()] double RotationAngle);
        
        /// <summary>
        /// Unlike Move and Rotate, this returns an IDispatch object rather than void, so the caller
        /// receives a late-bound result.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1292)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2);
        
        /// <summary>
        /// Same as Mirror with a third VARIANT point. The last parameter is spelled point3 in lower
        /// case, which matters to C# callers using named arguments because those are
        /// case-sensitive.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1293)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror3D([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// ScaleFactor is a plain double and BasePoint a VARIANT, the same pairing as Rotate.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1294)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ScaleEntity([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [System.Runtime.InteropServices.In()] double ScaleFactor);
        
        /// <summary>
        /// The whole matrix travels as one VARIANT, so its dimensions and element type are checked
        /// only by the runtime conversion and the server at call time.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1295)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TransformBy([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object TransformationMatrix);
        
        /// <summary>
        /// Takes no arguments and returns nothing; its only observable failure is an exception from
        /// a failing HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1296)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Update();
        
        /// <summary>
        /// Both corners come back as VARIANT out parameters. Whatever the caller's variables held
        /// beforehand is not sent, and on a failing HRESULT the exception is raised before they can
        /// be used.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1297)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetBoundingBox([System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object MinPoint, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// IntersectObject is marshaled as IDispatch, so any COM object compiles as an argument,
        /// and option crosses as the enum's underlying integer. The result is a VARIANT the caller
        /// must inspect.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1298)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object IntersectWith([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IntersectObject, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        
        /// <summary>
        /// Read/write BSTR in the Layer pattern.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1299)]
        string PlotStyleName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1299)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1299)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The enum crosses as its underlying integer. Casting an arbitrary int to AcLineWeight
        /// compiles, so the managed side sends values outside the enum without checking them.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1300)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1300)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1300)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// Read-only, so the collection is obtained here and cannot be replaced by assigning this
        /// property.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1301)]
        IAcadHyperlinks Hyperlinks {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1301)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Material has DispId 1399 yet precedes EntityName (1397) and EntityType (1398). As with
        /// TrueColor, the vtable order comes from declaration order.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1399)]
        string Material {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1399)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1399)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Hidden with FHidden and read-only; the string comes back as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1397)]
        string EntityName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(64)]
            [System.Runtime.InteropServices.DispId(1397)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Hidden like EntityName, and a raw int with no enum type attached, so the caller receives
        /// a bare number.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1398)]
        int EntityType {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(64)]
            [System.Runtime.InteropServices.DispId(1398)]
            get;
        }

        /// <summary>
        /// Lower-case in C#, hidden on both accessors, and typed as the ACAD_COLOR enum. It is the
        /// last member of the 1280–1399 band, and Normal after it starts the DispIds at 1.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1280)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(64)]
            [System.Runtime.InteropServices.DispId(1280)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1280)]
            [System.Runtime.InteropServices.TypeLibFunc(64)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// First member of the band starting at DispId 1. Its get and set both move a VARIANT typed
        /// as object, so a value read can be assigned back unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        object Normal {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Read-only count with no setter. Loop contents are exchanged as ObjectArray VARIANTs
        /// through AppendOuterLoop, AppendInnerLoop, InsertLoopAt and GetLoopAt.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        int NumberOfLoops {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            get;
        }

        /// <summary>
        /// PatternType and PatternName have getters only; SetPattern takes both values in one call.
        /// The getter returns the enum, which crosses as its underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.AcPatternType")]
        AcPatternType PatternType {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(3)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcPatternType")]
            get;
        }

        /// <summary>
        /// Read-only BSTR, paired with PatternType as the two arguments of SetPattern.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        string PatternName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(4)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }


        /// <summary>
        /// The ACAD_ANGLE alias is metadata only; the angle is a plain double, and nothing on the
        /// managed side fixes its unit.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
        double PatternAngle {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(5)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(5)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }

        /// <summary>
        /// Same plain double shape as LinetypeScale, with the ACAD_NOUNITS alias.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
        double PatternScale {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(6)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(6)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Carries no alias attribute but marshals exactly like the aliased doubles: a plain double
        /// in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        double PatternSpace {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(7)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(7)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Enum-typed like Lineweight; the value crosses as its underlying integer, unchecked on
        /// the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.AcISOPenWidth")]
        AcISOPenWidth ISOPenWidth {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(8)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcISOPenWidth")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(8)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcISOPenWidth")]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL get/set like Visible.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        bool PatternDouble {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(9)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(9)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Plain double get/set with no alias.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        double Elevation {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(10)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(10)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL get/set.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        bool AssociativeHatch {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(11)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(11)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Enum get/set marshaled as an integer, the same as ISOPenWidth.
        /// </summary>
        [System.Runtime.InteropServices.DispId(12)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.AcHatchStyle")]
        AcHatchStyle HatchStyle {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(12)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcHatchStyle")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(12)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcHatchStyle")]
            set;
        }
        
        /// <summary>
        /// PatternType here is an int, not AcPatternType, so an enum value must be cast. For
        /// example, SetPattern((int)hatch.PatternType, hatch.PatternName) sends the current pair
        /// back as it was read. PatternName is an In BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(13)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetPattern([System.Runtime.InteropServices.In()] int PatternType, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PatternName);
        
        /// <summary>
        /// ObjectArray is a single In VARIANT typed as object; its element types and count are
        /// checked only when the runtime converts it and the server reads it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AppendOuterLoop([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ObjectArray);
        
        /// <summary>
        /// Same single-VARIANT signature as AppendOuterLoop; the two differ only in the slot and
        /// DispId called, so picking the wrong one still compiles.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AppendInnerLoop([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ObjectArray);

        /// <summary>
        /// Index is an int and LoopType an enum crossing as its integer, both ahead of the VARIANT
        /// ObjectArray. The arguments are positional and, unlike AppendOuterLoop, the array comes
        /// last.
        /// </summary>
        [System.Runtime.InteropServices.DispId(16)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InsertLoopAt([System.Runtime.InteropServices.In()] int Index, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("TeighaX.AcLoopType")] AcLoopType LoopType, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ObjectArray);
        
        /// <summary>
        /// Returns the loop through an out VARIANT rather than a return value. Index is a plain int
        /// with no managed range check, so a bad index is reported only as an exception from the
        /// server's HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(17)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetLoopAt([System.Runtime.InteropServices.In()] int Index, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object ObjectArray);
        
        /// <summary>
        /// Takes no arguments and returns nothing; any failure shows up only as an exception from
        /// its HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(18)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Evaluate();
        
        /// <summary>
        /// Same shape as TrueColor: an interface getter and an In interface setter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(19)]
        IAcadAcCmColor GradientColor1 {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(19)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(19)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Same shape as GradientColor1 under the next DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispId(20)]
        IAcadAcCmColor GradientColor2 {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(20)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(20)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Plain double with the ACAD_ANGLE alias, as with PatternAngle.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
        double GradientAngle {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(21)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(21)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL get/set.
        /// </summary>
        [System.Runtime.InteropServices.DispId(22)]
        bool GradientCentered {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(22)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(22)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Read/write BSTR, unlike PatternName, which has no setter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(23)]
        string GradientName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(23)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(23)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Enum get/set crossing as its underlying integer; the ComAliasName on the property and
        /// its accessors serves type-library tools only.
        /// </summary>
        [System.Runtime.InteropServices.DispId(24)]
        [System.Runtime.InteropServices.ComAliasName("TeighaX.AcHatchObjectType")]
        AcHatchObjectType HatchObjectType {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(24)]
            [return: System.Runtime.InteropServices.ComAliasName("TeighaX.AcHatchObjectType")]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(24)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasName("TeighaX.AcHatchObjectType")]
            set;
        }

        /// <summary>
        /// Read-only double: it has no setter, so it can be read but not assigned.
        /// </summary>
        [System.Runtime.InteropServices.DispId(25)]
        double Area {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(25)]
            get;
        }

        /// <summary>
        /// Origin is last in the vtable and, like Normal, is a VARIANT get/set. A new member
        /// appended after it would take the next slot without shifting any existing one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(26)]
        object Origin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(26)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(26)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
    }
}
