/*
 * Declares the COM interop interface that .NET code uses to read and change a table style object
 * from the TeighaX library. No member has a managed body. Each is a runtime stub that the COM
 * wrapper forwards to the native object: early-bound callers go through the dual interface's
 * vtable, and late-bound callers go through IDispatch using the DispId. The first block restates
 * the IAcadObject members. After it come two families of getters and setters: one keyed by row
 * type and grid line type, and one keyed by a named cell style, with methods to create, copy,
 * rename, delete and list those styles.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
    /// <summary>
    /// ComImport together with the Guid identifies an existing COM interface by its IID. Casting a
    /// COM object to this interface does a QueryInterface for that IID, so a wrong Guid makes the
    /// cast throw InvalidCastException. FDual means every member has both a vtable slot and a
    /// DispId.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("65AFF703-323D-4562-B235-CC43966A7922")]
    public interface IAcadTableStyle : IAcadObject
    {
        
        /// <summary>
        /// The members from Handle through Erase repeat IAcadObject's members with its DispIds. A
        /// ComImport interface gets vtable slots only for the members it declares itself, so these
        /// must stay first and in this order, ahead of the table style members. Otherwise every
        /// later early-bound call would land on the wrong slot.
        /// </summary>
        [DispId(1024)]
        string Handle
        {
            // InternalCall with MethodCodeType.Runtime means the runtime supplies the call through
            // the COM wrapper. A failing HRESULT from the native side is raised as an exception
            // rather than returned, because PreserveSig is not set.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1024)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        
        [DispId(1025)]
        string ObjectName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1025)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        
        /// <summary>
        /// Both outputs are VARIANTs marshalled into object, so the caller receives boxed values
        /// and must test and cast them. AppName goes in as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1026)]
        void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        
        /// <summary>
        /// Both arguments travel as VARIANTs, so whatever the caller boxes into object is converted
        /// to a VARIANT before the native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1027)]
        void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1028)]
        void Delete();

        
        /// <summary>
        /// Read-only on this interface, as are Handle, ObjectName, Application, Database,
        /// HasExtensionDictionary and OwnerID; no setter slot is declared for any of them.
        /// </summary>
        [DispId(1029)]
        int ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1029)]
            get;
        }

        
        /// <summary>
        /// Marshalled as IDispatch into a plain object, so the caller needs a cast to a known
        /// interface or late binding to use the result.
        /// </summary>
        [DispId(1030)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1030)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        
        [DispId(1031)]
        IAcadDatabase Database
        {
            // FHidden only hides the getter in type-library browsers. It is still an ordinary
            // callable member here and keeps its vtable slot.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1031)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        
        [DispId(1032)]
        bool HasExtensionDictionary
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1032)]
            get;
        }

        
        /// <summary>
        /// Returns the dictionary as an IAcadDictionary interface pointer. HasExtensionDictionary
        /// can be read first to see whether one is present.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();

        
        [DispId(1034)]
        int OwnerID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1034)]
            get;
        }

        
        /// <summary>
        /// Like Application, this comes back as IDispatch in a plain object and must be cast or
        /// used late-bound.
        /// </summary>
        [DispId(1035)]
        object Document
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1035)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        
        /// <summary>
        /// Its DispId is out of sequence with the 1024–1035 block, but its vtable slot follows
        /// Document's because slots come from declaration order, not from DispIds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        void Erase();

        
        /// <summary>
        /// The table style members start here, with DispIds counting up from 1. Name has both a
        /// getter and a setter, each marshalled as a BSTR.
        /// </summary>
        [DispId(1)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        [DispId(2)]
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        
        [DispId(3)]
        int BitFlags
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            [param: In]
            set;
        }

        
        /// <summary>
        /// ComAliasName only records the type library's alias for the enum. The value itself
        /// crosses the COM boundary as the enum's underlying integer.
        /// </summary>
        [DispId(4)]
        [ComAliasName("TeighaX.AcTableDirection")]
        AcTableDirection FlowDirection
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(4)]
            [return: ComAliasName("TeighaX.AcTableDirection")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(4)]
            [param: In]
            [param: ComAliasName("TeighaX.AcTableDirection")]
            set;
        }

        
        /// <summary>
        /// Together with VertCellMargin, this is a plain double that is read and written directly
        /// with no conversion on the managed side.
        /// </summary>
        [DispId(5)]
        double HorzCellMargin
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            [param: In]
            set;
        }

        
        [DispId(6)]
        double VertCellMargin
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            [param: In]
            set;
        }

        
        /// <summary>
        /// As with HeaderSuppressed, this bool is marshalled with the COM interop default for
        /// interface members, which is VARIANT_BOOL.
        /// </summary>
        [DispId(7)]
        bool TitleSuppressed
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(7)]
            [param: In]
            set;
        }

        
        [DispId(8)]
        bool HeaderSuppressed
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(8)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(8)]
            [param: In]
            set;
        }

        
        /// <summary>
        /// The row-type family starts here. Each getter reads the setting for one AcRowType value,
        /// while the matching setter takes rowTypes as a plain int. A caller therefore passes the
        /// enum cast to int, and the int reaches the COM object unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTextStyle([In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        /// <summary>
        /// Takes the text style by name as a BSTR. The cell-style family instead sets it by id
        /// through SetTextStyleId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        void SetTextStyle([In] int rowTypes, [In] [MarshalAs(UnmanagedType.BStr)] string bstrName);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        double GetTextHeight([In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        /// <summary>
        /// TextHeight is a double passed as is. Any range check happens on the native side, and a
        /// rejected value comes back as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        void SetTextHeight([In] int rowTypes, [In] double TextHeight);

        
        /// <summary>
        /// Returns the alignment as the AcCellAlignment enum. SetAlignment accepts the same enum
        /// but picks rows with an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        [return: ComAliasName("TeighaX.AcCellAlignment")]
        AcCellAlignment GetAlignment([In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        void SetAlignment([In] int rowTypes, [In] [ComAliasName("TeighaX.AcCellAlignment")] AcCellAlignment cellAlignment);

        /// <summary>
        /// Returns an IAcadAcCmColor COM interface rather than a value type. To store a color in
        /// the style, pass an IAcadAcCmColor to SetColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadAcCmColor GetColor([In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        void SetColor([In] int rowTypes, [In] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadAcCmColor GetBackgroundColor([In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        /// <summary>
        /// Pairs with SetBackgroundColorNone. The two are separate native properties, so setting a
        /// color here and clearing the none flag there are independent calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(18)]
        void SetBackgroundColor([In] int rowTypes, [In] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);

        
        /// <summary>
        /// Reports a bool per row type instead of a color. It is read independently of
        /// GetBackgroundColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(19)]
        bool GetBackgroundColorNone([In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(20)]
        void SetBackgroundColorNone([In] int rowTypes, [In] bool bValue);

        
        /// <summary>
        /// Grid getters take two selectors, a grid line type and a row type. The line weight comes
        /// back as AcLineWeight, carried under the ACAD_LWEIGHT alias.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(21)]
        [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight GetGridLineWeight([In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType, [In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        /// <summary>
        /// Unlike the getter, both selectors are plain ints here, named gridLineTypes and rowTypes.
        /// Callers cast the enum values to int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(22)]
        void SetGridLineWeight([In] int gridLineTypes, [In] int rowTypes, [In] [ComAliasName("TeighaX.ACAD_LWEIGHT")] AcLineWeight Lineweight);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadAcCmColor GetGridColor([In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType, [In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        /// <summary>
        /// Same selector layout as SetGridLineWeight: two ints followed by the color interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(24)]
        void SetGridColor([In] int gridLineTypes, [In] int rowTypes, [In] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(25)]
        bool GetGridVisibility([In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType, [In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        /// <summary>
        /// Same selector layout as SetGridLineWeight, with the new visibility as the last argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(26)]
        void SetGridVisibility([In] int gridLineTypes, [In] int rowTypes, [In] bool bValue);

        
        /// <summary>
        /// Returns two values through out parameters, a data type and a unit type, both read for
        /// the same row type in one call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(27)]
        void GetDataType([In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType, [ComAliasName("TeighaX.AcValueDataType")] out AcValueDataType pDataType, [ComAliasName("TeighaX.AcValueUnitType")] out AcValueUnitType pUnitType);

        
        /// <summary>
        /// Sets the data type and unit type together, so neither can be changed alone through this
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(28)]
        void SetDataType([In] int rowTypes, [In] [ComAliasName("TeighaX.AcValueDataType")] AcValueDataType nDataType, [In] [ComAliasName("TeighaX.AcValueUnitType")] AcValueUnitType nUnitType);

        /// <summary>
        /// Returns the format string directly. The cell-style version GetFormat2 returns it through
        /// an out parameter instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFormat([In] [ComAliasName("TeighaX.AcRowType")] AcRowType rowType);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(30)]
        void SetFormat([In] int rowTypes, [In] [MarshalAs(UnmanagedType.BStr)] string val);

        
        /// <summary>
        /// The cell-style family starts here. From this point most members pick their target by a
        /// cell style name instead of a row type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(31)]
        void CreateCellStyle([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        
        /// <summary>
        /// The first argument is the new style's name and the second is the existing style it is
        /// based on. Swapping them changes which style is read and which is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(32)]
        void CreateCellStyleFromStyle([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [MarshalAs(UnmanagedType.BStr)] string bstrSourceCellStyle);

        
        /// <summary>
        /// The argument order is old name, then new name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(33)]
        void RenameCellStyle([In] [MarshalAs(UnmanagedType.BStr)] string bstrOldName, [In] [MarshalAs(UnmanagedType.BStr)] string bstrNewName);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(34)]
        void DeleteCellStyle([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        /// <summary>
        /// Takes a base name and returns a BSTR, which can be passed straight to CreateCellStyle or
        /// CreateCellStyleFromStyle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(35)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueCellStyleName([In] [MarshalAs(UnmanagedType.BStr)] string pszBaseName);

        
        /// <summary>
        /// Returns a bool for the named style. It can be checked before DeleteCellStyle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(36)]
        bool GetIsCellStyleInUse([In] [MarshalAs(UnmanagedType.BStr)] string pszCellStyle);

        
        /// <summary>
        /// Read-only count with no setter slot. It changes only through the create and delete
        /// methods on the native side.
        /// </summary>
        [DispId(37)]
        int NumCellStyles
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(37)]
            get;
        }

        
        /// <summary>
        /// The argument is a VARIANT passed by reference. The caller supplies an object variable,
        /// and the filled value comes back through that same reference and must be cast after the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(38)]
        void GetCellStyles([MarshalAs(UnmanagedType.Struct)] ref object cellStylesArray);

        
        /// <summary>
        /// The id is declared as int on the managed side, the same type SetTextStyleId and
        /// TemplateId use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(39)]
        [return: ComAliasName("TeighaX.LONG_PTR")]
        int GetTextStyleId([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(40)]
        void SetTextStyleId([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.LONG_PTR")] int val);

        
        /// <summary>
        /// The "2" methods mirror the row-type getters and setters, but are keyed by style name and
        /// take a single target, so there is no int selector.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(41)]
        double GetTextHeight2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(42)]
        void SetTextHeight2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] double Height);

        
        /// <summary>
        /// Same AcCellAlignment enum as GetAlignment, selected by cell style name instead of row
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(43)]
        [return: ComAliasName("TeighaX.AcCellAlignment")]
        AcCellAlignment GetAlignment2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(44)]
        void SetAlignment2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.AcCellAlignment")] AcCellAlignment cellAlignment);

        
        /// <summary>
        /// Returns an IAcadAcCmColor interface for the named style. SetColor2 takes one back to
        /// store it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(45)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadAcCmColor GetColor2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(46)]
        void SetColor2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor color);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(47)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadAcCmColor GetBackgroundColor2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(48)]
        void SetBackgroundColor2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor color);

        
        /// <summary>
        /// DispIds jump from 48 to 51 here. Late-bound callers depend on these exact numbers, so
        /// none may be renumbered to close the gap.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(51)]
        void GetDataType2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [ComAliasName("TeighaX.AcValueDataType")] out AcValueDataType pDataType, [ComAliasName("TeighaX.AcValueUnitType")] out AcValueUnitType pUnitType);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(52)]
        void SetDataType2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.AcValueDataType")] AcValueDataType nDataType, [In] [ComAliasName("TeighaX.AcValueUnitType")] AcValueUnitType nUnitType);

        
        /// <summary>
        /// Unlike GetFormat, the format string comes back through an out BSTR parameter and the
        /// method returns void.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(53)]
        void GetFormat2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [MarshalAs(UnmanagedType.BStr)] out string pbstrFormat);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(54)]
        void SetFormat2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [MarshalAs(UnmanagedType.BStr)] string bstrFormat);

        /// <summary>
        /// The six members from here through EnableMergeAll sit between DispIds 54 and 55 in
        /// declaration order. Vtable slots follow declaration order, so moving them would shift
        /// every later slot for early-bound calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809404)]
        int GetCellClass([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        /// <summary>
        /// Takes the cell class as a plain int and passes it on unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809405)]
        void SetCellClass([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] int cellClass);

        /// <summary>
        /// Rotation is read and written as a double for the named style, with no unit conversion on
        /// the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809406)]
        double GetRotation([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809407)]
        void SetRotation([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] double Rotation);

        /// <summary>
        /// Read with this getter and changed with EnableMergeAll. Both take the cell style name
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809408)]
        bool GetIsMergeAllEnabled([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle);

        /// <summary>
        /// Passing false for bEnable turns the setting off. There is no separate disable method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809409)]
        void EnableMergeAll([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] bool bEnable);

        
        /// <summary>
        /// Unlike the row-type family, the grid setters here take the AcGridLineType enum itself,
        /// not an int, even though the parameter is named gridLineTypes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(55)]
        [return: ComAliasName("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight GetGridLineWeight2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(56)]
        void SetGridLineWeight2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineTypes, [In] [ComAliasName("TeighaX.ACAD_LWEIGHT")] AcLineWeight Lineweight);

        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(57)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadAcCmColor GetGridColor2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType);

        
        /// <summary>
        /// The grid line type enum comes first and the color interface second, both applied to the
        /// named style.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(58)]
        void SetGridColor2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineTypes, [In] [MarshalAs(UnmanagedType.Interface)] IAcadAcCmColor pColor);

        /// <summary>
        /// Returns a bool for one grid line type of the named style. Its setter follows the same
        /// enum-not-int pattern as SetGridLineWeight2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(59)]
        bool GetGridVisibility2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineType);

        /// <summary>
        /// Takes the enum, then the new visibility, for the named style.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(60)]
        void SetGridVisibility2([In] [MarshalAs(UnmanagedType.BStr)] string bstrCellStyle, [In] [ComAliasName("TeighaX.AcGridLineType")] AcGridLineType gridLineTypes, [In] bool bValue);

        /// <summary>
        /// Readable and writable as a property. The setter takes only the id, while SetTemplateId
        /// also takes a merge option.
        /// </summary>
        [ComAliasName("TeighaX.LONG_PTR")]
        [DispId(61)]
        int TemplateId
        {
            // Returns the same int id that the setter and SetTemplateId accept.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(61)]
            [return: ComAliasName("TeighaX.LONG_PTR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(61)]
            [param: In]
            [param: ComAliasName("TeighaX.LONG_PTR")]
            set;
        }

        
        /// <summary>
        /// Sets the template id together with an AcMergeCellStyleOption in one call. The option has
        /// no [In] attribute, but as a by-value enum it is still only passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(65)]
        void SetTemplateId([In] [ComAliasName("TeighaX.LONG_PTR")] int val, [ComAliasName("TeighaX.AcMergeCellStyleOption")] AcMergeCellStyleOption option);
    }
}
