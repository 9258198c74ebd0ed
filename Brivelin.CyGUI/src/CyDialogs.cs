/*
 * Builds the save and open file dialogs and a progress dialog. Each file dialog sets its title and
 * its filter combo entries from the given file type, writer or loader, list, or description. It
 * then picks a start folder from the registry's last used path, or a fallback if that folder is
 * gone. Callers read the chosen writer or loader and its options afterwards. The progress dialog
 * measures its designer layout once. It resizes for one or two bars and an optional abort button,
 * and pumps messages on each update so it stays responsive.
 */
using System;
using System.Windows.Forms;

using SD = System.Drawing;
using SDD = System.Drawing.Design;
using System.ComponentModel;
using System.Data;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Threading;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyGUI.Base;
using CU = Brivelin.PrilaZo;

namespace Brivelin.CyGUI
{
  /// <summary>
  /// Displays a dialog box that prompts the user to save a file.
  /// </summary>
  /// <remarks>
  /// By default a SaveFile dialog is displayed, which gives the user the
  /// ability to select a specific save location and file name. Currently
  /// this dialog doesn't support files being saved animatedly using a
  /// <see cref="CyProgressDialog"/>
  /// </remarks>
  public class CySaveFileDialog : CyFileDialog, ICyDialogOptionsProvider
  {
    #region Construction
    /// <summary>
    /// Unknown type with no writer, list or description: the filter combo is filled from the
    /// registry entry's writable file types.
    /// </summary>
    public CySaveFileDialog() : this(CyFileType.Unknown, -1, null, null, null)
    {
    }

    /// <summary>
    /// Passes every writer registered for the type as the list, so the combo gets one entry per
    /// writer per supported file type.
    /// </summary>
    public CySaveFileDialog(CyFileType fileType)
      : this(fileType, -1, null, IOManager.IORegistry[fileType].Writers, null)
    {
    }

    public CySaveFileDialog(CyFileType fileType, IWriter writer)
      : this(fileType, -1, writer, null, null)
    {
    }

    public CySaveFileDialog(CyFileType fileType, WriterList writerList)
      : this(fileType, -1, null, writerList, null)
    {
    }

    /// <summary>
    /// Custom type with an id: the id selects the registry entry used for the title and the start
    /// folder.
    /// </summary>
    public CySaveFileDialog(int fileTypeID, WriterList writerList)
      : this(CyFileType.Custom, fileTypeID, null, writerList, null)
    {
    }

    /// <summary>
    /// With both a writer and a description, the combo holds exactly that one pairing.
    /// </summary>
    public CySaveFileDialog(CyFileType fileType, IWriter writer,
      IFileTypeDescription fileDesc)
      : this(fileType, -1, writer, null, fileDesc)
    {
    }

