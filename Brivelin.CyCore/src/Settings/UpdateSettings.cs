/*
 * Keeps an editable copy of the global update options for the settings dialog, so changes reach
 * the live options only when WriteDefaults copies them back and persists them. AddDialogPages
 * builds an UpdateSettingsPage bound to this instance, and that page moves values between its
 * controls and the copy in either direction. After each sync the page enables the day count only
 * for the Period search type and the search button only for Manual. Clone and the copy constructor
 * give each instance its own options object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CyGUI = Brivelin.CyGUI;
using CyUtil = Brivelin.PrilaZo;
using CyMath = Brivelin.CyMath;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyCore.Settings {
  /// <summary>
  /// Represents update settings for CyCore
  /// </summary>
  public class UpdateSettings : CyGUI.Base.CyDialogData
    , CyGUI.Base.ICyDialogPageProvider
    , CyGUI.Base.ICyDialogDefaultsProvider {

    private readonly CyUtil.Update.UpdateOptions updateOptions;

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateSettings"/> class.
    /// </summary>
    public UpdateSettings() {
      // Starts from the current global options so the dialog shows their present values without
      // editing them directly.
      this.updateOptions = new CyUtil.Update.UpdateOptions(CyUtil.Update.UpdateManager.Options);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateSettings"/> class from an existing instance.
    /// </summary>
    /// <param name="source">The source instance.</param>
    public UpdateSettings(UpdateSettings source)
      : base(source) {
      // Builds a separate options object from the source's, so edits to the clone are not made on
      // the source's object.
      this.updateOptions = new CyUtil.Update.UpdateOptions(source.updateOptions);
    }

    /// <summary>
    /// Gets the update options. This is a readonly property.
    /// </summary>
    public CyUtil.Update.UpdateOptions UpdateOptions {
      get { return this.updateOptions; }
    }

    /// <summary>
    /// Copies all values from this instance to the destination.
    /// </summary>
    /// <param name="destination"></param>
    public override void CopyValuesTo(CyGUI.Base.CyDialogData destination) {

      // A null destination is an error, but the two checks below return quietly for self-copy or a
      // destination of another type.
      if (Object.ReferenceEquals(destination, null))
        throw new CyUtil.BaseArgumentNullException("destination");

      if (Object.ReferenceEquals(destination, this))
        return;

      UpdateSettings destinationSettings = destination as UpdateSettings;
      if (destinationSettings == null)
        return;

      // Only the options are copied; the base class's own values are not copied here.
      this.updateOptions.CopyValuesTo(destinationSettings.updateOptions);
    }

    #region ICyDialogPageProvider Members

    /// <summary>
    /// Called to add dialog pages for the data associated with this instance.
    /// </summary>
    public bool AddDialogPages(CyGUI.Base.CyDialogPageArgs args) {
      if (args == null)
        return false;

      // The page reads and writes this instance through the data reference set on the next line.
      UpdateSettingsPage updatePage = new UpdateSettingsPage();
      updatePage.SetDataReference(this);
      updatePage.ListImage = ResourceHelper.LoadBitmap("imgUpdate32");
      updatePage.TreeImage = null;

      // Nests the page under the given parent node, otherwise adds it at the top level of the
      // container.
      if (args.ParentPageNode != null) {
        args.ParentPageNode.PageNodes.Add(updatePage);
      }
      else {
        args.PageContainer.PageNodes.Add(updatePage);
      }

      return true;
    }
    #endregion

    #region ICyDialogDefaultsProvider Members

    /// <summary>
    /// Called to read the defaults.
    /// </summary>
    /// <param name="eventArgs">The <see cref="Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the event data.</param>
    /// <returns>Always true.</returns>
    public bool ReadDefaults(CyGUI.Base.CyDialogDefaultsEventArgs eventArgs) {
      // Nothing is read here because the constructor already took its values from the global
      // options.
      return true;
    }

    /// <summary>
    /// Called to write the defaults.
    /// </summary>
    /// <param name="eventArgs">The <see cref="Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the event data.</param>
    /// <returns>True if successfull, otherwise false.</returns>
    public bool WriteDefaults(CyGUI.Base.CyDialogDefaultsEventArgs eventArgs) {

      // Pushes the edited values into the global options first, so the manager's WriteDefaults
      // stores them; its result is returned.
      CyUtil.Update.UpdateManager.Options.CopyValuesFrom(this.updateOptions);
      return CyUtil.Update.UpdateManager.WriteDefaults();
    }

    #endregion


    /// <summary>
    /// Creates a new instance with the same values as the current instance.
    /// </summary>
    /// <returns>Upon success the new instance otherwise null.</returns>
    public override object Clone() {
      return new UpdateSettings(this);
    }
  }

  /// <summary>
  /// Represents a UI page for update settings.
  /// </summary>
  public class UpdateSettingsPage : CyGUI.Base.CyUserDialogPage {
    #region Member variables
    private System.Windows.Forms.GroupBox grpSearch;
    private Infragistics.Win.UltraWinEditors.UltraOptionSet optSearchType;
    private CyGUI.Controls.NumericEditor numDays;
    private System.Windows.Forms.CheckBox chkShowDownloadedUpdatesOnStartup;
    private System.Windows.Forms.Button btnSearch;
    private System.Windows.Forms.Label lblDays;
    private System.ComponentModel.IContainer components;
    #endregion Member variables

    #region Methods
    public UpdateSettingsPage() {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Updates the UI or the associated dialog data.
    /// </summary>
    /// <param name="updateDialogData">If true the dialog data will be updated, otherwise the UI controls will be synchronized with the dialog data.</param>
    /// <returns>The result of the operation.</returns>
    protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {

      // Assigning the controls below raises their change events, so this flag stops a nested call
      // from syncing again halfway through.
      if (this.updatingDialogData)
        return CyGUI.Base.UpdateDialogDataResult.NoUpdate;

      UpdateSettings data = this.Data as UpdateSettings;
      if (data == null) {
        return CyGUI.Base.UpdateDialogDataResult.NoDialogData;
      }

      CyGUI.Base.UpdateDialogDataResult result;

      this.updatingDialogData = true;
      
      try {
        
        // False copies options into the controls and returns DataUpdated; true copies controls
        // into the options and returns UiUpdated.
        if (updateDialogData == false) {
          // The option set's item values must equal the enum's numeric values, because the same
          // cast is reversed when reading back.
          optSearchType.Value = (int) data.UpdateOptions.SearchType;
          numDays.Value = data.UpdateOptions.UpdateInterval;
          chkShowDownloadedUpdatesOnStartup.Checked = data.UpdateOptions.ShowDownloadedUpdatesOnStartup;
          
          result = CyGUI.Base.UpdateDialogDataResult.DataUpdated;
        }
        else {
          data.UpdateOptions.SearchType = (CyUtil.Update.UpdateSearchType) optSearchType.Value;
          // The editor is limited to 1 to 31 and its value is rounded to an int, so 7.6 would be
          // stored as 8.
          data.UpdateOptions.UpdateInterval = CyMath.Util.RoundToInt(numDays.Value);
          data.UpdateOptions.ShowDownloadedUpdatesOnStartup = chkShowDownloadedUpdatesOnStartup.Checked;
          
          result = CyGUI.Base.UpdateDialogDataResult.UiUpdated;
        }

        // Runs after either direction, so enabling always follows the options' search type rather
        // than the control alone.
        numDays.Enabled = data.UpdateOptions.SearchType == CyUtil.Update.UpdateSearchType.Period;
        lblDays.Enabled = data.UpdateOptions.SearchType == CyUtil.Update.UpdateSearchType.Period;
        btnSearch.Enabled = data.UpdateOptions.SearchType == CyUtil.Update.UpdateSearchType.Manual;

      }
      finally {
        // Clears the flag even if a control assignment throws, so later syncs are not blocked for
        // good.
        this.updatingDialogData = false;
      }

      return result;
    }

    private void btnSearch_Click(object sender, EventArgs e) {
      // Reachable only while the search type is Manual, since the button is disabled otherwise.
      CyCore.Update.Updater.SearchAndShowUpdates();
    }
    #endregion Methods

    #region Component Designer generated code

    /// <summary>
    /// The value, checked and value-changed events of all three editors go to OnDialogPageChanged,
    /// and the option set starts at index 2 until the options are loaded.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateSettingsPage));
      Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
      this.grpSearch = new System.Windows.Forms.GroupBox();
      this.btnSearch = new System.Windows.Forms.Button();
      this.lblDays = new System.Windows.Forms.Label();
      this.numDays = new Brivelin.CyGUI.Controls.NumericEditor();
      this.optSearchType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
      this.chkShowDownloadedUpdatesOnStartup = new System.Windows.Forms.CheckBox();
      this.grpSearch.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numDays)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.optSearchType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpSearch
      // 
      this.grpSearch.Controls.Add(this.btnSearch);
      this.grpSearch.Controls.Add(this.lblDays);
      this.grpSearch.Controls.Add(this.numDays);
      this.grpSearch.Controls.Add(this.optSearchType);
      resources.ApplyResources(this.grpSearch, "grpSearch");
      this.grpSearch.Name = "grpSearch";
      this.grpSearch.TabStop = false;
      // 
      // btnSearch
      // 
      resources.ApplyResources(this.btnSearch, "btnSearch");
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.UseVisualStyleBackColor = true;
      this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
      // 
      // lblDays
      // 
      resources.ApplyResources(this.lblDays, "lblDays");
      this.lblDays.Name = "lblDays";
      // 
      // numDays
      // 
      this.numDays.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numDays, "numDays");
      this.numDays.MaxValue = 31;
      this.numDays.MinValue = 1;
      this.numDays.Name = "numDays";
      this.numDays.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
      // 
      // optSearchType
      // 
      this.optSearchType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      this.optSearchType.CheckedIndex = 2;
      valueListItem1.DataValue = 0;
      resources.ApplyResources(valueListItem1, "valueListItem1");
      valueListItem2.DataValue = 10;
      resources.ApplyResources(valueListItem2, "valueListItem2");
      valueListItem3.DataValue = 20;
      resources.ApplyResources(valueListItem3, "valueListItem3");
      this.optSearchType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
      this.optSearchType.ItemSpacingVertical = 4;
      resources.ApplyResources(this.optSearchType, "optSearchType");
      this.optSearchType.Name = "optSearchType";
      this.optSearchType.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
      // 
      // chkShowDownloadedUpdatesOnStartup
      // 
      resources.ApplyResources(this.chkShowDownloadedUpdatesOnStartup, "chkShowDownloadedUpdatesOnStartup");
      this.chkShowDownloadedUpdatesOnStartup.Name = "chkShowDownloadedUpdatesOnStartup";
      this.chkShowDownloadedUpdatesOnStartup.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
      // 
      // UpdateSettingsPage
      // 
      this.Controls.Add(this.chkShowDownloadedUpdatesOnStartup);
      this.Controls.Add(this.grpSearch);
      this.Name = "UpdateSettingsPage";
      resources.ApplyResources(this, "$this");
      this.grpSearch.ResumeLayout(false);
      this.grpSearch.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numDays)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.optSearchType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion Component Designer generated code
  }

}
