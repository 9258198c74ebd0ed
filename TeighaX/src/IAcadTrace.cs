/*
 * Declares the COM interface through which .NET code drives a trace entity object implemented
 * outside the runtime. It has no managed implementation: each property accessor and method is an
 * InternalCall stub that the runtime forwards to the COM object. The MarshalAs attributes convert
 * arguments and results. Strings cross as BSTRs, loosely typed values cross as VARIANTs and
 * surface as object, and returned objects cross as interface or IDispatch pointers. The
 * entity-wide members come first, followed by the trace geometry members with DispIds 1 to 4.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
	/// <summary>
	/// ComImport tells the runtime to supply no body, so instances only come from casting a COM
	/// object whose interface matches this Guid. For a COM interface the declaration order below
	/// sets the vtable slot of each member, so inserting, removing or reordering members would send
	/// calls to the wrong native function.
	/// </summary>
	[TypeLibType(4160)]
	[Guid("128CC5FA-D347-4DCF-B0EA-574BADC9461A")]
	[ComImport]
	public interface IAcadTrace : IAcadEntity
	{
		/// <summary>
		/// Read-only; the getter's BSTR result is converted to a managed string, so there is no
		/// setter to marshal.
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
		/// Both outputs arrive as VARIANTs boxed into object, so callers must cast or inspect them
		/// to get their actual runtime types.
		/// </summary>
		[DispId(1026)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] [Out] out object XDataType, [MarshalAs(UnmanagedType.Struct)] [Out] out object XDataValue);

		/// <summary>
		/// Type and value travel as VARIANTs in the same object form that GetXData hands back, so
		/// results read from one entity can be passed straight in here.
		/// </summary>
		[DispId(1027)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [MarshalAs(UnmanagedType.Struct)] [In] object XDataValue);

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
		/// Marshalled as a raw IDispatch pointer and typed as object, so callers either cast to a
		/// known interface or use late binding.
		/// </summary>
		[DispId(1030)]
		object Application
		{
			[DispId(1030)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Unlike Application and Document, this getter returns a typed interface pointer, so the
		/// result can be used as IAcadDatabase without a cast.
		/// </summary>
		[DispId(1031)]
		IAcadDatabase Database
		{
			[TypeLibFunc(64)]
			[DispId(1031)]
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
		/// Has its own DispId separate from Delete, so the two are distinct calls on the COM
		/// object, even though neither takes arguments or returns a value.
		/// </summary>
		[TypeLibFunc(64)]
		[DispId(1141)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Erase();

		/// <summary>
		/// Both accessors pass an interface pointer. Assigning a color therefore needs an
		/// IAcadAcCmColor object rather than a plain number.
		/// </summary>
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
		/// ComAliasName only records the type library's alias name; the value itself marshals as an
		/// ordinary double in both directions.
		/// </summary>
		[DispId(1283)]
		[ComAliasName("TeighaX.ACAD_NOUNITS")]
		double LinetypeScale
		{
			[DispId(1283)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: ComAliasName("TeighaX.ACAD_NOUNITS")]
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
		/// The result is a VARIANT surfaced as object. Any objects it holds have to be unpacked by
		/// the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1285)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct)] [In] object CenterPoint);

		/// <summary>
		/// Takes three counts and three spacings as plain ints and doubles; only the result needs
		/// VARIANT unpacking.
		/// </summary>
		[DispId(1286)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

		[DispId(1287)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Highlight([In] bool HighlightFlag);

		[DispId(1288)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();

		/// <summary>
		/// Each point is passed as a VARIANT, so callers hand over a boxed value and the marshaller
		/// converts it to VARIANT.
		/// </summary>
		[DispId(1289)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Move([MarshalAs(UnmanagedType.Struct)] [In] object FromPoint, [MarshalAs(UnmanagedType.Struct)] [In] object ToPoint);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1290)]
		void Rotate([MarshalAs(UnmanagedType.Struct)] [In] object BasePoint, [In] double RotationAngle);

		[DispId(1291)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Rotate3D([MarshalAs(UnmanagedType.Struct)] [In] object Point1, [MarshalAs(UnmanagedType.Struct)] [In] object Point2, [In] double RotationAngle);

		[DispId(1292)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Mirror([MarshalAs(UnmanagedType.Struct)] [In] object Point1, [MarshalAs(UnmanagedType.Struct)] [In] object Point2);

		[DispId(1293)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Mirror3D([MarshalAs(UnmanagedType.Struct)] [In] object Point1, [MarshalAs(UnmanagedType.Struct)] [In] object Point2, [MarshalAs(UnmanagedType.Struct)] [In] object point3);

		[DispId(1294)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ScaleEntity([MarshalAs(UnmanagedType.Struct)] [In] object BasePoint, [In] double ScaleFactor);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1295)]
		void TransformBy([MarshalAs(UnmanagedType.Struct)] [In] object TransformationMatrix);

		[DispId(1296)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Update();

		/// <summary>
		/// Both corners come back through out parameters as VARIANTs, which the caller has to cast
		/// before reading the coordinates.
		/// </summary>
		[DispId(1297)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] [Out] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] [Out] out object MaxPoint);

		/// <summary>
		/// The other entity is marshalled as IDispatch, so any COM object exposing that interface
		/// can be passed; the intersection result comes back as a VARIANT.
		/// </summary>
		[DispId(1298)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object IntersectWith([MarshalAs(UnmanagedType.IDispatch)] [In] object IntersectObject, [ComAliasName("TeighaX.AcExtendOption")] [In] AcExtendOption option);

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
		/// The enum is marshalled as its underlying integer value; the alias only names the type
		/// library type.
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
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1399)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1399)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1397)]
		string EntityName
		{
			[DispId(1397)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1398)]
		int EntityType
		{
			[TypeLibFunc(64)]
			[DispId(1398)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The lowercase name is the member name the interface declares, and callers must use it as
		/// written; the get and set accessors use the same DispId.
		/// </summary>
		[DispId(1280)]
		[ComAliasName("TeighaX.ACAD_COLOR")]
		ACAD_COLOR color
		{
			[DispId(1280)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[return: ComAliasName("TeighaX.ACAD_COLOR")]
			get;
			[DispId(1280)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_COLOR")]
			set;
		}

		/// <summary>
		/// The getter and setter both exchange a VARIANT, so reading it yields object and writing
		/// accepts any value the marshaller can turn into a VARIANT.
		/// </summary>
		[DispId(1)]
		object Coordinates
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// Like Coordinates, the value crosses as a VARIANT in both directions rather than as a
		/// typed vector.
		/// </summary>
		[DispId(2)]
		object Normal
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(3)]
		double Thickness
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[param: In]
			set;
		}

		/// <summary>
		/// IndexerName makes this indexer visible under the name Coordinate instead of the default
		/// Item. The int index travels as an ordinary argument, and the element value is exchanged
		/// as a VARIANT.
		/// </summary>
		[DispId(4)]
		[IndexerName("Coordinate")]
		object this[[In] int Index]
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}
}