    /// <summary>
    /// Creates a new save dialog.
    /// </summary>
    /// <param name="fileType">The given file type.</param>
    /// <param name="writerList">A list from which the best writing
    /// method has to be found.</param>
    /// <param name="fileTypeID">A custom file type id. Only of interest if
    /// the file type is CustomFormat.</param>
    private CySaveFileDialog(CyFileType fileType, int fileTypeID,
      IWriter writer, WriterList writerList, IFileTypeDescription fileDesc)
      : base(fileType, fileTypeID, DialogCreateFlags.HelpButton |
        DialogCreateFlags.SizableArrow | DialogCreateFlags.OptionsButton)
    {
      InitializeComponent();

      this.Icon = VersionResources.AppIcon;

      // The list view stays out of auto update until initialFolder is set at the end of the
      // constructor, where it is switched back on.
      this.fileListView.AutoUpdate = false;

      string localizedName = ResourceHelper.GetString("strSaveTitle");
      // The registry is indexed by id only for Custom types with an id of zero or more; Custom
      // with -1 falls back to the enum entry. The localized type name fills the title format
      // string.
      if (fileType == CyFileType.Custom && fileTypeID >= 0)
      {
        this.Text = string.Format(localizedName,
          IOManager.IORegistry[fileTypeID].LocalizedFileTypeName);
      }
      else
      {
        this.Text = string.Format(localizedName,
          IOManager.IORegistry[fileType].LocalizedFileTypeName);
      }

      // Same test as for the title, so the title, the writable-type fallback and the start folder
      // all come from one registry entry.
      IORegister register;
      if (fileType == CyFileType.Custom && fileTypeID >= 0)
      {
        register = IOManager.IORegistry[fileTypeID];
      }
      else
        register = IOManager.IORegistry[fileType];

      this.cboFilter.Items.Clear();
      // Order of precedence: writer plus description gives one item; else a non-empty list; else
      // the lone writer's types; else the registry's writable types. Example: no writer and a list
      // of two writers with three types each gives six items, in list order.
      if (fileDesc != null && writer != null)
      {
        this.cboFilter.Items.Add(new FileFilterComboItem(fileDesc,
          writer));
      }
      else if (writerList != null && writerList.Count > 0)
      {
        foreach (IWriter wter in writerList)
        {
          foreach (IFileTypeDescription desc in
            wter.SupportedFileTypes)
          {
            this.cboFilter.Items.Add(
              new FileFilterComboItem(desc, wter));
          }
        }
      }
      else if (writer != null)
      {
        foreach (IFileTypeDescription desc in writer.SupportedFileTypes)
        {
          this.cboFilter.Items.Add(
            new FileFilterComboItem(desc, writer));
        }
      }
      else
      {
        // This branch is reached only when writer is null, so each item pairs a description with
        // no writer.
        foreach(IFileTypeDescription desc in register.WritableFileTypes)
        {
          this.cboFilter.Items.Add(
            new FileFilterComboItem(desc, writer));
        }
      }

      // The no-argument item keeps the combo from being empty, because setting SelectedIndex to 0
      // on an empty ComboBox throws.
      if (this.cboFilter.Items.Count == 0)
      {
        this.cboFilter.Items.Add(new FileFilterComboItem());
      }
      this.cboFilter.SelectedIndex = 0;

      // A last used path is used only if it is set and the folder still exists; otherwise the
      // register's user path.
      string defPath = register.DefaultPaths.LastUsedPath;
      if (string.IsNullOrEmpty(defPath) ||
        !System.IO.Directory.Exists(defPath))
      {
        defPath =  register.DefaultPaths.GetUserPath();
      }
      initialFolder = new FileSystemFolder(defPath);
      fileListView.AutoUpdate = true;
      // Saving targets a single file, so multi-select is off.
      fileListView.MultiSelect = false;
    }
    #endregion

    #region Disposal
    protected override void Dispose( bool disposing )
    {
      if( disposing ) 
        if(components != null) components.Dispose();
      base.Dispose( disposing );
    }

    #endregion

    #region Component Designer generated code
    /// <summary>
    /// InitializeComponent never assigns this container, so it stays null and Dispose checks for
    /// that.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CySaveFileDialog));
      this.SuspendLayout();
      //
      // CySaveFileDialog
      //
      resources.ApplyResources(this, "$this");
      this.Name = "CySaveFileDialog";
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>The IWriter which has been chosen by the user in the
    /// SaveFile dialog.</summary>
    public IWriter ChosenWriter
    { get { return this.mWriter; } }

    /// <summary>
    /// Provides the options of the selected writer to the calling party.
    /// </summary>
    public PropertyContainer Options
    {
      // Null until a writer has been chosen.
      get
      {
        if (mWriter != null)
          return mWriter.WriterOptions;
        else
          return null;
      }
    }

    #region ICyDialogOptionsProvider Members

    /// <summary>
    /// Updates the options grid. Should be called after the options have been
    /// changed programatically.
    /// </summary>
    public void UpdateGrid()
    {
      // Does nothing before the options window exists; otherwise rebinds the grid to the current
      // options and refreshes it to show programmatic changes.
      if (optionsWindow != null)
      {
        optionsWindow.PropertyGrid.SelectedObject = Options;
        optionsWindow.PropertyGrid.Refresh();
      }
    }

    #endregion
  }

  /// <summary>
  /// Displays a dialog box that prompts the user to open a file.
  /// </summary>
  public class CyOpenFileDialog : CyFileDialog, ICyDialogOptionsProvider
  {
    #region Construction
    public CyOpenFileDialog() : this(CyFileType.Unknown, -1, null, null, null)
    {
    }

