/*
 * Declares the COM interface for a lofted surface object so managed code can call a native object
 * through its IID. The interface repeats every member of the entity and surface interfaces before
 * adding the loft-specific ones. It repeats them because a ComImport interface does not take
 * vtable slots from the interfaces it inherits in C#. Early-bound calls therefore use declaration
 * order to find each method. Late-bound IDispatch calls use the DispId values instead.
 */
using System;
using System.Runtime.InteropServices;

namespace TeighaX
{
#pragma warning disable 108
	/// <summary>
	/// ComImport with this Guid means the runtime only wraps an existing native object that answers
	/// to this IID; no managed class implements it.
	/// </summary>
	[ComImport]
	[Guid("9A580AC7-FD1D-4D94-A668-B00745FDB153")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAcadLoftedSurface : IAcadSurface
	{
		/// <summary>
		/// These inherited members are redeclared, and so hide the IAcadSurface versions, which is
		/// why warning 108 is switched off around the interface. Reordering or removing any of them
		/// would shift every later vtable slot.
		/// </summary>
		[DispId(1024)]
		string Handle { [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(1025)]
		string ObjectName { [return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>
		/// UnmanagedType.Struct on an object marshals it as a VARIANT, and both results come back
		/// through the out parameters.
		/// </summary>
		[DispId(1026)]
		void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

		[DispId(1027)]
		void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

		[DispId(1028)]
		void Delete();

		[DispId(1029)]
		int ObjectID { get; }

		/// <summary>
		/// The IDispatch return means callers get an untyped object and must bind to it late or
		/// cast it.
		/// </summary>
		[DispId(1030)]
		object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		/// <summary>
		/// FHidden on the getter hides it from type browsers but still keeps its slot and DispId.
		/// </summary>
		[DispId(1031)]
		IAcadDatabase Database { [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(1032)]
		bool HasExtensionDictionary { get; }

		[DispId(1033)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IAcadDictionary GetExtensionDictionary();

		[DispId(1034)]
		int OwnerID { get; }

		[DispId(1035)]
		object Document { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		[DispId(1141)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Erase();

		/// <summary>
		/// DispIds here are not in numeric order (1302 comes before 1281). Vtable position follows
		/// this declaration order, not the DispId, so the sequence must stay as written.
		/// </summary>
		[DispId(1302)]
		IAcadAcCmColor TrueColor
		{
			[return: MarshalAs(UnmanagedType.Interface)] get;
			[param: In, MarshalAs(UnmanagedType.Interface)] set;
		}

		[DispId(1281)]
		string Layer
		{
			[return: MarshalAs(UnmanagedType.BStr)] get;
			[param: In, MarshalAs(UnmanagedType.BStr)] set;
		}

		[DispId(1282)]
		string Linetype
		{
			[return: MarshalAs(UnmanagedType.BStr)] get;
			[param: In, MarshalAs(UnmanagedType.BStr)] set;
		}

		/// <summary>
		/// ComAliasName only records the type library alias. The value still marshals as a plain
		/// double.
		/// </summary>
		[DispId(1283)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double LinetypeScale
		{
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")] get;
			[param: In, ComAliasName("TeighaX.ACAD_NOUNITS")] set;
		}

		[DispId(1284)]
		bool Visible { get; [param: In] set; }

		/// <summary>
		/// The result is a VARIANT handed back as object, so the caller must unpack it.
		/// </summary>
		[DispId(1285)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);

		[DispId(1286)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

		[DispId(1287)]
		void Highlight([In] bool HighlightFlag);

		[DispId(1288)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();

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

		[DispId(1295)]
		void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

		[DispId(1296)]
		void Update();

		/// <summary>
		/// Both corners come back as VARIANT out parameters rather than as a return value.
		/// </summary>
		[DispId(1297)]
		void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

		/// <summary>
		/// The AcExtendOption value is passed by value as its enum type.
		/// </summary>
		[DispId(1298)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In, ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);

		[DispId(1299)]
		string PlotStyleName
		{
			[return: MarshalAs(UnmanagedType.BStr)] get;
			[param: In, MarshalAs(UnmanagedType.BStr)] set;
		}

		[DispId(1300)]
		[ComAliasName("TeighaX.ACAD_LWEIGHT")]
		AcLineWeight Lineweight
		{
			[return: ComAliasName("TeighaX.ACAD_LWEIGHT")] get;
			[param: In, ComAliasName("TeighaX.ACAD_LWEIGHT")] set;
		}

		[DispId(1301)]
		IAcadHyperlinks Hyperlinks { [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(1399)]
		string Material
		{
			[return: MarshalAs(UnmanagedType.BStr)] get;
			[param: In, MarshalAs(UnmanagedType.BStr)] set;
		}

		[DispId(1397)]
		string EntityName { [TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(1398)]
		int EntityType { [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

		/// <summary>
		/// Both accessors of this property are hidden but must keep their place in the layout.
		/// </summary>
		[DispId(1280)]
		[ComAliasName("TeighaX.ACAD_COLOR")]
		ACAD_COLOR color
		{
			[TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: ComAliasName("TeighaX.ACAD_COLOR")] get;
			[TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, ComAliasName("TeighaX.ACAD_COLOR")] set;
		}

		/// <summary>
		/// Surface members restart DispId numbering at 1, since DispIds only need to be unique
		/// within this interface's dispatch table.
		/// </summary>
		[DispId(1)]
		string SurfaceType { [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(10)]
		int UIsolineDensity { get; [param: In] set; }

		[DispId(11)]
		int VIsolineDensity { get; [param: In] set; }

		[DispId(2)]
		int NumCrossSections { get; }

		[DispId(3)]
		int NumGuidePaths { get; }

		/// <summary>
		/// The enum crosses the boundary as its underlying integer, under the
		/// AcLoftedSurfaceNormalType alias.
		/// </summary>
		[DispId(4)]
		[ComAliasName("TeighaX.AcLoftedSurfaceNormalType")]
		AcLoftedSurfaceNormalType SurfaceNormals
		{
			[return: ComAliasName("TeighaX.AcLoftedSurfaceNormalType")] get;
			[param: In, ComAliasName("TeighaX.AcLoftedSurfaceNormalType")] set;
		}

		/// <summary>
		/// The start and end draft properties are paired, each an angle under the ACAD_ANGLE alias
		/// plus a separate magnitude.
		/// </summary>
		[DispId(5)]
		[ComAliasName("TeighaX.ACAD_ANGLE")]
		double StartDraftAngle
		{
			[return: ComAliasName("TeighaX.ACAD_ANGLE")] get;
			[param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set;
		}

		[DispId(6)]
		double StartDraftMagnitude { get; [param: In] set; }

		[DispId(7)]
		[ComAliasName("TeighaX.ACAD_ANGLE")]
		double EndDraftAngle
		{
			[return: ComAliasName("TeighaX.ACAD_ANGLE")] get;
			[param: In, ComAliasName("TeighaX.ACAD_ANGLE")] set;
		}

		[DispId(8)]
		double EndDraftMagnitude { get; [param: In] set; }

		/// <summary>
		/// This is the final vtable slot, so any new member must be appended after it to keep
		/// existing slots valid.
		/// </summary>
		[DispId(9)]
		bool Closed { get; [param: In] set; }
	}
#pragma warning restore 108
}
