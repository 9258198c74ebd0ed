/*
 * Declares a COM import interface through which managed code drives an ordinate dimension object
 * in a native COM server. Callers use it to read and write entity and formatting properties and to
 * invoke geometric edits. No managed code runs here: the members are bound to the runtime's COM
 * call stubs, which marshal arguments as BSTRs, VARIANTs, integers, doubles or interface pointers
 * and pass them to the object. Early-bound calls reach a member through the vtable slot given by
 * its position in this declaration. Late-bound callers reach the same member by its DispId, so
 * both the order and the ids must stay as they are. Points, matrices and extended data travel as
 * untyped VARIANTs whose content only the server interprets.
 */
namespace TeighaX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport together with the Guid means that casting a runtime-callable wrapper to this type
    /// performs QueryInterface for that IID. An object that does not support it makes a direct cast
    /// throw InvalidCastException, and makes an "as" cast yield null. The Guid must match the
    /// server's interface id exactly, or every cast fails. TypeLibType carries the interface's
    /// type-library flags into metadata for tools that inspect or export it.
    /// </summary>
    [ComImport]
    [Guid("5A31D60B-3F6D-45C2-8A55-9CC70626D20D")]
    [TypeLibType(0x1040)]
    public interface IAcadDimOrdinate : IAcadDimension
    {
        /// <summary>
        /// Early-bound calls use the slot fixed by a member's place in this declaration, counted
        /// from the top of this interface. Inserting, removing or reordering a member shifts every
        /// later slot and sends calls to the wrong native method. The getter returns a BSTR that
        /// the marshaler copies into a managed string and then frees, so the caller needs no
        /// cleanup. With no setter declared, assignment does not compile.
        /// </summary>
        [DispId(0x400)]
        string Handle { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x400)] get; }
        /// <summary>
        /// Read-only like Handle, with the same BSTR-to-string conversion. The DispId on both the
        /// property and its accessor must agree, because IDispatch callers look the accessor up by
        /// that id.
        /// </summary>
        [DispId(0x401)]
        string ObjectName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x401)] get; }
        /// <summary>
        /// AppName goes in as a BSTR, and the two out parameters each receive a VARIANT that the
        /// marshaler converts to a managed object. A SAFEARRAY inside a VARIANT becomes a managed
        /// array, so callers must check the runtime type of each result before casting. No
        /// PreserveSig option is applied, so a failing HRESULT is thrown as an exception, and the
        /// out values are then left unassigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Both arguments are marshaled from managed objects into VARIANTs based on their runtime
        /// types. Nothing in this declaration checks that the type and value arguments correspond;
        /// any such check happens in the server, and a rejection surfaces as a thrown COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x403)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        /// <summary>
        /// With a void return, the HRESULT is the only outcome of the call. Success returns
        /// normally, and any failure code is raised as an exception rather than reported to the
        /// caller as a value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x404)]
        void Delete();
        /// <summary>
        /// Returned as a plain 32-bit integer with no conversion. OwnerID below has the same type,
        /// so the two can be compared without any cast.
        /// </summary>
        [DispId(0x405)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x405)] get; }
        /// <summary>
        /// Marshaled as IDispatch and typed as object, so callers receive a late-bound wrapper.
        /// Casting it to a specific interface triggers another QueryInterface, which fails if the
        /// object does not support that interface.
        /// </summary>
        [DispId(0x406)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x406)] get; }
        /// <summary>
        /// Unlike Application, this property is typed to a specific interface and marshaled as an
        /// interface pointer, so the result needs no cast. TypeLibFunc copies the member's
        /// type-library flags into metadata and has no effect on how the call is marshaled.
        /// </summary>
        [DispId(0x407)]
        IAcadDatabase Database { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [TypeLibFunc(0x40)] [DispId(0x407)] get; }
        /// <summary>
        /// A bool in a COM interop interface marshals as a two-byte VARIANT_BOOL by default, which
        /// matches automation servers. Adding MarshalAs(UnmanagedType.Bool) here would switch to a
        /// four-byte value and corrupt the exchange.
        /// </summary>
        [DispId(0x408)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x408)] get; }
        /// <summary>
        /// The interface pointer that comes back is wrapped in a runtime-callable wrapper typed as
        /// IAcadDictionary. A failing HRESULT is thrown as an exception rather than producing a
        /// null result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40a)] get; }
        /// <summary>
        /// Typed and marshaled the same way as Application, as a late-bound IDispatch object rather
        /// than a specific interface.
        /// </summary>
        [DispId(0x40b)]
        object Document { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x40b)] get; }
        /// <summary>
        /// Erase has its own DispId and its own vtable slot, separate from Delete. The two are
        /// distinct native entries, so neither declaration can be removed or merged into the other
        /// without shifting the slots that follow.
        /// </summary>
        [TypeLibFunc(0x40)]
        [DispId(0x475)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Erase();
        /// <summary>
        /// TrueColor is declared before Layer even though its DispId is higher. The vtable order
        /// follows declaration order, and DispIds matter only for IDispatch calls, so sorting these
        /// members by id would break every early-bound call that follows.
        /// </summary>
        [DispId(0x516)]
        IAcadAcCmColor TrueColor { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x516)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x516)] set; }
        /// <summary>
        /// The getter returns a BSTR converted to a managed string. The setter marshals the value
        /// in as a BSTR, and a null managed string is passed as a null BSTR; how the server handles
        /// null is up to the server.
        /// </summary>
        [DispId(0x501)]
        string Layer { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x501)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x501)] set; }
        /// <summary>
        /// Marshaled the same way as Layer, as a BSTR in both directions.
        /// </summary>
        [DispId(0x502)]
        string Linetype { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x502)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x502)] set; }
        /// <summary>
        /// ComAliasName only records the type-library alias in metadata. On the wire the value is a
        /// plain double in both directions, and the alias performs no range or unit conversion.
        /// </summary>
        [DispId(0x503)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x503)] get; [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x503)] set; }
        /// <summary>
        /// Marshaled as a VARIANT_BOOL in both directions, like the other bool properties.
        /// </summary>
        [DispId(0x504)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x504)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x504)] set; }
        /// <summary>
        /// The count travels as a 32-bit int and the angle as a double, while the center point is
        /// passed as a VARIANT. The result comes back as a VARIANT converted to object, so callers
        /// must inspect its runtime type. Any limits on the count or the angle are enforced by the
        /// server, not by this declaration.
        /// </summary>
        [DispId(0x505)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// Three 32-bit counts and three double spacings are passed by value. The result is a
        /// VARIANT converted to object, the same as ArrayPolar's result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x506)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        /// <summary>
        /// The flag is passed as a VARIANT_BOOL, and the method returns nothing.
        /// </summary>
        [DispId(0x507)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The result is marshaled as IDispatch and typed as object. Callers get a new late-bound
        /// wrapper and must cast it to a specific interface to use it early-bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x508)]
        object Copy();
        /// <summary>
        /// Both points are passed as VARIANTs built from the managed objects' runtime types. Their
        /// shape is not checked here, so a mismatch surfaces only as an exception thrown by the
        /// server.
        /// </summary>
        [DispId(0x509)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        /// <summary>
        /// RotationAngle is a plain double with no ComAliasName, unlike the Rotation property
        /// below. On the wire the two are the same kind of double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x50a)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        /// <summary>
        /// Two point VARIANTs and a double are passed by value. The method returns nothing; a
        /// failure is thrown as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x50b)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Returns a late-bound IDispatch object in the same way as Copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x50c)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        /// Three point VARIANTs go in, and a late-bound IDispatch object comes back, as with
        /// Mirror.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x50d)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        /// <summary>
        /// Takes a base-point VARIANT and a double factor. Any range check on the factor happens in
        /// the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x50e)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// The matrix is passed as a single VARIANT converted from the managed object's runtime
        /// type. Its dimensions are validated, if at all, by the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x50f)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        /// <summary>
        /// Takes no arguments, so the HRESULT is the only result; a failure is thrown as an
        /// exception.
        /// </summary>
        [DispId(0x510)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Update();
        /// <summary>
        /// Two out VARIANTs are converted to managed objects. If the call throws, neither is
        /// assigned, so callers must not read them after an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x511)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is marshaled as IDispatch, so any COM object exposing IDispatch can be
        /// passed. The enum option travels as its underlying integer, and the result is a VARIANT
        /// converted to object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x512)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        /// <summary>
        /// Marshaled as a BSTR in both directions, like Layer.
        /// </summary>
        [DispId(0x513)]
        string PlotStyleName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x513)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x513)] set; }
        /// <summary>
        /// The AcLineWeight alias keeps the enum type visible to tooling. On the wire the value is
        /// the enum's integer.
        /// </summary>
        [DispId(0x514)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x514)] get; [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x514)] set; }
        /// <summary>
        /// Read-only. The result is wrapped as the IAcadHyperlinks interface, so it needs no cast.
        /// </summary>
        [DispId(0x515)]
        IAcadHyperlinks Hyperlinks { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x515)] get; }
        /// <summary>
        /// Marshaled as a BSTR in both directions, like Layer.
        /// </summary>
        [DispId(0x577)]
        string Material { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x577)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x577)] set; }
        /// <summary>
        /// Both entity-identity members are get-only and carry TypeLibFunc flags, like Database.
        /// The name comes back as a converted BSTR, and the type comes back as a 32-bit int.
        /// </summary>
        [DispId(0x575)]
        string EntityName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [TypeLibFunc(0x40)] [DispId(0x575)] get; }
        [DispId(0x576)]
        int EntityType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [TypeLibFunc(0x40)] [DispId(0x576)] get; }
        /// <summary>
        /// The ACAD_COLOR enum travels as its underlying integer. The same alias is used by
        /// TextColor, TextFillColor and ExtensionLineColor, while TrueColor is a separate
        /// interface-typed property with its own DispId.
        /// </summary>
        [DispId(0x500)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { [return: ComAliasName("TeighaX.ACAD_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [TypeLibFunc(0x40)] [DispId(0x500)] get; [param: In, ComAliasName("TeighaX.ACAD_COLOR")] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x500)] set; }
        /// <summary>
        /// The getter returns a VARIANT converted to object. The setter builds a VARIANT from the
        /// assigned object's runtime type, so a double[] becomes a SAFEARRAY of doubles inside that
        /// VARIANT.
        /// </summary>
        [DispId(0x601)]
        object Normal { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x601)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x601)] set; }
        /// <summary>
        /// The ACAD_ANGLE alias is metadata only. The value is a double, and nothing in this code
        /// states or converts its unit.
        /// </summary>
        [DispId(0x602)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double Rotation { [return: ComAliasName("TeighaX.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x602)] get; [param: In, ComAliasName("TeighaX.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x602)] set; }
        /// <summary>
        /// Read and written as a VARIANT, in the same way as Normal.
        /// </summary>
        [DispId(0x603)]
        object TextPosition { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x603)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x603)] set; }
        /// <summary>
        /// Marshaled as a plain double under the ACAD_ANGLE alias, the same as Rotation.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        [DispId(0x604)]
        double TextRotation { [return: ComAliasName("TeighaX.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x604)] get; [param: In, ComAliasName("TeighaX.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x604)] set; }
        /// <summary>
        /// Marshaled as a BSTR in both directions, like Layer.
        /// </summary>
        [DispId(0x605)]
        string TextOverride { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x605)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x605)] set; }
        /// <summary>
        /// Marshaled as a BSTR in both directions, like Layer.
        /// </summary>
        [DispId(0x606)]
        string StyleName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x606)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x606)] set; }
        /// <summary>
        /// Travels as the ACAD_COLOR enum's integer, the same as color.
        /// </summary>
        [DispId(0x60a)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextColor { [return: ComAliasName("TeighaX.ACAD_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x60a)] get; [param: In, ComAliasName("TeighaX.ACAD_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x60a)] set; }
        /// <summary>
        /// This is a BSTR string rather than a char, so a caller can pass a string of any length.
        /// Any length rule is left to the server.
        /// </summary>
        [DispId(0x60c)]
        string DecimalSeparator { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x60c)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x60c)] set; }
        /// <summary>
        /// Marshaled as a plain double with no alias.
        /// </summary>
        [DispId(0x60d)]
        double TextGap { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60d)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x60d)] set; }
        [DispId(0x60f)]
        string TextPrefix { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x60f)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x60f)] set; }
        [DispId(0x610)]
        string TextSuffix { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x610)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x610)] set; }
        /// <summary>
        /// The ACAD_NOUNITS alias is metadata only; on the wire the value is a double.
        /// </summary>
        [DispId(0x611)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor { [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x611)] get; [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x611)] set; }
        /// <summary>
        /// This enum crosses the boundary as its underlying integer. A value outside the enum still
        /// marshals, and only the server can reject it.
        /// </summary>
        [ComAliasName("TeighaX.AcDimVerticalJustification")]
        [DispId(0x612)]
        AcDimVerticalJustification VerticalTextPosition { [return: ComAliasName("TeighaX.AcDimVerticalJustification")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x612)] get; [param: In, ComAliasName("TeighaX.AcDimVerticalJustification")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x612)] set; }
        /// <summary>
        /// AcDimPrecision is shared with AltUnitsPrecision, AltTolerancePrecision and
        /// PrimaryUnitsPrecision. A value from one of these properties can be assigned to another
        /// without a cast.
        /// </summary>
        [DispId(0x613)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision TolerancePrecision { [return: ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x613)] get; [param: In, ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x613)] set; }
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        [DispId(0x614)]
        double ToleranceHeightScale { [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x614)] get; [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x614)] set; }
        /// <summary>
        /// The lower and upper limits have separate setters. Nothing in this interface relates the
        /// two, so any ordering between them is left to the server.
        /// </summary>
        [DispId(0x615)]
        double ToleranceLowerLimit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x615)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x615)] set; }
        /// <summary>
        /// Marshaled as its enum integer, like VerticalTextPosition.
        /// </summary>
        [ComAliasName("TeighaX.AcDimTextMovement")]
        [DispId(0x616)]
        AcDimTextMovement TextMovement { [return: ComAliasName("TeighaX.AcDimTextMovement")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x616)] get; [param: In, ComAliasName("TeighaX.AcDimTextMovement")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x616)] set; }
        /// <summary>
        /// Marshaled as its enum integer, like VerticalTextPosition.
        /// </summary>
        [DispId(0x617)]
        [ComAliasName("TeighaX.AcDimToleranceMethod")]
        AcDimToleranceMethod ToleranceDisplay { [return: ComAliasName("TeighaX.AcDimToleranceMethod")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x617)] get; [param: In, ComAliasName("TeighaX.AcDimToleranceMethod")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x617)] set; }
        /// <summary>
        /// Marshaled as its enum integer, like VerticalTextPosition.
        /// </summary>
        [DispId(0x618)]
        [ComAliasName("TeighaX.AcDimToleranceJustify")]
        AcDimToleranceJustify ToleranceJustification { [return: ComAliasName("TeighaX.AcDimToleranceJustify")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x618)] get; [param: In, ComAliasName("TeighaX.AcDimToleranceJustify")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x618)] set; }
        /// <summary>
        /// This is the upper counterpart of ToleranceLowerLimit. It is set independently, with a
        /// plain double in both directions.
        /// </summary>
        [DispId(0x619)]
        double ToleranceUpperLimit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x619)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x619)] set; }
        /// <summary>
        /// Marshaled as a BSTR in both directions.
        /// </summary>
        [DispId(0x61a)]
        string TextStyle { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x61a)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x61a)] set; }
        /// <summary>
        /// Marshaled as a plain double with no alias.
        /// </summary>
        [DispId(0x61b)]
        double TextHeight { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x61b)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x61b)] set; }
        /// <summary>
        /// The leading-zero and trailing-zero flags are independent VARIANT_BOOL properties;
        /// setting one leaves the other unchanged on this side.
        /// </summary>
        [DispId(0x61d)]
        bool SuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x61d)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x61d)] set; }
        [DispId(0x61e)]
        bool SuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x61e)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x61e)] set; }
        [DispId(0x621)]
        bool ToleranceSuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x621)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x621)] set; }
        [DispId(0x622)]
        bool ToleranceSuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x622)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x622)] set; }
        /// <summary>
        /// Marshaled as a VARIANT_BOOL. TextFillColor below is a separate property with its own
        /// DispId.
        /// </summary>
        [DispId(0x623)]
        bool TextFill { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x623)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x623)] set; }
        [ComAliasName("TeighaX.ACAD_COLOR")]
        [DispId(0x624)]
        ACAD_COLOR TextFillColor { [return: ComAliasName("TeighaX.ACAD_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x624)] get; [param: In, ComAliasName("TeighaX.ACAD_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x624)] set; }
        /// <summary>
        /// From here the DispIds drop to small values starting at 3, and the last four members
        /// return to the 0x6xx range. Only late-bound callers see these ids; declaration order
        /// still decides the vtable slots.
        /// </summary>
        [DispId(3)]
        bool AltUnits { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(3)] set; }
        /// <summary>
        /// Within an accessor, the order of DispId, MethodImpl and return attributes has no effect.
        /// Only the member's position in the interface matters for slot layout.
        /// </summary>
        [DispId(4)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision AltUnitsPrecision { [return: ComAliasName("TeighaX.AcDimPrecision")] [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(4)] set; }
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        [DispId(5)]
        double AltUnitsScale { [return: ComAliasName("TeighaX.ACAD_NOUNITS")] [DispId(5)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(5)] set; }
        /// <summary>
        /// Marshaled as a plain double with no alias, like RoundDistance.
        /// </summary>
        [DispId(6)]
        double AltRoundDistance { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(6)] set; }
        [DispId(7)]
        [ComAliasName("TeighaX.AcDimPrecision")]
        AcDimPrecision AltTolerancePrecision { [return: ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(7)] get; [param: In, ComAliasName("TeighaX.AcDimPrecision")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(7)] set; }
        /// <summary>
        /// AltUnitsFormat uses the AcDimUnits enum, while UnitsFormat below uses AcDimLUnits. These
        /// are distinct types, so a value of one needs an explicit cast to be assigned to the
        /// other.
        /// </summary>
        [DispId(9)]
        [ComAliasName("TeighaX.AcDimUnits")]
        AcDimUnits AltUnitsFormat { [return: ComAliasName("TeighaX.AcDimUnits")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(9)] get; [param: In, ComAliasName("TeighaX.AcDimUnits")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(9)] set; }
        /// <summary>
        /// The alternate prefix and suffix are marshaled as BSTRs in both directions, the same as
        /// TextPrefix and TextSuffix.
        /// </summary>
        [DispId(11)]
        string AltTextPrefix { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(11)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] set; }
        [DispId(12)]
        string AltTextSuffix { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(12)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)] set; }
        /// <summary>
        /// Travels as the ACAD_COLOR enum's integer, like TextColor.
        /// </summary>
        [DispId(14)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR ExtensionLineColor { [return: ComAliasName("TeighaX.ACAD_COLOR")] [DispId(14)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, ComAliasName("TeighaX.ACAD_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(14)] set; }
        [ComAliasName("TeighaX.AcDimPrecision")]
        [DispId(15)]
        AcDimPrecision PrimaryUnitsPrecision { [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("TeighaX.AcDimPrecision")] get; [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, ComAliasName("TeighaX.AcDimPrecision")] set; }
        /// <summary>
        /// The enum travels as its integer. Its DispId of 0x13 sits in the same low range that
        /// begins at AltUnits.
        /// </summary>
        [ComAliasName("TeighaX.AcDimFractionType")]
        [DispId(0x13)]
        AcDimFractionType FractionFormat { [DispId(0x13)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("TeighaX.AcDimFractionType")] get; [param: In, ComAliasName("TeighaX.AcDimFractionType")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)] set; }
        /// <summary>
        /// The ACAD_NOUNITS alias is metadata only; on the wire the value is a double.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        [DispId(0x15)]
        double LinearScaleFactor { [DispId(0x15)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [DispId(0x15)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set; }
        /// <summary>
        /// Typed as AcDimLUnits, which is distinct from AltUnitsFormat's AcDimUnits.
        /// </summary>
        [DispId(0x16)]
        [ComAliasName("TeighaX.AcDimLUnits")]
        AcDimLUnits UnitsFormat { [return: ComAliasName("TeighaX.AcDimLUnits")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)] get; [param: In, ComAliasName("TeighaX.AcDimLUnits")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x16)] set; }
        /// <summary>
        /// Uses the same ACAD_LWEIGHT alias and AcLineWeight type as Lineweight, so values move
        /// between the two without conversion.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        [DispId(0x17)]
        AcLineWeight ExtensionLineWeight { [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] [DispId(0x17)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x17)] set; }
        /// <summary>
        /// Marshaled as a plain double with no alias.
        /// </summary>
        [DispId(0x18)]
        double RoundDistance { [DispId(0x18)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x18)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x23)]
        double ExtensionLineOffset { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x23)] set; }
        /// <summary>
        /// This begins a run of zero-suppression flags for alternate, primary and tolerance text.
        /// Each flag is a separate VARIANT_BOOL property, and no member here ties one flag to
        /// another.
        /// </summary>
        [DispId(0x30)]
        bool AltSuppressLeadingZeros { [DispId(0x30)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x30)] set; }
        [DispId(0x31)]
        bool AltSuppressTrailingZeros { [DispId(0x31)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x31)] set; }
        [DispId(50)]
        bool AltSuppressZeroFeet { [DispId(50)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(50)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x33)]
        bool AltSuppressZeroInches { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x33)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] [DispId(0x33)] set; }
        [DispId(0x34)]
        bool AltToleranceSuppressLeadingZeros { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x34)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] [DispId(0x34)] set; }
        [DispId(0x35)]
        bool AltToleranceSuppressTrailingZeros { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)] [param: In] set; }
        [DispId(0x36)]
        bool AltToleranceSuppressZeroFeet { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x36)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] [DispId(0x36)] set; }
        [DispId(0x37)]
        bool AltToleranceSuppressZeroInches { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x37)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x37)] [param: In] set; }
        /// <summary>
        /// These are the primary-unit feet and inch flags, set independently of their alternate and
        /// tolerance counterparts above and below.
        /// </summary>
        [DispId(0x38)]
        bool SuppressZeroFeet { [DispId(0x38)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x38)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x39)]
        bool SuppressZeroInches { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x39)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] [DispId(0x39)] set; }
        [DispId(0x3a)]
        bool ToleranceSuppressZeroFeet { [DispId(0x3a)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3a)] set; }
        [DispId(0x3b)]
        bool ToleranceSuppressZeroInches { [DispId(0x3b)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3b)] [param: In] set; }
        /// <summary>
        /// Marshaled as a plain double with no alias.
        /// </summary>
        [DispId(0x3d)]
        double ArrowheadSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3d)] get; [param: In] [DispId(0x3d)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Get-only, so the measured value can be read but not assigned through this interface.
        /// </summary>
        [DispId(0x40)]
        double Measurement { [DispId(0x40)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The suppress flag and the fixed length below are separate properties; assigning one does
        /// not change the other on this side.
        /// </summary>
        [DispId(0x53)]
        bool ExtLineFixedLenSuppress { [DispId(0x53)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x53)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x54)]
        double ExtLineFixedLen { [DispId(0x54)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x54)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The DispIds return to the 0x6xx range here. The sub-unit suffix is marshaled as a BSTR,
        /// and its factor is a plain double.
        /// </summary>
        [DispId(0x626)]
        string SubUnitsSuffix { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x626)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x626)] set; }
        [DispId(0x627)]
        double SubUnitsFactor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x627)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(0x627)] set; }
        /// <summary>
        /// These alternate-unit sub-unit members mirror SubUnitsSuffix and SubUnitsFactor but use
        /// their own DispIds and slots.
        /// </summary>
        [DispId(0x628)]
        string AltSubUnitsSuffix { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x628)] get; [DispId(0x628)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x629)]
        double AltSubUnitsFactor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x629)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x629)] set; }
    }
}