    /// <summary>
    /// Any file type; the combo items carry the given descriptions with a null loader.
    /// </summary>
    public CyOpenFileDialog(FileTypeDescriptionList fileTypeDescriptionList)
      : this(CyFileType.Any, -1, null,
      null,
      fileTypeDescriptionList)
    {
    }

    /// <summary>
    /// Passes every loader registered for the type as the list.
    /// </summary>
    public CyOpenFileDialog(CyFileType fileType)
      : this(fileType, -1, null, IOManager.IORegistry[fileType].Loaders, null)
    {
    }

    public CyOpenFileDialog(CyFileType fileType, ILoader loader)
      : this(fileType, -1, loader, null, null)
    {
    }

    public CyOpenFileDialog(CyFileType fileType, LoaderList loaderList)
      : this(fileType, -1, null, loaderList, null)
    {
    }

    public CyOpenFileDialog(int fileTypeID, LoaderList loaderList)
      : this(CyFileType.Custom, fileTypeID, null, loaderList, null)
    {
    }

    /// <summary>
    /// Creates a new open dialog.
    /// </summary>
    /// <param name="fileType">The given file type.</param>
    /// <param name="fileTypeID">A custom file type id. Only of interest if
    /// the file type is CustomFormat.</param>
    /// <param name="loader">A loader, which must be of the same type as
    /// mentioned in the file type.</param>
    /// <param name="loaderList">A list from which the best loading
    /// method has to be found.</param>
    private CyOpenFileDialog(CyFileType fileType, int fileTypeID,
      ILoader loader, LoaderList loaderList,
      FileTypeDescriptionList fileTypeDescriptionList)
      : base(fileType, fileTypeID, DialogCreateFlags.HelpButton |
        DialogCreateFlags.SizableArrow | DialogCreateFlags.OptionsButton)
    {
      InitializeComponent();

      this.Icon = VersionResources.AppIcon;
      this.fileListView.AutoUpdate = false;
      string localizedName = ResourceHelper.GetString("strOpenTitle");
      if (fileType == CyFileType.Custom && fileTypeID >= 0)
      {
        this.Text = string.Format(localizedName,
          IOManager.IORegistry[fileTypeID].LocalizedFileTypeName);
      }
      else
      {
        this.Text = string.Format(localizedName,
          IOManager.IORegistry[fileType].LocalizedFileTypeName);
      }

      this.cboFilter.Items.Clear();
      // The list is used even when empty. A combined item for the whole list comes first, then one
      // item per loader per type. Example: two loaders with two types each give 1 + 4 items, plus
      // the catch-all item added below, for 6 in all.
      if (loaderList != null)
      {
        this.cboFilter.Items.Add(
          new FileFilterComboItem(loaderList));
        foreach (ILoader ldr in loaderList)
        {
          foreach (IFileTypeDescription desc in
            ldr.SupportedFileTypes)
          {
            this.cboFilter.Items.Add(
              new FileFilterComboItem(desc, ldr));
          }
        }
      }
      else if (loader != null)
      {
        foreach (IFileTypeDescription desc in loader.SupportedFileTypes)
        {
          this.cboFilter.Items.Add(
            new FileFilterComboItem(desc, loader));
        }
      }
      else if (fileTypeDescriptionList != null)
      {
        // loader is always null in this branch, so the items carry no loader.
        foreach (IFileTypeDescription desc in fileTypeDescriptionList)
        {
          this.cboFilter.Items.Add(
            new FileFilterComboItem(desc, loader));
        }
      }

      // The no-argument item is always appended last, so the combo is never empty. Index 0 is the
      // combined entry when a list was given.
      this.cboFilter.Items.Add(new FileFilterComboItem());
      this.cboFilter.SelectedIndex = 0;

      // register is set only for Custom types with an id; otherwise each lookup goes through the
      // enum-indexed registry entry.
      IORegister register = null;
      if (fileType == CyFileType.Custom && fileTypeID >= 0)
      {
        register = IOManager.IORegistry[fileTypeID];
      }
      string defPath;
      if (register != null)
        defPath = register.DefaultPaths.LastUsedPath;
      else
        defPath = IOManager.IORegistry[fileType].DefaultPaths.LastUsedPath;
      if (string.IsNullOrEmpty(defPath) ||
        !System.IO.Directory.Exists(defPath))
      {
        // The open dialog falls back to GetDefaultPath, while the save dialog uses GetUserPath.
        if (register != null)
          defPath = register.DefaultPaths.GetDefaultPath();
        else
          defPath = IOManager.IORegistry[fileType].DefaultPaths.GetDefaultPath();
      }
      initialFolder = new FileSystemFolder(defPath);
      fileListView.AutoUpdate = true;
      // Several files may be picked for opening.
      fileListView.MultiSelect = true;
    }
    #endregion

