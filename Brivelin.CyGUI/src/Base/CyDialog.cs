/*
 * Binds a dialog to a CyDialogData working object and keeps the controls and that object in step.
 * The ShowDialog overloads take either a clone of a caller's data or one element of a host
 * object's data list. They push it into the controls, subscribe to its update events and run the
 * modal loop. Afterwards they write results back on OK and dispose the working data. Control edits
 * flow from DialogChanging, which flags an edit, through DialogMayChanged, which commits only a
 * flagged edit, to DialogChanged, which validates via UpdateDialogData(true).
 * CyDialogChangeEventArgs carries the reason and either a data object or wrapped event args.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Base
{
  /// <summary>
  /// Base dialog class.
  /// </summary>
  public class CyDialog : CyBaseDialog
  {
    #region Data members

    private readonly System.ComponentModel.IContainer components;
    /// <summary>
    /// While this is true, OnDialogChanging, OnDialogChanged and OnDialogMayChanged return at once
    /// without touching dialogData. Control changes made in that window are therefore not recorded
    /// as edits.
    /// </summary>
    protected bool updatingDialogData;
    /// <summary>
    /// Working data for the open dialog. The ShowDialog overloads set it and dispose it and reset
    /// it to null before returning. While it is null, the change handlers and the provider buttons
    /// do nothing.
    /// </summary>
    private CyDialogData dialogData;

    #endregion

    #region Constructors and Destructors

    public CyDialog()
      : this(DialogCreateFlags.None)
    {
    }


    public CyDialog(DialogCreateFlags createFlags)
      : base(createFlags)
    {
      InitializeComponent();

      // The dialog listens to its own events so derived classes can override the virtual handlers.
      // Dispose removes exactly these subscriptions.
      this.InitDialog += this.OnInitDialog;
      this.FinishingDialog += this.OnFinishingDialog;
      this.FinishedDialog += this.OnFinishedDialog;
      this.DialogChanging += this.OnDialogChanging;
      this.DialogChanged += this.OnDialogChanged;
      this.DialogMayChanged += this.OnDialogMayChanged;

      // Each embedded button may be null, so each is checked before wiring; Dispose repeats the
      // same checks when unhooking.
      if (btnApply != null)
        btnApply.Click += btnApply_Click;
      if (btnDefault != null)
        btnDefault.Click += btnDefault_Click;
      if (btnOptions != null)
        btnOptions.Click += btnOptions_Click;
      if (btnPreview3D != null)
        btnPreview3D.Click += btnPreview3D_Click;
      if (btnPresetNew != null)
        btnPresetNew.Click += btnPresetNew_Click;
      if (btnPresetOpen != null)
        btnPresetOpen.Click += btnPresetOpen_Click;
      if (btnPresetSave != null)
        btnPresetSave.Click += btnPresetSave_Click;
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
        // Mirrors the constructor's subscriptions so the delegates to this instance are released.
        this.InitDialog -= this.OnInitDialog;
        this.FinishingDialog -= this.OnFinishingDialog;
        this.FinishedDialog -= this.OnFinishedDialog;
        this.DialogChanging -= this.OnDialogChanging;
        this.DialogChanged -= this.OnDialogChanged;
        this.DialogMayChanged -= this.OnDialogMayChanged;

        if (btnApply != null)
          btnApply.Click -= btnApply_Click;
        if (btnDefault != null)
          btnDefault.Click -= btnDefault_Click;
        if (btnOptions != null)
          btnOptions.Click -= btnOptions_Click;
        if (btnPreview3D != null)
          btnPreview3D.Click -= btnPreview3D_Click;
        if (btnPresetNew != null)
          btnPresetNew.Click -= btnPresetNew_Click;
        if (btnPresetOpen != null)
          btnPresetOpen.Click -= btnPresetOpen_Click;
        if (btnPresetSave != null)
          btnPresetSave.Click -= btnPresetSave_Click;
      }
      // Runs whether or not disposing is true, so the base class always releases its own
      // resources.
      base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CyDialog));
      this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
      this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "CyDialog";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = ((string)(resources.GetObject("$this.Text")));
    }
    #endregion

    #region Properties

    public CyDialogData Data
    {
      get
      {
        return dialogData;
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Should be fired when a dialog's control-value is changing.
    /// </summary>
    [Category("CyDialog")]
    [Description("Should be fired when a dialog's control-value is changing.")]
    public event EventHandler DialogChanging;

    /// <summary>
    /// Should be fired when a dialog's control-value has changed.
    /// </summary>
    [Category("CyDialog")]
    [Description("Should be fired when a dialog's control-value has changed.")]
    public event EventHandler DialogChanged;

    /// <summary>
    /// Should be fired when a dialog's control-value may have changed.
    /// </summary>
    [Category("CyDialog")]
    [Description("Should be fired when a dialog's control-value may have changed.")]
    public event EventHandler DialogMayChanged;

    #endregion

    #region Event handling

    protected virtual void OnInitDialog(object sender, CyInitDialogEventArgs e)
    {
      // False means data flows from dialogData into the controls.
      this.UpdateDialogData(false);
    }


    /// <summary>
    /// Vetoes closing with OK when the data fails validation; any other result closes without
    /// checks.
    /// </summary>
    protected virtual void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
    {
      if (e.Result != DialogResult.OK)
        return;
      // A pending edit is committed first, so the last value typed before pressing OK is validated
      // too. The EventArgs cast selects the constructor that stores e as InnerEventArgs rather
      // than as Data.
      this.OnDialogMayChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.FinishingDialog, (EventArgs)e));
      // Validated is read after the commit above, which sets it to false on DataInvalid. With no
      // dialogData the close is never cancelled.
      if (dialogData != null && !dialogData.Validated)
        e.Cancel = true;
    }


    protected virtual void OnFinishedDialog(object sender, CyFinishDialogEventArgs e)
    {
    }


    protected void OnDialogChanging(object sender, EventArgs e)
    {
      // Only marks that an edit is under way. The commit happens later in OnDialogMayChanged or on
      // a direct DialogChanged.
      if (dialogData == null || updatingDialogData)
        return;
      dialogData.Changing = true;
    }


    protected virtual void OnDialogChanged(object sender, EventArgs e)
    {
      if (dialogData == null || updatingDialogData)
        return;
      // Copies control values into dialogData; with the base UpdateDialogData this yields
      // NoOperation and nothing further happens.
      UpdateDialogDataResult result = this.UpdateDialogData(true);
      switch (result)
      {
        // Only DataValidated and DataInvalid are acted on; any other result leaves the data's
        // flags as they are.
        case UpdateDialogDataResult.DataValidated:
          dialogData.OnDialogChanged(e);
          break;
        case UpdateDialogDataResult.DataInvalid:
          dialogData.Validated = false;
          break;
      }
    }


    protected void OnDialogMayChanged(object sender, EventArgs e)
    {
      if (dialogData == null || updatingDialogData)
        return;
      // Commits only when a change was flagged. For example, one Changing followed by two
      // MayChanged calls produces a single OnDialogChanged, because the flag is cleared after the
      // first.
      if (dialogData.Changing)
      {
        this.OnDialogChanged(sender, e);
        dialogData.Changing = false;
      }
    }    

    /// <summary>
    /// In the modeless path ShowDialog is not used, so loading performs the same setup. That setup
    /// sets the title (a customized title wins over the data's title), raises init and subscribes
    /// to the data's update events.
    /// </summary>
    protected override void CyBaseDialog_Load(object sender, EventArgs e)
    {
      base.CyBaseDialog_Load(sender, e);
      if (!this.Modal)
      {
        if (dialogData != null)
          this.Text = dialogData.DialogTitle;
        if (this.CustomizedDialogTitle != null)
          this.Text = this.CustomizedDialogTitle;
        this.initEventArgs = new CyInitDialogEventArgs(dialogData);
        this.OnInitDialog(this.initEventArgs);
        this.finishEventArgs = new CyFinishDialogEventArgs(dialogData, DialogResult.Cancel);
        if (dialogData != null)
        {
          dialogData.UpdateDialog += new CyUpdateDialogEventHandler(this.OnUpdateDialog);
          dialogData.UpdateDialogUI += new CyUpdateDialogEventHandler(this.OnUpdateDialogUI);
        }
      }
    }

    /// <summary>
    /// Unsubscribes only when the close actually proceeds, because a cancelled close keeps the
    /// dialog open and it still needs the updates.
    /// </summary>
    protected override void CyBaseDialog_Closing(object sender, CancelEventArgs e)
    {
      base.CyBaseDialog_Closing(sender, e);
      if (!this.Modal && !e.Cancel)
      {
        if (dialogData != null)
        {
          dialogData.UpdateDialog -= new CyUpdateDialogEventHandler(this.OnUpdateDialog);
          dialogData.UpdateDialogUI -= new CyUpdateDialogEventHandler(this.OnUpdateDialogUI);
        }
      }
    }

    #region Embedded dialog buttons

    private void btnApply_Click(object sender, EventArgs e)
    {
      try
      {
        // Commits any flagged edit before applying, so the applied data includes the control with
        // focus.
        this.OnDialogMayChanged(
          sender, 
          new CyDialogChangeEventArgs(DialogChangeReason.ApplyData, e));

        this.ApplyDialogData(true);
      }
      catch(Exception ex)
      {
        // Exceptions from committing or applying are logged at debug level and swallowed, so the
        // dialog stays open.
        Brivelin.PrilaZo.Logging.Log(this, "btnApply_Click", ex.Message, Brivelin.PrilaZo.LoggingType.Debug);
      }
    }


    private void btnDefault_Click(object sender, EventArgs e)
    {
      // The Default button acts only when the data supplies defaults.
      ICyDialogDefaultsProvider defaultsProvider = 
        dialogData as ICyDialogDefaultsProvider;
      if (defaultsProvider != null)
      {
        try
        {
          // Persistence is suppressed while defaults are written, so the config changes are saved
          // together once in the finally block.
          CyUtil.GlobalConfig.UserConfig.SuppressPersistence = true;

          CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
          string categoryName = dialogData.GetCategoryName(Brivelin.PrilaZo.Configuration.CyConfigCategoryType.Local);
          args.ConfigCategory = Brivelin.PrilaZo.GlobalConfig.Categories[categoryName, true];
          defaultsProvider.WriteDefaults(args);
          dialogData.OnWrittenDefaults(args);
        }
        finally
        {
          // The finally block restores persistence and saves pending changes even if writing
          // defaults throws.
          CyUtil.GlobalConfig.UserConfig.SuppressPersistence = false;
          if (CyUtil.GlobalConfig.UserConfig.HasUnpersistedChanges)
            CyUtil.GlobalConfig.UserConfig.PersistChanges();
        }
      }
    }


    private void btnOptions_Click(object sender, EventArgs e)
    {
      // Options from the data object take precedence; the dialog itself is used only when the data
      // provides none.
      ICyDialogOptionsProvider optionsProvider = dialogData as ICyDialogOptionsProvider;

      if (optionsProvider == null)
        optionsProvider = this as ICyDialogOptionsProvider; // The dialog itself may provide options

      if (optionsProvider != null)
      {
        // The window is created once and reused until its Closed handler clears the field.
        if (optionsWindow == null)
        {
          optionsWindow = new OptionsToolWindow(this);
          optionsWindow.SlideDirection = CySlideDialog.SlideDirectionType.Right;
          optionsWindow.OptionChanged += new OptionsEventHandler(this.optionsWindow_OptionChanged);
          optionsWindow.Closed += new EventHandler(this.optionsWindow_Closed);
        }
        // The grid is rebound only while the window is not expanded, so an expanded window keeps
        // its current selection.
        if (!optionsWindow.IsExpanded)
        {
          // Hook the PropertyGrid to the options object
          optionsWindow.PropertyGrid.SelectedObject = optionsProvider.Options;
        }
        optionsWindow.Slide();
      }
    }


    private void optionsWindow_Closed(object sender, EventArgs e)
    {
      optionsWindow.OptionChanged -= new OptionsEventHandler(this.optionsWindow_OptionChanged);
      optionsWindow.Closed -= new EventHandler(this.optionsWindow_Closed);
      // Clearing the field makes the next Options click build a new window.
      optionsWindow = null;
    }


    private void btnPreview3D_Click(object sender, EventArgs e)
    {
      ICyDialogPreviewProvider previewProvider = dialogData as ICyDialogPreviewProvider;
      if (previewProvider != null)
      {
        if (previewWindow == null)
        {
          previewWindow = new PreviewToolWindow(this);
          previewWindow.SlideDirection = CySlideDialog.SlideDirectionType.Right;
          previewWindow.Closed += new EventHandler(this.previewWindow_Closed);
        }
        // The provider is bound to the preview control and its preview object is created only
        // while the window is not expanded.
        if (!previewWindow.IsExpanded)
        {
          // Hook the CyDefaultPreviewControl to the window's Preview3D object
          previewProvider.Preview3D = previewWindow.PreviewControl;
          previewProvider.CreatePreviewObject();
          previewWindow.dialogPreviewProvider = previewProvider;
        }
        previewWindow.Slide();
      }
    }


    private void previewWindow_Closed(object sender, EventArgs e)
    {
      previewWindow.Closed -= new EventHandler(this.previewWindow_Closed);
      previewWindow = null;

      // Detaches the closed window's control from the provider so it no longer points at a
      // disposed preview.
      ICyDialogPreviewProvider previewProvider = dialogData as ICyDialogPreviewProvider;
      if (previewProvider != null)
        previewProvider.Preview3D = null;
    }


    private void btnPresetNew_Click(object sender, EventArgs e)
    {
      // Each preset button forwards to the data's preset provider and does nothing if the data is
      // not one.
      ICyDialogPresetProvider presetProvider = dialogData as ICyDialogPresetProvider;
      if (presetProvider != null)
        presetProvider.InitPresetData();
    }


    private void btnPresetOpen_Click(object sender, EventArgs e)
    {
      ICyDialogPresetProvider presetProvider = dialogData as ICyDialogPresetProvider;
      if (presetProvider != null)
        presetProvider.LoadPresetData();
    }


    private void btnPresetSave_Click(object sender, EventArgs e)
    {
      ICyDialogPresetProvider presetProvider = dialogData as ICyDialogPresetProvider;
      if (presetProvider != null)
        presetProvider.SavePresetData();
    }

    #endregion

    #endregion

    #region GUI updating and show-dialog

    internal override void InitializeLayout()
    {
      this.AdjustLayout();
    }


    internal override void AdjustLayout()
    {
      // Clamps the height to at least minimumDialogHeight: with a minimum of 200 and a height of
      // 150, the height becomes 200.
      this.Height = CyMath.Util.Max(this.minimumDialogHeight, this.Height);
    }


    internal override void ActivateFirstControl()
    {
      CyBaseDialog.ActivateInitiallyFocusedControl(this.initiallyFocusedControl);
    }


    internal override void OnDialogUpdate(CyDialogUpdateEventArgs e)
    {
      // Button states are recomputed only while the dialog is visible.
      if (!this.Visible)
        return;

      // State of "Default" button
      if (btnDefault != null)
        btnDefault.Visible = dialogData is ICyDialogDefaultsProvider;

      // State of "Options" button
      if (btnOptions != null)
        btnOptions.Visible = 
        dialogData != null && 
        dialogData is ICyDialogOptionsProvider || this is ICyDialogOptionsProvider;

      // State of "Preview3D" button
      if (btnPreview3D != null && dialogData != null)
        btnPreview3D.Visible = dialogData is ICyDialogPreviewProvider;

      // State of "Preset" buttons
      if (btnPresetNew != null && dialogData != null)
        btnPresetNew.Visible = dialogData is ICyDialogPresetProvider;
      if (btnPresetOpen != null && dialogData != null)
        btnPresetOpen.Visible = dialogData is ICyDialogPresetProvider;
      if (btnPresetSave != null && dialogData != null)
        btnPresetSave.Visible = dialogData is ICyDialogPresetProvider;

      // Relocate the dynamic-buttons
      this.RelocateDynamicButtons();
    }


    /// <summary>
    /// Apply is enabled only while the data reports Changed, which ApplyDialogData clears after a
    /// successful apply. OnUpdateDialogUI also calls this method.
    /// </summary>
    internal override void OnLayoutComplete()
    {
      // State of "Apply" button
      if (btnApply != null)
        btnApply.Enabled = dialogData.Changed;
    }


    public new DialogResult ShowDialog()
    {
      // Passing null data leaves dialogData as it is rather than replacing it.
      return this.ShowDialog(null, (CyDialogData)null);
    }


    public new DialogResult ShowDialog(IWin32Window owner)
    {
      return this.ShowDialog(owner, (CyDialogData)null);
    }


    public DialogResult ShowDialog(CyDialogData dataObject)
    {
      return this.ShowDialog(null, dataObject);
    }


    /// <summary>
    /// The caller's object is cloned, so edits touch only the copy. The original receives the
    /// values only on OK, through CopyValuesFrom.
    /// </summary>
    public DialogResult ShowDialog(IWin32Window owner, CyDialogData dataObject)
    {
      // Duplicate user object
      if (dataObject != null)
        dialogData = (CyDialogData)dataObject.Clone();

      if (dialogData != null)
        this.Text = dialogData.DialogTitle;
      if (this.CustomizedDialogTitle != null)
        this.Text = this.CustomizedDialogTitle;

      // Initialize the dialog
      this.initEventArgs = new CyInitDialogEventArgs(dialogData);
      // Init runs before the update events are subscribed and before the modal loop, so the
      // controls show the data when the dialog opens.
      OnInitDialog(this.initEventArgs);
      this.finishEventArgs = new CyFinishDialogEventArgs(dialogData, DialogResult.Cancel);
      if (dialogData != null)
      {
        dialogData.UpdateDialog += new CyUpdateDialogEventHandler(this.OnUpdateDialog);
        dialogData.UpdateDialogUI += new CyUpdateDialogEventHandler(this.OnUpdateDialogUI);
      }

      // Open standard "System" (i.e. user) modal dialog
      DialogResult result = base.ShowDialog(owner);

      // Update events are removed once the modal loop returns and before writing back, so the copy
      // no longer drives this dialog.
      if (dialogData != null)
      {
        dialogData.UpdateDialog -= new CyUpdateDialogEventHandler(this.OnUpdateDialog);
        dialogData.UpdateDialogUI -= new CyUpdateDialogEventHandler(this.OnUpdateDialogUI);
      }

      // Finish after closing
      if (result == DialogResult.OK && dataObject != null)
      {
        // Writes the edited copy back into the caller's object and then lets it adjust its bound
        // control.
        dataObject.CopyValuesFrom(this.dialogData);
        dataObject.AdjustBoundControlObject();
      }
      OnFinishedDialog();
      // Whatever dialogData holds is disposed here, including data set before a call that passed
      // null.
      if (dialogData != null)
      {
        dialogData.Dispose();
        dialogData = null;
      }

      return result;
    }


    public DialogResult ShowDialog(ICyDialogObject dialogObject)
    {
      return this.ShowDialog(null, dialogObject, 0);
    }


    public DialogResult ShowDialog(IWin32Window owner, ICyDialogObject dialogObject)
    {
      return this.ShowDialog(owner, dialogObject, 0);
    }


    /// <summary>
    /// Takes the element at dataIndex from the host's data list. If the index is not below Count,
    /// for example index 2 in a list of 2, dialogData is left unchanged.
    /// </summary>
    public DialogResult ShowDialog(IWin32Window owner, ICyDialogObject dialogObject, int dataIndex)
    {
      // Duplicate user object
      System.Collections.IList dataObjects = null;
      if (dialogObject != null)
        dataObjects = dialogObject.GetDataFromObject(true);
      if (dataObjects != null && dataObjects.Count > dataIndex)
      {
        dialogData = dataObjects[dataIndex] as CyDialogData;
        // The chosen element records its position in the host's list.
        dialogData.DataIndex = dataIndex;
      }

      if (dialogData != null)
        this.Text = dialogData.DialogTitle;
      if (this.CustomizedDialogTitle != null)
        this.Text = this.CustomizedDialogTitle;

      // Initialize the dialog
      this.initEventArgs = new CyInitDialogEventArgs(dialogData);
      OnInitDialog(this.initEventArgs);
      this.finishEventArgs = new CyFinishDialogEventArgs(dialogData, DialogResult.Cancel);
      if (dialogData != null)
      {
        dialogData.UpdateDialog += new CyUpdateDialogEventHandler(this.OnUpdateDialog);
        dialogData.UpdateDialogUI += new CyUpdateDialogEventHandler(this.OnUpdateDialogUI);
      }

      // Open standard "System" (i.e. user) modal dialog
      DialogResult result = base.ShowDialog(owner);

      if (dialogData != null)
      {
        dialogData.UpdateDialog -= new CyUpdateDialogEventHandler(this.OnUpdateDialog);
        dialogData.UpdateDialogUI -= new CyUpdateDialogEventHandler(this.OnUpdateDialogUI);
      }

      // Finish after closing
      if (dialogObject != null && result == DialogResult.OK)
      {
        // InitializeUpdate's result is handed back to FinalizeUpdate so the host can restore its
        // own update state after the data is applied.
        bool suspendedUpdate = dialogObject.InitializeUpdate();
        dialogObject.ApplyDataToObject(dialogData, null);
        dialogData.AdjustBoundControlObject(dialogObject);
        dialogObject.FinalizeUpdate(suspendedUpdate);
      }
      OnFinishedDialog();

      // Dispose all data objects
      if (dataObjects != null)
      {
        // Every element of the list is disposed, not only the one edited. dialogData is cleared
        // when it is among them, so no disposed object is kept.
        foreach (object dataObject in dataObjects)
        {
          CyDialogData cyDialogData = dataObject as CyDialogData;
          if (cyDialogData != null)
          {
            if (cyDialogData == dialogData)
              dialogData = null;
            cyDialogData.Dispose();
          }
        }
      }

      return result;
    }


    /// <summary>
    /// Requires dialogData to be non-null; it does nothing unless the data's Parent is an
    /// ICyDialogObject.
    /// </summary>
    protected void ApplyDialogData(bool updateHost)
    {
      ICyDialogObject hostObject = dialogData.Parent as ICyDialogObject;
      if (hostObject != null)
      {
        // When updateHost is false, InitializeUpdate and FinalizeUpdate are skipped and this
        // initial value goes unused.
        bool suspendedUpdate = true;
        if (updateHost)
          suspendedUpdate = hostObject.InitializeUpdate();
        try
        {
          bool dataApplied = hostObject.ApplyDataToObject(dialogData, null);
          // The flags are cleared only when the host accepts the data. A rejected apply leaves
          // Changed set, so Apply stays enabled.
          if (dataApplied)
          {
            dialogData.Changing = false;
            dialogData.Changed = false;
            dialogData.AdjustBoundControlObject(hostObject);
          }
        }
        finally
        {
          // FinalizeUpdate runs even if applying throws, so the host is not left in its suspended
          // update state.
          if (updateHost)
            hostObject.FinalizeUpdate(suspendedUpdate);
        }
      }
    }


    #endregion

    #region Dynamic operations

    /// <summary>
    /// Closed dialogs will depend on dialog data only, i.e. derived dialogs should copy values from dialog data to gui and vice versa.
    /// Modal dialog classes will use this mechanism only; the member function should pass the return value of UpdateDialogData().
    /// For modeless dialogs, the function will be passively called by GUI events. (See functions CyBaseDialog_Load() and CyBaseDialog_Closing() for more information.)
    /// </summary>
    /// <param name="updateDialogData">
    /// True: updates source object;
    /// False: updates dialog;
    /// </param>
    protected virtual UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // The base implementation reports NoOperation, so OnDialogChanged neither validates nor
      // invalidates unless a derived class overrides this method.
      return UpdateDialogDataResult.NoOperation;
    }


    protected virtual void OnUpdateDialog(object sender, CyUpdateDialogEventArgs e)
    {
      // Raised by the data when it changes itself, so the controls are refreshed from it.
      this.UpdateDialogData(false);
    }


    protected virtual void OnUpdateDialogUI(object sender, CyUpdateDialogEventArgs e)
    {
      // Re-evaluates the Apply button when the data asks for a UI refresh.
      this.OnLayoutComplete();
    }

    #endregion
  }


  /// <summary>
  /// Change information for dialog's change event.
  /// </summary>
  public class CyDialogChangeEventArgs : EventArgs
  {
    /// <summary>
    /// Update levels grow with the value; every constructor starts at UpdateLevelUnspecified.
    /// </summary>
    public const int UpdateLevelUnspecified = 0;
    public const int UpdateLevelLow = 100;
    public const int UpdateLevelMedium = 300;
    public const int UpdateLevelHigh = 500;

    private DialogChangeReason reason;
    private int updateLevel;
    private object data;
    private object tag;
    /// <summary>
    /// Set only by the constructor that takes EventArgs; the other constructors leave it null.
    /// </summary>
    private readonly EventArgs innerEventArgs;


    public CyDialogChangeEventArgs()
    {
      this.reason = DialogChangeReason.Unknown;
      this.updateLevel = UpdateLevelUnspecified;
      this.data = null;
      this.tag = null;
      this.innerEventArgs = null;
    }


    /// <summary>
    /// Overload choice follows the argument's static type. An argument typed as EventArgs picks the
    /// next constructor and goes to InnerEventArgs; anything else is stored in Data.
    /// </summary>
    public CyDialogChangeEventArgs(DialogChangeReason reason, object data)
    {
      this.reason = reason;
      this.updateLevel = UpdateLevelUnspecified;
      this.data = data;
      this.tag = null;
      this.innerEventArgs = null;
    }


    public CyDialogChangeEventArgs(DialogChangeReason reason, EventArgs embeddedDialogEventArgs)
    {
      this.reason = reason;
      this.updateLevel = UpdateLevelUnspecified;
      this.data = null;
      this.tag = null;
      this.innerEventArgs = embeddedDialogEventArgs;
    }


    #region Properties

    public DialogChangeReason Reason
    {
      get
      {
        return reason;
      }
      set
      {
        reason = value;
      }
    }


    public int UpdateLevel
    {
      get
      {
        return updateLevel;
      }
      set
      {
        updateLevel = value;
      }
    }


    public object Data
    {
      get
      {
        return data;
      }
      set
      {
        data = value;
      }
    }


    public object Tag
    {
      get
      {
        return tag;
      }
      set
      {
        tag = value;
      }
    }


    /// <summary>
    /// Read-only, unlike the other properties, because it is fixed at construction.
    /// </summary>
    public EventArgs InnerEventArgs
    {
      get
      {
        return innerEventArgs;
      }
    }

    #endregion
  }
}
