/*
 * Declares the managed COM view of one drawing object from the TeighaX type library, so .NET code
 * can call an object the library creates without a runtime wrapper class. It inherits
 * IAcadBlockReference and restates the inherited members, then adds the Path property at the end.
 * Each member carries a DispId for late-bound IDispatch calls, and its declaration order sets its
 * early-bound vtable slot. Strings cross as BSTR and points, arrays and matrices cross as VARIANT
 * objects. Every call goes straight to the native object, so nothing here holds state.
 */
using System;
using System.Runtime.InteropServices;

namespace TeighaX
{
	/// <summary>
	/// ComImport means the runtime never constructs this type. It only casts an existing COM object
	/// to it, querying for the interface ID in Guid. FDual with FDispatchable allows both vtable
	/// and IDispatch calls, so the member order below and the DispIds must both match the native
	/// interface.
	/// </summary>
	[ComImport]
	[Guid("CD8AF174-69E8-4044-841A-7CDC34FE43BF")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAcadExternalReference : IAcadBlockReference
	{
		/// <summary>
		/// Inherited members are restated because COM interop lays out a ComImport interface's
		/// vtable from this interface's own declarations only. Moving, adding or removing a member
		/// here shifts every later slot.
		/// </summary>
		[DispId(1024)]
		string Handle
		{
			[DispId(1024)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1025)]
		string ObjectName
		{
			[DispId(1025)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Both out values come back as VARIANTs, so the caller gets plain objects and must check
		/// and cast them. AppName goes across as a BSTR.
		/// </summary>
		[DispId(1026)]
		void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

		/// <summary>
		/// The type and value arguments travel as VARIANTs in the same shape GetXData hands them
		/// out.
		/// </summary>
		[DispId(1027)]
		void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

		[DispId(1028)]
		void Delete();

		[DispId(1029)]
		int ObjectID
		{
			[DispId(1029)]
			get;
		}

		/// <summary>
		/// Returned as a bare IDispatch, so the caller must cast it or use late binding to reach
		/// its members.
		/// </summary>
		[DispId(1030)]
		object Application
		{
			[DispId(1030)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// FHidden only hides the getter from type-library browsers. It can still be called through
		/// this interface.
		/// </summary>
		[DispId(1031)]
		IAcadDatabase Database
		{
			[DispId(1031)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
		}

		[DispId(1032)]
		bool HasExtensionDictionary
		{
			[DispId(1032)]
			get;
		}

		[DispId(1033)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IAcadDictionary GetExtensionDictionary();

		[DispId(1034)]
		int OwnerID
		{
			[DispId(1034)]
			get;
		}

		[DispId(1035)]
		object Document
		{
			[DispId(1035)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(1141)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Erase();

		/// <summary>
		/// With both accessors, the setter passes the color interface in and the getter returns one
		/// out.
		/// </summary>
		[DispId(1302)]
		IAcadAcCmColor TrueColor
		{
			[DispId(1302)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(1302)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(1281)]
		string Layer
		{
			[DispId(1281)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1281)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1282)]
		string Linetype
		{
			[DispId(1282)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1282)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// ComAliasName only records the type-library alias name. The value marshals as an ordinary
		/// double in both directions.
		/// </summary>
		[DispId(1283)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double LinetypeScale
		{
			[DispId(1283)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			get;
			[DispId(1283)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_NOUNITS")]
			set;
		}

		[DispId(1284)]
		bool Visible
		{
			[DispId(1284)]
			get;
			[DispId(1284)]
			[param: In]
			set;
		}

		/// <summary>
		/// The centre point goes in as a VARIANT and the result comes back as a VARIANT object the
		/// caller must unpack.
		/// </summary>
		[DispId(1285)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

		[DispId(1286)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

		[DispId(1287)]
		void Highlight([In] bool HighlightFlag);

		[DispId(1288)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();

		[DispId(1289)]
		void Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);

		[DispId(1290)]
		void Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

		[DispId(1291)]
		void Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

		[DispId(1292)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);

		[DispId(1293)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);

		[DispId(1294)]
		void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

		[DispId(1295)]
		void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

		[DispId(1296)]
		void Update();

		/// <summary>
		/// Both corners return through out VARIANT parameters, not a return value.
		/// </summary>
		[DispId(1297)]
		void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

		/// <summary>
		/// The other object must be passed as something that exposes IDispatch. The result is a
		/// VARIANT the caller must unpack.
		/// </summary>
		[DispId(1298)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In][ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

		[DispId(1299)]
		string PlotStyleName
		{
			[DispId(1299)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1299)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// The alias only labels the type. Values cross as the AcLineWeight enum.
		/// </summary>
		[DispId(1300)]
		[ComAliasName("TeighaX.ACAD_LWEIGHT")]
		AcLineWeight Lineweight
		{
			[DispId(1300)]
			[return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
			get;
			[DispId(1300)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
			set;
		}

		[DispId(1301)]
		IAcadHyperlinks Hyperlinks
		{
			[DispId(1301)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1399)]
		string Material
		{
			[DispId(1399)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1399)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1397)]
		string EntityName
		{
			[DispId(1397)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1398)]
		int EntityType
		{
			[DispId(1398)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
		}

		/// <summary>
		/// Unlike the other properties, this lower-case property has both its getter and setter
		/// marked FHidden. The value crosses as the ACAD_COLOR alias type.
		/// </summary>
		[DispId(1280)]
		[ComAliasName("TeighaX.ACAD_COLOR")]
		ACAD_COLOR color
		{
			[DispId(1280)]
			[return: ComAliasName("TeighaX.ACAD_COLOR")]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			get;
			[DispId(1280)]
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_COLOR")]
			set;
		}

		/// <summary>
		/// The members in the low DispId range start here, separate from the 1024-and-up and
		/// 1280-and-up ranges above. Get and set both move the point as a VARIANT.
		/// </summary>
		[DispId(1)]
		object InsertionPoint
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(1)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(2)]
		string Name
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		object Normal
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(3)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// The ACAD_ANGLE alias does not change marshaling. The value crosses as a double.
		/// </summary>
		[DispId(4)]
		[ComAliasName("TeighaX.ACAD_ANGLE")]
		double Rotation
		{
			[DispId(4)]
			[return: ComAliasName("TeighaX.ACAD_ANGLE")]
			get;
			[DispId(4)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_ANGLE")]
			set;
		}

		[DispId(5)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double XScaleFactor
		{
			[DispId(5)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			get;
			[DispId(5)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_NOUNITS")]
			set;
		}

		[DispId(6)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double YScaleFactor
		{
			[DispId(6)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			get;
			[DispId(6)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_NOUNITS")]
			set;
		}

		[DispId(7)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double ZScaleFactor
		{
			[DispId(7)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			get;
			[DispId(7)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_NOUNITS")]
			set;
		}

		/// <summary>
		/// Explode, GetAttributes and GetConstantAttributes each hand back a single VARIANT, not a
		/// typed array.
		/// </summary>
		[DispId(8)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Explode();

		[DispId(9)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetAttributes();

		[DispId(10)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetConstantAttributes();

		[DispId(11)]
		bool HasAttributes
		{
			[DispId(11)]
			get;
		}

		/// <summary>
		/// The 512-and-up DispIds group members that are read-only apart from the three effective
		/// scale factors.
		/// </summary>
		[DispId(512)]
		string EffectiveName
		{
			[DispId(512)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(513)]
		bool IsDynamicBlock
		{
			[DispId(513)]
			get;
		}

		[DispId(514)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetDynamicBlockProperties();

		[DispId(515)]
		void ResetBlock();

		[DispId(516)]
		void ConvertToAnonymousBlock();

		/// <summary>
		/// The new name is sent as a BSTR. Nothing is returned.
		/// </summary>
		[DispId(517)]
		void ConvertToStaticBlock([In][MarshalAs(UnmanagedType.BStr)] string newBlockName);

		[DispId(518)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double XEffectiveScaleFactor
		{
			[DispId(518)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			get;
			[DispId(518)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_NOUNITS")]
			set;
		}

		[DispId(519)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double YEffectiveScaleFactor
		{
			[DispId(519)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			get;
			[DispId(519)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_NOUNITS")]
			set;
		}

		[DispId(520)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double ZEffectiveScaleFactor
		{
			[DispId(520)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			get;
			[DispId(520)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_NOUNITS")]
			set;
		}

		/// <summary>
		/// InsUnits comes back as a BSTR and InsUnitsFactor, below, as a double. Neither has a
		/// setter.
		/// </summary>
		[DispId(521)]
		string InsUnits
		{
			[DispId(521)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(528)]
		double InsUnitsFactor
		{
			[DispId(528)]
			get;
		}

		/// <summary>
		/// Path is the only member in the 256 DispId range. As the last declaration, it takes the
		/// final vtable slot, so any new member added after it moves no existing slot. The value is
		/// read and written as a BSTR.
		/// </summary>
		[DispId(256)]
		string Path
		{
			[DispId(256)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(256)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