    #region Disposal
    protected override void Dispose( bool disposing )
    {
      if( disposing ) 
        if(components != null) components.Dispose();
      base.Dispose( disposing );
    }

    #endregion

    #region Component Designer generated code
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyOpenFileDialog));
      this.SuspendLayout();
      resources.ApplyResources(this, "$this");
      this.Name = "CyOpenFileDialog";
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>The chosen loader.</summary>
    public ILoader ChosenLoader
    { get { return this.mLoader; } }

    /// <summary>
    /// Provides the options of the selected loader to the calling party.
    /// </summary>
    public PropertyContainer Options
    {
      get
      {
        // Options exist only when the chosen loader implements ILoaderOptionsProvider; null when
        // it doesn't or when no loader is chosen.
        if (mLoader is ILoaderOptionsProvider)
          return (mLoader as ILoaderOptionsProvider).LoaderOptions;
        else
          return null;
      }
    }

    #region ICyDialogOptionsProvider Members

    /// <summary>
    /// Updates the options grid. Should be called after the options have been
    /// changed programatically.
    /// </summary>
    public void UpdateGrid()
    {
      if (optionsWindow != null)
      {
        optionsWindow.PropertyGrid.SelectedObject = Options;
        optionsWindow.PropertyGrid.Refresh();
      }
    }

    #endregion
  }

  /// <summary>
  /// A dialog window with a progress bar.
  /// </summary>
  public class CyProgressDialog : System.Windows.Forms.Form
  {
    #region components
    private System.Windows.Forms.Button btnAbort;
    private System.Windows.Forms.ProgressBar pbSubProgress;
    private System.Windows.Forms.ProgressBar pbOverallProgress;
    private System.Windows.Forms.Label lblOverallProgress;
    private System.Windows.Forms.Label lblSubProgress;
    private Brivelin.CyGUI.Controls.PathLabel pathSubProgress;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    #endregion

    #region fields

    /// <summary>
    /// Set through Data and read only by UpdateAsyncProgress, which does nothing while it is null.
    /// </summary>
    private SharedProgressData sharedData = null;
    /// <summary>
    /// Assigned only by the ThreadSink constructor; both the abort click and closing call Abort(0)
    /// on it.
    /// </summary>
    private readonly ThreadSink threadSink = null;

    /// <summary>
    /// True only when built with a ThreadSink; it decides the abort button's visibility and the
    /// dialog height in CalcSizes.
    /// </summary>
    readonly bool canBeAborted = false;
    bool showBothBars = true;

    bool showSubPathLabel = false;

    /// <summary>
    /// Measured by Init from the designer layout. They are the full height, the gap between the two
    /// bars' bottoms, and the gap from the sub bar's bottom to the button's bottom.
    /// </summary>
    int bigHeight = 0;
    int bottomTopDist = 0;
    int barBottomCancelBottomDist = 0;
    #endregion

    #region events
    /// <summary>
    /// Occures after the user clicks on the abort button.
    /// </summary>
    [Description("Occures after the user clicks on the abort button.")]
    public event EventHandler CancelClicked;
    #endregion

    /// <summary>
    /// Dummy constructor for form designer/compilation.
    /// </summary>
    public CyProgressDialog()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Init must run before CalcSizes, because CalcSizes subtracts Init's measurements from
      // bigHeight; reversed, it would size from zeros.
      Init();
      CalcSizes();
    }


    /// <summary>
    /// Creates a new progress dialog, which can be closed before its work
    /// is done.
    /// </summary>
    /// <param name="threadSink"></param>
    public CyProgressDialog(ThreadSink threadSink)
    {
      InitializeComponent();
      Init();

      this.threadSink = threadSink;

      // Set after Init and before CalcSizes so the button is shown and its height is kept.
      canBeAborted = true;
      CalcSizes();
    }

    #region Disposal
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null) components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyProgressDialog));
      this.btnAbort = new System.Windows.Forms.Button();
      this.lblOverallProgress = new System.Windows.Forms.Label();
      this.pbOverallProgress = new System.Windows.Forms.ProgressBar();
      this.pbSubProgress = new System.Windows.Forms.ProgressBar();
      this.lblSubProgress = new System.Windows.Forms.Label();
      this.pathSubProgress = new Brivelin.CyGUI.Controls.PathLabel();
      this.SuspendLayout();
      // 
      // btnAbort
      // 
      resources.ApplyResources(this.btnAbort, "btnAbort");
      this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnAbort.Name = "btnAbort";
      this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
      // 
      // lblOverallProgress
      // 
      resources.ApplyResources(this.lblOverallProgress, "lblOverallProgress");
      this.lblOverallProgress.Name = "lblOverallProgress";
      // 
      // pbOverallProgress
      // 
      resources.ApplyResources(this.pbOverallProgress, "pbOverallProgress");
      this.pbOverallProgress.Name = "pbOverallProgress";
      // 
      // pbSubProgress
      // 
      resources.ApplyResources(this.pbSubProgress, "pbSubProgress");
      this.pbSubProgress.Name = "pbSubProgress";
      // 
      // lblSubProgress
      // 
      resources.ApplyResources(this.lblSubProgress, "lblSubProgress");
      this.lblSubProgress.Name = "lblSubProgress";
      // 
      // pathSubProgress
      // 
      resources.ApplyResources(this.pathSubProgress, "pathSubProgress");
      this.pathSubProgress.Name = "pathSubProgress";
      // 
      // CyProgressDialog
      // 
      resources.ApplyResources(this, "$this");
      this.ControlBox = false;
      this.Controls.Add(this.pathSubProgress);
      this.Controls.Add(this.lblSubProgress);
      this.Controls.Add(this.btnAbort);
      this.Controls.Add(this.lblOverallProgress);
      this.Controls.Add(this.pbOverallProgress);
      this.Controls.Add(this.pbSubProgress);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CyProgressDialog";
      this.ShowInTaskbar = false;
      this.Closing += new System.ComponentModel.CancelEventHandler(this.CyProgressDialog_Closing);
      this.ResumeLayout(false);

    }
    #endregion

    #region event handling
    /// <summary>
    /// Aborts the sink, raises CancelClicked, then closes. Close raises Closing, whose handler
    /// calls Abort(0) again while the sink is set.
    /// </summary>
    private void btnAbort_Click(object sender, EventArgs e)
    {
      if (canBeAborted && threadSink != null)
      {
        threadSink.Abort(0);
      }
      if (CancelClicked != null)
        CancelClicked(sender, e);
      this.Close();
    }

    /// <summary>
    /// Any close, not only the abort button, aborts a set thread sink.
    /// </summary>
    private void CyProgressDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (threadSink != null)
        threadSink.Abort(0);
    }
    #endregion

    #region Methodes

    /// <summary>
    /// Proschrittet den Fortschrittsbalken des Hauptfortschritts um eins.
    /// </summary>
    public int UpdateOverallProgress(bool resetSub)
    {
      // DoEvents lets the dialog repaint and handle clicks while the caller works on the UI
      // thread. If the overall bar isn't visible, the step goes to the sub bar too.
      Application.DoEvents();
      if (!pbOverallProgress.Visible)
        UpdateProgress();
      if (resetSub)
      {
        pbSubProgress.Value = 0;
      }
      // Steps stop at Maximum. Example: Maximum 10 and Value 10 returns 10 unchanged.
      if (pbOverallProgress.Value < pbOverallProgress.Maximum)
        return ++pbOverallProgress.Value;
      return pbOverallProgress.Value;
    }

    /// <summary>
    /// Updates the progress bars based on the information found in
    /// the shared data class.
    /// </summary>
    public void UpdateAsyncProgress()
    {
      // Values are copied without clamping; a ProgressBar throws if Value falls outside Minimum to
      // Maximum, so the shared data must stay within the bars' ranges.
      if (sharedData != null)
      {
        pbSubProgress.Value = sharedData.CurrentProgress;
        pbOverallProgress.Value = sharedData.OverallProgress;
      }
    }

    /// <summary>
    /// Proschrittet den Fortschrittsbalken des Teilfortschritts um eins.
    /// </summary>
    public int UpdateProgress()
    {
      Application.DoEvents();
      // Returns the new sub value, or SubMaximum once the bar is full.
      if (pbSubProgress.Value < SubMaximum)
        return ++pbSubProgress.Value;
      return SubMaximum;
    }

    public void Show(System.Windows.Forms.IWin32Window owner)
    {
      // Owner is set only when owner is a Form; any other window leaves it null before the
      // modeless Show.
      this.Owner = owner as System.Windows.Forms.Form;
      this.Show();
    }

    public void SetCancelButtonVisible()
    {
      // Growing only while the button is hidden keeps repeated calls from enlarging the dialog
      // again.
      if (!btnAbort.Visible)
      {
        this.Height += barBottomCancelBottomDist;
        btnAbort.Visible = true;
      }
    }
    #endregion

    #region properties
    public int SubMaximum
    {
      get { return pbSubProgress.Maximum; }
      set { pbSubProgress.Maximum = value; }
    }

    public int OverallMaximum
    {
      get { return pbOverallProgress.Maximum; }
      set { pbOverallProgress.Maximum = value; }
    }

    public int SubValue
    {
      get { return pbSubProgress.Value; }
      // Values above Maximum are ignored silently, values below Minimum still reach the bar, and
      // DoEvents runs either way.
      set { if (value <= pbSubProgress.Maximum) pbSubProgress.Value = value;
        Application.DoEvents();
      }
    }

    public int OverallValue
    {
      get { return pbOverallProgress.Value; }
      set { if (value <= pbOverallProgress.Maximum) pbOverallProgress.Value = value;
        Application.DoEvents();
      }
    }

    public string OverallText
    {
      get { return this.lblOverallProgress.Text; }
      set { this.lblOverallProgress.Text = value; Application.DoEvents(); }
    }

    public string SubText
    {
      get { return this.lblSubProgress.Text; }
      // The text goes to whichever label ShowSubPathLabel selected, but the getter always reads
      // lblSubProgress, so with the path label shown it returns that label's old text.
      set {
        if (showSubPathLabel)
        {
          this.pathSubProgress.Text = value;
        }
        else
        {
          this.lblSubProgress.Text = value;
        }
        Application.DoEvents();
      }
    }

    public bool ShowBothBars
    {
      // Write-only; the height is recomputed at once.
      set { showBothBars = value; CalcSizes(); }
    }

    public bool ShowSubPathLabel
    {
      set
      {
        showSubPathLabel = value;
        // Exactly one of the two sub labels is visible at a time.
        lblSubProgress.Visible = !showSubPathLabel;
        pathSubProgress.Visible = showSubPathLabel;
      }
    }

    public SharedProgressData Data
    {
      set { this.sharedData = value; }
    }
    #endregion


    /// <summary>
    /// Four heights result. With bigHeight 150, bottomTopDist 30 and barBottomCancelBottomDist 40:
    /// both bars with abort give 150, without abort 110; one bar with abort gives 120, without 80.
    /// </summary>
    private void CalcSizes()
    {
      lblSubProgress.Visible = showBothBars;
      pbSubProgress.Visible = showBothBars;
      btnAbort.Visible = canBeAborted;
      if (showBothBars)
      {
        if (canBeAborted)
          this.Height = bigHeight;
        else
          this.Height = bigHeight - barBottomCancelBottomDist;
      }
      else
      {
        if (canBeAborted)
          this.Height = bigHeight - bottomTopDist;
        else
          this.Height = bigHeight - bottomTopDist - barBottomCancelBottomDist;
      }
    }

    private void Init()
    {
      // Reads the designer-set sizes, so it must follow InitializeComponent and run before any
      // resizing.
      bigHeight = this.Height;
      bottomTopDist = pbSubProgress.Bottom - pbOverallProgress.Bottom;
      barBottomCancelBottomDist = btnAbort.Bottom - pbSubProgress.Bottom;
    }
  }
}
