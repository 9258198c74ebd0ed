/*
 * Declares the COM interface through which .NET code works with a multiline drawing entity held by
 * the TeighaX COM server. No member has a managed body: every accessor and method is marked
 * InternalCall, so the runtime forwards each call to the native object. The first block repeats
 * the members shared by all entities, and the multiline-specific members follow with DispIds 1 to
 * 4. Strings cross as BSTR, untyped object parameters and results cross as VARIANT, and object
 * results come back as IDispatch or as typed interface pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection.Emit;
namespace TeighaX
{
	/// <summary>
	/// The Guid must match the interface identifier the COM server exposes, because casting a COM
	/// object to this type queries the native object for that identifier; a mismatch makes the cast
	/// fail.
	/// </summary>
	[ComImport(), Guid("C35F5577-83CE-43C7-B10E-AFEF9E345739"), TypeLibType(4160)]
	public interface IAcadMLine : IAcadEntity
	{
		/// <summary>
		/// Members of the base interfaces are declared again here, base members first, because for
		/// a ComImport interface the runtime lays out call slots from this declaration order alone;
		/// inserting, removing or reordering any member shifts every later slot and sends calls to
		/// the wrong native function.
		/// </summary>
		[DispId(1024)]
		string Handle
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1024)]
			get;
		}

		[DispId(1025)]
		string ObjectName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1025)]
			get;
		}

		/// <summary>
		/// Both out parameters come back as VARIANTs filled by the server for the named
		/// application, so the caller receives them as object and must unpack them.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1026)]
		void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

		/// <summary>
		/// Unlike GetXData it takes no application name; both arguments cross into the server as
		/// VARIANTs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1027)]
		void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);

		/// <summary>
		/// Delete and Erase further down are separate slots with separate DispIds, and what each
		/// does is decided by the server alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1028)]
		void Delete();

		/// <summary>
		/// Only a getter is declared, so the identifier can be read but not assigned through this
		/// interface; OwnerID below is declared the same way.
		/// </summary>
		[DispId(1029)]
		int ObjectID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1029)]
			get;
		}

		/// <summary>
		/// Returned as a bare IDispatch, so the result is typed object and callers need late
		/// binding or a cast to use it; Document below works the same way.
		/// </summary>
		[DispId(1030)]
		object Application
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1030)]
			get;
		}

		/// <summary>
		/// Returned as a typed interface pointer rather than IDispatch, so the result can be used
		/// as IAcadDatabase without a cast.
		/// </summary>
		[DispId(1031)]
		IAcadDatabase Database
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[DispId(1031)]
			get;
		}

		[DispId(1032)]
		bool HasExtensionDictionary
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1032)]
			get;
		}

		/// <summary>
		/// The return attribute marshals the result as a typed interface pointer, so callers get an
		/// IAcadDictionary directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1033)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IAcadDictionary GetExtensionDictionary();

		[DispId(1034)]
		int OwnerID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1034)]
			get;
		}

		[DispId(1035)]
		object Document
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1035)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(64)]
		[DispId(1141)]
		void Erase();

		/// <summary>
		/// The getter and setter share one DispId, as every read-write property here does;
		/// late-bound callers tell them apart by the invoke kind, not by the id.
		/// </summary>
		[DispId(1302)]
		IAcadAcCmColor TrueColor
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1302)]
			get;
			[param: MarshalAs(UnmanagedType.Interface), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1302)]
			set;
		}

		/// <summary>
		/// Layer, Linetype, PlotStyleName and Material are plain strings marshaled as BSTR in both
		/// directions.
		/// </summary>
		[DispId(1281)]
		string Layer
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1281)]
			get;
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1281)]
			set;
		}

		[DispId(1282)]
		string Linetype
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1282)]
			get;
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1282)]
			set;
		}

		/// <summary>
		/// ComAliasName only records the type library alias; the managed value stays an ordinary
		/// double, so no unit conversion happens in this layer.
		/// </summary>
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		[DispId(1283)]
		double LinetypeScale
		{
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1283)]
			get;
			[param: ComAliasName("TeighaX.ACAD_NOUNITS"), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1283)]
			set;
		}

		/// <summary>
		/// The setter passes the flag by value into the server.
		/// </summary>
		[DispId(1284)]
		bool Visible
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1284)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1284)]
			set;
		}

		/// <summary>
		/// The center point and the result both cross as VARIANT, so the caller builds the point in
		/// a form the server accepts and unpacks the returned objects from object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(1285)]
		object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);

		/// <summary>
		/// Counts travel as 32-bit ints and spacings as doubles; nothing on the managed side checks
		/// their ranges, so any limits come from the server.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(1286)]
		object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1287)]
		void Highlight([In] bool HighlightFlag);

		/// <summary>
		/// The copy comes back as IDispatch typed object; Mirror and Mirror3D return their results
		/// the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(1288)]
		object Copy();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1289)]
		void Move([MarshalAs(UnmanagedType.Struct), In] object FromPoint, [MarshalAs(UnmanagedType.Struct), In] object ToPoint);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1290)]
		void Rotate([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double RotationAngle);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1291)]
		void Rotate3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(1292)]
		object Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(1293)]
		object Mirror3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1294)]
		void ScaleEntity([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double ScaleFactor);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1295)]
		void TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1296)]
		void Update();

		/// <summary>
		/// Both corners come back as VARIANT out parameters, so they arrive as object and must be
		/// cast by the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1297)]
		void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

		/// <summary>
		/// The other entity goes across as IDispatch, so any COM object exposing that interface can
		/// be passed; the extend option is an enum passed by value and the result is a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(1298)]
		object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [ComAliasName("TeighaX.AcExtendOption"), In] AcExtendOption option);

		[DispId(1299)]
		string PlotStyleName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1299)]
			get;
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1299)]
			set;
		}

		/// <summary>
		/// The alias only tags the type library name; managed code sees and sets the AcLineWeight
		/// enum directly.
		/// </summary>
		[ComAliasName("TeighaX.ACAD_LWEIGHT")]
		[DispId(1300)]
		AcLineWeight Lineweight
		{
			[return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1300)]
			get;
			[param: ComAliasName("TeighaX.ACAD_LWEIGHT"), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1300)]
			set;
		}

		[DispId(1301)]
		IAcadHyperlinks Hyperlinks
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1301)]
			get;
		}

		[DispId(1399)]
		string Material
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1399)]
			get;
			[param: MarshalAs(UnmanagedType.BStr), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1399)]
			set;
		}

		[DispId(1397)]
		string EntityName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[DispId(1397)]
			get;
		}

		[DispId(1398)]
		int EntityType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[DispId(1398)]
			get;
		}

		/// <summary>
		/// A separate slot from TrueColor that exchanges the color as the ACAD_COLOR enum instead
		/// of a color object.
		/// </summary>
		[DispId(1280)]
		[ComAliasName("TeighaX.ACAD_COLOR")]
		ACAD_COLOR color
		{
			[return: ComAliasName("TeighaX.ACAD_COLOR")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[DispId(1280)]
			get;
			[param: ComAliasName("TeighaX.ACAD_COLOR"), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[DispId(1280)]
			set;
		}

		/// <summary>
		/// The multiline-specific members start here with their own DispIds from 1 upward;
		/// StyleName has only a getter, so it cannot be changed through this interface.
		/// </summary>
		[DispId(1)]
		string StyleName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
		}

		/// <summary>
		/// Read and written as a VARIANT, so the caller supplies and receives the vertex data as
		/// object in whatever shape the server defines.
		/// </summary>
		[DispId(2)]
		object Coordinates
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
			[param: MarshalAs(UnmanagedType.Struct), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			set;
		}

		/// <summary>
		/// Exchanged as the AcMLineJustification enum in both directions; the alias attribute does
		/// not change the managed type.
		/// </summary>
		[DispId(3)]
		[ComAliasName("TeighaX.AcMLineJustification")]
		AcMLineJustification Justification
		{
			[return: ComAliasName("TeighaX.AcMLineJustification")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[param: ComAliasName("TeighaX.AcMLineJustification"), In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			set;
		}

		/// <summary>
		/// A plain double with no alias and no managed validation, so any value passed to the
		/// setter goes straight to the server.
		/// </summary>
		[DispId(4)]
		double MLineScale
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			set;
		}
	}
}
