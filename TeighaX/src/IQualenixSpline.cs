/*
 * Declares the managed COM view of a spline entity implemented by a native drawing engine. No
 * member has a managed body: the runtime forwards each call to the COM object behind the
 * interface. Generic entity members come first: handle, extended data, layer, colour, transforms
 * and bounding box. Spline members follow: control and fit points, tangents, knots, weights and
 * NURBS data. Declaration order fixes the vtable slot each call uses.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace TeighaX
{
	using System.Runtime.CompilerServices;
	#pragma warning disable 0108
	
	[Guid("4EE8DF6D-534E-4819-87AE-51FA448BCD6A")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IQualenixSpline : IAcadSpline
	{
		/// <summary>
		/// Members follow the native vtable order. Imported COM interfaces take no slots from their
		/// base interface, so the inherited members are repeated here. Inserting, removing or
		/// reordering any member shifts every later slot and makes calls land on the wrong native
		/// function.
		/// </summary>
		[DispId(1024)]
		string Handle
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1024)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(1025)]
		string ObjectName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1025)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// AppName goes over as a BSTR. The two results come back as VARIANTs through out
		/// parameters, boxed as object, so callers must unpack them.
		/// </summary>
		[DispId(1026)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
		
		/// <summary>
		/// Takes the same VARIANT pair that GetXData hands back, so values read there can be passed
		/// straight in.
		/// </summary>
		[DispId(1027)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
		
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
		/// Marshaled as IDispatch and exposed as object, so callers must cast it to a known
		/// interface or use late binding.
		/// </summary>
		[DispId(1030)]
		object Application
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(1030)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// TypeLibFunc 64 is the hidden flag: browsers and IntelliSense from the type library hide
		/// this member, but it stays callable.
		/// </summary>
		[DispId(1031)]
		IAcadDatabase Database
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(1031)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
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
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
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
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(1035)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// Its DispId 1141 is out of sequence with its neighbours. This is harmless because binding
		/// through this interface uses vtable order, while DispIds matter only for IDispatch calls.
		/// </summary>
		[DispId(1141)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(64)]
		void Erase();
		
		/// <summary>
		/// TrueColor (1302) is declared before Layer (1281). Order here follows the vtable, not
		/// DispId, so sorting by DispId would break binding.
		/// </summary>
		[DispId(1302)]
		IAcadAcCmColor TrueColor
		{
			[DispId(1302)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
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
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1281)]
			[MethodImpl(MethodImplOptions.InternalCall)]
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
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1282)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1282)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// ComAliasName records the type-library alias. The value still marshals as a plain double.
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
		/// The result is a VARIANT whose contents the native side decides; it reaches managed code
		/// as object.
		/// </summary>
		[DispId(1285)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
		
		[DispId(1286)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
		
		[DispId(1287)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Highlight([In] bool HighlightFlag);
		
		[DispId(1288)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Copy();
		
		[DispId(1289)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Move([In] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
		
		[DispId(1290)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Rotate([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
		
		[DispId(1291)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Rotate3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
		
		[DispId(1292)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Mirror([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2);
		
		[DispId(1293)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Mirror3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] [MarshalAs(UnmanagedType.Struct)] object point3);
		
		[DispId(1294)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ScaleEntity([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
		
		[DispId(1295)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void TransformBy([In] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
		
		[DispId(1296)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Update();
		
		[DispId(1297)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
		
		/// <summary>
		/// IntersectObject is passed as IDispatch, so any COM object that exposes IDispatch can be
		/// given.
		/// </summary>
		[DispId(1298)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object IntersectWith([In] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] [ComAliasName("TeighaX.AcExtendOption")] AcExtendOption option);
		
		[DispId(1299)]
		string PlotStyleName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1299)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1299)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// The enum value crosses as its underlying integer. ComAliasName only preserves the alias
		/// name for tools.
		/// </summary>
		[DispId(1300)]
		[ComAliasName("TeighaX.ACAD_LWEIGHT")]
		AcLineWeight Lineweight
		{
			[DispId(1300)]
			[return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
			[MethodImpl(MethodImplOptions.InternalCall)]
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
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(1301)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(1399)]
		string Material
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1399)]
			[MethodImpl(MethodImplOptions.InternalCall)]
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
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1397)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			get;
		}
		
		[DispId(1398)]
		int EntityType
		{
			[DispId(1398)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			get;
		}
		
		/// <summary>
		/// Hidden like Database and Erase. The lowercase name is kept as it stands because
		/// IDispatch binding by name uses it.
		/// </summary>
		[DispId(1280)]
		[ComAliasName("TeighaX.ACAD_COLOR")]
		ACAD_COLOR color
		{
			[DispId(1280)]
			[return: ComAliasName("TeighaX.ACAD_COLOR")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			get;
			[DispId(1280)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[param: In]
			[param: ComAliasName("TeighaX.ACAD_COLOR")]
			set;
		}
		
		/// <summary>
		/// Spline members start here, and their DispIds restart at 1. These members also sit after
		/// all entity members in the vtable.
		/// </summary>
		[DispId(1)]
		int NumberOfControlPoints
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// Reads or replaces the whole set as one VARIANT; single points go through SetControlPoint
		/// and GetControlPoint instead.
		/// </summary>
		[DispId(2)]
		object ControlPoints
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		[DispId(3)]
		int NumberOfFitPoints
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// Like ControlPoints, the getter and setter move the full set in one VARIANT.
		/// </summary>
		[DispId(4)]
		object FitPoints
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		[DispId(5)]
		int Degree
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(6)]
		bool Closed
		{
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(7)]
		bool IsPlanar
		{
			[DispId(7)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(8)]
		bool IsRational
		{
			[DispId(8)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(9)]
		bool IsPeriodic
		{
			[DispId(9)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// The tangent travels as a VARIANT in both directions; EndTangent below uses the same
		/// marshaling.
		/// </summary>
		[DispId(10)]
		object StartTangent
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(10)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(10)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		[DispId(11)]
		object EndTangent
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(11)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(11)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		/// <summary>
		/// A plain double with no alias, so no conversion happens beyond copying the value.
		/// </summary>
		[DispId(12)]
		double FitTolerance
		{
			[DispId(12)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(12)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		
		[DispId(13)]
		double Area
		{
			[DispId(13)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// Index passes through unchanged. PreserveSig is not set, so any failing HRESULT the
		/// native side returns is thrown as an exception instead of being returned.
		/// </summary>
		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetControlPoint([In] int Index, [In] [MarshalAs(UnmanagedType.Struct)] object controlPoint);
		
		[DispId(15)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object GetControlPoint([In] int Index);
		
		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetFitPoint([In] int Index, [In] [MarshalAs(UnmanagedType.Struct)] object fitPoint);
		
		/// <summary>
		/// Returns the point as a boxed VARIANT; the same exception rule as SetControlPoint applies
		/// to a failing HRESULT.
		/// </summary>
		[DispId(17)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object GetFitPoint([In] int Index);
		
		/// <summary>
		/// Weight is a plain double paired with an index, matching GetWeight below.
		/// </summary>
		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetWeight([In] int Index, [In] double weight);
		
		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetWeight([In] int Index);
		
		/// <summary>
		/// AddFitPoint and DeleteFitPoint both take an index that the native side interprets. Each
		/// call shifts the positions of later fit points, so indices read earlier may no longer
		/// point at the same point.
		/// </summary>
		[DispId(20)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AddFitPoint([In] int Index, [In] [MarshalAs(UnmanagedType.Struct)] object fitPoint);
		
		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DeleteFitPoint([In] int Index);
		
		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ElevateOrder([In] int Order);
		
		/// <summary>
		/// Returns a VARIANT that the caller unpacks; the distance goes across as a double.
		/// </summary>
		[DispId(23)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Offset([In] double Distance);
		
		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void PurgeFitData();
		
		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Reverse();
		
		/// <summary>
		/// Knots and Weights below both move whole arrays as single VARIANTs in each direction.
		/// </summary>
		[DispId(26)]
		object Knots
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(26)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(26)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		[DispId(27)]
		object Weights
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(27)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(27)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		/// <summary>
		/// Sets degree, control points, knots, weights, both tolerances and the periodic flag in
		/// one native call. The Degree and ControlPoints parameters only share names with the
		/// properties; they do not read them.
		/// </summary>
		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetNurbsData([In] int Degree, [In] [MarshalAs(UnmanagedType.Struct)] object ControlPoints, [In] [MarshalAs(UnmanagedType.Struct)] object Knots, [In] [MarshalAs(UnmanagedType.Struct)] object Weights, [In] double controlPtTolerance, [In] double knotTolerance, [In] bool periodic);
	}
}
