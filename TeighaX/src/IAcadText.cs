/*
 * Describes, for .NET callers, the COM interface of a text entity in a drawing, so managed code
 * can drive a native object through a runtime callable wrapper. No member has a managed body: the
 * runtime forwards each call either through the vtable, in the order members are declared, or by
 * its DispId through IDispatch. Points, matrices and other loosely typed values cross as VARIANTs
 * held in object, strings as BSTRs, and related drawing objects as interface or IDispatch
 * pointers. Each property access is a call into the native object.
 */
namespace TeighaX
{

    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;

    /// <summary>
    /// ComImport with this Guid binds the interface to a native interface ID: casting a COM object
    /// to IAcadText makes the runtime query for exactly this ID, so a changed Guid makes the cast
    /// throw InvalidCastException. The dual type lets one declaration serve early-bound vtable
    /// calls and late-bound IDispatch calls. An imported interface's vtable comes only from its own
    /// declared members, which is why the entity members appear again here despite extending
    /// IAcadEntity.
    /// </summary>
    [ComImport]
    [TypeLibType (4160)]
    [InterfaceType (ComInterfaceType.InterfaceIsDual)]
    [Guid ("9CD7E38D-0003-410D-B6DF-DE36FD190850")]

    public interface IAcadText : IAcadEntity
    {
        #region Methods and constructors
        /// <summary>
        /// Declaration order maps onto vtable slots, so inserting, removing or reordering any
        /// member here shifts every later early-bound call to the wrong native function; DispId
        /// only governs late-bound calls. The result arrives as an interface pointer that the
        /// runtime wraps as IAcadDictionary.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1033)]
        [return : MarshalAs (UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary ();

        /// <summary>
        /// The bool crosses as a VARIANT_BOOL, the default for COM interface methods. There is no
        /// result to check: a failing HRESULT reaches the caller as an exception thrown by the
        /// wrapper.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1287)]
        void Highlight ([In]
            bool HighlightFlag);

        /// <summary>
        /// Both corners come back through out VARIANTs, so the caller receives two objects and must
        /// unpack them; the interface fixes no element type.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1297)]
        void GetBoundingBox ([MarshalAs (UnmanagedType.Struct)]
            out object MinPoint, [MarshalAs (UnmanagedType.Struct)]
            out object MaxPoint);

        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1028)]
        void Delete ();

        /// <summary>
        /// Both points are input-only VARIANTs built from the runtime type of each object; for
        /// example a managed double[] of three values becomes a SAFEARRAY of three doubles.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1289)]
        void Move ([In]
            [MarshalAs (UnmanagedType.Struct)]
            object FromPoint, [In]
            [MarshalAs (UnmanagedType.Struct)]
            object ToPoint);

        /// <summary>
        /// The base point goes as a VARIANT while ScaleFactor is a plain double passed unchanged,
        /// so a factor of 2 arrives as 2.0 with no check on the managed side.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1294)]
        void ScaleEntity ([In]
            [MarshalAs (UnmanagedType.Struct)]
            object BasePoint, [In]
            double ScaleFactor);

        /// <summary>
        /// The whole matrix travels as one input VARIANT, so its shape is whatever the object
        /// holds; nothing here validates it before the call.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1295)]
        void TransformBy ([In]
            [MarshalAs (UnmanagedType.Struct)]
            object TransformationMatrix);

        /// <summary>
        /// Two VARIANT points and a double angle are passed in declared order; swapping the points
        /// changes the call, since the wrapper does nothing with the values.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1291)]
        void Rotate3D ([In]
            [MarshalAs (UnmanagedType.Struct)]
            object Point1, [In]
            [MarshalAs (UnmanagedType.Struct)]
            object Point2, [In]
            double RotationAngle);

        /// <summary>
        /// Same layout as the first two parameters of Rotate3D minus one point: a VARIANT base
        /// point followed by a double angle.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1290)]
        void Rotate ([In]
            [MarshalAs (UnmanagedType.Struct)]
            object BasePoint, 
            [In]
            double RotationAngle);

        /// <summary>
        /// Takes the same two VARIANT slots that GetXData fills as outputs, so values read there
        /// can be handed back here in the same pair.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1027)]
        void SetXData ([In]
            [MarshalAs (UnmanagedType.Struct)]
            object XDataType, [In]
            [MarshalAs (UnmanagedType.Struct)]
            object XDataValue);

