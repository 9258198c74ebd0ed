#pragma warning disable CS1591

namespace TeighaX
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// COM import of the engine's paper-space viewport interface. Calls are routed by DispId rather
    /// than by vtable slot, so each DispId must match the engine's type library exactly;
    /// renumbering or dropping one sends calls to the wrong member. TypeLibType 4160 combines the
    /// dual and dispatchable flags (64 + 4096), so both binding styles reach the same members.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("894A0DA6-C91F-458C-AC86-7FEDBF35CD30")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4160)]
    public interface IAcadPViewport : IAcadEntity
    {
        /// <summary>
        /// Every member inherited from IAcadEntity is redeclared with the same DispId, because a
        /// COM-imported interface has to list the whole member set in order. Removing one of these
        /// redeclarations would shift the members that follow it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1024)]
        string Handle
        {
            // The getter repeats DispId 1024 on the accessor itself, and that id must match the
            // one on the property. BStr marshaling copies the returned BSTR into a managed string
            // and frees the native buffer, so the caller holds only the managed copy.
            [System.Runtime.InteropServices.DispIdAttribute(1024)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Only a get accessor is declared, so assigning ObjectName will not compile against this
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1025)]
        string ObjectName
        {
            // Uses the same BStr return path as Handle: an empty BSTR arrives as an empty string
            // and a null BSTR arrives as null, so callers that need to tell the two apart must
            // check both.
            [System.Runtime.InteropServices.DispIdAttribute(1025)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The engine fills both outputs as VARIANTs, so callers must cast the results to arrays
        /// themselves. If the object carries no data for AppName, the outputs may come back empty.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1026)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetXData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Type and value are passed as separate VARIANTs and are expected to be parallel arrays of
        /// the same length.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1027)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetXData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataValue);

        /// <summary>
        /// No arguments and no managed result. Because the signature does not use PreserveSig, any
        /// failing HRESULT from the engine is thrown as an exception rather than returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1028)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();

        /// <summary>
        /// Marshaled as a plain 32-bit int, which matches a COM long one to one, so no widening or
        /// truncation happens on the way back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1029)]
        int ObjectID
        {
            // Getter only, so the id can be read but not assigned through this interface.
            [System.Runtime.InteropServices.DispIdAttribute(1029)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Typed as object and marshaled as IDispatch, so the caller gets a late-bound wrapper and
        /// must cast it or use dynamic invocation to reach its members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1030)]
        object Application
        {
            // If the engine returns a null IDispatch pointer, the getter yields null, so callers
            // should check before dispatching on the result.
            [System.Runtime.InteropServices.DispIdAttribute(1030)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// TypeLibFunc 64 marks this member as hidden in the type library. It can still be called,
        /// but browsers and IntelliSense generated from the library will not list it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1031)]
        IAcadDatabase Database
        {
            // Interface marshaling wraps the returned pointer as IAcadDatabase, so the caller gets
            // a typed wrapper, unlike Application and Document, which come back late-bound.
            [System.Runtime.InteropServices.DispIdAttribute(1031)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// A bool in this interface crosses the boundary as a COM VARIANT_BOOL, where true is -1
        /// and false is 0; the runtime converts between that and the managed bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1032)]
        bool HasExtensionDictionary
        {
            // Read-only. GetExtensionDictionary under DispId 1033 is the only member in this
            // interface that returns the dictionary object itself.
            [System.Runtime.InteropServices.DispIdAttribute(1032)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Returns a typed IAcadDictionary wrapper through Interface marshaling. What the engine
        /// does when HasExtensionDictionary is false is not visible from this declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1033)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        /// <summary>
        /// Marshaled like ObjectID as a 32-bit int and exposed read-only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1034)]
        int OwnerID
        {
            // Getter only. No setter slot is reachable for DispId 1034 here.
            [System.Runtime.InteropServices.DispIdAttribute(1034)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Like Application, this property returns a late-bound IDispatch object that has to be
        /// cast or invoked dynamically.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1035)]
        object Document
        {
            // A null IDispatch from the engine arrives as null, so check the result before use.
            [System.Runtime.InteropServices.DispIdAttribute(1035)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// This member is also flagged hidden (TypeLibFunc 64), in the same way as Database.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1141)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Erase();

        /// <summary>
        /// Exchanges a color interface object. By contrast, the hidden color property under DispId
        /// 1280 exchanges the ACAD_COLOR enum value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1302)]
        IAcadAcCmColor TrueColor
        {
            // The getter wraps the returned pointer as IAcadAcCmColor through Interface
            // marshaling, so its members can be called early-bound.
            [System.Runtime.InteropServices.DispIdAttribute(1302)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter passes an interface pointer marshaled as IAcadAcCmColor, so the assigned
            // value must implement that interface. Both accessors share DispId 1302.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(1302)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write string property. Both accessors below carry DispId 1281, and the property and
        /// accessor ids must all stay equal.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1281)]
        string Layer
        {
            // Returns a BSTR that is copied into a managed string; the native buffer is released
            // by the marshaler.
            [System.Runtime.InteropServices.DispIdAttribute(1281)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // For the call, an [In] BStr parameter is allocated from the managed string and freed
            // afterward. A null string is passed as a null BSTR, so what it means is up to the
            // engine.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(1281)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Same shape as Layer: a read-write string under one DispId, here 1282, shared by both
        /// accessors.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1282)]
        string Linetype
        {
            // Like Layer's getter, this copies the BSTR into a managed string.
            [System.Runtime.InteropServices.DispIdAttribute(1282)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The string is sent as a temporary BSTR that lives only for the duration of the call.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(1282)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// The ComAlias only carries the type-library alias onto a plain double. No conversion
        /// happens when the value crosses the boundary.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1283)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale
        {
            // The getter returns the raw double unchanged, and the alias here is metadata only.
            [System.Runtime.InteropServices.DispIdAttribute(1283)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            get;
            // The setter repeats the same alias on its parameter, so the getter and setter
            // describe the value the same way in exported type information.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.InteropServices.DispIdAttribute(1283)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write bool under DispId 1284, marshaled as VARIANT_BOOL in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1284)]
        bool Visible
        {
            // Reading returns true when the engine reports -1 and false when it reports 0.
            [System.Runtime.InteropServices.DispIdAttribute(1284)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Assigning true sends VARIANT_BOOL -1 and assigning false sends 0.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(1284)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// The result comes back as a VARIANT holding the created copies, so callers must cast it
        /// to an object array. NumberOfObjects counts the total number of items in the array, not
        /// the number of extra copies.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1285)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayPolar([System.Runtime.InteropServices.InAttribute()] int NumberOfObjects, [System.Runtime.InteropServices.InAttribute()] double AngleToFill, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object CenterPoint);

        /// <summary>
        /// The result is a VARIANT array of the new objects. The counts cover rows, columns and
        /// levels in turn, and the three distances are given in the same order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1286)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayRectangular([System.Runtime.InteropServices.InAttribute()] int NumberOfRows, [System.Runtime.InteropServices.InAttribute()] int NumberOfColumns, [System.Runtime.InteropServices.InAttribute()] int NumberOfLevels, [System.Runtime.InteropServices.InAttribute()] double DistBetweenRows, [System.Runtime.InteropServices.InAttribute()] double DistBetweenCols, [System.Runtime.InteropServices.InAttribute()] double DistBetweenLevels);

        /// <summary>
        /// The flag goes across as a VARIANT_BOOL. The method returns nothing, so the resulting
        /// state cannot be read back through this call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1287)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Highlight([System.Runtime.InteropServices.InAttribute()] bool HighlightFlag);

        /// <summary>
        /// The result is a late-bound IDispatch object. Casting it to a typed interface such as
        /// this one performs a QueryInterface, which succeeds only if the returned object supports
        /// that interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1288)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Copy();

        /// <summary>
        /// Each point goes in as a VARIANT, so a managed double array becomes a SAFEARRAY of
        /// doubles inside it. The marshaler does not check the array length; any such check is left
        /// to the engine.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1289)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object FromPoint, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ToPoint);

        /// <summary>
        /// The angle is a plain double without a ComAlias, unlike TwistAngle, which carries the
        /// ACAD_ANGLE alias.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1290)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [System.Runtime.InteropServices.InAttribute()] double RotationAngle);

        /// <summary>
        /// Point1 and Point2 are separate VARIANT points passed in that order, followed by a plain
        /// double angle. The marshaler does not catch swapped or malformed points.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1291)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate3D([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [System.Runtime.InteropServices.InAttribute()] double RotationAngle);

        /// <summary>
        /// Takes two VARIANT points and returns the new object as a late-bound IDispatch, in the
        /// same way as Copy.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1292)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2);

        /// <summary>
        /// Takes three VARIANT points; the third parameter keeps its lowercase name point3 as
        /// declared. The result is a late-bound IDispatch object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1293)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror3D([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object point3);

        /// <summary>
        /// The base point is a VARIANT and the factor a plain double. Bounds on the factor, such as
        /// zero or negative values, are not enforced by this declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1294)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ScaleEntity([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [System.Runtime.InteropServices.InAttribute()] double ScaleFactor);

        /// <summary>
        /// The matrix goes in as a VARIANT, so it must be marshalled as a 4x4 double array.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1295)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TransformBy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object TransformationMatrix);

        /// <summary>
        /// Takes no arguments and returns nothing managed. A failing HRESULT from the engine is
        /// thrown as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1296)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Update();

        /// <summary>
        /// Both corners are returned as VARIANT point arrays and have to be unpacked by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1297)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetBoundingBox([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object MinPoint, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// The result is a VARIANT array of the intersection points. When the objects do not
        /// intersect, it may be empty.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1298)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object IntersectWith([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IntersectObject, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcExtendOption")] AcExtendOption option);

        /// <summary>
        /// Read-write string under DispId 1299, marshaled as BStr in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1299)]
        string PlotStyleName
        {
            // Returns the name copied into a managed string.
            [System.Runtime.InteropServices.DispIdAttribute(1299)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // Sends the name as a temporary BSTR. A null string becomes a null BSTR.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(1299)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// AcLineWeight is a managed enum that crosses the boundary as its underlying integer, and
        /// the ComAlias only records the type-library name ACAD_LWEIGHT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1300)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight
        {
            // The getter returns the raw integer cast to AcLineWeight. A value the engine reports
            // that has no named member still arrives as that number.
            [System.Runtime.InteropServices.DispIdAttribute(1300)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            get;
            // Any AcLineWeight value, including unnamed numeric casts, is passed through
            // unchanged; range checks happen only in the engine.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.InteropServices.DispIdAttribute(1300)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-only property returning a typed collection interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1301)]
        IAcadHyperlinks Hyperlinks
        {
            // Interface marshaling wraps the returned pointer as IAcadHyperlinks, so its members
            // are called early-bound.
            [System.Runtime.InteropServices.DispIdAttribute(1301)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Read-write string under DispId 1399. Note that this id sits between EntityType at 1398
        /// and the much lower viewport ids that follow.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1399)]
        string Material
        {
            // Returns the material name copied from the engine's BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(1399)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // Sends the material name as a temporary BSTR for the duration of the call.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(1399)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-only string under DispId 1397. The hidden flag is placed on the getter, not on the
        /// property itself.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1397)]
        string EntityName
        {
            // TypeLibFunc 64 on this getter hides it in exported type information while leaving it
            // fully callable from managed code.
            [System.Runtime.InteropServices.DispIdAttribute(1397)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            get;
        }

        /// <summary>
        /// Read-only int under DispId 1398. As with EntityName, the hidden flag is on the getter
        /// only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1398)]
        int EntityType
        {
            // The hidden flag sits on the accessor, so the property still reads as an ordinary int
            // in C#.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.InteropServices.DispIdAttribute(1398)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The lowercase name is used as given. This member is flagged hidden (TypeLibFunc 64), and
        /// TrueColor under DispId 1302 is the visible route to an entity's color.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1280)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color
        {
            // Both accessors repeat TypeLibFunc 64 and the ACAD_COLOR alias. Removing them from
            // one accessor would leave the pair described inconsistently.
            [System.Runtime.InteropServices.DispIdAttribute(1280)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            get;
            // Assigning passes the enum as its underlying integer. Values outside the enum's named
            // members are sent unchanged.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            [System.Runtime.InteropServices.DispIdAttribute(1280)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// The getter and setter marshal the point as a VARIANT, so a point has to be passed in as
        /// a double array and read back the same way. The same holds for Direction, SnapBasePoint
        /// and Target.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        object Center
        {
            // Each read converts the returned VARIANT into a fresh managed object, typically a
            // double array. Changing that array in place does not update the viewport; the value
            // has to be assigned back through the setter.
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter wraps the assigned object in a VARIANT. A managed double[] becomes a
            // SAFEARRAY of doubles, and the marshaler does not check its length.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write VARIANT point under DispId 2, handled the same way as Center.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        object Direction
        {
            // Returns a new managed copy of the vector on each read.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Assign a full double array. Editing the array previously read has no effect until it
            // is assigned back here.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write bool under DispId 3, marshaled as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool GridOn
        {
            // Returns true for VARIANT_BOOL -1 and false for 0.
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Sends -1 for true and 0 for false.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write double under DispId 4. Unlike LinetypeScale, it carries no ComAlias.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        double Height
        {
            // The double crosses unchanged as an 8-byte floating-point value.
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // No range check is made on the managed side. Zero or negative values reach the engine
            // as given.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write double under DispId 5, which pairs with Height under DispId 4.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        double Width
        {
            // Returns the engine's double unchanged.
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // As with Height, no range check is made here; values go straight to the engine.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write bool under DispId 6, marshaled as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        bool ViewportOn
        {
            // Reading reports the engine's current flag as a managed bool.
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter takes a bool, whereas Display under DispId 22 takes a bool argument and
            // has no getter.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-only, with no setter here, so clipping cannot be changed through this property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        bool Clipped
        {
            // Reports the flag as VARIANT_BOOL converted to a managed bool.
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Read-write bool under DispId 8, marshaled as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        bool DisplayLocked
        {
            // Returns true for -1 and false for 0.
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Sends -1 for true and 0 for false.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// This is the enum form of the scale, while CustomScale under DispId 10 holds a free
        /// double.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcViewportScale")]
        AcViewportScale StandardScale
        {
            // Returns the enum's underlying integer cast to AcViewportScale. The managed cast does
            // not reject unnamed values.
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcViewportScale")]
            get;
            // Any AcViewportScale value is sent as its integer. StandardScale2 under DispId 39
            // exchanges a plain int instead.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcViewportScale")]
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write double under DispId 10 with no ComAlias.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        double CustomScale
        {
            // Returns the engine's double unchanged.
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // No managed-side validation. For example, 0.5 is passed through exactly as 0.5.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Flagged hidden (TypeLibFunc 64), yet still settable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        string StyleSheet
        {
            // The hidden flag is repeated on both accessors, so both are described as hidden in
            // exported type information.
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The name is sent as a temporary BSTR, and a null string becomes a null BSTR.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write bool under DispId 12, marshaled as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        bool UCSPerViewport
        {
            // Returns true for -1 and false for 0.
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Sends -1 for true and 0 for false.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// VARIANT point property under DispId 13. Reads and writes copy the data in the same way
        /// as Center.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        object SnapBasePoint
        {
            // Returns a fresh managed copy of the point, so in-place edits do not reach the
            // engine.
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Assign a double array, which the marshaler wraps as a SAFEARRAY inside a VARIANT.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write bool under DispId 14, marshaled as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        bool SnapOn
        {
            // Returns true for -1 and false for 0.
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Sends -1 for true and 0 for false.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Plain double without a ComAlias, unlike TwistAngle, which carries ACAD_ANGLE.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        double SnapRotationAngle
        {
            // Returns the engine's double unchanged.
            [System.Runtime.InteropServices.DispIdAttribute(15)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The angle is sent as given. No normalisation happens on the managed side.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(15)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write bool under DispId 16, marshaled as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        bool UCSIconOn
        {
            // Returns true for -1 and false for 0.
            [System.Runtime.InteropServices.DispIdAttribute(16)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Sends -1 for true and 0 for false.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(16)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write bool under DispId 17, marshaled as VARIANT_BOOL like UCSIconOn at DispId 16.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        bool UCSIconAtOrigin
        {
            // Returns true for -1 and false for 0.
            [System.Runtime.InteropServices.DispIdAttribute(17)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Sends -1 for true and 0 for false.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(17)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Gets the grid X and Y spacing for this viewport
        /// </summary>
        /// <param name="XSpacing">X spacing</param>
        /// <param name="YSpacing">Y spacing</param>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetGridSpacing(out double XSpacing, out double YSpacing);

        /// <summary>
        /// Sets the grid X and Y spacing for this viewport
        /// </summary>
        /// <param name="XSpacing">X spacing</param>
        /// <param name="YSpacing">Y spacing</param>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetGridSpacing([System.Runtime.InteropServices.InAttribute()] double XSpacing, [System.Runtime.InteropServices.InAttribute()] double YSpacing);

        /// <summary>
        /// Gets the snap X and Y spacing for this viewport
        /// </summary>
        /// <param name="XSpacing">X spacing</param>
        /// <param name="YSpacing">Y spacing</param>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetSnapSpacing(out double XSpacing, out double YSpacing);

        /// <summary>
        /// Sets the snap X and Y spacing for this viewport
        /// </summary>
        /// <param name="XSpacing">X spacing</param>
        /// <param name="YSpacing">Y spacing</param>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetSnapSpacing([System.Runtime.InteropServices.InAttribute()] double XSpacing, [System.Runtime.InteropServices.InAttribute()] double YSpacing);

        /// <summary>
        /// Takes a bool; there is no matching property getter to read the resulting state back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Display([System.Runtime.InteropServices.InAttribute()] bool bStatus);

        /// <summary>
        /// Twist angle of the viewport
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
        double TwistAngle
        {
            // The ACAD_ANGLE alias is metadata only, and the getter returns the raw double.
            [System.Runtime.InteropServices.DispIdAttribute(23)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
            get;
            // The setter carries the same alias on its parameter. The value is passed as a plain
            // double with no conversion or normalisation.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_ANGLE")]
            [System.Runtime.InteropServices.DispIdAttribute(23)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write double under DispId 24 with no ComAlias.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        double LensLength
        {
            // Returns the engine's double unchanged.
            [System.Runtime.InteropServices.DispIdAttribute(24)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Sent as given, so any range rules are enforced only by the engine.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(24)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Hidden line removal flag
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        bool RemoveHiddenLines
        {
            // The hidden flag is on the accessors rather than the property, so C# callers see an
            // ordinary bool.
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Sends -1 for true and 0 for false as a VARIANT_BOOL.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Viewport target
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        object Target
        {
            // Returns a fresh managed copy of the VARIANT point, like Center and Direction.
            [System.Runtime.InteropServices.DispIdAttribute(26)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Assign a double array, which is wrapped as a SAFEARRAY inside a VARIANT and not
            // length-checked by the marshaler.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.DispIdAttribute(26)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-write 32-bit int under DispId 27.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        int ArcSmoothness
        {
            // Returns the engine's int unchanged.
            [System.Runtime.InteropServices.DispIdAttribute(27)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // No managed-side range check. Zero or negative values are passed through as given.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(27)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Visual style of the viewport
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        int VisualStyle
        {
            // Exchanged as a plain int rather than an enum or an interface, so the meaning of each
            // value is not expressed in this declaration.
            [System.Runtime.InteropServices.DispIdAttribute(28)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The int is sent as given.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(28)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Shade plot mode of the viewport 
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        int ShadePlot
        {
            // Plain int like VisualStyle, with no enum or alias describing its values.
            [System.Runtime.InteropServices.DispIdAttribute(29)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The int is sent as given, without validation.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(29)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// ModelView and SheetView exchange view objects as interfaces rather than VARIANTs. The
        /// setter passes the interface reference itself.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        IAcadView ModelView
        {
            // Returns a typed IAcadView wrapper, or null if the engine returns a null pointer.
            [System.Runtime.InteropServices.DispIdAttribute(32)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Passes the interface pointer as IAcadView, so the assigned object must implement
            // that interface.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(32)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(33)]
        IAcadView SheetView
        {
            // Same typed interface exchange as ModelView, but under DispId 33.
            [System.Runtime.InteropServices.DispIdAttribute(33)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Passes the IAcadView pointer directly. Both accessors share DispId 33.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(33)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// The label block id is exposed as a pair of accessor methods instead of a property
        /// because the setter takes its value by reference. SpecialName keeps the get_/set_ pair
        /// recognisable as accessors, and both share DispId 34, so they must stay together with
        /// that id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_LabelBlockId();

        /// <summary>
        /// The new id is passed by ref, so callers need a local int variable and cannot pass a
        /// literal or a property result directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LabelBlockId([System.Runtime.InteropServices.InAttribute()] ref int ObjectID);

        /// <summary>
        /// Read-only, with no setter, so this value cannot be changed through this property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        bool HasSheetView
        {
            // Reports the VARIANT_BOOL flag as a managed bool.
            [System.Runtime.InteropServices.DispIdAttribute(35)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes no arguments and returns nothing. Its effect is decided by the engine, and a
        /// failing HRESULT is thrown as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SyncModelView();

        /// <summary>
        /// DispId 39 is declared ahead of 37 here, yet dispatch goes by id, not by declaration
        /// order, so moving members around is harmless while changing ids is not. This scale is a
        /// plain int, unlike StandardScale, which uses the AcViewportScale enum under DispId 9.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        int StandardScale2
        {
            // Returns the engine's int unchanged, with no cast to AcViewportScale.
            [System.Runtime.InteropServices.DispIdAttribute(39)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Any int is sent as given. Managed code does not map it to or from the
            // AcViewportScale enum.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(39)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-only, with no setter, so override state can only be queried through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        bool LayerPropertyOverrides
        {
            // Reports the VARIANT_BOOL flag as a managed bool. DispId 38 is not declared in this
            // interface.
            [System.Runtime.InteropServices.DispIdAttribute(37)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}

#pragma warning restore CS1591
