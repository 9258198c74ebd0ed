#pragma warning disable 1591

namespace TeighaX
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Wrapper interface for the QualenixSvgExporterClass coclass.
    /// This interface allows you to call all methods of the coclass.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("80021C4E-7A7F-47CD-8B44-783B3D76FD69")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4288)]
    public interface IQualenixSvgExporter
    {
        
        /// <summary>
        /// IQualenixSvgExporter.Export (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void Export([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadDatabase Database, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
    }
    
    /// <summary>
    /// The QUALENIX DWF format.
    /// 
    /// <remarks>
    /// Determines the format of the DWF file.
    /// </remarks>
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("19596F7A-5050-4122-BCDA-E8258AF8462B")]
    public enum OdDwfFormat
    {
        
        /// <summary>
        /// Compressed DWF file
        /// </summary>
        odDwfCompressedBinary = 0,
        /// <summary>
        /// Uncompressed DWF file
        /// </summary>
        odDwfUncompressedBinary = 1,
        /// <summary>
        /// Text DWF file
        /// </summary>
        odDwfAscii = 2,
    }
    
    /// <summary>
    /// The version of the *.dwf file.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("26E4FAE1-B241-4B17-B5F0-FD0A8EA4EFF4")]
    public enum OdDwfVersion
    {
        
        /// <summary>
        /// *.dwf file version 5.5.
        /// </summary>
        odDwf_v55 = 55,
        /// <summary>
        /// *.dwf file version 4.2.
        /// </summary>
        odDwf_v42 = 42,
        /// <summary>
        /// *.dwf file version 6.0.
        /// </summary>
        odDwf_v60 = 600,
    }
    
    /// <summary>
    /// The version of the *.pdf file.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("9F96B6A0-2B74-4973-8E19-1946859A355E")]
    public enum OdPdfVersion
    {
        
        /// <summary>
        /// Adobe PDF version 1.4.
        /// </summary>
        odPDFv1_4 = 14,
        /// <summary>
        /// Adobe PDF version 1.5.
        /// </summary>
        odPDFv1_5 = 15,
    }
    
#if TEIGHAX_COM // COM coclass of the engine's server; without COM, stubs/TeighaX declares this class
    /// <summary>
    /// AppClasses wrapper interface for the QualenixBagFilerClass class.
    /// 
    /// <param id="IQualenixBagFiler">This interface allows you to call all methods of the QualenixBagFilerClass coclass.</param>
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("6DFDA761-61D5-4CA1-85A7-299005A12974")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    public class QualenixBagFilerClass : IQualenixBagFiler, QualenixBagFiler
    {
        
        /// <summary>
        /// IQualenixBagFiler.ObjectToBuffer (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void ObjectToBuffer([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadObject pObj, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ResType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ResValue);
        
        /// <summary>
        /// IQualenixBagFiler.BufferToObject (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void BufferToObject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadObject pObj, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ResType, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ResValue);
    }
#endif
    
    /// <summary>
    /// AppClasses wrapper interface for the QualenixBmpOutClass class.
    /// 
    /// <param id="IQualenixBmpOut">This interface allows you to call all methods of the QualenixBmpOutClass coclass.</param>
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("09A3AADB-AD74-41CC-900A-8EAA7ABD6BBE")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class QualenixBmpOutClass : IQualenixBmpOut, QualenixBmpOut
    {
        
        /// <summary>
        /// IQualenixBmpOut.WriteFile (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void WriteFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadDatabase Database, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string BitmapName);
    }
    
    /// <summary>
    /// AppClasses wrapper interface for the QualenixDwf3dExportClass class.
    /// 
    /// <param id="IQualenixDwf3dExport">This interface allows you to call all methods of the QualenixDwf3dExportClass coclass.</param>
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    [System.Runtime.InteropServices.GuidAttribute("43B6209A-4CFF-42E7-8387-BEB2E3EEEC50")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class QualenixDwf3dExportClass : IQualenixDwf3dExport, QualenixDwf3dExport
    {
        
        /// <summary>
        /// IQualenixDwf3dExport.Export3dDwf (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void Export3dDwf([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadDatabase Database, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
    }
    
    /// <summary>
    /// AppClasses wrapper interface for the QualenixDwfImporterClass class.
    /// 
    /// <param id="IQualenixDwfImporter2">This interface allows you to call all methods of the QualenixDwfImporterClass coclass.</param>
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    [System.Runtime.InteropServices.GuidAttribute("C3A2CE16-9304-4266-B7C5-A6DB3357BADE")]
    public class QualenixDwfImporterClass : IQualenixDwfImporter2, QualenixDwfImporter
    {
        
        /// <summary>
        /// IQualenixDwfImporter.Import (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void Import([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadDatabase Database, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password = "", [System.Runtime.InteropServices.In()] double wPaper = 297d, [System.Runtime.InteropServices.In()] double hPaper = 210d);
        
        /// <summary>
        /// IQualenixDwfImporter.Close (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void Close();
    }
    
    /// <summary>
    /// AppClasses wrapper interface for the QualenixDwfTemplateClass class.
    /// 
    /// <param id="IQualenixDwfTemplate2">This interface allows you to call all methods of the QualenixDwfTemplateClass coclass.</param>
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("E1D0B0FA-AE7B-4A85-8B5E-50A9BCCA3D21")]
    public class QualenixDwfTemplateClass : IQualenixDwfTemplate2, QualenixDwfTemplate
    {
        
        /// <summary>
        /// IQualenixDwfTemplate.WriteFile (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void WriteFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadDatabase Database, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.ComAliasName("TeighaX.OdDwfFormat")] OdDwfFormat FileType, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.ComAliasName("TeighaX.OdDwfVersion")] OdDwfVersion Version);
        
        /// <summary>
        /// IQualenixDwfTemplate.AddPage (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern int AddPage([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string LayoutName);
        
        /// <summary>
        /// IQualenixDwfTemplate.RemovePage (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void RemovePage([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// IQualenixDwfTemplate.RemoveAllPages (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void RemoveAllPages();
    }
    