        /// <summary>
        /// The three counts go as 32-bit ints and the three spacings as doubles, in this exact
        /// order; a call with 2, 3, 1 passes those ints untouched. The result comes back as a
        /// VARIANT the caller unwraps from object.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1286)]
        [return: MarshalAs (UnmanagedType.Struct)]
        object ArrayRectangular ([In]
            int NumberOfRows, [In]
            int NumberOfColumns, [In]
            int NumberOfLevels, [In]
            double DistBetweenRows, [In]
            double DistBetweenCols, [In]
            double DistBetweenLevels);

        /// <summary>
        /// AppName is converted to a BSTR for the call and released afterwards; the type and value
        /// outputs come back as separate VARIANTs.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1026)]
        void GetXData ([In]
            [MarshalAs (UnmanagedType.BStr)]
            string AppName, [MarshalAs (UnmanagedType.Struct)]
            out object XDataType, [MarshalAs (UnmanagedType.Struct)]
            out object XDataValue);

        /// <summary>
        /// The copy returns as a bare IDispatch in object; casting it to a typed interface makes
        /// the runtime query the native object at that point.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1288)]
        [return: MarshalAs (UnmanagedType.IDispatch)]
        object Copy ();

        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1296)]
        void Update ();

        /// <summary>
        /// The TypeLibFunc flag is type-library metadata only and does not change how the call is
        /// marshaled.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1141)]
        [TypeLibFunc (64)]
        void Erase ();

        /// <summary>
        /// IntersectObject must be something the runtime can pass as an IDispatch pointer, normally
        /// another wrapped COM object. The option crosses as its integer value; ComAliasName
        /// records the type-library name and does not alter marshaling.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1298)]
        [return: MarshalAs (UnmanagedType.Struct)]
        object IntersectWith ([In]
            [MarshalAs (UnmanagedType.IDispatch)]
            object IntersectObject, [In]
            [ComAliasName ("TeighaX.AcExtendOption")]
            AcExtendOption option);

        /// <summary>
        /// The count is an int and the fill angle a double, while the center is a VARIANT; the
        /// result VARIANT is returned as object.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1285)]
        [return: MarshalAs (UnmanagedType.Struct)]
        object ArrayPolar ([In]
            int NumberOfObjects, [In]
            double AngleToFill, [In]
            [MarshalAs (UnmanagedType.Struct)]
            object CenterPoint);

        /// <summary>
        /// Parameter names such as point3 are not part of the vtable contract, so renaming them
        /// affects only named arguments in C#.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1293)]
        [return: MarshalAs (UnmanagedType.IDispatch)]
        object Mirror3D([In]
            [MarshalAs (UnmanagedType.Struct)]
            object Point1, [In]
            [MarshalAs (UnmanagedType.Struct)]
            object Point2, [In]
            [MarshalAs (UnmanagedType.Struct)]
            object point3);

        /// <summary>
        /// Unlike the string properties below, this is a method; its BSTR result is copied into a
        /// managed string and the native BSTR freed by the runtime.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (17)]
        [return: MarshalAs (UnmanagedType.BStr)]
        string FieldCode ();

        /// <summary>
        /// Takes two VARIANT points and hands back an IDispatch object, the same return form as
        /// Copy and Mirror3D.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [DispId (1292)]
        [return: MarshalAs (UnmanagedType.IDispatch)]
        object Mirror ([In]
            [MarshalAs (UnmanagedType.Struct)]
            object Point1, [In]
            [MarshalAs (UnmanagedType.Struct)]
            object Point2);
        #endregion


        #region Properties
        /// <summary>
        /// Each accessor fills its own vtable slot in the order written, get before set, so adding
        /// or dropping an accessor shifts later slots exactly as a method would.
        /// </summary>
        [DispId (1302)]
        IAcadAcCmColor TrueColor { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1302)]
            [return: MarshalAs (UnmanagedType.Interface)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1302)]
            [param: In]
            [param: MarshalAs (UnmanagedType.Interface)]
            set; }

        /// <summary>
        /// Only a getter is declared, so the property takes one slot and assigning to it does not
        /// compile.
        /// </summary>
        [DispId (1024)]
        string Handle { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1024)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; }

        [DispId (1301)]
        IAcadHyperlinks Hyperlinks { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1301)]
            [return: MarshalAs (UnmanagedType.Interface)]
            get; }

        [DispId (2)]
        string StyleName { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (2)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (2)]
            [param: In]
            [param: MarshalAs (UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// A plain double with default marshaling; no range is enforced on the managed side.
        /// </summary>
        [DispId (6)]
        double Height { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (6)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (6)]
            [param: In]
            set; }

        /// <summary>
        /// Reading returns a fresh object unwrapped from the VARIANT; assigning converts the object
        /// by its runtime type, as with the point parameters above.
        /// </summary>
        [DispId (11)]
        object InsertionPoint { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (11)]
            [return: MarshalAs (UnmanagedType.Struct)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (11)]
            [param: In]
            [param: MarshalAs (UnmanagedType.Struct)]
            set; }

        /// <summary>
        /// Crosses as a VARIANT_BOOL in both directions.
        /// </summary>
        [DispId (16)]
        bool Backward { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (16)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (16)]
            [param: In]
            set; }

        [DispId (10)]
        object TextAlignmentPoint { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (10)]
            [return: MarshalAs (UnmanagedType.Struct)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (10)]
            [param: In]
            [param: MarshalAs (UnmanagedType.Struct)]
            set; }

        /// <summary>
        /// ACAD_ANGLE is an alias name only; the value still crosses as an ordinary double.
        /// </summary>
        [DispId (9)]
        [ComAliasName ("TeighaX.ACAD_ANGLE")]
        double ObliqueAngle { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (9)]
            [return: ComAliasName ("TeighaX.ACAD_ANGLE")]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (9)]
            [param: In]
            [param: ComAliasName ("TeighaX.ACAD_ANGLE")]
            set; }

        [DispId (14)]
        double Thickness { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (14)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (14)]
            [param: In]
            set; }

        [DispId (1025)]
        string ObjectName { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1025)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; }

        /// <summary>
        /// The enum crosses as its underlying integer; both accessors carry the same metadata flag
        /// as Erase.
        /// </summary>
        [DispId (5)]
        [ComAliasName ("TeighaX.AcVerticalAlignment")]
        AcVerticalAlignment VerticalAlignment { [MethodImpl (MethodImplOptions.InternalCall)]
            [TypeLibFunc (64)]
            [DispId (5)]
            [return: ComAliasName ("TeighaX.AcVerticalAlignment")]
            get; [MethodImpl (MethodImplOptions.InternalCall)]
            [TypeLibFunc (64)]
            [DispId (5)]
            [param: In]
            [param: ComAliasName ("TeighaX.AcVerticalAlignment")]
            set; }

        [DispId (1299)]
        string PlotStyleName { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1299)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1299)]
            [param: In]
            [param: MarshalAs (UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// A raw int rather than an enum, so any value passes unchecked on the managed side.
        /// </summary>
        [DispId (13)]
        int TextGenerationFlag { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (13)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (13)]
            [param: In]
            set; }

        [DispId (1031)]
        IAcadDatabase Database { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1031)]
            [TypeLibFunc (64)]
            [return: MarshalAs (UnmanagedType.Interface)]
            get; }

        /// <summary>
        /// Returned as bare IDispatch, unlike Database, which comes back already typed as an
        /// interface.
        /// </summary>
        [DispId (1035)]
        object Document { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1035)]
            [return: MarshalAs (UnmanagedType.IDispatch)]
            get; }

        /// <summary>
        /// Typed as ACAD_COLOR, so early-bound callers must pass values of that type rather than
        /// raw integers.
        /// </summary>
        [DispId (1280)]
        [ComAliasName ("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1280)]
            [TypeLibFunc (64)]
            [return: ComAliasName ("TeighaX.ACAD_COLOR")]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1280)]
            [TypeLibFunc (64)]
            [param: In]
            [param: ComAliasName ("TeighaX.ACAD_COLOR")]
            set; }

        [DispId (1281)]
        string Layer { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1281)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1281)]
            [param: In]
            [param: MarshalAs (UnmanagedType.BStr)]
            set; }

        [DispId (1282)]
        string Linetype { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1282)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1282)]
            [param: In]
            [param: MarshalAs (UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// The alias is informational; the scale crosses as a plain double.
        /// </summary>
        [DispId (1283)]
        [ComAliasName ("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1283)]
            [return: ComAliasName ("TeighaX.ACAD_NOUNITS")]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1283)]
            [param: In]
            [param: ComAliasName ("TeighaX.ACAD_NOUNITS")]
            set; }

        [DispId (1032)]
        bool HasExtensionDictionary { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1032)]
            get; }

        [DispId (1399)]
        string Material { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1399)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1399)]
            [param: In]
            [param: MarshalAs (UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// The declared type is AcLineWeight while the alias names ACAD_LWEIGHT; only the enum's
        /// integer value crosses.
        /// </summary>
        [DispId (1300)]
        [ComAliasName ("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1300)]
            [return: ComAliasName ("TeighaX.ACAD_LWEIGHT")]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1300)]
            [param: In]
            [param: ComAliasName ("TeighaX.ACAD_LWEIGHT")]
            set; }

        /// <summary>
        /// A 32-bit int, read-only like OwnerID below.
        /// </summary>
        [DispId (1029)]
        int ObjectID { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1029)]
            get; }

        [DispId (1030)]
        object Application { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1030)]
            [return: MarshalAs (UnmanagedType.IDispatch)]
            get; }

        [DispId (3)]
        [ComAliasName ("TeighaX.AcAlignment")]
        AcAlignment Alignment { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (3)]
            [return: ComAliasName ("TeighaX.AcAlignment")]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (3)]
            [param: In]
            [param: ComAliasName ("TeighaX.AcAlignment")]
            set; }

        /// <summary>
        /// Like InsertionPoint, read and written as a VARIANT in object.
        /// </summary>
        [DispId (12)]
        object Normal { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (12)]
            [return: MarshalAs (UnmanagedType.Struct)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (12)]
            [param: In]
            [param: MarshalAs (UnmanagedType.Struct)]
            set; }

        /// <summary>
        /// Read-only and flagged in metadata the same way as Erase.
        /// </summary>
        [DispId (1398)]
        int EntityType { [MethodImpl (MethodImplOptions.InternalCall)]
            [TypeLibFunc (64)]
            [DispId (1398)]
            get; }

        [DispId (1397)]
        string EntityName { [MethodImpl (MethodImplOptions.InternalCall)]
            [TypeLibFunc (64)]
            [DispId (1397)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; }

        [DispId (4)]
        [ComAliasName ("TeighaX.AcHorizontalAlignment")]
        AcHorizontalAlignment HorizontalAlignment { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (4)]
            [TypeLibFunc (64)]
            [return: ComAliasName ("TeighaX.AcHorizontalAlignment")]
            get; [MethodImpl (MethodImplOptions.InternalCall)]
            [TypeLibFunc (64)]
            [DispId (4)]
            [param: In]
            [param: ComAliasName ("TeighaX.AcHorizontalAlignment")]
            set; }

        [DispId (1034)]
        int OwnerID { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1034)]
            get; }

        /// <summary>
        /// Shares its name with the ScaleEntity parameter, but this is a separate property with its
        /// own DispId and slot.
        /// </summary>
        [DispId (8)]
        [ComAliasName ("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (8)]
            [return: ComAliasName ("TeighaX.ACAD_NOUNITS")]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (8)]
            [param: In]
            [param: ComAliasName ("TeighaX.ACAD_NOUNITS")]
            set; }

        [DispId (7)]
        [ComAliasName ("TeighaX.ACAD_ANGLE")]
        double Rotation { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (7)]
            [return: ComAliasName ("TeighaX.ACAD_ANGLE")]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (7)]
            [param: In]
            [param: ComAliasName ("TeighaX.ACAD_ANGLE")]
            set; }

        [DispId (1284)]
        bool Visible { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1284)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1284)]
            [param: In]
            set; }

        /// <summary>
        /// Strings cross as BSTRs: a managed string is copied out on set and a new string built on
        /// get.
        /// </summary>
        [DispId (1)]
        string TextString { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1)]
            [return: MarshalAs (UnmanagedType.BStr)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (1)]
            [param: In]
            [param: MarshalAs (UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// The last declared member, so it holds the final vtable slot of this interface.
        /// </summary>
        [DispId (15)]
        bool UpsideDown { [MethodImpl (MethodImplOptions.InternalCall)] [DispId (15)]
            get; [MethodImpl (MethodImplOptions.InternalCall)] [DispId (15)]
            [param: In]
            set; }
        #endregion
    }
}
