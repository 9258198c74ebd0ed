using System;
using System.Collections.Generic;
using System.Text;
using combit.ListLabel14;
using Brivelin.PrilaZo;
using System.Data;
using System.IO;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI;
using System.Windows.Forms;
using System.Diagnostics;
using Brivelin.CyCore.Collections;
using Infragistics.Win.UltraWinTree;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.Export
{
  public class ReportWriter : IReportWriter, IWriter
  {
    #region Fields

    private ListLabel mLabel;
    private readonly StringObjectDictionary mVariables;
    private ReportData mProps;
    protected DataTable exportTable;
    protected System.Object genericExportList;
    protected System.Object genericExportObject;
    private readonly FileTypeDescriptionList mTypes;

    #endregion

    #region Constructors

    public ReportWriter( ReportData reportProps)
    {
      mProps = reportProps;
      mProps.Parent = this;

      mVariables = new StringObjectDictionary();
      exportTable = new DataTable();

      mTypes = new FileTypeDescriptionList();
      mTypes.Add( new FileTypeDescription( ResourceHelper.GetString( "strPDFFileDescription" ), ".pdf" ) );
      mTypes.Add( new FileTypeDescription( ResourceHelper.GetString( "strHTMLFileDescription" ), 2 ) );
      mTypes[mTypes.Count - 1].Extensions[0] = ".htm";
      mTypes[mTypes.Count - 1].Extensions[1] = ".html";
      mTypes.Add( new FileTypeDescription( ResourceHelper.GetString( "strXLSFileDescription" ), ".xls" ) );
      mTypes.Add( new FileTypeDescription( ResourceHelper.GetString( "strRTFFileDescription" ), ".rtf" ) );
    }
    #endregion

    #region Event Handlers

    // DefinePrintOptionsHandler
    private void OnDefineExportToFile( object sender, EventArgs e )
    {
      try
      {
        string type = Props.DocType.ToString();
        mLabel.Core.LlXSetParameter( LlExtensionType.Export, type, "Export.File", Path.GetFileName( Props.ExportFile ) );
        if (!String.IsNullOrEmpty( Props.ExportFile ))
        {
          mLabel.Core.LlXSetParameter( LlExtensionType.Export, type, "Export.Path", Path.GetDirectoryName( Props.ExportFile ) );

          mLabel.Core.LlPrintSetOptionString( LlPrintOptionString.PrintDestinationFileName, Props.ExportFile );
        }
        mLabel.Core.LlPrintSetOptionString( LlPrintOptionString.Export, Props.DocType.ToString() ); 
        mLabel.Core.LlXSetParameter( LlExtensionType.Export, type, "Export.Quiet", "1" );
      }
      catch (Exception)
      {
      }
    }


    // ExpressionErrorHandler
#if DEBUG
    private void OnExpressionError( object sender, ExpressionErrorEventArgs e )
#else
    private void OnExpressionError(object sender, ExpressionErrorEventArgs e)
#endif
    {
      CyUtil.Logging.Log( this, e.ErrorText );
    }

    private void OnAutoDefineNewPage( object sender, AutoDefineNewPageEventArgs e )
    {
      foreach (StringObjectPair pair in mVariables)
      {
        mLabel.Variables.Add( pair.Key, pair.Value );
      }
    }


    #endregion

    #region Properties

    public StringObjectDictionary ExportVariables
    {
      get { return mVariables; }
    }

    public DataTable ExportTable
    {
      get { return exportTable; }
      set { exportTable = value; }
    }

    protected bool GetExportFile()
    {
      CySaveFileDialog saveDlg = new CySaveFileDialog( CyFileType.Export,
        IOManager.IORegistry[ CyFileType.Export].Writers );

      saveDlg.InitialFile = Props.ExportFile;

      DialogResult res = saveDlg.ShowDialog();
      if (res != DialogResult.OK)
      {
        return false;
      }

      Props.ExportFile = saveDlg.ChosenFile;
      return true;
    }
    #endregion
    #region IReportWriter Members

    public virtual ExportError Write()
    {
      return Write( ExportMode.Printer );
    }

    public virtual ExportError Write( ExportMode exportMode )
    {
      ExportError ret = InitializeLabel();
      if (ret != ExportError.None)
      {
        return ret;
      }

      string templateFile = Props.TemplateFile;
      bool useDefaultTemplate = false;
      if (!File.Exists( templateFile ))
      {
        templateFile = Path.Combine( IOManager.IORegistry[ CyFileType.Template].DefaultPaths[0].Path, templateFile );
        try
        {
          if (!File.Exists( templateFile ))
          {
            useDefaultTemplate = true;
          }
        }
        catch
        {
          useDefaultTemplate = true;
        }
      }

      IntPtr hdc = IntPtr.Zero;

      if (exportMode == ExportMode.Designer)
      {
        return StartDesigner();
      }

      try
      {
        FileStream exportStream = File.OpenWrite( Props.ExportFile );
        exportStream.Close();

        mLabel.Print( 0, LlProject.List | LlProject.FixedName,
          templateFile, useDefaultTemplate, LlPrintMode.Export,
          LlBoxType.EmptyWait, hdc,
          "", false, "" );
      }
      catch (Exception ex)
      {
        if (ex.GetType() == typeof( LL_CannotCreateTempFile_Exception ))
        {
          string msg = ResourceHelper.GetString( "msgFileInUse" ).Replace( "{0}", Props.ExportFile );
          System.Windows.Forms.MessageBox.Show( msg );
          return ExportError.PrintErrorExportFile;
        }
        else
        {
          return ExportError.PrintErrorUnKnown;
        }
      }

      if (Props.LaunchApp)
      {
        Process process = new Process();
        process.StartInfo.Arguments = "";
        process.StartInfo.FileName = Props.ExportFile;
        try
        {
          process.Start();
        }
        catch (Exception ex)
        {
          System.Windows.Forms.MessageBox.Show( ex.Message );
          return ExportError.AppError;
        }
      }

      return ExportError.None;
    }

    private ExportError InitializeLabel()
    {
      if (mLabel != null)
      {
        mLabel.Dispose();
      }
      mLabel = new ListLabel();
      String language = System.Windows.Forms.Application.CurrentCulture.Name;
      switch (language)
      {
        case "de-DE":
          mLabel.Language = LlLanguage.German;
          break;
        case "en-GB":
          mLabel.Language = LlLanguage.English;
          break;
        case "fr-FR":
          mLabel.Language = LlLanguage.French;
          break;
      }


      mLabel.DefinePrintOptions += new DefinePrintOptionsHandler( OnDefineExportToFile );
      mLabel.ExpressionError += new ExpressionErrorHandler( OnExpressionError );
      mLabel.AutoDefineNewPage += new AutoDefineNewPageHandler( OnAutoDefineNewPage );

      mLabel.LicensingInfo = "<LISTLABEL_LICENSE_KEY>";

      if (exportTable != null && exportTable.Rows.Count > 0 && exportTable.Columns.Count > 0)
      {
        mLabel.SetDataBinding( exportTable, string.Empty );
      }
      else if (genericExportList != null)
      {
        mLabel.SetDataBinding( genericExportList, "");
        mLabel.AutoMasterMode = LlAutoMasterMode.AsVariables;
      }
      else if (genericExportObject != null)
      {
        mLabel.SetDataBinding( genericExportObject, string.Empty);
      }

      else
      {
        return ExportError.NoData;
      }

      return ExportError.None;
    }

    public virtual ExportError StartDesigner()
    {
      ExportError ret = InitializeLabel();
      if (ret != ExportError.None)
      {
        return ret;
      }

      string templateFile = Props.TemplateFile;
      bool useDefaultTemplate = false;
      if (!File.Exists( templateFile ))
      {
        templateFile = Path.Combine( IOManager.IORegistry[ CyFileType.Template].DefaultPaths[0].Path, templateFile );
        try
        {
          if (!File.Exists( templateFile ))
          {
            useDefaultTemplate = true;
          }
        }
        catch
        {
          useDefaultTemplate = true;
        }
      }

      mLabel.AutoDesignerFile = Props.TemplateFile;

      try
      {
        mLabel.Design( 0, IntPtr.Zero,
          "", LlProject.List | LlProject.FixedName, templateFile, useDefaultTemplate );
      }
      catch (Exception ex)
      {
        if (ex.GetType() == typeof( LL_User_Aborted_Exception ))
        {
          return ExportError.UserAborted;
        }
        return ExportError.PrintErrorUnKnown;
      }

      return ExportError.None;
    }

    public virtual void CreateProjectData()
    {
      ExportVariables.Clear();
      Document sourceDoc = Application.ActiveDocument;
      if (sourceDoc != null)
      {
        ExportVariables.Add( ResourceHelper.GetString( "strProjectName" ), sourceDoc.DocumentName );
        ExportVariables.Add( ResourceHelper.GetString( "strDocumentFileName" ), sourceDoc.DocumentFileName );
      }
    }
    #endregion

    #region IWriter Members

    public virtual ReportData Props
    {
      get
      {
        return mProps;
      }
      set
      {
        mProps = value;
      }
    }


    public virtual string Name
    {
      get { return "Report Writer"; }
    }


    public virtual FileTypeDescriptionList SupportedFileTypes
    {
      get { return mTypes; }
    }


    WriterOptions IWriter.WriterOptions
    {
      get { return null; }
    }
    #endregion

  }
}