#if TEIGHAX_COM // COM coclass of the engine's server; without COM, stubs/TeighaX declares this class
    /// <summary>
    /// AppClasses _HostApp wrapper coclass. 
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(38)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("TeighaX._IQualenixHostAppEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("3F1A6160-F011-4BA5-AD6B-68F44D6AF89A")]
    public class QualenixHostAppClass : IQualenixHostApp3, QualenixHostApp, _IQualenixHostAppEvents_Event
    {
        
        /// <summary>
        /// IQualenixHostApp.BrowseForOpenFileName (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void BrowseForOpenFileName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string rootFolder, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileFilter, ref bool bOk, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FileName);
        
        /// <summary>
        /// IQualenixHostApp.AuditDatabase (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void AuditDatabase([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] AcadDocument pDoc, bool bFixErrors);
        
        /// <summary>
        /// IQualenixHostApp.OriginalFileType (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void OriginalFileType([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] AcadDocument pDoc, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object FileType);
        
        /// <summary>
        /// IQualenixHostApp.Recover (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AcadDocument Recover([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Password);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        public virtual extern void PageObjects([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] AcadDocument doc);
    }
#endif
    
    /// <summary>
    /// The QUALENIX paging type.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("F461255D-094E-4534-812B-F2E55115BFAE")]
    public enum QualenixPagingType
    {
        
        /// <summary>
        /// Unload.
        /// </summary>
        kUnload = 1,
        /// <summary>
        /// Page.
        /// </summary>
        kPage = 2,
    }
    
    /// <summary>
    /// AppClasses wrapper interface for the QualenixPdfExportClass class.
    /// 
    /// <param id="IQualenixPdfExport2">This interface allows you to call all methods of the QualenixPdfExportClass coclass.</param>
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E15491A2-F69F-4D1E-9B3C-57658F1FFAEC")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class QualenixPdfExportClass : IQualenixPdfExport2, QualenixPdfExport
    {
        
        /// <summary>
        /// IQualenixPdfExport.ExportPdf (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void ExportPdf([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadDatabase Database, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.ComAliasName("TeighaX.OdPdfVersion")] OdPdfVersion Version);
        
        /// <summary>
        /// IQualenixPdfExport.AddPage (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern int AddPage([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string LayoutName);
        
        /// <summary>
        /// IQualenixPdfExport.RemovePage (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void RemovePage([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// IQualenixPdfExport.RemoveAllPages (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void RemoveAllPages();
    }
    
    /// <summary>
    /// AppClasses wrapper interface for the QualenixSvgExporterClass class.
    /// 
    /// <param id="IQualenixSvgExporter">This interface allows you to call all methods of the QualenixSvgExporterClass coclass.</param>
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("8B61C729-D7B0-4B79-839E-B3136CF0B548")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    public class QualenixSvgExporterClass : IQualenixSvgExporter, QualenixSvgExporter
    {
        
        /// <summary>
        /// IQualenixSvgExporter.Export (null)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void Export([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IAcadDatabase Database, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
    }
}

#pragma warning restore 1591
