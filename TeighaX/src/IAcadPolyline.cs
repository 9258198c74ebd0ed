/*
 * Declares COM interop interfaces through which .NET code drives polyline entities and display
 * preferences in an unmanaged drawing object model. None of the members has a managed body: each
 * is marked InternalCall with runtime code type, so the runtime forwards every call to the COM
 * object behind the runtime-callable wrapper. Because both interfaces are dual, a caller can reach
 * a member through its vtable slot or late-bound through IDispatch by its DispId. Values with no
 * fixed static shape, such as point arguments, vertex lists and returned object sets, cross as
 * VARIANTs held in object. The preferences interface is a separate root interface exposing only
 * its owning application.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using TeighaX;

namespace TeighaX
{
    /// <summary>
    /// Redeclares the whole IAcadEntity member list before its own members because a ComImport
    /// interface's vtable is built only from the members it declares itself. Slots follow
    /// declaration order, not DispId order, which is why Erase (1141) and TrueColor (1302) sit
    /// between 1035 and 1281. Moving, inserting or deleting any member shifts every later slot and
    /// sends early-bound calls to the wrong native method, while late-bound calls by DispId are
    /// unaffected.
    /// </summary>
    [Guid("8C60FDCD-785A-40EA-92FE-6DC1DAC29E7B")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    [ComImport]
    public interface IAcadPolyline : IAcadEntity
    {
        /// <summary>
        /// Read-only BSTR that the marshaler converts to a managed string on return; the property
        /// and its getter carry the same DispId so both binding paths agree.
        /// </summary>
        [DispId(1024)]
        string Handle {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1024)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }

        [DispId(1025)]
        string ObjectName {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1025)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }

        /// <summary>
        /// AppName goes in as a BSTR and the two results come back as VARIANTs in out parameters,
        /// so the caller need not initialise them but must check their runtime types before
        /// casting.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Takes the two sets as VARIANT inputs in the same order GetXData returns them; unlike
        /// GetXData it has no application-name argument.
        /// </summary>
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);

        /// <summary>
        /// Delete (1028) and the hidden Erase (1141) are separate dispatch members, and a caller's
        /// choice decides which native entry point runs.
        /// </summary>
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Delete();

        [DispId(1029)]
        int ObjectID {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1029)] get;
        }

        /// <summary>
        /// Returns the application as an untyped IDispatch object, so callers cast it or bind late;
        /// IAcadPreferencesDisplay.Application below returns the typed AcadApplication instead.
        /// </summary>
        [DispId(1030)]
        object Application {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1030)] [return: MarshalAs(UnmanagedType.IDispatch)] get;
        }

        /// <summary>
        /// TypeLibFunc(64) is the hidden flag: the getter stays callable but is left out of object
        /// browsers and IntelliSense-style listings.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(64), DispId(1031)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }

        [DispId(1032)]
        bool HasExtensionDictionary {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1032)] get;
        }

        /// <summary>
        /// Marshaled as a typed interface, so the caller receives a wrapper usable as
        /// IAcadDictionary without a cast.
        /// </summary>
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        [DispId(1034)]
        int OwnerID {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1034)] get;
        }

        [DispId(1035)]
        object Document {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1035)] [return: MarshalAs(UnmanagedType.IDispatch)] get;
        }

        /// <summary>
        /// Hidden like Database; it still occupies its own vtable slot at this position.
        /// </summary>
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1141)]
        void Erase();

        /// <summary>
        /// Getter and setter map to the get and put halves of one COM property; the setter hands
        /// the native side an interface pointer rather than a value.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1302)] [return: MarshalAs(UnmanagedType.Interface)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1302)] [param: In, MarshalAs(UnmanagedType.Interface)] set;
        }

        [DispId(1281)]
        string Layer {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1281)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1281)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }

        [DispId(1282)]
        string Linetype {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1282)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1282)] [param: MarshalAs(UnmanagedType.BStr), In] set;
        }

        /// <summary>
        /// ComAliasName only records the type-library typedef name; the value crosses as a plain
        /// double in both directions.
        /// </summary>
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        [DispId(1283)]
        double LinetypeScale {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1283)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1283)] [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set;
        }

        [DispId(1284)]
        bool Visible {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1284)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1284)] [param: In] set;
        }

        /// <summary>
        /// Count and angle cross as plain int and double, while the centre and the result are
        /// VARIANTs whose runtime type the caller must inspect before use.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);

        /// <summary>
        /// All six arguments are scalars passed by value; only the result needs VARIANT marshaling.
        /// </summary>
        [DispId(1286)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Highlight([In] bool HighlightFlag);

        /// <summary>
        /// Returns the new object as IDispatch, so it comes back untyped like Application.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        /// <summary>
        /// Both points are VARIANT inputs; nothing is returned, so the change shows only on the
        /// entity itself.
        /// </summary>
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [MarshalAs(UnmanagedType.Struct), In] object ToPoint);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1290)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

        /// <summary>
        /// The two VARIANT points and the angle are all inputs; the call returns nothing.
        /// </summary>
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Rotate3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

        /// <summary>
        /// Unlike Move and Rotate this returns a new object as IDispatch, the same way Copy does.
        /// </summary>
        [DispId(1292)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);

        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1294)]
        void ScaleEntity([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double ScaleFactor);

        /// <summary>
        /// The matrix crosses as a single VARIANT input.
        /// </summary>
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1296)]
        void Update();

        /// <summary>
        /// Both corners come back as VARIANT out parameters, so neither needs a value before the
        /// call.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// The option crosses as the AcExtendOption enum under its type-library alias; the other
        /// object goes in as IDispatch and the result returns as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        [DispId(1299)]
        string PlotStyleName {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1299)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1299)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// The alias keeps the type-library name, and the value crosses as the AcLineWeight enum.
        /// </summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1300)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1300)] [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set;
        }

        /// <summary>
        /// Read-only and typed, so the collection comes back as a usable IAcadHyperlinks wrapper.
        /// </summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1301)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }

        /// <summary>
        /// Declared before 1397 and 1398 because slot order, not DispId order, fixes the vtable
        /// layout.
        /// </summary>
        [DispId(1399)]
        string Material {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1399)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1399)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }

        [DispId(1397)]
        string EntityName {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1397), TypeLibFunc(64)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }

        [DispId(1398)]
        int EntityType {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(64), DispId(1398)] get;
        }

        /// <summary>
        /// Lowercase name and hidden flag kept as declared; the value crosses as the ACAD_COLOR
        /// enum, alongside the separate TrueColor property.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1280), TypeLibFunc(64)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1280), TypeLibFunc(64)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set;
        }

        /// <summary>
        /// Polyline-specific members start here at DispId 1; the whole vertex list is read and
        /// replaced as one VARIANT.
        /// </summary>
        [DispId(1)]
        object Coordinates {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
        }

        [DispId(2)]
        object Normal {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)] [param: MarshalAs(UnmanagedType.Struct), In] set;
        }

        [DispId(3)]
        double Thickness {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)] [param: In] set;
        }

        /// <summary>
        /// The vertex goes in as a VARIANT; its expected shape is not fixed by this signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void AppendVertex([MarshalAs(UnmanagedType.Struct), In] object vertex);

        /// <summary>
        /// The resulting pieces come back together in one VARIANT.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Explode();

        /// <summary>
        /// Index is a plain int passed by value; its valid range is decided by the native side.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        double GetBulge([In] int Index);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetBulge([In] int Index, [In] double bulge);

        /// <summary>
        /// StartWidth is out, so it needs no value beforehand; EndWidth is ref, so C# requires the
        /// caller to assign it before the call, and the native side can overwrite it.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetWidth([In] int Index, out double StartWidth, ref double EndWidth);

        /// <summary>
        /// EndWidth has no In attribute, but as a by-value double it still travels into the call
        /// only.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetWidth([In] int Index, [In] double StartWidth, double EndWidth);

        [DispId(10)]
        double ConstantWidth {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(10)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(10)] [param: In] set;
        }

        /// <summary>
        /// The offset result is a VARIANT, like Explode's, whose contents the caller must inspect.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Offset([In] double Distance);

        [DispId(12)]
        double Elevation {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(12)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(12)] [param: In] set;
        }

        /// <summary>
        /// The enum crosses under its type-library alias in both accessors.
        /// </summary>
        [ComAliasName("TeighaX.AcPolylineType")]
        [DispId(13)]
        AcPolylineType Type {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)] [return: ComAliasName("TeighaX.AcPolylineType")] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)] [param: In, ComAliasName("TeighaX.AcPolylineType")] set;
        }

        [DispId(14)]
        bool Closed {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)] [param: In] set;
        }

        [DispId(15)]
        bool LinetypeGeneration {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)] [param: In] set;
        }

        /// <summary>
        /// Read-only; with no setter the value can only change through edits to the geometry
        /// members.
        /// </summary>
        [DispId(16)]
        double Area {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(16)] get;
        }

        /// <summary>
        /// IndexerName makes the CLR accessor names get_Coordinate and set_Coordinate, matching the
        /// COM property at DispId 17, while C# callers still write polyline[i].
        /// </summary>
        [IndexerName("Coordinate")]
        [DispId(17)]
        object this[[In] int Index] {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)] [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)] [param: MarshalAs(UnmanagedType.Struct), In] set;
        }

        /// <summary>
        /// Read-only like Area; it exposes only a getter.
        /// </summary>
        [DispId(18)]
        double Length {[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(18)] get;
        }
    }

    /// <summary>
    /// Root dual interface not derived from IAcadEntity, so it needs no redeclared members and its
    /// single property fills the first slot after IDispatch.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    [Guid("7F5BB426-7FEF-4E28-9F94-4239486AA032")]
    [ComImport]
    public interface IAcadPreferencesDisplay
    {
        /// <summary>
        /// Marshaled as a typed AcadApplication interface, so callers get a strongly typed wrapper
        /// instead of the untyped object the polyline's Application returns.
        /// </summary>
        [DispId(1610743808)]
        AcadApplication Application
        {
            [DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
