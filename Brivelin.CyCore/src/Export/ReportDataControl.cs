/*
 * Lets the user edit a ReportData in place: the template path label opens a file dialog, the
 * checkbox sets LaunchApp, and the designer button runs the owning writer in designer mode with
 * these settings. Every handler does nothing until ReportSettings has been assigned.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore.Export
{
  public partial class ReportDataControl : UserControl
  {
    #region Fields

    /// <summary>
    /// Shared with the hosting page, so every edit made here lands directly in the page's data
    /// object.
    /// </summary>
    ReportData reportProps;

    #endregion

    #region Constructors

    public ReportDataControl()
    {
      InitializeComponent();
    }

    #endregion

    #region Event Handlers

    void edtTemplateFile_Click( object sender, EventArgs e )
    {
      if (reportProps == null)
      {
        return;
      }

      CyOpenFileDialog dlg = new CyOpenFileDialog( CyFileType.Template,
        IOManager.IORegistry[ CyFileType.Template].Loaders );

      string defPath;
      // An existing template opens the dialog in its own folder with the file preselected;
      // otherwise the first default template folder is used.
      if (System.IO.File.Exists( reportProps.TemplateFile ))
      {
        dlg.InitialFolder = new FileSystemFolder( System.IO.Path.GetDirectoryName( reportProps.TemplateFile ) );
        dlg.InitialFile = reportProps.TemplateFile;
      }
      else
      {
        defPath = IOManager.IORegistry[CyFileType.Template].DefaultPaths[0].Path;
        dlg.InitialFolder = new FileSystemFolder( defPath );
      }

      DialogResult res = dlg.ShowDialog( this );
      // Only a confirmed choice updates both the data object and the displayed path.
      if (res == DialogResult.OK)
      {
        reportProps.TemplateFile = dlg.ChosenFile;
        edtTemplateFile.Text = dlg.ChosenFile;
      }
    }


    void chkShowExportFile_CheckedChanged( object sender, EventArgs e )
    {
      if (reportProps == null)
      {
        return;
      }

      reportProps.LaunchApp = chkShowExportFile.Checked;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The value must not be null, because its fields are read at once to fill the checkbox and
    /// path label; there is no getter.
    /// </summary>
    public ReportData ReportSettings
    {
      set
      {
        reportProps =  value;
        chkShowExportFile.Checked = reportProps.LaunchApp;
        edtTemplateFile.Text = reportProps.TemplateFile;
      }
    }

    #endregion

    /// <summary>
    /// Places the added control at the checkbox's left edge and 4 pixels below the lowest bottom
    /// edge of the other controls in the group; for example, bottoms at 60 and 85 give a Top of 89.
    /// </summary>
    public void AddControl( Control control )
    {
      grpFiles.Controls.Add( control );
      control.Left = chkShowExportFile.Left;
      int top = 0;
      foreach (Control ctl in grpFiles.Controls)
      {
        if (ctl != control && top < ctl.Top + ctl.Height)
          top = ctl.Top + ctl.Height;
      }
      control.Top = top + 4;
    }

    void btnStartDesigner_Click( object sender, EventArgs e )
    {
      if (reportProps == null)
      {
        return;
      }

      // Start Designer.
      ReportWriter writer = reportProps.Parent as ReportWriter;
      // Props is swapped for the edited settings for the designer run, then set back to a clone
      // taken beforehand, so the writer's own settings return unchanged.
      if (writer != null)
      {
        // Remember for later.
        object backup = writer.Props.Clone();

        // Set report configuration to use while designing.
        writer.Props = reportProps;
        writer.Write( ExportMode.Designer );

        // Restore real report configuration.
        writer.Props = backup as ReportData;
      }
    }
  }
}
