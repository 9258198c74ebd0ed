using System.Collections;

using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Settings {
  /// <summary>
  /// The application settings shown in the options dialog: grid, units, selection, snapping,
  /// tools, messages, paths, the common settings and, when the program asks for it, the update
  /// settings. <see cref="ShowCommon"/> chooses whether the dialog shows the common settings
  /// (tools, grid, units, selection, snapping) or the program's own (messages, paths, updates).
  /// </summary>
  public class AppSettings : CyDialogObject {
    private readonly int commonIndex;
    private readonly int gridIndex;
    private readonly int unitIndex;
    private readonly int selectionIndex;
    private readonly int snapIndex;
    private readonly int toolIndex;
    private readonly int messageIndex;
    private readonly int pathIndex;
    private int updateIndex = -1;
    private bool showCommon;

    public AppSettings() {
      // The common part (up to the snap settings) shows its pages in this order: tools, grid
      // (page 1, as the grid button opens it), selection.
      toolIndex = dataObjects.Add(new ToolSettings());
      commonIndex = dataObjects.Add(new CommonSettings());
      gridIndex = dataObjects.Add(new GridSettings());
      unitIndex = dataObjects.Add(new UnitSettings());
      selectionIndex = dataObjects.Add(new SelectionSettings());
      snapIndex = dataObjects.Add(new SnapSettings());
      messageIndex = dataObjects.Add(new MessageSettings());
      pathIndex = dataObjects.Add(new PathSettings());
    }

    public CommonSettings Common { get { return dataObjects[commonIndex] as CommonSettings; } }

    public GridSettings Grid { get { return dataObjects[gridIndex] as GridSettings; } }

    public UnitSettings Unit { get { return dataObjects[unitIndex] as UnitSettings; } }

    public SelectionSettings Selection { get { return dataObjects[selectionIndex] as SelectionSettings; } }

    public SnapSettings Snap { get { return dataObjects[snapIndex] as SnapSettings; } }

    public ToolSettings Tool { get { return dataObjects[toolIndex] as ToolSettings; } }

    public MessageSettings Message { get { return dataObjects[messageIndex] as MessageSettings; } }

    public PathSettings Path { get { return dataObjects[pathIndex] as PathSettings; } }

    /// <summary>The update settings, once <see cref="AppendUpdateSettings"/> added them; otherwise null.</summary>
    public UpdateSettings Update { get { return updateIndex < 0 ? null : dataObjects[updateIndex] as UpdateSettings; } }

    /// <summary>True: the dialog shows the common settings; false: the program's own.</summary>
    public bool ShowCommon {
      get { return showCommon; }
      set { showCommon = value; }
    }

    /// <summary>Adds the update settings to the dialog (once; only programs with updates call it).</summary>
    public void AppendUpdateSettings() {
      if (updateIndex < 0) {
        UpdateSettings update = new UpdateSettings();
        ReadDefaults(update);
        updateIndex = dataObjects.Add(update);
      }
    }

    /// <summary>Reads every settings part from the configuration, creating entries that are missing.</summary>
    public void ReadDefaults() {
      foreach (CyDialogData data in dataObjects) {
        ReadDefaults(data);
      }
    }

    private static void ReadDefaults(CyDialogData data) {
      ICyDialogDefaultsProvider provider = data as ICyDialogDefaultsProvider;
      if (provider != null && provider.ReadDefaults(new CyDialogDefaultsEventArgs(data, false)) == false) {
        provider.ReadDefaults(new CyDialogDefaultsEventArgs(data));
      }
    }

    /// <summary>
    /// Settings confirmed in the dialog are written where <see cref="ReadDefaults()"/> reads them at
    /// the next start, as a tool's dialog confirmed with OK writes its defaults.
    /// </summary>
    public override bool ApplyDataToObject(IList modifiedDataObjects, CyDialogChangeEventArgs eventArgs) {
      if (!base.ApplyDataToObject(modifiedDataObjects, eventArgs))
        return false;
      WriteDefaults(dataObjects);
      return true;
    }

    internal static void WriteDefaults(IList dataObjects) {
      // The configuration file is written once for all parts, as the dialogs' Defaults button does.
      Brivelin.PrilaZo.GlobalConfig.UserConfig.SuppressPersistence = true;
      try {
        foreach (CyDialogData data in dataObjects) {
          ICyDialogDefaultsProvider provider = data as ICyDialogDefaultsProvider;
          if (provider != null) {
            provider.WriteDefaults(new CyDialogDefaultsEventArgs(data, true));
          }
        }
      } finally {
        Brivelin.PrilaZo.GlobalConfig.UserConfig.SuppressPersistence = false;
        if (Brivelin.PrilaZo.GlobalConfig.UserConfig.HasUnpersistedChanges)
          Brivelin.PrilaZo.GlobalConfig.UserConfig.PersistChanges();
      }
    }

    public override IList PreparePageDialog(CyDialogPageArgs args) {
      args.PageDialog.Text = ResourceHelper.GetString(showCommon ? "strCommonSettingsDialogTitle" : "strAppSettingsDialogTitle");
      args.PageDialog.DataEventHandling = PageEventHandlingType.Automatic;
      args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Automatic;
      return base.PreparePageDialog(args);
    }

    /// <summary>
    /// Adds the pages of the shown part only, but returns all data copies, so applying the dialog
    /// matches them to the settings by position.
    /// </summary>
    public override IList AddDialogPages(CyDialogPageArgs args) {
      IList data = GetDataFromObject(args.DeepCopyDataObjects);
      for (int i = 0; i < data.Count; i++) {
        ICyDialogPageProvider provider = data[i] as ICyDialogPageProvider;
        if (provider != null && (i <= snapIndex) == showCommon) {
          provider.AddDialogPages(args);
        }
      }
      return data;
    }
  }
}
