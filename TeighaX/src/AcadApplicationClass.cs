/*
 * Declares managed views of two COM classes, an application object and a document object, plus the
 * enumerations their members take or return. Neither class has a managed body: every member is an
 * extern runtime call, so the CLR forwards each call to the underlying COM object. On the way it
 * turns strings into BSTRs, object parameters into VARIANTs and interface results into
 * runtime-callable wrappers. The application class also acts as the document collection, so Item,
 * Add, Open, Close and enumeration are reached on the same object that loads modules and zooms.
 * Documents reached that way are used through the document interfaces, whose properties lead on to
 * the database, blocks, layers and linetypes.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;
using System.Runtime.CompilerServices;
using System.Collections;

namespace TeighaX
{
	/// <summary>
	/// ComImport with this Guid makes `new AcadApplicationClass()` create the COM object registered
	/// under that class id rather than a managed instance. ClassInterfaceType.None means no class
	/// interface is generated, so callers work through the implemented interfaces. The
	/// ComSourceInterfaces string names the event interface and is double-null terminated, as the
	/// attribute's string form requires. It is what hooks handlers on _DAcadApplicationEvents_Event
	/// to the COM object's events.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("1A5E606C-2B18-4E59-B1B1-931F2B04FBE8")]
	[ComSourceInterfaces("TeighaX._DAcadApplicationEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed)]
	[ComImport]
	public class AcadApplicationClass : IAcadApplication, AcadApplication, _DAcadApplicationEvents_Event, IAcadDocuments
	{
		// Methods
		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object ListArx();
		/// <summary>
		/// Name goes across as a BSTR. A failing HRESULT from the native call is rethrown by the
		/// runtime as an exception, since these members do not preserve signatures.
		/// </summary>
		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void LoadArx([MarshalAs(UnmanagedType.BStr), In] string Name);
		/// <summary>
		/// The result is marshaled from IDispatch to a plain object, so callers cast it to the
		/// interface they expect, and a wrong cast throws InvalidCastException.
		/// </summary>
		[DispId(20)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object GetInterfaceObject([MarshalAs(UnmanagedType.BStr), In] string ProgID);
		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void UnloadArx([MarshalAs(UnmanagedType.BStr), In] string Name);
		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Update();
		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Quit();
		/// <summary>
		/// FHidden keeps this member out of type-library browsers. vParams is passed by reference
		/// as a VARIANT, so the callee may replace the caller's value.
		/// </summary>
		[DispId(26)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Zoom([In] int Type, [MarshalAs(UnmanagedType.Struct), In] ref object vParams);
		[DispId(30)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void LoadDVB([MarshalAs(UnmanagedType.BStr), In] string Name);
		[DispId(31)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void UnloadDVB([MarshalAs(UnmanagedType.BStr), In] string Name);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(33)]
		public virtual extern void Eval([MarshalAs(UnmanagedType.BStr), In] string Expression);
		[DispId(35)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void RunMacro([MarshalAs(UnmanagedType.BStr), In] string MacroPath);
		[DispId(36)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void ZoomExtents();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(37)]
		public virtual extern void ZoomAll();
		/// <summary>
		/// Center, like the corners of ZoomWindow, is typed object and marshaled as a VARIANT, so a
		/// double array passed here travels as a VARIANT holding a SAFEARRAY of doubles.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(38)]
		public virtual extern void ZoomCenter([MarshalAs(UnmanagedType.Struct), In] object Center, [In] double Magnify);
		/// <summary>
		/// ScaleType takes an AcZoomScaleType, whose members are 0, 1 and 2, passed as a 32-bit
		/// integer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(39)]
		public virtual extern void ZoomScaled([In] double scale, [ComAliasName("TeighaX.AcZoomScaleType"), In] AcZoomScaleType ScaleType);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(40)]
		public virtual extern void ZoomWindow([MarshalAs(UnmanagedType.Struct), In] object LowerLeft, [MarshalAs(UnmanagedType.Struct), In] object UpperRight);
		[DispId(41)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void ZoomPickWindow();
		/// <summary>
		/// Returns through IDispatch, so the result is late-bound until the caller casts it.
		/// </summary>
		[DispId(42)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object GetAcadState();
		[DispId(43)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void ZoomPrevious();
		/// <summary>
		/// Index is a VARIANT, so an integer or a string can be passed without overloads; what each
		/// one selects is decided on the COM side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadDocument Item([MarshalAs(UnmanagedType.Struct), In] object Index);
		/// <summary>
		/// The custom marshaler wraps the COM enumerator in a managed IEnumerator, which is what
		/// lets foreach run over the collection. FRestricted and FHidden keep the member out of
		/// scripting views.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
		public virtual extern IEnumerator GetEnumerator();

		// Properties
		extern AcadApplication IAcadDocuments.Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>
		/// The same DispId sits on the property and on its getter, so late-bound IDispatch calls
		/// and early-bound calls reach the same slot.
		/// </summary>
		[DispId(0x60020002)]
		public virtual extern IAcadDocuments Documents { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>
		/// TemplateName is optional; a caller can pass Type.Missing, which interop sends as a
		/// missing-argument VARIANT rather than a null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern AcadDocument Add([MarshalAs(UnmanagedType.Struct), Optional, In] object TemplateName);
		/// <summary>
		/// Name is required; ReadOnly and Password are optional VARIANTs, so a caller can omit
		/// either by passing Type.Missing.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern AcadDocument Open([MarshalAs(UnmanagedType.BStr), In] string Name, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Close();
	}




	/// <summary>
	/// Same interop pattern as the application class: no managed code, no generated class
	/// interface, and events wired through the named _DAcadDocumentEvents source interface.
	/// </summary>
	[Guid("2BB40574-C471-4094-A87B-FE06C491F8C4")]
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("TeighaX._DAcadDocumentEvents\0\0")]

	public class AcadDocumentClass : IAcadDocument, AcadDocument, _DAcadDocumentEvents_Event
	{
		// Methods
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object CopyObjects([MarshalAs(UnmanagedType.Struct), In] object Objects, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Owner, [Out, In, Optional, MarshalAs(UnmanagedType.Struct)] ref object IdPairs);
		/// <summary>
		/// Handle is passed as a BSTR, and the matching object comes back through IDispatch for the
		/// caller to cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(18)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object HandleToObject([MarshalAs(UnmanagedType.BStr), In] string Handle);
		/// <summary>
		/// ObjectID is a 32-bit int passed by value, unlike Handle above, which is a string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(19)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object ObjectIdToObject([In] int ObjectID);
		[DispId(42)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadDocument Open([MarshalAs(UnmanagedType.BStr), In] string FullName, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password);
		/// <summary>
		/// FixErr has no MarshalAs, so the default for COM methods applies and it crosses as a
		/// VARIANT_BOOL.
		/// </summary>
		[DispId(43)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void AuditInfo([In] bool FixErr);
		/// <summary>
		/// InsertionPoint crosses as a VARIANT and ScaleFactor as a plain double; the result is
		/// late-bound.
		/// </summary>
		[DispId(44)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Import([MarshalAs(UnmanagedType.BStr), In] string FileName, [MarshalAs(UnmanagedType.Struct), In] object InsertionPoint, [In] double ScaleFactor);
		/// <summary>
		/// SelectionSet crosses as a raw interface pointer, not a VARIANT, so it must be an
		/// AcadSelectionSet object.
		/// </summary>
		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Export([MarshalAs(UnmanagedType.BStr), In] string FileName, [MarshalAs(UnmanagedType.BStr), In] string Extension, [MarshalAs(UnmanagedType.Interface), In] AcadSelectionSet SelectionSet);
		[DispId(46)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern AcadDocument New([MarshalAs(UnmanagedType.BStr), In] string TemplateFileName);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(47)]
		public virtual extern void Save();
		/// <summary>
		/// SaveAsType is an optional VARIANT. A boxed AcSaveAsType crosses as a 32-bit integer
		/// VARIANT, so ac2000_dwg and acR15_dwg arrive as the same value, 12.
		/// </summary>
		[DispId(48)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void SaveAs([MarshalAs(UnmanagedType.BStr), In] string FullFileName, [MarshalAs(UnmanagedType.Struct), Optional, In] object SaveAsType, [MarshalAs(UnmanagedType.Struct), In, Optional] object vSecurityParams);
		[DispId(49)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Wblock([MarshalAs(UnmanagedType.BStr), In] string FileName, [MarshalAs(UnmanagedType.Interface), In] AcadSelectionSet SelectionSet);
		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void PurgeAll();
		/// <summary>
		/// The VARIANT result is unboxed to whatever managed type matches its contents, so callers
		/// must test or convert the returned object before using it.
		/// </summary>
		[DispId(51)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern object GetVariable([MarshalAs(UnmanagedType.BStr), In] string Name);
		/// <summary>
		/// Value is boxed, and its managed type decides the VARIANT type sent: a short becomes a
		/// 16-bit VARIANT and an int a 32-bit one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(52)]
		public virtual extern void SetVariable([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.Struct), In] object Value);
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void LoadShapeFile([MarshalAs(UnmanagedType.BStr), In] string FullName);
		/// <summary>
		/// WhichViewports uses the AcRegenType alias and crosses as a 32-bit integer.
		/// </summary>
		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Regen([ComAliasName("TeighaX.AcRegenType"), In] AcRegenType WhichViewports);
		[DispId(57)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Activate();
		/// <summary>
		/// Both arguments are optional VARIANTs, so Close() with none sends two missing-argument
		/// markers.
		/// </summary>
		[DispId(58)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Close([Optional, MarshalAs(UnmanagedType.Struct), In] object SaveChanges, [Optional, MarshalAs(UnmanagedType.Struct), In] object FileName);
		[DispId(63)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void SendCommand([MarshalAs(UnmanagedType.BStr), In] string Command);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(68)]
		public virtual extern void StartUndoMark();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(69)]
		public virtual extern void EndUndoMark();
		/// <summary>
		/// DispId 0x23 is 35 in decimal; the property and getter carry the same id for late
		/// binding.
		/// </summary>
		[DispId(0x23)]
		public virtual extern IAcadDatabase Database { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>
		/// Each property get below is a separate COM call that returns an interface wrapper;
		/// nothing is cached on the managed side.
		/// </summary>
		[DispId(1)]
		public virtual extern IAcadBlock ModelSpace { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(3)]
		public virtual extern IAcadBlocks Blocks { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(9)]
		public virtual extern IAcadLayers Layers { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(10)]
		public virtual extern IAcadLineTypes Linetypes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	}






	/// <summary>
	/// Several names share one value, so they are aliases: comparing by value cannot tell them
	/// apart.
	/// </summary>
	[Guid("401E27F4-624D-47DB-95B2-413D2BCB6A37")]
	public enum AcSaveAsType
	{
		/// <summary>
		/// Negative values sit below acUnknown (-1), and zero has no name, so default(AcSaveAsType)
		/// is an unnamed value.
		/// </summary>
		acR09_dxf = -5,
		acR10_dxf = -4,
		acR12_dwg = -3,
		acUnknown = -1,
		acR12_dxf = 1,
		acR13_dwg = 4,
		acR13_dxf = 5,
		acR14_dwg = 8,
		acR14_dxf = 9,
		acR15_dwg = 12,
		acR15_dxf = 13,
		acR15_Template = 14,
		/// <summary>
		/// ac2000_dwg equals acR15_dwg (12); for a shared value, Enum.ToString may return either
		/// name.
		/// </summary>
		ac2000_dwg = 12,
		ac2000_dxf = 13,
		ac2000_Template = 14,
		acR18_dwg = 24,
		acR18_dxf = 25,
		acR18_Template = 26,
		ac2004_dwg = 24,
		ac2004_dxf = 25,
		ac2004_Template = 26,
		ac2007_dwg = 36,
		ac2007_dxf = 37,
		ac2007_Template = 38,
		ac2010_dwg = 48,
		ac2010_dxf = 49,
		ac2010_Template = 50,
		ac2013_dwg = 60,
		ac2013_dxf = 61,
		ac2013_Template = 62,
		/// <summary>
		/// acNative equals ac2013_dwg, 60, so it is an alias rather than a distinct format code.
		/// </summary>
		acNative = 60
	}
	[Guid("E97500EF-5A04-4779-AEAC-76AC049C9ECB")]
	public enum AcSectionGeneration
	{
		/// <summary>
		/// The values are single bits in two ranges, 1 and 2, then 0x10 to 0x40. Combining one from
		/// each by OR is numerically distinct; for example 1 | 0x10 gives 0x11. Because there is no
		/// Flags attribute, ToString of such a value prints the number "17".
		/// </summary>
		acSectionGenerationSourceAllObjects = 1,
		acSectionGenerationSourceSelectedObjects = 2,
		acSectionGenerationDestinationNewBlock = 0x10,
		acSectionGenerationDestinationReplaceBlock = 0x20,
		acSectionGenerationDestinationFile = 0x40
	}
	[Guid("E9269F31-F1F7-4F14-8A5D-22273F5A8B76")]
	public enum AcSectionState
	{
		/// <summary>
		/// The values are powers of two and zero is unnamed, so default(AcSectionState) matches no
		/// member.
		/// </summary>
		acSectionStatePlane = 1,
		acSectionStateBoundary = 2,
		acSectionStateVolume = 4
	}
	[Guid("E4017805-B5D3-42D5-871E-E0A33C7E74D2")]
	public enum AcSectionSubItem
	{
		/// <summary>
		/// Zero means none, and each other member is one bit up to 0x80, so all eight together make
		/// 0xFF and fit in a byte.
		/// </summary>
		acSectionSubItemkNone = 0,
		acSectionSubItemSectionLine = 1,
		acSectionSubItemSectionLineTop = 2,
		acSectionSubItemSectionLineBottom = 4,
		acSectionSubItemBackLine = 8,
		acSectionSubItemBackLineTop = 0x10,
		acSectionSubItemBackLineBottom = 0x20,
		acSectionSubItemVerticalLineTop = 0x40,
		acSectionSubItemVerticalLineBottom = 0x80
	}
	[Guid("1DBC5166-9CAA-453E-86AE-D3E285B405F7")]
	public enum AcSectionType
	{
		acSectionTypeLiveSection = 1,
		acSectionType2dSection = 2,
		acSectionType3dSection = 4
	}
	[Guid("9C5E7652-4D84-4150-99FF-DDC93797CFDC")]
	public enum AcSelect
	{
		acSelectionSetWindow = 0,
		acSelectionSetCrossing = 1,
		acSelectionSetFence = 2,
		acSelectionSetPrevious = 3,
		acSelectionSetLast = 4,
		acSelectionSetAll = 5,
		acSelectionSetWindowPolygon = 6,
		acSelectionSetCrossingPolygon = 7
	}
	[Guid("451AFC51-47E1-4AF8-8FE8-7DD73C92D25A")]
	public enum AcSelectType
	{
		acTableSelectWindow = 1,
		/// <summary>
		/// With no initializer, acTableSelectCrossing follows acTableSelectWindow (1) and takes 2.
		/// </summary>
		acTableSelectCrossing
	}
	[Guid("1A77F139-E410-4310-826C-A2EE3409046C")]
	public enum AcTableDirection
	{
		acTableTopToBottom,
		acTableBottomToTop
	}
	[Guid("0F04B1E6-9802-416A-A043-9B214A836FDD")]
	public enum AcTableFlowDirection
	{
		/// <summary>
		/// Single-bit values 1, 2 and 4; zero is unnamed.
		/// </summary>
		acTableFlowRight = 1,
		acTableFlowDownOrUp = 2,
		acTableFlowLeft = 4
	}
	[Guid("A5A3F7D7-D04E-4600-8084-D47CFDB81937")]
	public enum AcTextAttachmentDirection
	{
		acAttachmentHorizontal,
		acAttachmentVertical
	}
	[Guid("A5B57572-BF4D-4765-884A-70A7854997CA")]
	public enum AcTextAttachmentType
	{
		/// <summary>
		/// No initializers, so members run 0 through 8 in declaration order; reordering them would
		/// change the integers sent across COM.
		/// </summary>
		acAttachmentTopOfTop,
		acAttachmentMiddleOfTop,
		acAttachmentBottomOfTop,
		acAttachmentBottomOfTopLine,
		acAttachmentMiddle,
		acAttachmentMiddleOfBottom,
		acAttachmentBottomOfBottom,
		acAttachmentBottomLine,
		acAttachmentAllLine
	}
	[Guid("819E1C75-4132-4023-BF2F-1F3AC914FF5F")]
	public enum AcTextFontStyle
	{
		/// <summary>
		/// The values run 0 to 3, and acFontBoldItalic (3) is numerically acFontItalic (1) OR
		/// acFontBold (2).
		/// </summary>
		acFontRegular,
		acFontItalic,
		acFontBold,
		acFontBoldItalic
	}
	[Guid("0EF6EB8D-82ED-4528-906D-93349B497498")]
	public enum AcUnderlayLayerOverrideType
	{
		acNoOverrides,
		acApplied
	}
	[Guid("C17E1D43-6F73-4905-AF11-28EFC679FD30")]
	public enum AcUnits
	{
		/// <summary>
		/// Zero has no name here, so default(AcUnits) is not a valid member; acDefaultUnits is -1.
		/// </summary>
		acDefaultUnits = -1,
		acScientific = 1,
		acDecimal = 2,
		acEngineering = 3,
		acArchitectural = 4,
		acFractional = 5
	}
	[Guid("9D577517-F609-4EAD-95DC-14FF21D1B7FC")]
	public enum AcValueDataType
	{
		/// <summary>
		/// Zero is the unknown type and every other member is one bit, from 1 up to 0x200.
		/// </summary>
		acUnknownDataType = 0,
		acLong = 1,
		acDouble = 2,
		acString = 4,
		acDate = 8,
		acPoint2d = 0x10,
		acPoint3d = 0x20,
		acObjectId = 0x40,
		acBuffer = 0x80,
		acResbuf = 0x100,
		acGeneral = 0x200
	}
	[Guid("FA5112D5-4033-443E-8136-5BAD977E80DB")]
	public enum AcValueUnitType
	{
		acUnitless = 0,
		acUnitDistance = 1,
		acUnitAngle = 2,
		acUnitArea = 4,
		acUnitVolume = 8
	}
	[Guid("4B852895-F375-43B8-BC44-0EB645C451A3")]
	public enum AcVerticalAlignment
	{
		acVerticalAlignmentBaseline = 0,
		acVerticalAlignmentBottom = 1,
		acVerticalAlignmentMiddle = 2,
		acVerticalAlignmentTop = 3
	}
	[Guid("265FBDBA-0C19-42C0-99E8-6CD3D1F4A50A")]
	public enum AcVerticalTextAttachmentType
	{
		acAttachmentCenter,
		acAttachmentLinedCenter
	}
	[Guid("1A9188AC-FC13-4F78-AE42-3FF8BE14B9EE")]
	public enum AcViewportScale
	{
		/// <summary>
		/// These integers are positions in a list, not ratios. For example, acVp1_2 is 3, not 0.5,
		/// and acVp1ft_1ft is 34.
		/// </summary>
		acVpScaleToFit = 0,
		acVpCustomScale = 1,
		acVp1_1 = 2,
		acVp1_2 = 3,
		acVp1_4 = 4,
		acVp1_5 = 5,
		acVp1_8 = 6,
		acVp1_10 = 7,
		acVp1_16 = 8,
		acVp1_20 = 9,
		acVp1_30 = 10,
		acVp1_40 = 11,
		acVp1_50 = 12,
		acVp1_100 = 13,
		acVp2_1 = 14,
		acVp4_1 = 15,
		acVp8_1 = 16,
		acVp10_1 = 17,
		acVp100_1 = 18,
		acVp1_128in_1ft = 19,
		acVp1_64in_1ft = 20,
		acVp1_32in_1ft = 21,
		acVp1_16in_1ft = 22,
		acVp3_32in_1ft = 23,
		acVp1_8in_1ft = 24,
		acVp3_16in_1ft = 25,
		acVp1_4in_1ft = 26,
		acVp3_8in_1ft = 27,
		acVp1_2in_1ft = 28,
		acVp3_4in_1ft = 29,
		acVp1in_1ft = 30,
		acVp1and1_2in_1ft = 31,
		acVp3in_1ft = 32,
		acVp6in_1ft = 33,
		acVp1ft_1ft = 34
	}
	[Guid("59A06EDE-7CF5-43A1-B9A9-F1CC14DE887A")]
	public enum AcViewportSplitType
	{
		acViewport2Horizontal,
		acViewport2Vertical,
		acViewport3Left,
		acViewport3Right,
		acViewport3Horizontal,
		acViewport3Vertical,
		acViewport3Above,
		acViewport3Below,
		acViewport4
	}
	[Guid("6E144DD5-76C0-4CED-9ECA-0BD5A66B0D67")]
	public enum AcWindowState
	{
		/// <summary>
		/// Numbering starts at 1, so default(AcWindowState), which is 0, names no state.
		/// </summary>
		acNorm = 1,
		acMin = 2,
		acMax = 3
	}
	[Guid("99728DFC-CBE5-458D-B6DB-632D1A38C336")]
	public enum AcXRefDemandLoad
	{
		acDemandLoadDisabled,
		acDemandLoadEnabled,
		acDemandLoadEnabledWithCopy
	}
	[Guid("582D1259-B827-478A-8936-ABC0397CDBAD")]
	public enum AcZoomScaleType
	{
		/// <summary>
		/// No initializers, so the values are 0, 1 and 2, as taken by ZoomScaled.
		/// </summary>
		acZoomScaledAbsolute,
		acZoomScaledRelative,
		acZoomScaledRelativePSpace
	}
}
