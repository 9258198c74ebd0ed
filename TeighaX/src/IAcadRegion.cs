using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace TeighaX {
    /// <summary>
    ///Represents an AutoCAD region.
    ///</summary>
    [Guid("D9F13162-0CFA-4506-AAAD-D46724407877")]
    [TypeLibType(4160)]
    [ComImport()]
    public interface IAcadRegion : IAcadEntity {
        /// <summary>
        /// Members inherited from the base interfaces are declared again here because a ComImport
        /// interface is laid out in declaration order. Reordering, removing or inserting members
        /// shifts every later slot and sends calls to the wrong native method.
        /// </summary>
        [DispId(1024)]
        string Handle {
            // Accessor bodies come from the runtime's COM interop layer, not from managed code.
            // The returned BSTR is turned into a managed string, and null can come back where the
            // native side returns a null BSTR.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        ///Object name.
        ///</summary>
        [DispId(1025)]
        string ObjectName {
            // The DispId on each accessor must match the one on its property, or late-bound
            // callers through IDispatch reach a different member from the one early-bound callers
            // reach.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        ///Retrieves the extended data (XData) attached to an object.
        ///</summary>
        /// <param name='AppName'>Registered application name for which extended data is to be retrieved. To retrieve all extended data, use &quot;*&quot; (match all strings), &quot;&quot; (empty string), or vbNullString.</param>
        /// <param name='XDataType'>Reference to an array in which to store the extended data type codes. The array is populated with 16-bit integer values.</param>
        /// <param name='XDataValue'>Reference to an array in which to store the extended data values.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1026)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        ///Attaches extended data (XData) to an object.
        ///</summary>
        /// <param name='XDataType'>An array of 16-bit integer group codes that specify the type of each corresponding value in the XDataValue array.</param>
        /// <param name='XDataValue'>An array of data values representing the extended data attached to an object.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1027)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        /// <summary>
        ///Removes an object from the database.
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1028)]
        void Delete();
        /// <summary>
        ///Represents a unique 32-bit signed integer value that identifies the object.
        ///</summary>
        [DispId(1029)]
        int ObjectID {
            // This is a 32-bit signed value, so the identifier can be negative, and code must not
            // treat a negative value as "no object".
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1029)]
            get;
        }
        /// <summary>
        ///Identifies the application that owns the object, if any.
        ///</summary>
        [DispId(1030)]
        object Application {
            // This is marshaled as IDispatch rather than a typed interface, so callers must cast
            // or use late binding to reach application members.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        ///Identifies the database to which the object belongs.
        ///</summary>
        [DispId(1031)]
        IAcadDatabase Database {
            // TypeLibFunc 64 is the hidden flag. The member still works but is left out of
            // browsers and IntelliSense built from the type library.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1031)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        ///Indicates whether the object has an extension dictionary.
        ///</summary>
        [DispId(1032)]
        bool HasExtensionDictionary {
            // The marshaler turns the native VARIANT_BOOL into a managed bool.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1032)]
            get;
        }
        /// <summary>
        ///Retrieves the object&apos;s associated extension dictionary.
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1033)]
        IAcadDictionary GetExtensionDictionary();
        /// <summary>
        ///Returns the ObjectID of the object&apos;s owner.
        ///</summary>
        [DispId(1034)]
        int OwnerID {
            // Attribute order inside the accessor does not matter. Only member order and DispId
            // values affect binding.
            [DispId(1034)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// This has no summary in the type library. The value is returned as a plain IDispatch, so
        /// its concrete type is decided only at run time.
        /// </summary>
        [DispId(1035)]
        object Document {
            // This getter is read-only. There is no setter slot, and adding one would shift the
            // layout.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        ///Removes the object from the database.
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1141)]
        [TypeLibFunc(64)]
        void Erase();
        /// <summary>
        ///Provides access to and changes the color assigned to an object or layer. 
        ///</summary>
        [DispId(1302)]
        IAcadAcCmColor TrueColor {
            // This property has both a getter and a setter, and together they take two consecutive
            // slots in getter-then-setter order. Keep that pair order when editing.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1302)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            // The color object is passed in as an interface pointer. A null reference is marshaled
            // as a null pointer, and how that is handled is left to the native side.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1302)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        ///Retrieves or sets the layer of this entity.
        ///</summary>
        [DispId(1281)]
        string Layer {
            // Layer names travel as BSTR in both directions.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1281)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // A setter argument is marked In only, so changes made on the native side never flow
            // back into the managed string.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1281)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        ///Retrieves or sets the linetype of this entity.
        ///</summary>
        [DispId(1282)]
        string Linetype {
            // The linetype getter and setter share DispId 1282. Late binding tells them apart by
            // invoke kind, not by id.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1282)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The value is sent as a BSTR and is not checked on the managed side before the call.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1282)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        ///Retrieves or sets the linetype scale of this entity.
        ///</summary>
        [DispId(1283)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
            // The ComAliasName marks this double as the type library's unitless alias. Marshaling
            // is the same as for a plain double.
            [DispId(1283)]
            [return: ComAliasName("TeighaX.ACAD_NOUNITS")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            // The alias must stay on the setter parameter as well, so the regenerated type library
            // keeps the same signature.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1283)]
            [param: In, ComAliasName("TeighaX.ACAD_NOUNITS")]
            set;
        }
        /// <summary>
        ///Displays the entity in the drawing when set to True.
        ///</summary>
        [DispId(1284)]
        bool Visible {
            // The getter returns a managed bool converted from VARIANT_BOOL.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1284)]
            get;
            // A managed true is sent as VARIANT_BOOL true, which is -1, not 1.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1284)]
            [param: In]
            set;
        }
        /// <summary>
        ///Creates a polar array.
        ///</summary>
        /// <param name='NumberOfObjects'>Number of objects in the array.</param>
        /// <param name='AngleToFill'>Angle to fill of the array.</param>
        /// <param name='CenterPoint'>Center point of the array.</param>
        /// <remarks>Positive angles are counterclockwise and negative angles are clockwise.</remarks>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In]int NumberOfObjects, [In]double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        ///Creates a rectangular array of entities.
        ///</summary>
        /// <param name='NumberOfRows'>Number of rows in the array.</param>
        /// <param name='NumberOfColumns'>Number of columns in the array.</param>
        /// <param name='NumberOfLevels'>Number of levels in the array.</param>
        /// <param name='DistBetweenRows'>Distance between rows in the array.</param>
        /// <param name='DistBetweenCols'>Distance between columns in the array.</param>
        /// <param name='DistBetweenLevels'>Distance between levels in the array.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        /// <summary>
        ///Hightlight the geometry on screen
        ///</summary>
        /// <param name='HighlightFlag'>True to highlight.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1287)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        ///Creates a partial copy of an object.
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1288)]
        object Copy();
        /// <summary>
        ///Moves an entity from a given location to a new location.
        ///</summary>
        /// <param name='FromPoint'>Point to move the entity from.</param>
        /// <param name='ToPoint'>Point to move the entity to.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1289)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        /// <summary>
        ///Rotates an object counterclockwise about the specified base point.
        ///</summary>
        /// <param name='BasePoint'>Base point of the rotation axis. This argument is interpreted as an array of three double&apos;precision floating&apos;point numbers.</param>
        /// <param name='RotationAngle'>Rotation angle in radians from the current UCS.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1290)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        /// <summary>
        ///Rotates an object about the 3D axis defined by two points.
        ///</summary>
        /// <param name='Point1'>First point of the rotation axis relative to the current UCS. This argument is interpreted as an array of three double&apos;precision floating&apos;point numbers.</param>
        /// <param name='Point2'>Second point of the rotation axis relative to the current UCS. This argument is interpreted as an array of three double&apos;precision floating&apos;point numbers.</param>
        /// <param name='RotationAngle'>Rotation angle in radians about the axis line defined in the first and second parameters.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1291)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        ///Creates a mirror image copy of an object.
        ///</summary>
        /// <param name='Point1'>First point of the mirror line relative to the current UCS. This argument is interpreted as an array of three double&apos;precision floating&apos;point numbers.</param>
        /// <param name='Point2'>Second point of the mirror line relative to the current UCS. This argument is interpreted as an array of three double&apos;precision floating&apos;point numbers.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1292)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        ///Creates a mirror image copy of an object in 3D space.
        ///</summary>
        /// <param name='Point1'>First point of the mirror plane. This argument is interpreted as an array of three double&apos;precision floating&apos;point numbers.</param>
        /// <param name='Point2'>Second point of the mirror plane. This argument is interpreted as an array of three double&apos;precision floating&apos;point numbers.</param>
        /// <param name='point3'>Third point of the mirror plane.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1293)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        /// <summary>
        ///Enlarges or reduces an object with respect to a selected base point.
        ///</summary>
        /// <param name='BasePoint'>Base point for scaling the entity relative to the current UCS. This argument is interpreted as an array of three double&apos;precision floating&apos;point numbers.</param>
        /// <param name='ScaleFactor'>Scale factor applied to the entity. Values less than 1 result in smaller objects, and values greater than 1 result in larger objects. The Scale factor must be positive and nonzero.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1294)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        ///Applies a transformation matrix to an object.
        ///</summary>
        /// <param name='TransformationMatrix'>16-element one-dimensional array of double&apos;precision floating-point numbers representing the transformation matrix.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1295)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        /// <summary>
        ///Updates the display of a specified graphical AutoCAD object.
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1296)]
        void Update();
        /// <summary>
        ///Returns the object&apos;s maximum and minimum extents in the WCS.
        ///</summary>
        /// <param name='MinPoint'>Returns a three member array of coordinates of the lower-left corner of the object&apos;s bounding box.</param>
        /// <param name='MaxPoint'>Returns a three member array of coordinates of the upper-right corner of the object&apos;s bounding box.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        ///Gives a list of the points of intersection between two objects.
        ///</summary>
        /// <param name='IntersectObject'>An AutoCAD object.</param>
        /// <param name='option'>Extension mode for the objects.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1298)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
        /// <summary>
        ///Retrieves or sets the plot style for this entity.
        ///</summary>
        [DispId(1299)]
        string PlotStyleName {
            // This getter returns the plot style name as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1299)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The plot style name is sent as an In-only BSTR.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1299)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        ///Retrieves or sets the lineweight for this entity.
        ///</summary>
        [DispId(1300)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {
            // Lineweight is an enum alias, so the getter returns the AcLineWeight enum carried as
            // its underlying integer.
            [DispId(1300)]
            [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            // Casting an integer that is not a defined AcLineWeight member compiles, and the value
            // is passed through unchanged.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1300)]
            [param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")]
            set;
        }
        /// <summary>
        ///Provides access to the first Hyperlink object in a collection.
        ///</summary>
        [DispId(1301)]
        IAcadHyperlinks Hyperlinks {
            // The getter returns the whole Hyperlinks collection interface, not a single
            // hyperlink.
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1301)]
            get;
        }
        /// <summary>
        ///Retrieves or sets the material for this entity.
        ///</summary>
        [DispId(1399)]
        string Material {
            // This getter returns the material name as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1399)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The material name is sent as an In-only BSTR.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1399)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        ///Retrieves the name of the entity.
        ///</summary>
        [DispId(1397)]
        string EntityName {
            // This member is hidden with flag 64 but can still be called.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1397)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        ///Retrieves the internal entity type.
        ///</summary>
        [DispId(1398)]
        int EntityType {
            // The entity type is returned as a raw integer with no enum, and it is hidden with
            // flag 64.
            [DispId(1398)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [TypeLibFunc(64)]
            get;
        }
        /// <summary>
        ///Provides access to and changes the color assigned to an object or layer. 
        ///</summary>
        [DispId(1280)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            // This is the hidden indexed-color form of TrueColor, and it shares the color concept
            // under DispId 1280.
            [TypeLibFunc(64)]
            [DispId(1280)]
            [return: ComAliasName("TeighaX.ACAD_COLOR")]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            // This hidden setter must stay directly after its getter to keep the slot order.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [TypeLibFunc(64)]
            [DispId(1280)]
            [param: In, ComAliasName("TeighaX.ACAD_COLOR")]
            set;
        }
        /// <summary>
        ///Returns the area of the region.
        ///</summary>
        [DispId(1)]
        double Area {
            // Region members start again at DispId 1, because ids are unique only within this
            // interface.
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        ///Returns the centroid of a region.
        ///</summary>
        [DispId(2)]
        object Centroid {
            // The centroid comes back as a VARIANT holding an array. Callers must cast it, and it
            // cannot be used directly as a point type.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        ///Returns the mass moments of inertia of a Region object about the X, Y, and Z axes.
        ///</summary>
        [DispId(3)]
        object MomentOfInertia {
            // The moments of inertia come back as an array inside a VARIANT, with one entry per
            // axis (X, Y, Z) as the summary states.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        ///Returns the normal of a Region object.
        ///</summary>
        [DispId(4)]
        object Normal {
            // The normal vector comes back inside a VARIANT and must be unpacked by the caller.
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        ///Returns the perimeter of a region&apos;s outer loop boundary.
        ///</summary>
        [DispId(5)]
        double Perimeter {
            // The perimeter comes back as a plain double with no VARIANT wrapping.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            get;
        }
        /// <summary>
        ///Returns the principal directions in which a region&apos;s moments of inertia best fit along.
        ///</summary>
        [DispId(6)]
        object PrincipalDirections {
            // The principal directions come back as a VARIANT array that the caller has to unpack.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        ///Returns the principal moments of inertia of a Region object along its principal directions.
        ///</summary>
        [DispId(7)]
        object PrincipalMoments {
            // The principal moments come back as a VARIANT array.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        ///Returns the product of inertia of a region about the XY plane.
        ///</summary>
        [DispId(8)]
        double ProductOfInertia {
            // The product of inertia is a single double, unlike the other inertia members, which
            // return arrays.
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        ///Returns the radii of gyration of a region about the X, Y, and Z axes passing through its centroid.
        ///</summary>
        [DispId(9)]
        object RadiiOfGyration {
            // The radii of gyration come back as a VARIANT array, one value per axis.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(9)]
            get;
        }
        /// <summary>
        ///Performs a boolean operation.
        ///</summary>
        /// <param name='Operation'>The type of boolean operation to perform.</param>
        /// <param name='Object'>The region to operate on.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        void Boolean([In, ComAliasName("TeighaX.AcBooleanType")] AcBooleanType Operation, [In, MarshalAs(UnmanagedType.Interface)] IAcadRegion Object);
        /// <summary>
        ///Explodes the region into sub-entities.
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Explode();
    }

    /// <summary>
    ///A registered application.
    ///</summary>
    [Guid("CEE7E95F-2FDC-4E74-B87C-9443B5EC029D")]
    [TypeLibType(4160)]
    [ComImport()]
    public interface IAcadRegisteredApplication : IAcadObject {
        /// <summary>
        ///Object&apos;s handle.
        ///</summary>
        [DispId(1024)]
        string Handle {
            // This interface repeats the inherited members in the same order as its base
            // interface, and that order must not change.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        ///Object name.
        ///</summary>
        [DispId(1025)]
        string ObjectName {
            // This getter returns the object name as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        ///Retrieves the extended data (XData) attached to an object.
        ///</summary>
        /// <param name='AppName'>Registered application name for which extended data is to be retrieved. To retrieve all extended data, use &quot;*&quot; (match all strings), &quot;&quot; (empty string), or vbNullString.</param>
        /// <param name='XDataType'>Reference to an array in which to store the extended data type codes. The array is populated with 16-bit integer values.</param>
        /// <param name='XDataValue'>Reference to an array in which to store the extended data values.</param>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        ///Attaches extended data (XData) to an object.
        ///</summary>
        /// <param name='XDataType'>An array of 16-bit integer group codes that specify the type of each corresponding value in the XDataValue array.</param>
        /// <param name='XDataValue'>An array of data values representing the extended data attached to an object.</param>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1027)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        /// <summary>
        ///Removes an object from the database.
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1028)]
        void Delete();
        /// <summary>
        ///Represents a unique 32-bit signed integer value that identifies the object.
        ///</summary>
        [DispId(1029)]
        int ObjectID {
            // The value is 32-bit signed, so it can be negative.
            [DispId(1029)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        ///Identifies the application that owns the object, if any.
        ///</summary>
        [DispId(1030)]
        object Application {
            // The getter returns the application as IDispatch, so it is late-bound.
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        ///Identifies the database to which the object belongs.
        ///</summary>
        [DispId(1031)]
        IAcadDatabase Database {
            // The hidden flag 64 does not block calls to this member.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1031)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [TypeLibFunc(64)]
            get;
        }
        /// <summary>
        ///Indicates whether the object has an extension dictionary.
        ///</summary>
        [DispId(1032)]
        bool HasExtensionDictionary {
            // The getter returns a bool converted from VARIANT_BOOL.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1032)]
            get;
        }
        /// <summary>
        ///Retrieves the object&apos;s associated extension dictionary.
        ///</summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1033)]
        IAcadDictionary GetExtensionDictionary();
        /// <summary>
        ///Returns the ObjectID of the object&apos;s owner.
        ///</summary>
        [DispId(1034)]
        int OwnerID {
            // The owner's id is a 32-bit signed value.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1034)]
            get;
        }
        /// <summary>
        /// This member has no summary, and its type is known only at run time.
        /// </summary>
        [DispId(1035)]
        object Document {
            // The document is returned through IDispatch.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1035)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        ///Removes the object from the database.
        ///</summary>
        [TypeLibFunc(64)]
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Erase();
        /// <summary>
        ///Retrieves or sets the name of the object.
        ///</summary>
        [DispId(1)]
        string Name {
            // Name is the registered application name that is matched by the AppName argument of
            // GetXData on other objects.
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The new name is sent as an In-only BSTR, and the native side decides whether it is
            // accepted.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

}
