/*
 * Describes, for .NET callers, a COM interface to a polyface mesh entity that extends
 * IAcadPolyfaceMesh. It covers object identity and extended data, generic entity editing such as
 * move, rotate, mirror and array, display properties, and the mesh's own vertex coordinates and
 * face data. No member has a managed body: the runtime forwards each call to the COM object
 * through this interface, and a failing HRESULT comes back to the caller as an exception. For a
 * ComImport interface the declaration order fixes the vtable slot order, so reordering, inserting
 * or removing members breaks early-bound calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace TeighaX
{
	/// <summary>
	/// The Guid is the interface ID the runtime asks the COM object for when it is cast to this
	/// type, so changing it makes that cast fail.
	/// </summary>
	[Guid("88F4A330-80BA-4593-975B-BB2ACDC4E465")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IQualenixPolyfaceMesh : IAcadPolyfaceMesh
	{
		/// <summary>
		/// Read-only; BStr marshaling turns the returned BSTR into a managed string and frees the
		/// native copy.
		/// </summary>
		[DispId(1024)]
		string Handle
		{
			[DispId(1024)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1025)]
		string ObjectName
		{
			[DispId(1025)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// AppName selects whose extended data is read; both results arrive as VARIANTs boxed into
		/// object, so callers must cast or inspect them.
		/// </summary>
		[DispId(1026)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

		/// <summary>
		/// Unlike GetXData there is no application-name parameter here; both arguments are sent as
		/// VARIANTs.
		/// </summary>
		[DispId(1027)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);

		[DispId(1028)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Delete();

		/// <summary>
		/// Read-only int identifier; OwnerID below is another int of the same kind, for the owning
		/// object.
		/// </summary>
		[DispId(1029)]
		int ObjectID
		{
			[DispId(1029)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Comes back through IDispatch as a plain object, so its members are reached late-bound or
		/// by casting to a known interface.
		/// </summary>
		[DispId(1030)]
		object Application
		{
			[DispId(1030)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Marshaled as an interface pointer, so callers get a typed IAcadDatabase wrapper rather
		/// than a bare object.
		/// </summary>
		[DispId(1031)]
		IAcadDatabase Database
		{
			[DispId(1031)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Read-only flag that sits beside GetExtensionDictionary.
		/// </summary>
		[DispId(1032)]
		bool HasExtensionDictionary
		{
			[DispId(1032)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		[DispId(1033)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IAcadDictionary GetExtensionDictionary();

		[DispId(1034)]
		int OwnerID
		{
			[DispId(1034)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Like Application, typed only as object and returned through IDispatch.
		/// </summary>
		[DispId(1035)]
		object Document
		{
			[DispId(1035)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(1141)]
		[TypeLibFunc(64)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Erase();

		/// <summary>
		/// Both accessors pass an IAcadAcCmColor interface pointer rather than a number.
		/// </summary>
		[DispId(1302)]
		IAcadAcCmColor TrueColor
		{
			[DispId(1302)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(1302)]
			[param: MarshalAs(UnmanagedType.Interface), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		[DispId(1281)]
		string Layer
		{
			[DispId(1281)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1281)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		[DispId(1282)]
		string Linetype
		{
			[DispId(1282)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1282)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// The alias only names the type-library type; the value crosses as a plain double in both
		/// directions.
		/// </summary>
		[DispId(1283)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double LinetypeScale
		{
			[DispId(1283)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			get;
			[DispId(1283)]
			[param: ComAliasName("TeighaX.ACAD_NOUNITS"), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// In a COM interface a bool crosses as VARIANT_BOOL, which the runtime converts to and
		/// from a managed bool.
		/// </summary>
		[DispId(1284)]
		bool Visible
		{
			[DispId(1284)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(1284)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// NumberOfObjects and AngleToFill go by value as int and double, while CenterPoint and the
		/// result are VARIANTs whose layout the declaration does not fix.
		/// </summary>
		[DispId(1285)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);

		/// <summary>
		/// Takes six plain numbers, three counts and three spacings, and returns a VARIANT.
		/// </summary>
		[DispId(1286)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

		[DispId(1287)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Highlight([In] bool HighlightFlag);

		/// <summary>
		/// The copy is returned through IDispatch as an untyped object.
		/// </summary>
		[DispId(1288)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();

		/// <summary>
		/// Both points are VARIANTs, so a wrong shape is rejected by the COM object, not by the C#
		/// compiler.
		/// </summary>
		[DispId(1289)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Move([MarshalAs(UnmanagedType.Struct), In] object FromPoint, [MarshalAs(UnmanagedType.Struct), In] object ToPoint);

		[DispId(1290)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Rotate([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double RotationAngle);

		[DispId(1291)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Rotate3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);

		/// <summary>
		/// Returns the mirrored object through IDispatch; Mirror3D below takes a third point, named
		/// point3 as declared.
		/// </summary>
		[DispId(1292)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);

		[DispId(1293)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Mirror3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);

		[DispId(1294)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ScaleEntity([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double ScaleFactor);

		/// <summary>
		/// The matrix is passed as a single VARIANT.
		/// </summary>
		[DispId(1295)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);

		[DispId(1296)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Update();

		/// <summary>
		/// Both corners come back through out VARIANTs, so they are readable only after the call
		/// returns.
		/// </summary>
		[DispId(1297)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

		/// <summary>
		/// IntersectObject goes as IDispatch, so any dispatch-capable object compiles; option is an
		/// AcExtendOption value and the result is a VARIANT.
		/// </summary>
		[DispId(1298)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [ComAliasName("TeighaX.AcExtendOption"), In] AcExtendOption option);

		[DispId(1299)]
		string PlotStyleName
		{
			[DispId(1299)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(1299)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// The alias records the type-library name, while the AcLineWeight enum crosses as its
		/// underlying integer.
		/// </summary>
		[DispId(1300)]
		[ComAliasName("TeighaX.ACAD_LWEIGHT")]
		AcLineWeight Lineweight
		{
			[DispId(1300)]
			[return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(1300)]
			[param: ComAliasName("TeighaX.ACAD_LWEIGHT"), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		[DispId(1301)]
		IAcadHyperlinks Hyperlinks
		{
			[DispId(1301)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1399)]
		string Material
		{
			[DispId(1399)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1399)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Read-only, like EntityType below, which gives an int.
		/// </summary>
		[DispId(1397)]
		string EntityName
		{
			[DispId(1397)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1398)]
		int EntityType
		{
			[DispId(1398)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// The property name is lowercase as declared; the ACAD_COLOR enum crosses as its integer,
		/// and TrueColor above is the interface-typed color.
		/// </summary>
		[DispId(1280)]
		[ComAliasName("TeighaX.ACAD_COLOR")]
		ACAD_COLOR color
		{
			[DispId(1280)]
			[TypeLibFunc(64)]
			[return: ComAliasName("TeighaX.ACAD_COLOR")]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(1280)]
			[TypeLibFunc(64)]
			[param: ComAliasName("TeighaX.ACAD_COLOR"), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Gets or replaces all vertex coordinates at once as one VARIANT; the Coordinate indexer
		/// below handles a single vertex.
		/// </summary>
		[DispId(1)]
		object Coordinates
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(1)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// IndexerName makes the accessors get_Coordinate and set_Coordinate, while C# callers
		/// still write mesh[i]; the int Index selects the vertex and the value is a VARIANT.
		/// </summary>
		[DispId(2)]
		[IndexerName("Coordinate")]
		object this[[In] int Index]
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(2)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Read-only count; NumberOfFaces below is its counterpart for faces.
		/// </summary>
		[DispId(3)]
		int NumberOfVertices
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		[DispId(4)]
		int NumberOfFaces
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Set-only, with no getter, so reading the face data has to go through GetFaces.
		/// </summary>
		[DispId(80)]
		object Faces
		{
			[DispId(80)]
			[TypeLibFunc(64)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Face data comes back in the single out VARIANT; its parameter name is kept as declared,
		/// and callers depend only on its position and marshaling.
		/// </summary>
		[DispId(1610940416)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetFaces([MarshalAs(UnmanagedType.Struct)] out object __MIDL__IQualenixPolyfaceMesh0000);
	}
}
