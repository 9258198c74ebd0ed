/*
 * Holds the settings for one report export (output format, target file, template file, whether to
 * open the result, and output mode) and moves them through the dialog, configuration and
 * serialization paths. AddDialogPages binds a ReportDataPage to this object. ReadDefaults and
 * WriteDefaults move the five values to and from a configuration category. GetObjectData and the
 * protected constructor store the values under their own key names. Clone and CopyValuesTo both go
 * through CopyValues, which also copies Parent, so a copy points at the same owner as its source.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using Brivelin.PrilaZo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Infragistics.Win.UltraWinTree;
using CyUtil = Brivelin.PrilaZo;


namespace Brivelin.CyCore.Export
{
  [Serializable]
  public class ReportData : CyDialogData, ICyDialogPageProvider,
    ICyDialogDefaultsProvider
  {
    ExportType mType;
    string mOutFile;
    string mTemplateFile;
    bool mShowFile;
    ExportMode mOutputMode;


    #region Constructors

    /// <summary>
    /// These defaults match the fallbacks used by ReadDefaults: PDF, empty paths, open after
    /// export, and printer mode.
    /// </summary>
    public ReportData() : base()
    {
      mType = ExportType.PDF;
      mOutFile = String.Empty;
      mTemplateFile = String.Empty;
      mShowFile = true;
      mOutputMode = ExportMode.Printer;
    }


    public ReportData( ReportData source ) : base()
    {
      if (source == null)
      {
        throw new BaseArgumentNullException( "source" );
      }

      // Copies the five settings and Parent from the source; the base constructor is called
      // without the source.
      source.CopyValues( this );
    }

    #endregion

    #region Serialization

    /// <summary>
    /// Key names must match those written in GetObjectData, and they differ from the configuration
    /// keys (DocumentType versus DocType), so each set of names must be kept consistent on its own.
    /// </summary>
    protected ReportData( SerializationInfo info,
      StreamingContext context ) : base( info, context )
    {
      this.mType = (ExportType)(info.GetValue( "DocumentType", typeof( ExportType ) ));
      this.mOutFile = (string)(info.GetValue( "ExportFile", typeof( string ) ));
      this.mTemplateFile = (string)(info.GetValue( "TemplateFile", typeof( string ) ));
      this.mShowFile = (bool)(info.GetValue( "LaunchApp", typeof( bool ) ));
      this.mOutputMode = (ExportMode)(info.GetValue( "OutputMode", typeof( ExportMode ) ));
    }
    #endregion

    #region Properties

    public ExportType DocType
    {
      get { return mType; }
      set { mType = value;}
    }

    
    public string ExportFile
    {
      get { return mOutFile; }
      // Storing a name also derives DocType from its extension, unless the name already ends with
      // "." plus the current type name (a case-sensitive check). For example, with DocType HTML,
      // "out.pdf" gives "PDF", which matches the enum name PDF, so DocType becomes PDF; "out.htm"
      // maps to HTML through the special case. A name with no extension, or one matching no type
      // name, leaves DocType unchanged.
      set {
        mOutFile = value;
        if (!String.IsNullOrEmpty( mOutFile ) && !mOutFile.EndsWith( "." + mType.ToString() ) )
        {
          try
          {
            string fileExt = Path.GetExtension( mOutFile );
            if (String.IsNullOrEmpty( fileExt ) )
            {
              return;
            }

            string ext = fileExt.ToUpper().Remove( 0, 1 );
            if (ext == "HTM")
            {
              mType = ExportType.HTML;
            }
            else
            {
              string[] types = Enum.GetNames( typeof( ExportType ) );
              for (int cnt = 0; cnt < types.Length; cnt++)
              {
                if (types[cnt] == ext)
                {
                  // Uses the position of the matching name in Enum.GetNames as the enum value.
                  mType = (ExportType)cnt;
                  break;
                }
              }
            }
          }
          catch (Exception ex)
          {
            // Errors are only logged, and the file name has already been stored by then.
            CyUtil.Logging.Log( this, ex );
          }
        }
      }
    }

    
    public string TemplateFile
    {
      get { return mTemplateFile; }
      set { mTemplateFile = value;}
    }


    public bool LaunchApp
    {
      get { return mShowFile; }
      set { mShowFile = value; }
    }


    public ExportMode OutputMode
    {
      get { return mOutputMode; }
      set { mOutputMode = value;}
    }

    #endregion
    

    #region Methods

    public override void CopyValuesTo( CyDialogData destination )
    {
      if (ReferenceEquals( destination, null ))
        throw new BaseArgumentNullException( "destData" );

      if (ReferenceEquals( destination, this ))
        return;

      ReportData dest = destination as ReportData;
      if (dest == null)
        throw new BaseArgumentException( "Parameter 'destination' is not of type 'ReportData'." );

      this.CopyValues( dest );
    }


    public virtual bool AddDialogPages( CyDialogPageArgs args )
    {
      if (args == null)
        return false;

      ReportDataPage page = new ReportDataPage();
      page.ListImage = ResourceHelper.LoadBitmap( "imgExport32" );
      page.TreeImage = ResourceHelper.LoadBitmap( "imgExport16" );
      page.SetDataReference( this );

      if (args.ParentPageNode != null)
        args.ParentPageNode.PageNodes.Add( page );
      else
        args.PageContainer.PageNodes.Add( page );

      return true;
    }


    /// <summary>
    /// Missing keys fall back to the same defaults as the parameterless constructor; a null
    /// category leaves every field untouched and returns false.
    /// </summary>
    public virtual bool ReadDefaults( CyDialogDefaultsEventArgs eventArgs )
    {
      CyConfigCategory data = eventArgs.ConfigCategory;
      if (data == null)
        return false;

      mType = data.GetValue( "DocType", ExportType.PDF );
      mTemplateFile = data.GetValue( "TemplateFile", String.Empty );
      mOutFile = data.GetValue( "ExportFile", String.Empty );
      mShowFile = data.GetValue( "LaunchApp", true );
      mOutputMode = data.GetValue( "OutputMode", ExportMode.Printer );
      return true;
    }


    /// <summary>
    /// The result is whether the configuration persisted, not just whether the values were set.
    /// </summary>
    public virtual bool WriteDefaults( CyDialogDefaultsEventArgs eventArgs )
    {
      CyConfigCategory data = eventArgs.ConfigCategory;
      if (data == null)
        return false;

      data.SetValue( "DocType", mType );
      data.SetValue( "TemplateFile", mTemplateFile );
      data.SetValue( "ExportFile", mOutFile );
      data.SetValue( "LaunchApp", mShowFile );
      data.SetValue( "OutputMode", mOutputMode );

      return data.Configuration.PersistChanges();
    }


    public override Object Clone()
    {
      return new ReportData( this );
    }


    public override void GetObjectData(
      SerializationInfo info,
      StreamingContext context )
    {
      // NOTE: Let base class serialize all of its fields first.
      base.GetObjectData( info, context );

      info.AddValue( "DocumentType", mType );
      info.AddValue( "ExportFile", mOutFile );
      info.AddValue( "TemplateFile", mTemplateFile );
      info.AddValue( "LaunchApp", mShowFile );
      info.AddValue( "OutputMode", mOutputMode );
    }


    /// <summary>
    /// Loads the stored defaults, then keeps the stored template only if that file exists;
    /// otherwise it builds a path from the first default template folder, a language subfolder and
    /// fileName. For a culture whose English name is "English (United Kingdom)", the subfolder is
    /// "English"; for LCID 1031 it stays empty, so fileName is placed directly in the default
    /// folder.
    /// </summary>
    public void InitializeTemplateFile( string fileName )
    {
      string strLanguage = String.Empty;
      CultureInfo cult = System.Windows.Forms.Application.CurrentCulture;
      if (cult.LCID != 1031)
      {
        strLanguage = cult.EnglishName.Remove( cult.EnglishName.IndexOf( "(" ) - 1 );
      }
      strLanguage = Path.Combine( IOManager.IORegistry[CyFileType.Template].DefaultPaths[0].Path, strLanguage );

      // This overwrites all five fields, including any values set before the call.
      ReadDefaults( new CyDialogDefaultsEventArgs( this, false ) );
      if (!File.Exists( mTemplateFile ) )
      {
        mTemplateFile = Path.Combine( strLanguage, fileName );
      }
    }
#endregion

    #region Private Methods

    private void CopyValues(ReportData dest )
    {
      dest.mType = mType;
      dest.mOutFile = mOutFile;
      dest.mTemplateFile = mTemplateFile;
      dest.mShowFile = mShowFile;
      dest.mOutputMode = mOutputMode;
      // Parent is shared by reference, so a copy still reaches the same owner, such as the
      // ReportWriter that assigned itself in its constructor.
      dest.Parent = Parent;
    }

    #endregion
  }
}
