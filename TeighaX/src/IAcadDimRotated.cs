namespace TeighaX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Class Rotated Dimension
    /// </summary>
    [ComImport()]
    [GuidAttribute("A7BDFAD9-F3EA-4B81-B03F-24FA2BFFA32B")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IAcadDimRotated : IAcadDimension
    {
        
        /// <summary>
        /// The Handle property of an Object interface represents the unique identifier of an object within this drawing.
        /// </summary>
        [DispIdAttribute(1024)]
        string Handle
        {
            // The getter repeats the property's DispId because late-bound callers find an accessor
            // by this number alone. It must stay equal to the type library's value, or IDispatch
            // calls reach a different member. The returned BSTR is turned into a managed string,
            // and the native copy is freed by the marshaler.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The ObjectName property of an Object interface returns the type or onjective name of an object within the AutoCAD drawing.
        /// </summary>
        [DispIdAttribute(1025)]
        string ObjectName
        {
            // The BSTR return comes back as a managed string. The value is only read here, because
            // the interface declares no setter.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The GetXData method of an Object interface retrieves extended data stored for those applications and application versions that have registered extended data with the drawing.
        /// </summary>
        /// <param name="AppName">Extended data application name. This must be a registered application name.</param>
        /// <param name="XDataType">Array of integers that specifies the types of the extended data values</param>
        /// <param name="XDataValue">Extended data values</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1026)]
        void GetXData([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// The SetXData method of an Object interface associates extended data of the specified application name with the object.
        /// </summary>
        /// <param name="XDataType">Array of integers that specifies the types of the extended data values</param>
        /// <param name="XDataValue">Extended data values</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1027)]
        void SetXData([InAttribute()] [MarshalAs(UnmanagedType.Struct)] object XDataType, [InAttribute()] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// The Delete method deletes this object from the document.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1028)]
        void Delete();
        
        /// <summary>
        /// The ObjectID property of an Object interface returns the object id of an object within the AutoCAD drawing.
        /// </summary>
        [DispIdAttribute(1029)]
        int ObjectID
        {
            // The object id is a 32-bit int. A caller that keeps it should not widen or narrow it,
            // so that later lookups get back the same value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1029)]
            get;
        }
        
        /// <remarks>
        /// If an error occurs while these objects are queried, an exception is raised.
        /// </remarks>
        [DispIdAttribute(1030)]
        object Application
        {
            // The application object comes back as a bare IDispatch and is typed here only as
            // object. Callers must cast it or use late binding to reach its members.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <remarks>
        /// If an error occurs while these objects are queried, an exception is raised.
        /// </remarks>
        [DispIdAttribute(1031)]
        IAcadDatabase Database
        {
            // FHidden hides this getter from type-library browsers, but it can still be called.
            // The database is returned as an early-bound interface pointer.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
            [DispIdAttribute(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The HasExtensionDictionary property indicates whether this entity has an extension dictionary.
        /// </summary>
        [DispIdAttribute(1032)]
        bool HasExtensionDictionary
        {
            // This only reports whether an extension dictionary exists. Read it before calling
            // GetExtensionDictionary when a caller does not want a dictionary created as a side
            // effect.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1032)]
            get;
        }
        
        /// <summary>
        /// The GetExtensionDictionary method causes the specified object to create its extension dictionary if it does not already have one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// The OwnerID property of an Object interface returns the unique identifier of the owner.
        /// </summary>
        [DispIdAttribute(1034)]
        int OwnerID
        {
            // The owner id uses the same 32-bit int form as ObjectID, so the two values can be
            // compared directly.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1034)]
            get;
        }
        
        /// <summary>
        /// This property retrieves the Document object associated with the drawing.
        /// </summary>
        [DispIdAttribute(1035)]
        object Document
        {
            // The document is returned as IDispatch, like Application, and needs a cast before
            // early-bound use.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// The Erase method deletes the specified object from the drawing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1141)]
        void Erase();
        
        /// <summary>
        /// The TrueColor property is used to get or set the color for the specified object.
        /// </summary>
        [DispIdAttribute(1302)]
        IAcadAcCmColor TrueColor
        {
            // The color object is passed as an interface pointer in both directions. The getter
            // and setter keep the same DispId, so one late-bound name maps to both.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1302)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The setter takes an interface pointer marked In. The native side receives the
            // reference and writes nothing back through this parameter.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1302)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// The Layer property of an Entity interface represents the Layer the entity resides on.
        /// </summary>
        [DispIdAttribute(1281)]
        string Layer
        {
            // The layer is named by a string. The getter returns it as a BSTR converted to a
            // managed string.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The new layer name is passed in as a BSTR, one way only.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1281)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The Linetype property gets or sets the type for the specified entity.
        /// </summary>
        [DispIdAttribute(1282)]
        string Linetype
        {
            // The linetype is named by a string, read as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The linetype name goes in as a BSTR, one way only.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1282)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The LinetypeScale property gets or sets the current linetype scaling.
        /// </summary>
        [DispIdAttribute(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            // The ACAD_NOUNITS alias marks a plain scale factor with no drawing units. The alias
            // is metadata only, and the managed type stays double.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            get;
            // The value written must be a plain factor of type double. The alias does not change
            // how it is marshaled.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1283)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// The Visible property gets or sets the visibility of the object.
        /// </summary>
        [DispIdAttribute(1284)]
        bool Visible
        {
            // A bool in a COM dual interface is carried as VARIANT_BOOL, and the interop layer
            // converts it to a managed bool.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1284)]
            get;
            // The visibility flag is passed in by value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1284)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The ArrayPolar method copies objects in a circular pattern around a specified axis.
        /// </summary>
        /// <param name="NumberOfObjects">Number of objects to create in the array.</param>
        /// <param name="AngleToFill">Angle in radians of the section of the circle to create the objects in.</param>
        /// <param name="CenterPoint">Center point of the center axis.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispIdAttribute(1285)]
        object ArrayPolar([InAttribute()] int NumberOfObjects, [InAttribute()] double AngleToFill, [InAttribute()] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// The ArrayRectangular method copies objects in a grid pattern.
        /// </summary>
        /// <param name="NumberOfRows">Number of rows to create in the array.</param>
        /// <param name="NumberOfColumns">Number of columns to create in the array.</param>
        /// <param name="NumberOfLevels">Number of distributions to create in the array.</param>
        /// <param name="DistBetweenRows">Distance between objects in the array.</param>
        /// <param name="DistBetweenCols">Distance between objects in the array.</param>
        /// <param name="DistBetweenLevels">Distance between objects in the array.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispIdAttribute(1286)]
        object ArrayRectangular([InAttribute()] int NumberOfRows, [InAttribute()] int NumberOfColumns, [InAttribute()] int NumberOfLevels, [InAttribute()] double DistBetweenRows, [InAttribute()] double DistBetweenCols, [InAttribute()] double DistBetweenLevels);
        
        /// <summary>
        /// The Highlight method highlights an AcadEntity object in the current drawing.
        /// </summary>
        /// <param name="HighlightFlag">Specifies highlight status.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1287)]
        void Highlight([InAttribute()] bool HighlightFlag);
        
        /// <summary>
        /// The Copy method creates a copy of the specified AutoCAD object.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        
        /// <summary>
        /// The Move method moves objects from one position to another.
        /// </summary>
        /// <param name="FromPoint">Point containing the coordinates of the move start point.</param>
        /// <param name="ToPoint">Point containing the coordinates of the move end point.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1289)]
        void Move([InAttribute()] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [InAttribute()] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        /// <summary>
        /// The Rotate method rotates the object about a base point.
        /// </summary>
        /// <param name="BasePoint">Point containing the coordinates of the base point.</param>
        /// <param name="RotationAngle">Angle of rotation in degrees.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1290)]
        void Rotate([InAttribute()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [InAttribute()] double RotationAngle);
        
        /// <summary>
        /// The Rotate3D method rotates objects in three dimensions.
        /// </summary>
        /// <param name="Point1">Point containing the coordinates of the first point on the axis of rotation.</param>
        /// <param name="Point2">Point containing the coordinates of the second point on the axis of rotation.</param>
        /// <param name="RotationAngle">Angle of rotation in degrees.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1291)]
        void Rotate3D([InAttribute()] [MarshalAs(UnmanagedType.Struct)] object Point1, [InAttribute()] [MarshalAs(UnmanagedType.Struct)] object Point2, [InAttribute()] double RotationAngle);
        
        /// <summary>
        /// The Mirror method creates a mirror image of an object across an axis.
        /// </summary>
        /// <param name="Point1">Point containing the coordinates of the first point on the mirror axis.</param>
        /// <param name="Point2">Point containing the coordinates of the second point on the mirror axis.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispIdAttribute(1292)]
        object Mirror([InAttribute()] [MarshalAs(UnmanagedType.Struct)] object Point1, [InAttribute()] [MarshalAs(UnmanagedType.Struct)] object Point2);
        
        /// <summary>
        /// The Mirror3D method creates a three-dimensional mirror image of objects across a specified plane.
        /// </summary>
        /// <param name="Point1">Point containing the coordinates of the first point on the mirror plane.</param>
        /// <param name="Point2">Point containing the coordinates of the second point on the mirror plane.</param>
        /// <param name="point3">Point containing the coordinates of the third point on the mirror plane.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispIdAttribute(1293)]
        object Mirror3D([InAttribute()] [MarshalAs(UnmanagedType.Struct)] object Point1, [InAttribute()] [MarshalAs(UnmanagedType.Struct)] object Point2, [InAttribute()] [MarshalAs(UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// The ScaleEntity method sets the scale of a specified object.
        /// </summary>
        /// <param name="BasePoint">Point containing the coordinates of the base point of the scaling operation.</param>
        /// <param name="ScaleFactor">Scale factor of the scaling operation.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1294)]
        void ScaleEntity([InAttribute()] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [InAttribute()] double ScaleFactor);
        
        /// <summary>
        /// The TransformBy method moves, scales, and/or rotates an object.
        /// </summary>
        /// <param name="TransformationMatrix">Transformation matrix.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1295)]
        void TransformBy([InAttribute()] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        /// <summary>
        /// The Update method updates the specified AutoCAD object in the current viewport.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1296)]
        void Update();
        
        /// <summary>
        /// The GetBoundingBox method gets the box enclosing the specified entity.
        /// </summary>
        /// <param name="MinPoint">Minimum extents of the entity.</param>
        /// <param name="MaxPoint">Maximum extents of the entity.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// The IntersectWith method gets the points where two objects intersect.
        /// </summary>
        /// <param name="IntersectObject">Object to intersect with.</param>
        /// <param name="option">Specifies what entity to extend.</param>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispIdAttribute(1298)]
        object IntersectWith([InAttribute()] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [InAttribute()] [ComAliasNameAttribute("TeighaX.AcExtendOption")] AcExtendOption option);
        
        /// <summary>
        /// The PlotStyleName property of an Object interface represents the Plot Style of an object within the AutoCAD drawing.
        /// </summary>
        [DispIdAttribute(1299)]
        string PlotStyleName
        {
            // The plot style is named by a string and returned as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The plot style name goes in as a BSTR, one way only.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1299)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The Lineweight property of an Entity interface represents the Lineweight of an entity within the AutoCAD drawing.
        /// </summary>
        [DispIdAttribute(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight
        {
            // The AcLineWeight alias ties this enum to the type library's lineweight type. The
            // value crosses as that enum's integer.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            get;
            // Only values of the AcLineWeight enum are expected. The value is passed by value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1300)]
            [param: In()]
            [param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        
        /// <summary>
        /// The Hyperlinks property of an Entity interface represents the hyperlinks associated with an entity within the AutoCAD drawing.
        /// </summary>
        [DispIdAttribute(1301)]
        IAcadHyperlinks Hyperlinks
        {
            // The hyperlinks collection is returned as an interface pointer and can only be read,
            // because no setter is declared.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1301)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The Material property gets or sets the material to use for the specified entity.
        /// </summary>
        [DispIdAttribute(1399)]
        string Material
        {
            // The material is named by a string and returned as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The material name goes in as a BSTR, one way only.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1399)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The EntityName property of an Entity interface returns the name of the object type of an entity within the AutoCAD drawing.
        /// </summary>
        [DispIdAttribute(1397)]
        string EntityName
        {
            // This getter is hidden from browsers through FHidden, and it can only be read.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
            [DispIdAttribute(1397)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The EntityType property of an Entity interface returns the type of an entity within the AutoCAD drawing.
        /// </summary>
        [DispIdAttribute(1398)]
        int EntityType
        {
            // The entity type is returned as an int. The getter is hidden through FHidden.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1398)]
            [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// This property is used to retrieve or change the color of the dimension.
        /// </summary>
        [DispIdAttribute(1280)]
        [ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color
        {
            // FHidden keeps this legacy color getter out of browsers. TrueColor is the visible way
            // to get the color.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
            [DispIdAttribute(1280)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            get;
            // The hidden setter uses the same DispId and carries the ACAD_COLOR enum by value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1280)]
            [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// Indicates the normal vector of the dimension line plane.
        /// </summary>
        [DispIdAttribute(1537)]
        object Normal
        {
            // The normal is carried in a VARIANT. Callers read it as an object and unpack the
            // array themselves.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1537)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // The normal must be passed as a VARIANT holding the point array. A managed array
            // boxed in an object is marshaled into it.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1537)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Inclination angle in radians.
        /// </summary>
        [DispIdAttribute(1538)]
        [ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
        double Rotation
        {
            // The ACAD_ANGLE alias marks this double as an angle. The summary states the value is
            // in radians.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1538)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
            get;
            // Write the angle in radians, as the summary states. The alias does no conversion.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1538)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
            set;
        }
        
        /// <summary>
        /// Indicates the location of the middle point of the dimension text.
        /// </summary>
        [DispIdAttribute(1539)]
        object TextPosition
        {
            // The text position comes back as a VARIANT holding the point coordinates.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1539)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // The position is passed as a VARIANT point array.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1539)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Returns/sets the dimension text rotation.
        /// </summary>
        [DispIdAttribute(1540)]
        [ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
        double TextRotation
        {
            // The text rotation is an ACAD_ANGLE double, carried by value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1540)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
            get;
            // The new angle is passed as a double, and the alias does no conversion.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1540)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
            set;
        }
        
        /// <summary>
        /// Indicates a user-specified string that overrides the measurement value of the dimension.
        /// </summary>
        [DispIdAttribute(1541)]
        string TextOverride
        {
            // The override string replaces the measured value in the dimension text. It is read as
            // a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1541)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The override text goes in as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1541)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Indicates the text-style used for the dimension text.
        /// </summary>
        [DispIdAttribute(1542)]
        string StyleName
        {
            // The style name is returned as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1542)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The style name goes in as a BSTR, one way only.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1542)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Dimension Text color.
        /// </summary>
        [DispIdAttribute(1546)]
        [ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextColor
        {
            // The text color is an ACAD_COLOR enum, carried as its integer.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1546)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            get;
            // Only values of the ACAD_COLOR enum are expected, passed by value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1546)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// String used as decimal separator in dimension text.
        /// </summary>
        [DispIdAttribute(1548)]
        string DecimalSeparator
        {
            // The separator is typed as a string and crosses as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1548)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The separator goes in as a BSTR, one way only.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1548)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Gets/sets gap between the text and the dimension line.
        /// </summary>
        [DispIdAttribute(1549)]
        double TextGap
        {
            // The gap is a plain double with no unit alias.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1549)]
            get;
            // The gap value is passed in by value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1549)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Returns/sets the dimension text prefix.
        /// </summary>
        [DispIdAttribute(1551)]
        string TextPrefix
        {
            // The prefix is returned as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1551)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The prefix goes in as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1551)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Returns/sets the dimension text suffix.
        /// </summary>
        [DispIdAttribute(1552)]
        string TextSuffix
        {
            // The suffix is returned as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1552)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The suffix goes in as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1552)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Retrieves or changes the value of the measurement scale factor of the dimension value. The default is 1.
        /// </summary>
        [DispIdAttribute(1553)]
        [ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor
        {
            // The measurement scale is an ACAD_NOUNITS factor, 1 by default as stated above. For
            // example, a measured length of 10 with a factor of 2 is meant to read 20.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1553)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            get;
            // The value written is the multiplier for the measured value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1553)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// Retrieves or changes the placement of the dimension text in the vertical direction.
        /// </summary>
        [DispIdAttribute(1554)]
        [ComAliasNameAttribute("TeighaX.AcDimVerticalJustification")]
        AcDimVerticalJustification VerticalTextPosition
        {
            // The vertical placement is an enum and crosses as its integer.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1554)]
            [return: ComAliasNameAttribute("TeighaX.AcDimVerticalJustification")]
            get;
            // Only members of AcDimVerticalJustification are expected.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1554)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimVerticalJustification")]
            set;
        }
        
        /// <summary>
        /// Retrieves or changes the number of decimal places that the ToleranceValue uses.
        /// </summary>
        [ComAliasNameAttribute("TeighaX.AcDimPrecision")]
        [DispIdAttribute(1555)]
        AcDimPrecision TolerancePrecision
        {
            // The precision is an AcDimPrecision enum, not a raw digit count typed as int.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1555)]
            [return: ComAliasNameAttribute("TeighaX.AcDimPrecision")]
            get;
            // Pass a member of AcDimPrecision.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1555)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimPrecision")]
            set;
        }
        
        /// <summary>
        /// Retrieves or changes the current dimension tolerance text scale factor.
        /// </summary>
        [DispIdAttribute(1556)]
        [ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
        double ToleranceHeightScale
        {
            // The tolerance text height is a unitless factor marked ACAD_NOUNITS.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1556)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            get;
            // The height factor is passed in as a double.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1556)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            set;
        }
        
        /// <summary>
        /// A value of dimension tolerance lower limit.
        /// </summary>
        [DispIdAttribute(1557)]
        double ToleranceLowerLimit
        {
            // The lower tolerance limit is a plain double.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1557)]
            get;
            // The lower limit is passed in as a double.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1557)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Get or Sets the location of dimension text when the text is moved to a new position.
        /// </summary>
        [DispIdAttribute(1558)]
        [ComAliasNameAttribute("TeighaX.AcDimTextMovement")]
        AcDimTextMovement TextMovement
        {
            // The text movement mode is an enum value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1558)]
            [return: ComAliasNameAttribute("TeighaX.AcDimTextMovement")]
            get;
            // Pass a member of AcDimTextMovement.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1558)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimTextMovement")]
            set;
        }
        
        /// <summary>
        /// Retrieves or changes the method of displaying tolerances with the dimension.
        /// </summary>
        [DispIdAttribute(1559)]
        [ComAliasNameAttribute("TeighaX.AcDimToleranceMethod")]
        AcDimToleranceMethod ToleranceDisplay
        {
            // The tolerance display method is an enum value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1559)]
            [return: ComAliasNameAttribute("TeighaX.AcDimToleranceMethod")]
            get;
            // Pass a member of AcDimToleranceMethod.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1559)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimToleranceMethod")]
            set;
        }
        
        /// <summary>
        /// Returns/sets the vertical placement of tolerance text.
        /// </summary>
        [ComAliasNameAttribute("TeighaX.AcDimToleranceJustify")]
        [DispIdAttribute(1560)]
        AcDimToleranceJustify ToleranceJustification
        {
            // The tolerance justification is an enum value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1560)]
            [return: ComAliasNameAttribute("TeighaX.AcDimToleranceJustify")]
            get;
            // Pass a member of AcDimToleranceJustify.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1560)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimToleranceJustify")]
            set;
        }
        
        /// <summary>
        /// A value of dimension tolerance upper limit.
        /// </summary>
        [DispIdAttribute(1561)]
        double ToleranceUpperLimit
        {
            // The upper tolerance limit is a plain double.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1561)]
            get;
            // The upper limit is passed in as a double.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1561)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Returns/sets the symbol name of the Text Style.
        /// </summary>
        [DispIdAttribute(1562)]
        string TextStyle
        {
            // The text style name is returned as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1562)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The style name goes in as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1562)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Retrieves or changes the dimension text character height. If the value is set to zero, the AutoCAD DIMTXT dimension system variable determines the height.
        /// </summary>
        [DispIdAttribute(1563)]
        double TextHeight
        {
            // Per the summary, a height of zero defers to DIMTXT.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1563)]
            get;
            // Writing zero hands the height over to DIMTXT, as the summary states.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1563)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Returns/sets a Boolean value indicating whether leading zeros are suppressed in the dimension text.
        /// </summary>
        [DispIdAttribute(1565)]
        bool SuppressLeadingZeros
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1565)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1565)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Returns/sets a Boolean value indicating whether trailing zeros are suppressed in the dimension text.
        /// </summary>
        [DispIdAttribute(1566)]
        bool SuppressTrailingZeros
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1566)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1566)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Retrieves or changes a Boolean value indicating whether leading zeros are suppressed in dimension tolerances.
        /// </summary>
        [DispIdAttribute(1569)]
        bool ToleranceSuppressLeadingZeros
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1569)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1569)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Retrieves or changes a Boolean value indicating whether trailing zeros are suppressed in dimension tolerances.
        /// </summary>
        [DispIdAttribute(1570)]
        bool ToleranceSuppressTrailingZeros
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1570)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1570)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Returns/sets a value that indicates whether the interior space of the dimensional text is filled.
        /// </summary>
        [DispIdAttribute(1571)]
        bool TextFill
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1571)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1571)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Returns/sets the background fill color of the dimensional text.
        /// </summary>
        [DispIdAttribute(1572)]
        [ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
        ACAD_COLOR TextFillColor
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1572)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1572)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            set;
        }
        
        /// <summary>
        /// Determines Whether Alternate Dimension Text is Displayed
        /// </summary>
        [DispIdAttribute(3)]
        bool AltUnits
        {
            // The alternate-units switch is a VARIANT_BOOL, converted to bool. DispIds from 3
            // upward belong to this dimension-specific block, and each one must match the type
            // library.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(3)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(3)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Numerical Accuracy for Alternate Dimension Text
        /// </summary>
        [ComAliasNameAttribute("TeighaX.AcDimPrecision")]
        [DispIdAttribute(4)]
        AcDimPrecision AltUnitsPrecision
        {
            // The alternate precision is an AcDimPrecision enum.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(4)]
            [return: ComAliasNameAttribute("TeighaX.AcDimPrecision")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(4)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimPrecision")]
            set;
        }

        /// <summary>
        /// Returns or Sets the Factor Alternate Dimension Units are Scaled by
        /// </summary>
        [DispIdAttribute(5)]
        [ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
        double AltUnitsScale
        {
            // The alternate scale is a unitless factor marked ACAD_NOUNITS.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(5)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(5)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Returns or Sets Rounding Rules for Alternate Dimension Units
        /// </summary>
        [DispIdAttribute(6)]
        double AltRoundDistance
        {
            // The alternate rounding distance is a plain double.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(6)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(6)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Numerical Accuracy for Alternate Dimension Tolerances
        /// </summary>
        [ComAliasNameAttribute("TeighaX.AcDimPrecision")]
        [DispIdAttribute(7)]
        AcDimPrecision AltTolerancePrecision
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(7)]
            [return: ComAliasNameAttribute("TeighaX.AcDimPrecision")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(7)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimPrecision")]
            set;
        }

        /// <summary>
        /// Returns or Sets the Units Format for Alternate Dimensioning
        /// </summary>
        [ComAliasNameAttribute("TeighaX.AcDimUnits")]
        [DispIdAttribute(9)]
        AcDimUnits AltUnitsFormat
        {
            // The alternate format uses AcDimUnits, a different enum from the AcDimLUnits used by
            // UnitsFormat.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(9)]
            [return: ComAliasNameAttribute("TeighaX.AcDimUnits")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(9)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimUnits")]
            set;
        }

        /// <summary>
        /// Returns or Sets the Prefix for Alternate Dimension Text
        /// </summary>
        [DispIdAttribute(11)]
        string AltTextPrefix
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(11)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(11)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns or Sets the Suffix for Alternate Dimension Text
        /// </summary>
        [DispIdAttribute(12)]
        string AltTextSuffix
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(12)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(12)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns or Sets the Dimension Line Color
        /// </summary>
        [DispIdAttribute(13)]
        [ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
        ACAD_COLOR DimensionLineColor
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(13)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(13)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// Retrieves or Changes Extension Line Color
        /// </summary>
        [DispIdAttribute(14)]
        [ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
        ACAD_COLOR ExtensionLineColor
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(14)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(14)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Number of Decimal Places Primary Dimensions Use
        /// </summary>
        [ComAliasNameAttribute("TeighaX.AcDimPrecision")]
        [DispIdAttribute(15)]
        AcDimPrecision PrimaryUnitsPrecision
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(15)]
            [return: ComAliasNameAttribute("TeighaX.AcDimPrecision")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(15)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimPrecision")]
            set;
        }

        /// <summary>
        /// Returns or Sets the Dimension Line Extension
        /// </summary>
        [DispIdAttribute(16)]
        double DimensionLineExtend
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(16)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(16)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets the Extension Line Extension
        /// </summary>
        [DispIdAttribute(17)]
        double ExtensionLineExtend
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(17)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(17)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Text and Arrowhead Placement
        /// </summary>
        [DispIdAttribute(18)]
        [ComAliasNameAttribute("TeighaX.AcDimFit")]
        AcDimFit Fit
        {
            // The fit mode is an enum value.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(18)]
            [return: ComAliasNameAttribute("TeighaX.AcDimFit")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(18)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimFit")]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Fraction Format
        /// </summary>
        [DispIdAttribute(19)]
        [ComAliasNameAttribute("TeighaX.AcDimFractionType")]
        AcDimFractionType FractionFormat
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(19)]
            [return: ComAliasNameAttribute("TeighaX.AcDimFractionType")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(19)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimFractionType")]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Horizontal Placement of the Dimension Text
        /// </summary>
        [DispIdAttribute(20)]
        [ComAliasNameAttribute("TeighaX.AcDimHorizontalJustification")]
        AcDimHorizontalJustification HorizontalTextPosition
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(20)]
            [return: ComAliasNameAttribute("TeighaX.AcDimHorizontalJustification")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(20)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimHorizontalJustification")]
            set;
        }

        /// <summary>
        /// Returns or Sets the Scale Factor for Dimensions
        /// </summary>
        [DispIdAttribute(21)]
        [ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
        double LinearScaleFactor
        {
            // The linear scale factor is a unitless double marked ACAD_NOUNITS.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(21)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(21)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            set;
        }

        /// <summary>
        /// Returns or Sets the Unit Format for Primary Dimensions
        /// </summary>
        [ComAliasNameAttribute("TeighaX.AcDimLUnits")]
        [DispIdAttribute(22)]
        AcDimLUnits UnitsFormat
        {
            // The primary format uses AcDimLUnits, unlike AltUnitsFormat.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(22)]
            [return: ComAliasNameAttribute("TeighaX.AcDimLUnits")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(22)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimLUnits")]
            set;
        }

        /// <summary>
        /// Returns or Sets the Extensition Line Lineweight
        /// </summary>
        [ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
        [DispIdAttribute(23)]
        AcLineWeight ExtensionLineWeight
        {
            // The extension lineweight shares the AcLineWeight enum with Lineweight.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(23)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(23)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Rounding Value for Dimension Measurements
        /// </summary>
        [DispIdAttribute(24)]
        double RoundDistance
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(24)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(24)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Controls Suppression of Dimension Line 1
        /// </summary>
        [DispIdAttribute(25)]
        bool DimLine1Suppress
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(25)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(25)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Controls Suppression of Dimension Line 2
        /// </summary>
        [DispIdAttribute(26)]
        bool DimLine2Suppress
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(26)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(26)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Controls Suppression of the Extension Line Located on the Origin Side of the Dimension
        /// </summary>
        [DispIdAttribute(27)]
        bool ExtLine1Suppress
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(27)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(27)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Controls Suppression of the Extension Line Located on the Opposite Side of the Dimension
        /// </summary>
        [DispIdAttribute(28)]
        bool ExtLine2Suppress
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(28)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(28)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether the Dimension Line is Placed Inside
        /// </summary>
        [DispIdAttribute(29)]
        bool DimLineInside
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(29)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(29)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether the Arrowheads are Placed Inside or Outside the Extension Lines of Dimensions
        /// </summary>
        [DispIdAttribute(30)]
        bool TextInsideAlign
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(30)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(30)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether the Dimension Text is Placed Inside of the Extension Lines of Dimensions
        /// </summary>
        [DispIdAttribute(31)]
        bool TextInside
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(31)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(31)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether the Extension Lines are Placed Inside the Dimension When the Text Is Outside
        /// </summary>
        [DispIdAttribute(32)]
        bool ForceLineInside
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(32)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(32)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether the Dimension Text is Placed Outside of the Extension Lines of Dimensions
        /// </summary>
        [DispIdAttribute(33)]
        bool TextOutsideAlign
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(33)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(33)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Offset of Dimension Lines
        /// </summary>
        [DispIdAttribute(35)]
        double ExtensionLineOffset
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(35)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(35)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether to Suppress Leading Zeros
        /// </summary>
        [DispIdAttribute(48)]
        bool AltSuppressLeadingZeros
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(48)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(48)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether to Suppress Trailing Zeros
        /// </summary>
        [DispIdAttribute(49)]
        bool AltSuppressTrailingZeros
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(49)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(49)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether to Suppress Leading and Trailing Zeros in Feet/Decimal Feet Dimension Values
        /// </summary>
        [DispIdAttribute(50)]
        bool AltSuppressZeroFeet
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(50)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(50)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets Whether to Suppress Leading and Trailing Zeros in Inch/Decimal Feet Dimension Values
        /// </summary>
        [DispIdAttribute(51)]
        bool AltSuppressZeroInches
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(51)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(51)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes Suppression of Leading Zeros in the Tolerance Value
        /// </summary>
        [DispIdAttribute(52)]
        bool AltToleranceSuppressLeadingZeros
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(52)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(52)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes Suppression of Trailing Zeros in the Tolerance Value
        /// </summary>
        [DispIdAttribute(53)]
        bool AltToleranceSuppressTrailingZeros
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(53)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(53)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes Suppression of Zero Feet in the Tolerance Value
        /// </summary>
        [DispIdAttribute(54)]
        bool AltToleranceSuppressZeroFeet
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(54)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(54)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes Suppression of Zero Inches in the Tolerance Value
        /// </summary>
        [DispIdAttribute(55)]
        bool AltToleranceSuppressZeroInches
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(55)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(55)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Specifies Whether to Suppress Zero Feet
        /// </summary>
        [DispIdAttribute(56)]
        bool SuppressZeroFeet
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(56)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(56)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Specifies Whether to Suppress Zero Inches
        /// </summary>
        [DispIdAttribute(57)]
        bool SuppressZeroInches
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(57)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(57)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes Suppression of Zero Feet in the Tolerance Value
        /// </summary>
        [DispIdAttribute(58)]
        bool ToleranceSuppressZeroFeet
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(58)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(58)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes Suppression of Zero Inches in the Tolerance Value
        /// </summary>
        [DispIdAttribute(59)]
        bool ToleranceSuppressZeroInches
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(59)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(59)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets the Dimension Line Lineweight
        /// </summary>
        [DispIdAttribute(60)]
        [ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight DimensionLineWeight
        {
            // The dimension lineweight shares the AcLineWeight enum with Lineweight.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(60)]
            [return: ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(60)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Arrowhead Size
        /// </summary>
        [DispIdAttribute(61)]
        double ArrowheadSize
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(61)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(61)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Type of the First Arrowhead
        /// </summary>
        [DispIdAttribute(62)]
        [ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
        AcDimArrowheadType Arrowhead1Type
        {
            // The first arrowhead type is an AcDimArrowheadType enum.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(62)]
            [return: ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(62)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Type of the Second Arrowhead
        /// </summary>
        [ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
        [DispIdAttribute(63)]
        AcDimArrowheadType Arrowhead2Type
        {
            // The second arrowhead type uses the same enum as the first.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(63)]
            [return: ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(63)]
            [param: In()]
            [param: ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
            set;
        }

        /// <summary>
        /// Returns the Measurement of Dimension
        /// </summary>
        [DispIdAttribute(64)]
        double Measurement
        {
            // The measurement can only be read, because no setter is declared. It is computed on
            // the native side.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(64)]
            get;
        }

        /// <summary>
        /// Retrieves or Changes the Block for the First Arrowhead
        /// </summary>
        [DispIdAttribute(65)]
        string Arrowhead1Block
        {
            // The arrowhead block is named by a string, read as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(65)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(65)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Block for the Second Arrowhead
        /// </summary>
        [DispIdAttribute(66)]
        string Arrowhead2Block
        {
            // The second arrowhead block name is read as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(66)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(66)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns or Sets the Linetype for the Dimension Line
        /// </summary>
        [DispIdAttribute(80)]
        string DimensionLinetype
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(80)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(80)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns or Sets the Linetype for the Extension Line 1
        /// </summary>
        [DispIdAttribute(81)]
        string ExtLine1Linetype
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(81)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(81)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns or Sets the Linetype for the Extension Line 2
        /// </summary>
        [DispIdAttribute(82)]
        string ExtLine2Linetype
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(82)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(82)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Fixed Length State of Dimension Value
        /// </summary>
        [DispIdAttribute(83)]
        bool ExtLineFixedLenSuppress
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(83)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(83)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or Sets the Length from the Dimension Line to the Extension Line
        /// </summary>
        [DispIdAttribute(84)]
        double ExtLineFixedLen
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(84)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(84)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Direction in Which Dimensions Express Ordinate Values
        /// </summary>
        [DispIdAttribute(85)]
        bool DimConstrForm
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(85)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(85)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Reference Status of the Dimension
        /// </summary>
        [DispIdAttribute(86)]
        bool DimConstrReference
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(86)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(86)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Text Override for the Dimension
        /// </summary>
        [DispIdAttribute(87)]
        string DimConstrName
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(87)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(87)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Retrieves or Changes an Expression to Drive the Value of the Dimension Parametric Constraint
        /// </summary>
        [DispIdAttribute(88)]
        string DimConstrExpression
        {
            // The constraint expression is a string and crosses as a BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(88)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(88)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Retrieves the Value of the Name Property for the Dimension Parametric Constraint.
        /// </summary>
        [DispIdAttribute(89)]
        string DimConstrValue
        {
            // Although it is named a value, this member is typed and marshaled as a BSTR string,
            // not as a double.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(89)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(89)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Retrieves or Changes the Descriptive Text for the Dimension Parametric Constraint.
        /// </summary>
        [DispIdAttribute(90)]
        string DimConstrDesc
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(90)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(90)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns or sets the Unit suffix for subunit dimension or tolerance text.
        /// </summary>
        [DispIdAttribute(1574)]
        string SubUnitsSuffix
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1574)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1574)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns or Sets a value that is used to measure fractional feet and inches, and round fractional measurements to an integer for calculation purposes.
        /// </summary>
        [DispIdAttribute(1575)]
        double SubUnitsFactor
        {
            // The sub-units factor is a plain double with no unit alias.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1575)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1575)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns or sets the Unit suffix for sub unit alternate dimension values.
        /// </summary>
        [DispIdAttribute(1576)]
        string AltSubUnitsSuffix
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1576)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1576)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Returns or Sets a value that is used to measure fractional feet and inches in alternate dimension values, and round fractional measurements to an integer for calculation purposes.
        /// </summary>
        [DispIdAttribute(1577)]
        double AltSubUnitsFactor
        {
            // The alternate sub-units factor is a plain double, like SubUnitsFactor.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1577)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(1577)]
            [param: In()]
            set;
        }
    }
}
