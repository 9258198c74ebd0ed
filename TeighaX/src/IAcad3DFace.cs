/*
 * Declares the managed COM interop contract for a three-dimensional face entity. The runtime
 * implements every member by calling into the native object, and no managed code runs in between.
 * The first block repeats the members inherited from IAcadEntity, because a ComImport interface
 * does not take its base interface's slots and must list them itself, in the same order. The
 * face-specific members follow: corner coordinates and edge visibility. Strings cross the boundary
 * as BSTRs, point arguments and results as VARIANTs boxed in object, and related objects as COM
 * interfaces or IDispatch pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX {
/// <summary>Provides a managed interface to the functionality defined by the ActiveX interface IAcad3DFace.</summary>
[ComImport]
[TypeLibType(0x1040)]
[Guid("7FBB52D0-2190-4A17-9A16-CB37821293B5")]
public interface IAcad3DFace : IAcadEntity
{
	/// <summary>
	/// Early-bound calls through this interface go by slot position, so the member order from here
	/// down must match the native interface exactly. The DispId values serve late-bound IDispatch
	/// callers, so each must match the type library's identifier for that member. Inserting,
	/// removing or reordering a member shifts every later slot and makes calls reach the wrong
	/// native method.
	/// </summary>
	[DispId(1024)]
	string Handle
	{
		[DispId(1024)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}
	[DispId(1025)]
	string ObjectName
	{
		[DispId(1025)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}
	/// <summary>
	/// Both results come back as VARIANTs, so callers must unwrap or cast them. SetXData takes the
	/// same pair of VARIANTs but has no application name parameter of its own.
	/// </summary>
	[DispId(1026)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
	[DispId(1027)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);
	[DispId(1028)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Delete();
	[DispId(1029)]
	int ObjectID
	{
		[DispId(1029)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}
	/// <summary>
	/// Application and Document are marshaled as IDispatch into plain object, so callers get a
	/// late-bound object rather than a typed interface. Database, by contrast, arrives as the typed
	/// IAcadDatabase.
	/// </summary>
	[DispId(1030)]
	object Application
	{
		[DispId(1030)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		get;
	}
	[DispId(1031)]
	IAcadDatabase Database
	{
		[DispId(1031)]
		[TypeLibFunc(0x0040)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}
	[DispId(1032)]
	bool HasExtensionDictionary
	{
		[DispId(1032)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}
	[DispId(1033)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IAcadDictionary GetExtensionDictionary();
	[DispId(1034)]
	int OwnerID
	{
		[DispId(1034)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}
	[DispId(1035)]
	object Document
	{
		[DispId(1035)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		get;
	}
	/// <summary>
	/// Erase and Delete have separate DispIds and separate slots, so they are distinct native calls
	/// even though both take no arguments.
	/// </summary>
	[DispId(1141)]
	[TypeLibFunc(0x0040)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Erase();
	[DispId(1302)]
	IAcadAcCmColor TrueColor
	{
		[DispId(1302)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
		[DispId(1302)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.Interface)]
		set;
	}
	[DispId(1281)]
	string Layer
	{
		[DispId(1281)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[DispId(1281)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}
	[DispId(1282)]
	string Linetype
	{
		[DispId(1282)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[DispId(1282)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}
	/// <summary>
	/// ComAliasName only records the type library alias ACAD_NOUNITS. The value still marshals as a
	/// plain double in both directions.
	/// </summary>
	[DispId(1283)]
	[ComAliasName("TeighaX.ACAD_NOUNITS")]
	double LinetypeScale
	{
		[DispId(1283)]
		[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
		[DispId(1283)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: ComAliasName("TeighaX.ACAD_NOUNITS")]
		set;
	}
	[DispId(1284)]
	bool Visible
	{
		[DispId(1284)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
		[DispId(1284)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}
	/// <summary>
	/// The center point goes in as a VARIANT. The result of the native call comes back as one
	/// VARIANT boxed in object, and the caller must unpack it. ArrayRectangular below follows the
	/// same pattern but takes only counts and spacings, with no point argument.
	/// </summary>
	[DispId(1285)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);
	[DispId(1286)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
	[DispId(1287)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Highlight([In] bool HighlightFlag);
	/// <summary>
	/// Copy, Mirror and Mirror3D return the new native object as an IDispatch in object. To use it
	/// through this interface, the caller must cast it.
	/// </summary>
	[DispId(1288)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.IDispatch)]
	object Copy();
	[DispId(1289)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);
	[DispId(1290)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
	[DispId(1291)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
	[DispId(1292)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.IDispatch)]
	object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);
	[DispId(1293)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.IDispatch)]
	object Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);
	[DispId(1294)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
	[DispId(1295)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
	[DispId(1296)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Update();
	[DispId(1297)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
	/// <summary>
	/// The other entity is passed as IDispatch, so any COM object that exposes IDispatch can be
	/// given here. The result is a VARIANT boxed in object.
	/// </summary>
	[DispId(1298)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In][ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
	[DispId(1299)]
	string PlotStyleName
	{
		[DispId(1299)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[DispId(1299)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}
	/// <summary>
	/// The getter and setter carry the ACAD_LWEIGHT alias, and the value itself marshals as the
	/// AcLineWeight enum.
	/// </summary>
	[DispId(1300)]
	[ComAliasName("TeighaX.ACAD_LWEIGHT")]
	AcLineWeight Lineweight
	{
		[DispId(1300)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
		get;
		[DispId(1300)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: ComAliasName("TeighaX.ACAD_LWEIGHT")]
		set;
	}
	[DispId(1301)]
	IAcadHyperlinks Hyperlinks
	{
		[DispId(1301)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}
	[DispId(1399)]
	string Material
	{
		[DispId(1399)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[DispId(1399)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}
	[DispId(1397)]
	string EntityName
	{
		[DispId(1397)]
		[TypeLibFunc(0x0040)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}
	[DispId(1398)]
	int EntityType
	{
		[DispId(1398)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(0x0040)]
		get;
	}
	/// <summary>
	/// COM resolves this member by DispId 1280 or by slot, never by its managed name. Renaming the
	/// lowercase property would therefore affect only C# callers. The value is the ACAD_COLOR enum,
	/// while TrueColor above travels as an IAcadAcCmColor interface.
	/// </summary>
	[DispId(1280)]
	[ComAliasName("TeighaX.ACAD_COLOR")]
	ACAD_COLOR color
	{
		[DispId(1280)]
		[TypeLibFunc(0x0040)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: ComAliasName("TeighaX.ACAD_COLOR")]
		get;
		[DispId(1280)]
		[TypeLibFunc(0x0040)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: ComAliasName("TeighaX.ACAD_COLOR")]
		set;
	}
	/// <summary>
	/// Reads and writes all of the face's corners as one VARIANT. The Coordinate indexer at the end
	/// of the interface addresses a single corner instead.
	/// </summary>
	[DispId(1)]
	object Coordinates
	{
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.Struct)]
		set;
	}
	/// <summary>
	/// VisibilityEdge1 through VisibilityEdge4 use DispIds 2 to 5, one property per edge.
	/// GetInvisibleEdge and SetInvisibleEdge below reach edges by an Index argument instead.
	/// </summary>
	[DispId(2)]
	bool VisibilityEdge1
	{
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}
	[DispId(3)]
	bool VisibilityEdge2
	{
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}
	[DispId(4)]
	bool VisibilityEdge3
	{
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}
	[DispId(5)]
	bool VisibilityEdge4
	{
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}
	/// <summary>
	/// The Index is passed straight to the native method, and nothing on the managed side checks
	/// its range.
	/// </summary>
	[DispId(6)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	bool GetInvisibleEdge([In] int Index);
	[DispId(7)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void SetInvisibleEdge([In] int Index, [In] bool State);

	/// <summary>
	/// IndexerName gives the indexer the name Coordinate instead of the default Item, which lines
	/// it up with the native indexed property under DispId 8. Each get or set moves one corner as a
	/// VARIANT, and the Index is not checked on the managed side.
	/// </summary>
	[DispId(8)]
	[IndexerName("Coordinate")]
	object this[[In] int Index] { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(8), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Struct)] set; }
}
}
