/*
 * Declares the COM-imported interface through which .NET code drives a circle entity: the runtime
 * forwards each call to the native object, passing strings as BSTRs and points, arrays and other
 * loosely typed values as VARIANTs held in object parameters. Entity-wide members such as handle,
 * extended data, layer, transforms and bounding box come first, and the circle's own geometry
 * members with DispIds 1 to 8 come last. A ComImport interface's vtable holds only the members it
 * declares, in declaration order, so adding, removing or reordering any member shifts every later
 * slot and sends early-bound calls to the wrong native method.
 */
#pragma warning disable 1591

namespace TeighaX {
    using System.Runtime.InteropServices;
    
    
    /// <member>TeighaX.IAcadCircle.Handle</member>
    /// <member>TeighaX.IAcadCircle.ObjectName</member>
    /// <member>TeighaX.IAcadCircle.GetXData</member>
    /// <member>TeighaX.IAcadCircle.SetXData</member>
    /// <member>TeighaX.IAcadCircle.Linetype</member>
    /// <member>TeighaX.IAcadCircle.LinetypeScale</member>
    /// <member>TeighaX.IAcadCircle.color</member>
    /// <member>TeighaX.IAcadCircle.Delete</member>
    /// <member>TeighaX.IAcadCircle.ObjectID</member>
    /// <member>TeighaX.IAcadCircle.Application</member>
    /// <member>TeighaX.IAcadCircle.Database</member>
    /// <member>TeighaX.IAcadCircle.HasExtensionDictionary</member>
    /// <member>TeighaX.IAcadCircle.GetExtensionDictionary</member>
    /// <member>TeighaX.IAcadCircle.OwnerID</member>
    /// <member>TeighaX.IAcadCircle.Document</member>
    /// <member>TeighaX.IAcadCircle.Erase</member>
    /// <member>TeighaX.IAcadCircle.EntityName</member>
    /// <member>TeighaX.IAcadCircle.EntityType</member>
    /// <member>TeighaX.IAcadCircle.TrueColor</member>
    /// <member>TeighaX.IAcadCircle.Layer</member>
    /// <member>TeighaX.IAcadCircle.Lineweight</member>
    /// <member>TeighaX.IAcadCircle.Visible</member>
    /// <member>TeighaX.IAcadCircle.Hyperlinks</member>
    /// <member>TeighaX.IAcadCircle.Material</member>
    /// <member>TeighaX.IAcadCircle.PlotStyleName</member>
    /// <member>TeighaX.IAcadCircle.ArrayPolar</member>
    /// <member>TeighaX.IAcadCircle.ArrayRectangular</member>
    /// <member>TeighaX.IAcadCircle.Highlight</member>
    /// <member>TeighaX.IAcadCircle.Copy</member>
    /// <member>TeighaX.IAcadCircle.Move</member>
    /// <member>TeighaX.IAcadCircle.Rotate</member>
    /// <member>TeighaX.IAcadCircle.Rotate3D</member>
    /// <member>TeighaX.IAcadCircle.Mirror</member>
    /// <member>TeighaX.IAcadCircle.Mirror3D</member>
    /// <member>TeighaX.IAcadCircle.ScaleEntity</member>
    /// <member>TeighaX.IAcadCircle.TransformBy</member>
    /// <member>TeighaX.IAcadCircle.Update</member>
    /// <member>TeighaX.IAcadCircle.GetBoundingBox</member>
    /// <member>TeighaX.IAcadCircle.IntersectWith</member>
    /// <member>TeighaX.IAcadCircle.Center</member>
    /// <member>TeighaX.IAcadCircle.Radius</member>
    /// <member>TeighaX.IAcadCircle.Diameter</member>
    /// <member>TeighaX.IAcadCircle.Circumference</member>
    /// <member>TeighaX.IAcadCircle.Area</member>
    /// <member>TeighaX.IAcadCircle.Normal</member>
    /// <member>TeighaX.IAcadCircle.Thickness</member>
    /// <member>TeighaX.IAcadCircle.Offset</member>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E23D2B17-487F-4016-A5D4-6C27643F308F")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4160)]
    public interface IAcadCircle : IAcadEntity {
        
