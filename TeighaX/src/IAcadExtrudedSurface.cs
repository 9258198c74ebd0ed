namespace TeighaX
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>The interface representing the AcadExtrudedSurface object.</summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("91D470C0-CAB6-49F8-B13B-83D53527933A")]
    public interface IAcadExtrudedSurface : IAcadSurface
    {
        /// <summary>Returns the handle of the object. Read-only.</summary>
        [DispId(0x400)]
        string Handle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x400)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>Returns the class name of the object. Read-only.</summary>
        [DispId(0x401)]
        string ObjectName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x401)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>Gets the application-defined data attached to the object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>This method attaches application-defined data to the object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

        /// <summary>This method deletes the object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        void Delete();

        /// <summary>Returns a unique number for the object, each time the file is opened. Read-only.</summary>
        [DispId(0x405)]
        int ObjectID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x405)] get; }

        /// <summary>Returns an Object  representing the application container for the AcadObject. Read-only.</summary>
        [DispId(0x406)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x406)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>Returns the database that contains the object. Read-only.</summary>
        [DispId(0x407)]
        IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x407), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>Returns a Boolean value indicating whether the entity has an extension dictionary. Read-only.</summary>
        [DispId(0x408)]
        bool HasExtensionDictionary { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)] get; }

        /// <summary>This method returns the extension dictionary of the object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        /// <summary>Returns the object ID of the parent object. Read-only.</summary>
        [DispId(0x40a)]
        int OwnerID { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40a)] get; }

        /// <summary>Returns the document that contains the object. Read-only.</summary>
        [DispId(0x40b)]
        object Document { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40b)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>This method erases the entity from its database without erasing the variable that references it.</summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x475)]
        void Erase();

        /// <summary>Returns or sets the true color of the object.</summary>
        [DispId(0x516)]
        IAcadAcCmColor TrueColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x516)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x516)][param: In,MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>Returns or sets the layer of the database entity.</summary>
        [DispId(0x501)]
        string Layer { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x501)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x501)][param: In,MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>Returns or sets the linetype of the object.</summary>
        [DispId(0x502)]
        string Linetype { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x502)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x502)][param: In,MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>Returns or sets the linetype scale for the object. Used to adjust linetypes so that they appear properly when they are plotted.</summary>
        [DispId(0x503)]
        [ComAliasName("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x503)] [return: ComAliasName("TeighaX.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x503)] [param: In,ComAliasName("TeighaX.ACAD_NOUNITS")] set; }

        /// <summary>Returns (or sets) a value that indicates whether the object is visible.</summary>
        [DispId(0x504)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x504)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x504)] [param: In] set; }

        /// <summary>This method creates a polar array of the object.</summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);

        /// <summary>Creates a rectangular array of the object.</summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x506)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        /// <summary>This method sets the highlight property of the specified object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x507)]
        void Highlight([In] bool HighlightFlag);

        /// <summary>Returns a copy of the object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        /// <summary>This method moves an object from one WCS position to another.</summary>
        [DispId(0x509)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);

        /// <summary>Rotates an object about a base point.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50a)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

        /// <summary>Rotates an object about a 3D axis.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

        /// <summary>Creates a mirror image of the object about an axis through the specified points.</summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50c)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);

        /// <summary>Mirrors an object in 3D about a plane described by three points.</summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);

        /// <summary>Enlarges or reduces the specified object by a scale factor.</summary>
        [DispId(0x50e)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

        /// <summary>Transforms the object using the specified transformation matrix.</summary>
        [DispId(0x50f)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

        /// <summary>Updates the display of the object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x510)]
        void Update();

        /// <summary>Returns a graphical object's bounding box (the minimum box that it fits inside).</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x511)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>Returns the points where the object intersects another object.</summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

        /// <summary>Gets/Sets the plot style name.</summary>
        [DispId(0x513)]
        string PlotStyleName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x513)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x513)] [param: In,MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>Gets/Sets the lineweight.</summary>
        [DispId(0x514)]
        [ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x514)] [return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x514)] [param: In,ComAliasName("TeighaX.ACAD_LWEIGHT")] set; }

        /// <summary>Gets the IAcadHyperlinks object for a graphics entity.</summary>
        [DispId(0x515)]
        IAcadHyperlinks Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x515)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>Gets/Sets the material of the object.</summary>
        [DispId(0x577)]
        string Material { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x577)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x577)][param: In,MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>Returns the name of this entity (e.g., Circle).</summary>
        [DispId(0x575)]
        string EntityName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x575), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>Returns the type of the entity.</summary>
        [DispId(0x576)]
        int EntityType { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x576), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>Returns or sets the color of the object.</summary>
        [DispId(0x500)]
        [ComAliasName("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x500), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x500)][param: In,ComAliasName("TeighaX.ACAD_COLOR")] set; }

        /// <summary>Returns the type of the surface entity.</summary>
        [DispId(1)]
        string SurfaceType { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>Gets/Sets the number of isolines on the U direction for the surface.</summary>
        [DispId(10)]
        int UIsolineDensity { [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(10)][param: In] set; }

        /// <summary>Gets/Sets the number of isolines on the V direction for the surface.</summary>
        [DispId(11)]
        int VIsolineDensity { [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] [param: In] set; }

        /// <summary>Gets/Sets the height of the extrusion.</summary>
        [DispId(2)]
        double Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][param: In] set; }

        /// <summary>Gets/Sets the taper angle of the extrusion.</summary>
        [DispId(3)]
        [ComAliasName("TeighaX.ACAD_ANGLE")]
        double TaperAngle { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [return: ComAliasName("TeighaX.ACAD_ANGLE")] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][param: In,ComAliasName("TeighaX.ACAD_ANGLE")] set; }

        /// <summary>Gets the direction of the extrusion as a 3D normal vector.</summary>
        [DispId(4)]
        object Direction { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>The interface representing the FileDependencies collection.</summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("DA84BC48-A8C9-45CC-B042-07B8C95CD0E4"), DefaultMember("Item")]
    public interface IAcadFileDependencies : IEnumerable
    {
        /// <summary>Returns an item from the FileDependency collection. This object represents a resource that a drawing file refers to.</summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IAcadFileDependency Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>Gets an enumerator for this collection.</summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new IEnumerator GetEnumerator();

        /// <summary>Returns the application object.  Read-only.</summary>
        [DispId(1)]
        object Application { [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>Returns the number of objects contained in the collection specified.  Read-only.</summary>
        [DispId(2)]
        int Count { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>Creates an entry in the collection for an application's internal file management system.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        int CreateEntry([In, MarshalAs(UnmanagedType.BStr)] string Feature, [In, MarshalAs(UnmanagedType.BStr)] string FullFileName, [In] bool AffectsGraphics, [In] bool noIncrement);

        /// <summary>Returns the index of the object.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        int IndexOf([In, MarshalAs(UnmanagedType.BStr)] string Feature, [In, MarshalAs(UnmanagedType.BStr)] string FullFileName);

        /// <summary>Removes an entry from the collection for an application's internal file management system.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void RemoveEntry([In] int Index, [In] bool forceRemove);

        /// <summary>Updates an entry in the collection for an application's internal file management system.</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void UpdateEntry([In] int Index);
    }
}
