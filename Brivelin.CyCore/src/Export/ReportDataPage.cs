/*
 * Dialog page that hosts one ReportDataControl and hands it the page's ReportData when the dialog
 * initializes. The page is built either at once or, with preInitialize, only from stored size and
 * text until PostInitialize creates the control.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI;

namespace Brivelin.CyCore.Export
{
  public class ReportDataPage
    : CyUserDialogPage
  {
    #region Fields

    ReportDataControl ctrl;

    #endregion

    #region Constructors

    public ReportDataPage() : this( false )
    {
    }


    /// <summary>
    /// With preInitialize the control is not created; size and text come from the page's resources,
    /// and PostInitialize must be called later to build it.
    /// </summary>
    public ReportDataPage( bool preInitialize )
    {
      if (preInitialize)
      {
        base.preInitialized = true;
        ResourceManager manager = new ResourceManager( typeof( ReportDataPage ) );
        this.preInitSize = ( ( Size )( manager.GetObject( "$this.Size" ) ) );
        this.preInitText = (string)manager.GetObject( "$this.Text" );
      }
      else
      {
        this.InitializeComponent();
      }
    }

    #endregion

    #region Properties
    #endregion

    #region Methods

    #region Initialization Methods

    /// <summary>
    /// Completes a pre-initialized page by creating the hosted control after the base step.
    /// </summary>
    public override void PostInitialize()
    {
      base.PostInitialize();
      this.InitializeComponent();
    }


    protected override void OnInitDialogPage( object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e )
    {
      base.OnInitDialogPage( sender, e );

      ReportData report = this.Data as ReportData;
      if (report != null)
      {
        // The control edits this same object in its handlers, so changes reach Data without a
        // separate copy step.
        ctrl.ReportSettings = this.Data as ReportData;
      }
    }

    #endregion

    protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
    {
      // Guards against re-entry while an update is already running.
      if (updatingDialogData)
        return UpdateDialogDataResult.NoChange;

      updatingDialogData = true;

      // Get data.
      ReportData reportParams = Data as ReportData;
      if (reportParams == null)
      {
        updatingDialogData = false;
        return UpdateDialogDataResult.Error;
      }

      // No values are moved here, because the control writes into the ReportData as the user
      // edits. The method only reports which side changed, or returns Error when Data is not a
      // ReportData.
      UpdateDialogDataResult result;
      // Copy control data to dialog data.
      if (updateDialogData)
      {
        result = UpdateDialogDataResult.ValuesChanged;
      }
      // Update control data.
      else
      {
        result = UpdateDialogDataResult.ControlsChanged;
      }

      updatingDialogData = false;
      return result;
    }


    void btnTemplateFile_Click( object sender, EventArgs e )
    {
      CyOpenFileDialog dlg = new CyOpenFileDialog( CyFileType.Template,
        IOManager.IORegistry[CyFileType.Template].Loaders );

      string defPath = IOManager.IORegistry[CyFileType.Template].DefaultPaths[0].Path;
      dlg.InitialFolder = new FileSystemFolder( defPath );

      dlg.InitialFile = ( ( ReportData )Data ).TemplateFile;

      DialogResult res = dlg.ShowDialog( this );
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // The component container is released only on a disposing call; base disposal always runs.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose( disposing );
    }


    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDataPage));
      this.ctrl = new ReportDataControl();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // reportDataControl
      // 
      resources.ApplyResources(this.ctrl, "reportDataControl");
      this.ctrl.MinimumSize = new System.Drawing.Size(272, 121);
      this.ctrl.Name = "reportDataControl";
      this.Controls.Add(this.ctrl);
      this.Name = "ReportDataPage";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }

    #region Designer generated code

    private System.ComponentModel.IContainer components;

    #endregion
  }
}
