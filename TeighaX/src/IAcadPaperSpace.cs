/*
 * Declares a COM interface through which .NET code reaches a paper-space block object in a
 * drawing: each call is forwarded by the runtime to the native object, with no managed body.
 * Strings cross as BSTRs, while points and other loosely typed values cross as VARIANTs (object
 * marshaled as UnmanagedType.Struct). Most calls return the interface of a newly created entity,
 * so a caller usually chains an Add call with further calls on the result. Reads (Count, Item,
 * enumeration) and writes (Add…, Delete, Bind) all go to the same native object, and any call
 * returning a failing HRESULT surfaces as a COMException because no member uses PreserveSig.
 */
namespace TeighaX
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    /// <summary>
    /// The Guid is the interface id used when the runtime queries the native object for this
    /// interface. DefaultMember("Item") makes Item the default member seen through reflection and
    /// late binding. TypeLibType 0x1040 combines the Dual and Dispatchable flags, so a call may go
    /// through the vtable slot or through IDispatch by DispId; both must keep matching the native
    /// object.
    /// </summary>
    [ComImport, Guid("39377F68-1F53-4433-90AE-05526FEA4FE5"), DefaultMember("Item"), TypeLibType(0x1040)]
    public interface IAcadPaperSpace : IAcadBlock
    {
        /// <summary>
        /// The members from here down to Erase repeat ones already on IAcadBlock because a managed
        /// COM interface's vtable is built only from its own declared members in declaration order.
        /// Reordering, inserting or deleting any member shifts every later slot and sends
        /// early-bound calls to the wrong native method.
        /// </summary>
        [DispId(0x400)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x400)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x401)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x401)][return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Both results come back through out parameters as VARIANTs boxed into object, so the
        /// caller must check and cast them; AppName is the only input.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Takes the type and value data as two VARIANTs, the same shape that GetXData hands back,
        /// so values read there can be passed straight back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        /// <summary>
        /// Delete and Erase both take no arguments and return nothing; a failure is reported only
        /// as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        void Delete();
        [DispId(0x405)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x405)] get; }
        [DispId(0x406)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x406)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// TypeLibFunc 0x40 is the Hidden flag, which hides Database from type-library browsers but
        /// still leaves it callable.
        /// </summary>
        [DispId(0x407)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x407)][return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x408)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        [DispId(0x40a)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40a)] get; }
        /// <summary>
        /// Document and Application come back as IDispatch wrapped in a plain object, so callers
        /// use late binding or a cast to reach their members.
        /// </summary>
        [DispId(0x40b)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40b)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// DispId 0x475 is outside the 0x400 run of the members above it; late-bound calls must use
        /// exactly this id, while early-bound calls use the vtable position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x475), TypeLibFunc(0x40)]
        void Erase();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, which ties in with DefaultMember("Item").
        /// Index is a VARIANT, so any key type the native object accepts can be passed; a key it
        /// rejects throws COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadEntity Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the native IEnumVARIANT in an
        /// IEnumerator, which lets foreach walk the entities. TypeLibFunc 0x41 marks it Hidden and
        /// Restricted so it stays out of type-library browsing.
        /// </summary>
        [TypeLibFunc(0x41), MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Count is read-only; it moves only when entities are added or removed through the native
        /// object.
        /// </summary>
        [DispId(0x600)]
        int Count { [DispId(0x600), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x601)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x601)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x601), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.BStr), In] set; }
        /// <summary>
        /// Origin is read and written as a VARIANT, so the caller must supply a value the native
        /// object accepts as a point; a rejected value throws on set.
        /// </summary>
        [DispId(0x602)]
        object Origin { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x602)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0x602), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.Struct), In] set; }
        /// <summary>
        /// The new object comes back as IDispatch in a plain object, not as a typed interface, so
        /// it can only be used through late binding or a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x603)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AddCustomObject([MarshalAs(UnmanagedType.BStr), In] string ClassName);
        /// <summary>
        /// The Add methods from here on share one shape: point arguments are object values
        /// marshaled as VARIANTs, scalars cross as double or int, and the result is the interface
        /// of the new entity created in this block. A bad argument surfaces as COMException and
        /// returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x604)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DFace Add3DFace([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3, [MarshalAs(UnmanagedType.Struct), In] object Point4);
        /// <summary>
        /// M and N are passed as separate ints next to the single PointsMatrix VARIANT that holds
        /// the points.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x605)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPolygonMesh Add3DMesh([In] int M, [In] int N, [MarshalAs(UnmanagedType.Struct), In] object PointsMatrix);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x606)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DPolyline Add3DPoly([MarshalAs(UnmanagedType.Struct), In] object PointsArray);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x607)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadArc AddArc([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double Radius, [In] double StartAngle, [In] double EndAngle);
        /// <summary>
        /// Mode uses the AcAttributeMode enum; the ComAliasName only records the type-library
        /// alias, and the value crosses as its underlying integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x608)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadAttribute AddAttribute([In] double Height, [ComAliasName("TeighaX.AcAttributeMode"), In] AcAttributeMode Mode, [MarshalAs(UnmanagedType.BStr), In] string Prompt, [MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [MarshalAs(UnmanagedType.BStr), In] string Tag, [MarshalAs(UnmanagedType.BStr), In] string Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x609)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddBox([MarshalAs(UnmanagedType.Struct), In] object Origin, [In] double Length, [In] double Width, [In] double Height);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadCircle AddCircle([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double Radius);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddCone([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double BaseRadius, [In] double Height);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60c)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddCylinder([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double Radius, [In] double Height);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60d)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimAligned AddDimAligned([MarshalAs(UnmanagedType.Struct), In] object ExtLine1Point, [MarshalAs(UnmanagedType.Struct), In] object ExtLine2Point, [MarshalAs(UnmanagedType.Struct), In] object TextPosition);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimAngular AddDimAngular([MarshalAs(UnmanagedType.Struct), In] object AngleVertex, [MarshalAs(UnmanagedType.Struct), In] object FirstEndPoint, [MarshalAs(UnmanagedType.Struct), In] object SecondEndPoint, [MarshalAs(UnmanagedType.Struct), In] object TextPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimDiametric AddDimDiametric([MarshalAs(UnmanagedType.Struct), In] object ChordPoint, [MarshalAs(UnmanagedType.Struct), In] object FarChordPoint, [In] double LeaderLength);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x610)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimRotated AddDimRotated([MarshalAs(UnmanagedType.Struct), In] object ExtLine1Point, [MarshalAs(UnmanagedType.Struct), In] object ExtLine2Point, [MarshalAs(UnmanagedType.Struct), In] object DimLineLocation, [In] double RotationAngle);
        [DispId(0x611), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimOrdinate AddDimOrdinate([MarshalAs(UnmanagedType.Struct), In] object DefinitionPoint, [MarshalAs(UnmanagedType.Struct), In] object LeaderEndPoint, [In] int UseXAxis);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x612)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimRadial AddDimRadial([MarshalAs(UnmanagedType.Struct), In] object Center, [MarshalAs(UnmanagedType.Struct), In] object ChordPoint, [In] double LeaderLength);
        [DispId(0x613), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadEllipse AddEllipse([MarshalAs(UnmanagedType.Struct), In] object Center, [MarshalAs(UnmanagedType.Struct), In] object MajorAxis, [In] double RadiusRatio);
        [DispId(0x614), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddEllipticalCone([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double MajorRadius, [In] double MinorRadius, [In] double Height);
        [DispId(0x615), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddEllipticalCylinder([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double MajorRadius, [In] double MinorRadius, [In] double Height);
        /// <summary>
        /// Profile must be an IAcadRegion interface, while TaperAngle and Height are plain doubles.
        /// </summary>
        [DispId(0x616), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddExtrudedSolid([MarshalAs(UnmanagedType.Interface), In] IAcadRegion Profile, [In] double Height, [In] double TaperAngle);
        /// <summary>
        /// Path is taken as any IDispatch object rather than a typed interface, so any automation
        /// object can be passed; whether it is usable as a path is decided on the native side.
        /// </summary>
        [DispId(0x617), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddExtrudedSolidAlongPath([MarshalAs(UnmanagedType.Interface), In] IAcadRegion Profile, [MarshalAs(UnmanagedType.IDispatch), In] object Path);
        /// <summary>
        /// Annotation is passed as an IAcadEntity interface and Type as AcLeaderType, which crosses
        /// as an integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x618)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadLeader AddLeader([MarshalAs(UnmanagedType.Struct), In] object PointsArray, [MarshalAs(UnmanagedType.Interface), In] IAcadEntity Annotation, [In, ComAliasName("TeighaX.AcLeaderType")] AcLeaderType Type);
        [DispId(0x619), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMText AddMText([MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [In] double Width, [MarshalAs(UnmanagedType.BStr), In] string Text);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPoint AddPoint([MarshalAs(UnmanagedType.Struct), In] object Point);
        [DispId(0x61b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadLWPolyline AddLightWeightPolyline([MarshalAs(UnmanagedType.Struct), In] object VerticesList);
        [DispId(0x61c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPolyline AddPolyline([MarshalAs(UnmanagedType.Struct), In] object VerticesList);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x61d)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadRay AddRay([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);
        /// <summary>
        /// Unlike the other Add methods, AddRegion returns a VARIANT boxed in object rather than an
        /// interface, so the caller must inspect and cast what comes back.
        /// </summary>
        [DispId(0x61e), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AddRegion([MarshalAs(UnmanagedType.Struct), In] object ObjectList);
        [DispId(0x61f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddRevolvedSolid([MarshalAs(UnmanagedType.Interface), In] IAcadRegion Profile, [MarshalAs(UnmanagedType.Struct), In] object AxisPoint, [MarshalAs(UnmanagedType.Struct), In] object AxisDir, [In] double Angle);
        [DispId(0x620), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadShape AddShape([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [In] double ScaleFactor, [In] double RotationAngle);
        [DispId(0x621), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadSolid AddSolid([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3, [MarshalAs(UnmanagedType.Struct), In] object Point4);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x622)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddSphere([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double Radius);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x623)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadSpline AddSpline([MarshalAs(UnmanagedType.Struct), In] object PointsArray, [MarshalAs(UnmanagedType.Struct), In] object StartTangent, [MarshalAs(UnmanagedType.Struct), In] object EndTangent);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x624)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadText AddText([MarshalAs(UnmanagedType.BStr), In] string TextString, [MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [In] double Height);
        [DispId(0x625), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadTolerance AddTolerance([MarshalAs(UnmanagedType.BStr), In] string Text, [MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [MarshalAs(UnmanagedType.Struct), In] object Direction);
        [DispId(0x626), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddTorus([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double TorusRadius, [In] double TubeRadius);
        [DispId(0x627), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadTrace AddTrace([MarshalAs(UnmanagedType.Struct), In] object PointsArray);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x628)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcad3DSolid AddWedge([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double Length, [In] double Width, [In] double Height);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x629)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadXline AddXline([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);
        /// <summary>
        /// Password carries the Optional attribute, so callers may omit it; the other scale and
        /// rotation values are required doubles.
        /// </summary>
        [DispId(0x62a), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadBlockReference InsertBlock([MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [MarshalAs(UnmanagedType.BStr), In] string Name, [In] double Xscale, [In] double Yscale, [In] double Zscale, [In] double Rotation, [MarshalAs(UnmanagedType.Struct), Optional, In] object Password);
        /// <summary>
        /// PatternType is a plain int, not an enum, so nothing checks its range on the managed
        /// side. Associativity is a bool, which COM interface calls marshal as VARIANT_BOOL by
        /// default. HatchObjectType is optional.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadHatch AddHatch([In] int PatternType, [MarshalAs(UnmanagedType.BStr), In] string PatternName, [In] bool Associativity, [MarshalAs(UnmanagedType.Struct), Optional, In] object HatchObjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62c)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadRasterImage AddRaster([MarshalAs(UnmanagedType.BStr), In] string imageFileName, [MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [In] double ScaleFactor, [In] double RotationAngle);
        [DispId(0x62d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadLine AddLine([MarshalAs(UnmanagedType.Struct), In] object StartPoint, [MarshalAs(UnmanagedType.Struct), In] object EndPoint);
        /// <summary>
        /// IsLayout, IsXRef and IsDynamicBlock are read-only flags with no setter, so they can only
        /// be queried.
        /// </summary>
        [DispId(0x62e)]
        bool IsLayout { [DispId(0x62e), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x62f)]
        IAcadLayout Layout { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x62f)][return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x630)]
        bool IsXRef { [DispId(0x630), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// NumRows and NumColumns, and also RowSpacing and ColumnSpacing, are declared as int, so
        /// fractional spacing cannot be passed through this signature. Password is optional, as in
        /// InsertBlock.
        /// </summary>
        [DispId(0x631), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMInsertBlock AddMInsertBlock([MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [MarshalAs(UnmanagedType.BStr), In] string Name, [In] double Xscale, [In] double Yscale, [In] double Zscale, [In] double Rotation, [In] int NumRows, [In] int NumColumns, [In] int RowSpacing, [In] int ColumnSpacing, [MarshalAs(UnmanagedType.Struct), Optional, In] object Password);
        [DispId(0x632), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPolyfaceMesh AddPolyfaceMesh([MarshalAs(UnmanagedType.Struct), In] object VertexList, [MarshalAs(UnmanagedType.Struct), In] object FaceList);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x633)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMLine AddMLine([MarshalAs(UnmanagedType.Struct), In] object VertexList);
        [DispId(0x634), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDim3PointAngular AddDim3PointAngular([MarshalAs(UnmanagedType.Struct), In] object AngleVertex, [MarshalAs(UnmanagedType.Struct), In] object FirstEndPoint, [MarshalAs(UnmanagedType.Struct), In] object SecondEndPoint, [MarshalAs(UnmanagedType.Struct), In] object TextPoint);
        /// <summary>
        /// XRefDatabase returns an IAcadDatabase interface, the same type that Database returns.
        /// </summary>
        [DispId(0x635)]
        IAcadDatabase XRefDatabase { [DispId(0x635), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// bOverlay is a bool marshaled as VARIANT_BOOL. Password is the only optional argument;
        /// PathName and Name are both required BSTRs.
        /// </summary>
        [DispId(0x636), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadExternalReference AttachExternalReference([MarshalAs(UnmanagedType.BStr), In] string PathName, [MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [In] double Xscale, [In] double Yscale, [In] double Zscale, [In] double Rotation, [In] bool bOverlay, [MarshalAs(UnmanagedType.Struct), Optional, In] object Password);
        /// <summary>
        /// Unload, Reload, Bind and Detach return nothing, so success is known only by the absence
        /// of an exception.
        /// </summary>
        [DispId(0x637), MethodImpl(MethodImplOptions.InternalCall)]
        void Unload();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x638)]
        void Reload();
        /// <summary>
        /// bPrefixName is the only input to Bind and crosses as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x639)]
        void Bind([In] bool bPrefixName);
        [DispId(0x63a), MethodImpl(MethodImplOptions.InternalCall)]
        void Detach();
        /// <summary>
        /// The row and column counts are ints, while RowHeight and ColWidth are doubles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadTable AddTable([MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [In] int NumRows, [In] int NumColumns, [In] double RowHeight, [In] double ColWidth);
        /// <summary>
        /// Path and Comments are read and written as BSTRs; setting one sends the new string
        /// straight to the native object.
        /// </summary>
        [DispId(0x63c)]
        string Path { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63c)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63c)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x63d)]
        string Comments { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63d)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63d)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Units and BlockScaling are enum-typed properties whose values cross as integers; the
        /// ComAliasName on the getter and on the setter parameter only records the type-library
        /// alias.
        /// </summary>
        [DispId(0x63e), ComAliasName("TeighaX.AcInsertUnits")]
        AcInsertUnits Units { [DispId(0x63e), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcInsertUnits")] get; [DispId(0x63e), MethodImpl(MethodImplOptions.InternalCall)][param: ComAliasName("TeighaX.AcInsertUnits"), In] set; }
        /// <summary>
        /// Explodable can be both read and written; the bool crosses as VARIANT_BOOL.
        /// </summary>
        [DispId(0x63f)]
        bool Explodable { [DispId(0x63f), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x63f)][param: In] set; }
        [DispId(0x640), ComAliasName("TeighaX.AcBlockScaling")]
        AcBlockScaling BlockScaling { [DispId(0x640), MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("TeighaX.AcBlockScaling")] get; [DispId(0x640), MethodImpl(MethodImplOptions.InternalCall)][param: In, ComAliasName("TeighaX.AcBlockScaling")] set; }
        [DispId(0x641)]
        bool IsDynamicBlock { [DispId(0x641), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x642), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimArcLength AddDimArc([MarshalAs(UnmanagedType.Struct), In] object ArcCenter, [MarshalAs(UnmanagedType.Struct), In] object FirstEndPoint, [MarshalAs(UnmanagedType.Struct), In] object SecondEndPoint, [MarshalAs(UnmanagedType.Struct), In] object ArcPoint);
        [DispId(0x643), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDimRadialLarge AddDimRadialLarge([MarshalAs(UnmanagedType.Struct), In] object Center, [MarshalAs(UnmanagedType.Struct), In] object ChordPoint, [MarshalAs(UnmanagedType.Struct), In] object OverrideCenter, [MarshalAs(UnmanagedType.Struct), In] object JogPoint, [In] double JogAngle);
        [DispId(0x644), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadSection AddSection([MarshalAs(UnmanagedType.Struct), In] object FromPoint, [MarshalAs(UnmanagedType.Struct), In] object ToPoint, [MarshalAs(UnmanagedType.Struct), In] object planeVector);
        /// <summary>
        /// Besides the new leader, the native call fills leaderLineIndex through an out parameter,
        /// so the caller must supply an int variable to receive it.
        /// </summary>
        [DispId(0x645), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadMLeader AddMLeader([MarshalAs(UnmanagedType.Struct), In] object PointsArray, out int leaderLineIndex);
        /// <summary>
        /// DispId 1 breaks the 0x6xx sequence used by the members above it. Late-bound calls must
        /// use id 1, while early-bound calls reach AddPViewport through its last vtable slot, so it
        /// has to stay last.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadPViewport AddPViewport([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double Width, [In] double Height);
    }
}
