/*
 * Declares a COM-imported dual interface through which managed code reads and changes one drawing
 * object held by an external COM server. None of its members has a managed body, so every call
 * goes through the runtime callable wrapper to a vtable slot on the server object and asks the
 * server again; no managed state is kept between calls. On the way, strings cross as BSTRs, bools
 * as VARIANT_BOOLs, enums as integers, points and arrays inside VARIANTs, and related objects as
 * interface or IDispatch pointers. No member uses PreserveSig, so a failing HRESULT from the
 * server surfaces as a managed exception instead of a return code.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


namespace TeighaX
{
    /// <summary>
    /// Member order here sets the vtable slot order of this dual interface, so inserting, removing
    /// or reordering any member moves every later slot. Callers then bind early to the wrong
    /// method. The Guid must stay identical to the interface identifier the COM server registers,
    /// or the cast from the server object fails with E_NOINTERFACE.
    /// </summary>
    [Guid("0F29A519-B989-4E81-B41F-3346F3BE65CE")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAcadDimRadial : IAcadDimension
    {
        /// <summary>
        /// Every DispId in this file must equal the dispatch identifier in the type library.
        /// Late-bound callers invoke by that number, so a changed DispId silently reaches a
        /// different property.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            // InternalCall with MethodCodeType.Runtime means there is no managed body. The runtime
            // routes each call through the COM vtable, which is why no member here can carry an
            // implementation.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The runtime builds a ComImport interface's vtable only from the members it declares
        /// itself, placed after the three IUnknown and four IDispatch slots. The interface named
        /// after the colon adds no slots here, which is why the full member set the server exposes,
        /// in the server's order, is declared on this interface. Counting from zero, Handle's
        /// getter holds slot 7 and this getter holds slot 8.
        /// </summary>
        [DispId(1025)]
        string ObjectName
        {
            // The marshaler copies the returned BSTR into a new managed string and frees the
            // server's BSTR, so the caller holds no unmanaged memory afterwards. A null BSTR comes
            // back as null, not as an empty string.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// XDataType and XDataValue come back as VARIANTs, normally two parallel arrays of equal
        /// length. AppName picks which registered application's data is returned. An application
        /// with no data gives empty VARIANTs rather than an exception in managed code, so callers
        /// should check for null before casting to arrays.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// The two VARIANTs are expected to be parallel arrays, one type code per value. A
        /// mismatched length or element type is rejected by the server as a COMException, not
        /// caught in managed code.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

        /// <summary>
        /// Worked slot count: 0 to 6 are IUnknown and IDispatch, then Handle get 7, ObjectName get
        /// 8, GetXData 9, SetXData 10, so Delete is slot 11. Adding a declaration above this line
        /// would make an early-bound Delete call land on whatever the server keeps at the new
        /// index.
        /// </summary>
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Delete();

        /// <summary>
        /// An int on a COM interface is a 4-byte LONG, so this identifier has the same width in
        /// 32-bit and 64-bit processes.
        /// </summary>
        [DispId(1029)]
        int ObjectID
        {
            // No MarshalAs is needed because an int is blittable. The server writes it into the
            // hidden [out, retval] parameter, and the runtime hands that value back as the
            // getter's result.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1029)]
            get;
        }

        /// <summary>
        /// Typed as object, the result offers no members at compile time. A caller either casts it
        /// to an imported interface, which makes the runtime call QueryInterface and throw
        /// InvalidCastException if the server refuses, or uses dynamic binding through IDispatch.
        /// </summary>
        [DispId(1030)]
        object Application
        {
            // The server returns an IDispatch pointer, which the runtime wraps in a runtime
            // callable wrapper. If the same COM identity was wrapped before, the existing wrapper
            // is reused rather than a second one made.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// TypeLibFunc(64) is the FHidden flag, so tools that browse the type library hide this
        /// member. It stays callable, and it keeps its vtable slot.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database
        {
            // UnmanagedType.Interface marshals the pointer as the declared IAcadDatabase
            // interface, so the result can be used without a cast. A null pointer from the server
            // arrives as null.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [TypeLibFunc(64)]
            [DispId(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// On a COM interface a bool defaults to VARIANT_BOOL, a 16-bit value where true is -1 and
        /// false is 0, rather than the 4-byte Win32 BOOL.
        /// </summary>
        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1032)]
            get;
        }

        /// <summary>
        /// The dictionary arrives as an IAcadDictionary pointer inside a wrapper that holds a COM
        /// reference. That reference stays alive until the garbage collector finalizes the wrapper
        /// or Marshal.ReleaseComObject is called on it.
        /// </summary>
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        /// <summary>
        /// Marshaled exactly like ObjectID, as a 4-byte integer with no conversion.
        /// </summary>
        [DispId(1034)]
        int OwnerID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1034)]
            get;
        }

        /// <summary>
        /// Like Application, the result is untyped. Holding the returned object keeps the server
        /// object referenced through its wrapper for as long as the managed reference lives.
        /// </summary>
        [DispId(1035)]
        object Document
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Erase is hidden in the type library (FHidden) but keeps its slot. It must remain
        /// declared here even if nothing in managed code calls it.
        /// </summary>
        [TypeLibFunc(64)]
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Erase();

        /// <summary>
        /// The color object is passed as a COM interface pointer in both directions. Changes to the
        /// returned object reach the entity only after it is assigned back through the setter.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor
        {
            // Each read returns a wrapper for the interface pointer the server supplies. Two reads
            // give the same managed object only when the server hands back the same COM identity
            // both times.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1302)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The setter has its own slot directly after the getter but shares DispId 1302.
            // IDispatch tells the two apart by the invoke-kind flag of the call, not by the
            // number.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1302)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }

        /// <summary>
        /// A read-write string property uses two consecutive slots, getter then setter, both under
        /// DispId 1281. Deleting only the setter would still let the getter compile, but every slot
        /// after it would move down by one.
        /// </summary>
        [DispId(1281)]
        string Layer
        {
            // Every read is one call across the COM boundary plus one string copy, so reading in a
            // tight loop repeats that cost each time.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // For the call, the marshaler allocates a BSTR copy of the managed string and frees it
            // afterwards, so the server never sees managed memory. A null string is passed as a
            // null BSTR.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1281)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Marshaled exactly like Layer; only the DispId and slot differ. Copying a property block
        /// without changing both DispIds would leave two properties answering to one dispatch
        /// number.
        /// </summary>
        [DispId(1282)]
        string Linetype
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1282)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ComAliasName only records the type-library alias for tools. The value still travels as a
        /// plain double, so the alias adds no range check.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        [DispId(1283)]
        double LinetypeScale
        {
            // The return alias only mirrors the type library. The runtime returns the raw double
            // from the retval slot.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            // A double is passed by value as an 8-byte IEEE value with no check in the marshaler,
            // so zero, negative numbers, NaN and infinity all reach the server exactly as given.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1283)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Crosses as VARIANT_BOOL. Declaring it as int here would no longer match the server's
        /// parameter type for this slot.
        /// </summary>
        [DispId(1284)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1284)]
            get;
            // Assigning false sends 0 and true sends -1 (VARIANT_TRUE), the two values the
            // VARIANT_BOOL convention defines.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1284)]
            [param: In]
            set;
        }

        /// <summary>
        /// CenterPoint is a VARIANT holding a double array of three coordinates. The result is a
        /// VARIANT array of the new objects, one fewer than NumberOfObjects because the original
        /// counts as one. For example, 6 objects over 2π radians returns 5 copies spaced 60 degrees
        /// apart.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

        /// <summary>
        /// The result is a VARIANT array of NumberOfRows × NumberOfColumns × NumberOfLevels − 1 new
        /// objects, because the original fills one cell. For example, 2 × 3 × 1 yields 5 copies.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        /// <summary>
        /// HighlightFlag crosses as VARIANT_BOOL like the bool properties. With no result, a
        /// failure shows only as an exception raised from the HRESULT.
        /// </summary>
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Highlight([In] bool HighlightFlag);

        /// <summary>
        /// The returned copy is an IDispatch and has to be cast to IAcadDimRadial to reach the
        /// members of this interface.
        /// </summary>
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        object Copy();

        /// <summary>
        /// Both points are VARIANTs holding three-element double arrays. Only their difference
        /// matters, so moving from (1,1,0) to (4,5,0) translates the entity by (3,4,0).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1289)]
        void Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);

        /// <summary>
        /// RotationAngle is in radians, about BasePoint within the entity's plane.
        /// </summary>
        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

        /// <summary>
        /// Point1 and Point2 define the rotation axis and must not coincide. The angle is in
        /// radians.
        /// </summary>
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

        /// <summary>
        /// Mirror leaves the source in place and returns the mirrored new object as an IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);

        /// <summary>
        /// The three points define the mirror plane and must not be collinear. The mirrored object
        /// is returned, and the source stays.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);

        /// <summary>
        /// ScaleFactor multiplies distances from BasePoint, so 2.0 doubles the geometry and a
        /// factor of zero or less is not a valid scale.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1294)]
        void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

        /// <summary>
        /// TransformationMatrix is a VARIANT holding a 4×4 double array. A non-uniform or shearing
        /// matrix may be refused by the server for this entity type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1295)]
        void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

        /// <summary>
        /// Update asks the host to regenerate this entity's display after property changes. It does
        /// not save the database.
        /// </summary>
        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Update();

        /// <summary>
        /// Both outputs are VARIANTs holding three-element double arrays in world coordinates, with
        /// MinPoint ≤ MaxPoint component-wise.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// IntersectObject must be a drawing entity passed as IDispatch. The result is a VARIANT
        /// flat double array of x,y,z triples, so its length is three times the number of
        /// intersections and may be empty.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [ComAliasName("TeighaX.AcExtendOption")][In] AcExtendOption option);

        /// <summary>
        /// Same BSTR marshaling as Layer. Its setter lists [In] and MarshalAs in the opposite
        /// order, which changes nothing because attribute order is not significant.
        /// </summary>
        [DispId(1299)]
        string PlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1299)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }

        /// <summary>
        /// An enum crosses the boundary as its underlying integer, and the runtime does not check
        /// that the value is a defined member. A cast such as (AcLineWeight)12345 therefore reaches
        /// the server unchanged.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(1300)]
        AcLineWeight Lineweight
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            // Whether an undefined value is accepted rests with the server; a refusal comes back
            // as an exception from the failed HRESULT.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1300)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// Only a getter is declared, so assigning Hyperlinks does not compile, and there is no
        /// setter slot to account for in the layout.
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1301)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Material, EntityName and EntityType carry DispIds 1399, 1397 and 1398, out of numeric
        /// order. Dispatch numbers need not rise with slot order; each only has to equal the number
        /// the type library gives that member.
        /// </summary>
        [DispId(1399)]
        string Material
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1399)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Getter only, so EntityType's getter takes the slot directly after this one.
        /// </summary>
        [DispId(1397)]
        string EntityName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1397)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The value is returned as a plain int with no enum type attached, so this interface gives
        /// the number no named meaning.
        /// </summary>
        [DispId(1398)]
        int EntityType
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1398)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// This legacy index-colour property is hidden (FHidden) in favour of TrueColor, yet its
        /// slot must stay.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_COLOR")]
        [DispId(1280)]
        ACAD_COLOR color
        {
            // The managed name is lowercase, but early-bound calls go by slot and never send the
            // name to the server. Renaming it changes managed callers only.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1280)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            get;
            // ACAD_COLOR crosses as its underlying integer like the other enums here, under the
            // same DispId 1280 as the getter.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1280)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            [TypeLibFunc(64)]
            set;
        }

        /// <summary>
        /// Normal is a VARIANT holding a three-element double array, the unit vector of the
        /// dimension's plane.
        /// </summary>
        [DispId(1537)]
        object Normal
        {
            // The marshaler turns the returned VARIANT into a managed object and then clears the
            // VARIANT. A SAFEARRAY of doubles arrives as a managed array that callers cast to
            // double[] before indexing. An empty VARIANT arrives as null.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1537)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // Assigning a double[] of length 3 sends a VARIANT holding a one-dimensional SAFEARRAY
            // of doubles. An object[] would instead send a SAFEARRAY of VARIANTs, which is a
            // different element type.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1537)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// ACAD_ANGLE values are radians.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        [DispId(1538)]
        double Rotation
        {
            // The double comes back exactly as the server stored it; the marshaler converts no
            // units.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1538)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            // To set 90 degrees, pass 90 * Math.PI / 180, about 1.5708. Passing 90 would be taken
            // as 90 radians.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1538)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }

        /// <summary>
        /// TextPosition is a VARIANT holding a three-element double array in world coordinates.
        /// </summary>
        [DispId(1539)]
        object TextPosition
        {
            // Each read returns a new managed array copied out of the server's SAFEARRAY. Changing
            // its elements does not move anything until the array is assigned back through the
            // setter.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1539)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // Pass a double[3], for example { 10.0, 5.0, 0.0 }, so that it marshals as a SAFEARRAY
            // of doubles as with Normal.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1539)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Radians as with Rotation: 45 degrees is Math.PI / 4, about 0.7854.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        [DispId(1540)]
        double TextRotation
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1540)]
            [return: ComAliasName("TeighaX.ACAD_ANGLE")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1540)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_ANGLE")]
            set;
        }

        /// <summary>
        /// An empty string restores the measured value as the displayed text. Any other string
        /// replaces it.
        /// </summary>
        [DispId(1541)]
        string TextOverride
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1541)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Assigning "" sends an empty BSTR and null sends a null BSTR. By COM convention the
            // two mean the same, though how they are treated is up to the server.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1541)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The name must already exist among the database's dimension styles. An unknown name is
        /// rejected by the server.
        /// </summary>
        [DispId(1542)]
        string StyleName
        {
            // Returns the current name as a copied managed string. It is not a reference to a
            // style object, so later renames are not reflected in a string already read.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1542)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // A rejected name surfaces as an exception mapped from the HRESULT, for example
            // COMException or ArgumentException for E_INVALIDARG. Guard the assignment itself if
            // the name may not exist.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1542)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Same ACAD_COLOR integer marshaling as color, but under DispId 1546 with its own slots,
        /// and its accessors carry no FHidden flag.
        /// </summary>
        [DispId(1546)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextColor
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1546)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1546)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// Only the first character is used as the separator.
        /// </summary>
        [DispId(1548)]
        string DecimalSeparator
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1548)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The marshaler sends the whole string as one BSTR; for example, ",." crosses as two
            // characters, and nothing in the managed call shortens it.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1548)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// No range check on the managed side, so a negative gap is sent as given and only the
        /// server can reject it.
        /// </summary>
        [DispId(1549)]
        double TextGap
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1549)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1549)]
            [param: In]
            set;
        }

        /// <summary>
        /// Plain BSTR in both directions; the text is not combined with TextSuffix on the managed
        /// side.
        /// </summary>
        [DispId(1551)]
        string TextPrefix
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1551)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1551)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Same marshaling as TextPrefix, under DispId 1552.
        /// </summary>
        [DispId(1552)]
        string TextSuffix
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1552)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1552)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Overall dimension scale, applied to sizes such as TextHeight and ArrowheadSize rather
        /// than to the measured value.
        /// </summary>
        [DispId(1553)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor
        {
            // Shares its name with ScaleEntity's ScaleFactor parameter, but the two are unrelated
            // at call level: this is property DispId 1553, the other an argument of method DispId
            // 1294.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1553)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1553)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Integer-encoded enum. Get and put share DispId 1554 and occupy two consecutive slots.
        /// </summary>
        [ComAliasName("TeighaX.AcDimVerticalJustification")]
        [DispId(1554)]
        AcDimVerticalJustification VerticalTextPosition
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1554)]
            [return: ComAliasName("TeighaX.AcDimVerticalJustification")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1554)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimVerticalJustification")]
            set;
        }

        /// <summary>
        /// AcDimPrecision is also the type of PrimaryUnitsPrecision, AltUnitsPrecision and
        /// AltTolerancePrecision, so all four cross with the same integer encoding.
        /// </summary>
        [DispId(1555)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision TolerancePrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1555)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1555)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }

        /// <summary>
        /// A plain double with only a type-library alias, like ScaleFactor above it.
        /// </summary>
        [DispId(1556)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ToleranceHeightScale
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1556)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1556)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// The lower and upper limits are shown only when ToleranceDisplay selects a tolerance
        /// method that uses them.
        /// </summary>
        [DispId(1557)]
        double ToleranceLowerLimit
        {
            // Returned as a raw double. Reading the limit does not depend on ToleranceDisplay;
            // only its display does.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1557)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1557)]
            [param: In]
            set;
        }

        /// <summary>
        /// Integer-encoded enum under DispId 1558.
        /// </summary>
        [ComAliasName("TeighaX.AcDimTextMovement")]
        [DispId(1558)]
        AcDimTextMovement TextMovement
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1558)]
            [return: ComAliasName("TeighaX.AcDimTextMovement")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1558)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimTextMovement")]
            set;
        }

        /// <summary>
        /// Integer-encoded enum. Its value decides which of the tolerance properties above and
        /// below are used for display.
        /// </summary>
        [ComAliasName("TeighaX.AcDimToleranceMethod")]
        [DispId(1559)]
        AcDimToleranceMethod ToleranceDisplay
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1559)]
            [return: ComAliasName("TeighaX.AcDimToleranceMethod")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1559)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimToleranceMethod")]
            set;
        }

        /// <summary>
        /// Integer-encoded enum under DispId 1560.
        /// </summary>
        [DispId(1560)]
        [ComAliasName("TeighaX.AcDimToleranceJustify")]
        AcDimToleranceJustify ToleranceJustification
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1560)]
            [return: ComAliasName("TeighaX.AcDimToleranceJustify")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1560)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimToleranceJustify")]
            set;
        }

        /// <summary>
        /// Declared after ToleranceJustification rather than next to ToleranceLowerLimit because
        /// slot order follows the server's layout, not grouping by meaning. Moving it up would
        /// shift every slot in between.
        /// </summary>
        [DispId(1561)]
        double ToleranceUpperLimit
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1561)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1561)]
            [param: In]
            set;
        }

        /// <summary>
        /// The name must exist in the database's text style table.
        /// </summary>
        [DispId(1562)]
        string TextStyle
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1562)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // An unknown style name is refused by the server and arrives as an exception from the
            // setter, not as a silently ignored value.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1562)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The DispIds skip 1564 here, and later 1567 and 1568. Gaps in dispatch numbers are
        /// allowed and do not affect slots, which depend only on declaration order.
        /// </summary>
        [DispId(1563)]
        double TextHeight
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1563)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1563)]
            [param: In]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL in both directions, like the other flags.
        /// </summary>
        [DispId(1565)]
        bool SuppressLeadingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1565)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1565)]
            [param: In]
            set;
        }

        /// <summary>
        /// Paired with SuppressLeadingZeros in the next two slots; the two flags are independent
        /// properties.
        /// </summary>
        [DispId(1566)]
        bool SuppressTrailingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1566)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1566)]
            [param: In]
            set;
        }

        /// <summary>
        /// The tolerance flags use DispIds 1569 and 1570 against 1565 and 1566 for the primary
        /// ones, yet their slots follow directly after them.
        /// </summary>
        [DispId(1569)]
        bool ToleranceSuppressLeadingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1569)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1569)]
            [param: In]
            set;
        }

        [DispId(1570)]
        bool ToleranceSuppressTrailingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1570)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1570)]
            [param: In]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL property under DispId 1571, read and written independently of
        /// TextFillColor.
        /// </summary>
        [DispId(1571)]
        bool TextFill
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1571)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1571)]
            [param: In]
            set;
        }

        /// <summary>
        /// Same ACAD_COLOR integer marshaling as TextColor, under DispId 1572.
        /// </summary>
        [DispId(1572)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextFillColor
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1572)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1572)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// LeaderLength has only a setter, so there is no getter slot. Adding a get here would add
        /// a vtable entry the server does not have and would shift every later slot.
        /// </summary>
        [DispId(42)]
        double LeaderLength
        {
            // Assignment is the only operation this property allows; reading it from C# fails at
            // compile time. DispId 42 belongs to the low-numbered range used by most of the
            // members that follow.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(42)]
            [param: In]
            set;
        }

        /// <summary>
        /// All Alt* members below take effect only while AltUnits is true.
        /// </summary>
        [DispId(3)]
        bool AltUnits
        {
            // From here most DispIds drop to small numbers starting at 3, while the vtable slots
            // keep counting upward from the members above.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            [param: In]
            set;
        }

        /// <summary>
        /// Integer-encoded AcDimPrecision, the same type as TolerancePrecision.
        /// </summary>
        [DispId(4)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision AltUnitsPrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(4)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(4)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }

        /// <summary>
        /// The measurement is multiplied by this factor for the alternate text. For example, 25.4
        /// turns 2 inches into 50.8.
        /// </summary>
        [DispId(5)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double AltUnitsScale
        {
            // The reverse factor, 1 / 25.4, about 0.03937, turns 50.8 back into 2.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Zero means no rounding. Otherwise the value snaps to the nearest multiple, so 0.25 turns
        /// 1.13 into 1.25.
        /// </summary>
        [DispId(6)]
        double AltRoundDistance
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            get;
            // Worked case with 0.25: 1.10 lies 0.10 above 1.00 and 0.15 below 1.25, so it is shown
            // as 1.00.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            [param: In]
            set;
        }

        /// <summary>
        /// Integer-encoded AcDimPrecision under DispId 7; DispId 8 is skipped without effect on
        /// slots.
        /// </summary>
        [DispId(7)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision AltTolerancePrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(7)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(7)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }

        /// <summary>
        /// Typed AcDimUnits, while UnitsFormat below is AcDimLUnits. These are different enum
        /// types, so assigning one to the other needs an explicit cast, and the cast copies only
        /// the number.
        /// </summary>
        [DispId(9)]
        [ComAliasName("TeighaX.AcDimUnits")]
        AcDimUnits AltUnitsFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(9)]
            [return: ComAliasName("TeighaX.AcDimUnits")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(9)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimUnits")]
            set;
        }

        /// <summary>
        /// Plain BSTR under DispId 11; DispId 10 is skipped.
        /// </summary>
        [DispId(11)]
        string AltTextPrefix
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(11)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Plain BSTR under DispId 12, the partner of AltTextPrefix.
        /// </summary>
        [DispId(12)]
        string AltTextSuffix
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(12)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// DispIds 43 and 44 appear here, after 12 and before 13, which shows again that slot order
        /// and dispatch numbers are independent.
        /// </summary>
        [DispId(43)]
        [ComAliasName("TeighaX.AcDimCenterType")]
        AcDimCenterType CenterType
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(43)]
            [return: ComAliasName("TeighaX.AcDimCenterType")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(43)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimCenterType")]
            set;
        }

        /// <summary>
        /// Raw double with no range check in the marshaler.
        /// </summary>
        [DispId(44)]
        double CenterMarkSize
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(44)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(44)]
            [param: In]
            set;
        }

        /// <summary>
        /// ACAD_COLOR integer encoding, the same as TextColor and TextFillColor, under DispId 13.
        /// </summary>
        [DispId(13)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR DimensionLineColor
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(13)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(13)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// Integer-encoded AcDimPrecision under DispId 15.
        /// </summary>
        [DispId(15)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision PrimaryUnitsPrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(15)]
            [return: ComAliasName("TeighaX.AcDimPrecision")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(15)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimPrecision")]
            set;
        }

        /// <summary>
        /// FractionFormat (DispId 19) is declared before Fit (DispId 18), so its accessors take the
        /// earlier slots despite the higher number.
        /// </summary>
        [DispId(19)]
        [ComAliasName("TeighaX.AcDimFractionType")]
        AcDimFractionType FractionFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(19)]
            [return: ComAliasName("TeighaX.AcDimFractionType")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(19)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimFractionType")]
            set;
        }

        /// <summary>
        /// Integer-encoded AcDimFit. Its getter and setter directly follow FractionFormat's two
        /// slots.
        /// </summary>
        [DispId(18)]
        [ComAliasName("TeighaX.AcDimFit")]
        AcDimFit Fit
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(18)]
            [return: ComAliasName("TeighaX.AcDimFit")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(18)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimFit")]
            set;
        }

        /// <summary>
        /// The measured length is multiplied by this factor before display, so 2.0 shows a radius
        /// of 5 as 10. Measurement itself is unaffected.
        /// </summary>
        [DispId(21)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinearScaleFactor
        {
            // Worked case: a factor of 0.5 shows a radius of 5 as 2.5, while Measurement still
            // reads 5.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(21)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(21)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Integer-encoded AcDimLUnits, a different enum type from AltUnitsFormat's AcDimUnits.
        /// </summary>
        [DispId(22)]
        [ComAliasName("TeighaX.AcDimLUnits")]
        AcDimLUnits UnitsFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(22)]
            [return: ComAliasName("TeighaX.AcDimLUnits")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(22)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimLUnits")]
            set;
        }

        /// <summary>
        /// Zero disables rounding. For example, 0.5 shows 3.2 as 3.0 and 3.3 as 3.5.
        /// </summary>
        [DispId(24)]
        double RoundDistance
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(24)]
            get;
            // Worked case with 0.5: 3.24 is 0.24 above 3.0 and 0.26 below 3.5, so it is shown as
            // 3.0.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(24)]
            [param: In]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL under DispId 26.
        /// </summary>
        [DispId(26)]
        bool DimLineSuppress
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(26)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(26)]
            [param: In]
            set;
        }

        /// <summary>
        /// The four bools with DispIds 30 to 33 fill eight consecutive slots, getter then setter
        /// for each.
        /// </summary>
        [DispId(30)]
        bool TextInsideAlign
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(30)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(30)]
            [param: In]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL under DispId 31, independent of TextInsideAlign.
        /// </summary>
        [DispId(31)]
        bool TextInside
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(31)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(31)]
            [param: In]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL under DispId 32.
        /// </summary>
        [DispId(32)]
        bool ForceLineInside
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(32)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(32)]
            [param: In]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL under DispId 33, the last of the four consecutive flags.
        /// </summary>
        [DispId(33)]
        bool TextOutsideAlign
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(33)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(33)]
            [param: In]
            set;
        }

        /// <summary>
        /// DispIds 48 to 59 are twelve consecutive bool properties, 24 slots in all. The Alt, plain
        /// and Tolerance variants differ only in name and number, so a wrong DispId changes which
        /// flag a late-bound caller sets.
        /// </summary>
        [DispId(48)]
        bool AltSuppressLeadingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(48)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(48)]
            [param: In]
            set;
        }

        [DispId(49)]
        bool AltSuppressTrailingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(49)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(49)]
            [param: In]
            set;
        }

        /// <summary>
        /// The feet and inches suppression flags affect only architectural and engineering unit
        /// formats.
        /// </summary>
        [DispId(50)]
        bool AltSuppressZeroFeet
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(50)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(50)]
            [param: In]
            set;
        }

        [DispId(51)]
        bool AltSuppressZeroInches
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(51)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(51)]
            [param: In]
            set;
        }

        /// <summary>
        /// Tolerance counterpart of AltSuppressLeadingZeros, under DispId 52.
        /// </summary>
        [DispId(52)]
        bool AltToleranceSuppressLeadingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(52)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(52)]
            [param: In]
            set;
        }

        /// <summary>
        /// Tolerance counterpart of AltSuppressTrailingZeros, under DispId 53.
        /// </summary>
        [DispId(53)]
        bool AltToleranceSuppressTrailingZeros
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(53)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(53)]
            [param: In]
            set;
        }

        /// <summary>
        /// Tolerance counterpart of AltSuppressZeroFeet, under DispId 54.
        /// </summary>
        [DispId(54)]
        bool AltToleranceSuppressZeroFeet
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(54)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(54)]
            [param: In]
            set;
        }

        /// <summary>
        /// Tolerance counterpart of AltSuppressZeroInches, under DispId 55.
        /// </summary>
        [DispId(55)]
        bool AltToleranceSuppressZeroInches
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(55)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(55)]
            [param: In]
            set;
        }

        /// <summary>
        /// The plain zero-feet flag, DispId 56, sits after all the Alt flags even though it governs
        /// the primary units.
        /// </summary>
        [DispId(56)]
        bool SuppressZeroFeet
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(56)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(56)]
            [param: In]
            set;
        }

        [DispId(57)]
        bool SuppressZeroInches
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(57)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(57)]
            [param: In]
            set;
        }

        /// <summary>
        /// Tolerance counterpart of SuppressZeroFeet, under DispId 58.
        /// </summary>
        [DispId(58)]
        bool ToleranceSuppressZeroFeet
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(58)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(58)]
            [param: In]
            set;
        }

        [DispId(59)]
        bool ToleranceSuppressZeroInches
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(59)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(59)]
            [param: In]
            set;
        }

        /// <summary>
        /// Same AcLineWeight integer marshaling as Lineweight, under DispId 60 instead of 1300.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(60)]
        AcLineWeight DimensionLineWeight
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(60)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(60)]
            [param: In]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// Raw double passed by value, under DispId 61.
        /// </summary>
        [DispId(61)]
        double ArrowheadSize
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(61)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(61)]
            [param: In]
            set;
        }

        /// <summary>
        /// Integer-encoded AcDimArrowheadType. Its value decides whether ArrowheadBlock is used.
        /// </summary>
        [DispId(63)]
        [ComAliasName("TeighaX.AcDimArrowheadType")]
        AcDimArrowheadType ArrowheadType
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(63)]
            [return: ComAliasName("TeighaX.AcDimArrowheadType")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(63)]
            [param: In]
            [param: ComAliasName("TeighaX.AcDimArrowheadType")]
            set;
        }

        /// <summary>
        /// Read-only. It is the actual geometric radius, before LinearScaleFactor and rounding are
        /// applied.
        /// </summary>
        [DispId(64)]
        double Measurement
        {
            // No setter slot exists, so assigning Measurement does not compile. Each read fetches
            // the current value from the server.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(64)]
            get;
        }

        /// <summary>
        /// Used only when ArrowheadType selects a user-defined block, and it must name an existing
        /// block.
        /// </summary>
        [DispId(66)]
        string ArrowheadBlock
        {
            // Plain BSTR in both directions, under DispId 66.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(66)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(66)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Plain BSTR under DispId 80; it is a separate property from Linetype, with its own slots.
        /// </summary>
        [DispId(80)]
        string DimensionLinetype
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(80)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(80)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The DimConstr* members apply when the dimension acts as a dimensional constraint.
        /// DimConstrExpression and DimConstrValue are text, so a numeric value has to be formatted
        /// as a string.
        /// </summary>
        [DispId(85)]
        bool DimConstrForm
        {
            // VARIANT_BOOL under DispId 85.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(85)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(85)]
            [param: In]
            set;
        }

        /// <summary>
        /// VARIANT_BOOL under DispId 86.
        /// </summary>
        [DispId(86)]
        bool DimConstrReference
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(86)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(86)]
            [param: In]
            set;
        }

        /// <summary>
        /// Plain BSTR under DispId 87.
        /// </summary>
        [DispId(87)]
        string DimConstrName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(87)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(87)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Plain BSTR under DispId 88; the text is sent as written, with no parsing on the managed
        /// side.
        /// </summary>
        [DispId(88)]
        string DimConstrExpression
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(88)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(88)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// 12.5.ToString() follows the current culture and can produce "12,5". Choose the culture
        /// explicitly, for example CultureInfo.InvariantCulture, when formatting the value to send.
        /// </summary>
        [DispId(89)]
        string DimConstrValue
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(89)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(89)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// As the last declaration this property owns the final two slots. A member inserted
        /// anywhere above it would shift it, and the server would then run a different method for
        /// these calls.
        /// </summary>
        [DispId(90)]
        string DimConstrDesc
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(90)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(90)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

    }
}