        /// <summary>
        /// DispIds serve late-bound IDispatch callers, while early-bound calls go by slot position;
        /// both must match the native type library, or one of the two call paths breaks.
        /// </summary>
        [DispId(1024)]
        string Handle {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1025)]
        string ObjectName {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Both results come back as VARIANTs in out parameters, so the caller receives untyped
        /// objects and must cast them itself.
        /// </summary>
        [DispId(1026)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Type and value cross as VARIANTs; the runtime wraps each managed object, so a managed
        /// array is sent as a SAFEARRAY.
        /// </summary>
        [DispId(1027)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        [DispId(1028)]
        void Delete();
        
        /// <summary>
        /// This integer is the kind of value IAcadDatabase.ObjectIdToObject takes to return the
        /// live object.
        /// </summary>
        [DispId(1029)]
        int ObjectID {
            get;
        }
        
        /// <summary>
        /// Returned as a bare IDispatch object, so its members are reachable only late-bound or
        /// after casting to a matching imported interface.
        /// </summary>
        [DispId(1030)]
        object Application {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// TypeLibFunc(64) is the FHidden flag: it hides the member from type-library browsers but
        /// leaves it callable.
        /// </summary>
        [DispId(1031)]
        IAcadDatabase Database {
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [DispId(1032)]
        bool HasExtensionDictionary {
            get;
        }
        
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        
        [DispId(1034)]
        int OwnerID {
            get;
        }
        
        [DispId(1035)]
        object Document {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(1141)]
        [TypeLibFunc(64)]
        void Erase();
        
        /// <summary>
        /// Declared before Layer despite its higher DispId, because slot position rather than
        /// DispId decides where an early-bound call lands; keep this order.
        /// </summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        [DispId(1281)]
        string Layer {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(1282)]
        string Linetype {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ComAliasName only records the type library's alias for this double and does not change
        /// how the value is marshaled.
        /// </summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        [DispId(1284)]
        bool Visible {
            get;
            [param: In]
            set;
        }
        
        /// <summary>
        /// The center point goes in as a VARIANT and the created copies come back as one untyped
        /// VARIANT object that the caller must cast.
        /// </summary>
        [DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        
        [DispId(1287)]
        void Highlight([In] bool HighlightFlag);
        
        /// <summary>
        /// The new object comes back as IDispatch rather than IAcadCircle, so cast it to reach
        /// typed members.
        /// </summary>
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        
        /// <summary>
        /// Both points are VARIANT objects, so the compiler does not check what they contain.
        /// </summary>
        [DispId(1289)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        [DispId(1290)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        
        [DispId(1291)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        
        [DispId(1294)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        
        /// <summary>
        /// The matrix is passed as a VARIANT, with no compile-time check of its shape.
        /// </summary>
        [DispId(1295)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        [DispId(1296)]
        void Update();
        
        /// <summary>
        /// The minimum and maximum corners come back as two out VARIANTs that the caller must cast.
        /// </summary>
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// The other entity is passed as IDispatch, so any COM object compiles here, and the option
        /// enum crosses as its integer value.
        /// </summary>
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        
        [DispId(1299)]
        string PlotStyleName {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [DispId(1399)]
        string Material {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Hidden like Erase and Database, but still callable.
        /// </summary>
        [DispId(1397)]
        string EntityName {
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1398)]
        int EntityType {
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// The lower-case name stands as declared; it carries DispId 1280 yet sits last among the
        /// entity members, which is correct for the slot layout.
        /// </summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            [TypeLibFunc(64)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            get;
            [TypeLibFunc(64)]
            [param: In, ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// The circle's own members start here at DispId 1, and the center point is read and
        /// written as a VARIANT.
        /// </summary>
        [DispId(1)]
        object Center {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Radius, Diameter, Circumference and Area are separate settable properties, each with its
        /// own DispId; the interface itself keeps no relation between them.
        /// </summary>
        [DispId(2)]
        double Radius {
            get;
            [param: In]
            set;
        }
        
        [DispId(3)]
        double Diameter {
            get;
            [param: In]
            set;
        }
        
        [DispId(4)]
        double Circumference {
            get;
            [param: In]
            set;
        }
        
        [DispId(5)]
        double Area {
            get;
            [param: In]
            set;
        }
        
        [DispId(6)]
        object Normal {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        [DispId(7)]
        double Thickness {
            get;
            [param: In]
            set;
        }
        
        /// <summary>
        /// The distance is a plain double, while the resulting objects return as one untyped
        /// VARIANT.
        /// </summary>
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Offset([In] double Distance);
    }
}
#pragma warning restore 1591
