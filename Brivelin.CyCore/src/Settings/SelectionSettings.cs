/*
 * Holds the selection options (selection color, pick radius, frame-selection mode, hook color and
 * size, and the list of selectable object types) and moves them between a dialog page, a
 * configuration category and other instances. AddDialogPages puts a SelectionSettingsPage bound to
 * this instance into the dialog. ReadDefaults and WriteDefaults load and save the values under
 * fixed option names. CopyValuesTo, Clone and the copy constructor all go through the private
 * CopyTo, which refills the destination's own type list entry by entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Settings {
  public class SelectionSettings : CyDialogData, ICyDialogPageProvider, ICyDialogDefaultsProvider {
    private Color selectionColor;
    private int selectionRadius;
    private FrameSelectionType frameSelection;
    /// <summary>
    /// Created once per instance and never replaced; CopyTo and ReadDefaults change its contents in
    /// place.
    /// </summary>
    private readonly TypeList selectableObjectsList;

    private Color hookColor;
    private int hookSize;

    public SelectionSettings() {
      selectionColor = Color.Red;
      selectionRadius = 5;
      frameSelection = FrameSelectionType.CompleteInFrame;
      selectableObjectsList = new TypeList();
      selectableObjectsList.IsUnique = true;

      hookColor = Color.Purple;
      hookSize = 5;
    }

    public SelectionSettings(SelectionSettings source)
        : base(source) {
      // The list must exist before source.CopyTo(this), because CopyTo clears and refills the
      // destination's list rather than assigning one.
      selectableObjectsList = new TypeList();
      selectableObjectsList.IsUnique = true;
      source.CopyTo(this);
    }

    public Color SelectionColor {
      get { return selectionColor; }
      set { selectionColor = value; }
    }

    public FrameSelectionType FrameSelection {
      get { return frameSelection; }
      set { frameSelection = value; }
    }

    public TypeList SelectableObjectsList {
      get { return selectableObjectsList; }
    }

    public int SelectionRadius {
      get { return selectionRadius; }
      set { selectionRadius = value; }
    }

    public int HookSize {
      get { return hookSize; }
      set { hookSize = value; }
    }

    public Color HookColor {
      get { return hookColor; }
      set { hookColor = value; }
    }

    public override void CopyValuesTo(CyDialogData destination) {
      if (Object.ReferenceEquals(destination, null)) {
        throw new Brivelin.PrilaZo.BaseArgumentNullException("destination");
      }
      // Copying onto itself would clear this list inside CopyTo and then iterate the now empty
      // list, losing every entry, so it returns early.
      if (Object.ReferenceEquals(destination, this)) {
        return;
      }
      // A destination of any other CyDialogData type is left unchanged without error.
      SelectionSettings destSettings = destination as SelectionSettings;
      if (destSettings == null) {
        return;
      }
      CopyTo(destSettings);
    }

    public bool AddDialogPages(CyDialogPageArgs args) {
      if (args == null) {
        return false;
      }

      // Passing true defers building the page's controls; its constructor only reads the page size
      // and title from resources.
      SelectionSettingsPage page = new SelectionSettingsPage(true);
      page.SetDataReference(this);
      page.ListImage =
          ResourceHelper.LoadBitmap("imgSelectionSettingsPage");
      page.TreeImage = null;
      // The page is nested under the parent node when one is given, otherwise added at the top
      // level of the container.
      if (args.ParentPageNode != null) {
        args.ParentPageNode.PageNodes.Add(page);
      }
      else {
        args.PageContainer.PageNodes.Add(page);
      }

      return true;
    }

    public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
      Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
      if (cat == null) {
        // Without a category, the list is seeded from Application.Categories only when it is
        // empty, so a list already loaded or copied is kept. The false result tells the caller
        // nothing was read.
        if (selectableObjectsList.Count == 0) {
          Application.Categories.FillTypeList(selectableObjectsList);
        }
        return false;
      }

      selectionColor = cat.GetValue<Color>("SelectionColor", Color.Red);
      selectionRadius = cat.GetValue<int>("SelectionRadius", 5);

      frameSelection = cat.GetValue<FrameSelectionType>("FrameSelection", FrameSelectionType.CompleteInFrame);

      hookColor = cat.GetValue<Color>("HookColor", Color.Purple);
      hookSize = cat.GetValue<int>("HookSize", 5);

      // Types are stored under numbered keys, SelectableObjectsList + separator + 0, 1, 2 and so
      // on. Reading stops at the first index with no option or a null value, so a gap ends the
      // list.
      int i = 0;
      Brivelin.PrilaZo.Configuration.CyConfigOption option = cat.Options
          [String.Format("SelectableObjectsList{0}{1}",
          Brivelin.PrilaZo.Configuration.CyConfig.DefaultTypeSubTypeSeparator, i)];
      // Clearing happens only when index 0 exists, so a category with no stored types keeps the
      // current list instead of emptying it.
      if (option != null && option.Value != null) {
        selectableObjectsList.Clear();
      }
      while (option != null && option.Value != null) {
        Type objType = Type.GetType((String)option.Value);
        // A name that Type.GetType cannot resolve is skipped but still uses up its index: stored
        // entries 0, 1, 2 with entry 1 unresolvable yield two types.
        if (objType != null) {
          selectableObjectsList.Add(objType);
        }
        ++i;
        option = cat.Options
            [String.Format("SelectableObjectsList{0}{1}",
            Brivelin.PrilaZo.Configuration.CyConfig.DefaultTypeSubTypeSeparator, i)];
      }

      return true;
    }

    public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
      Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
      if (cat == null) {
        return false;
      }
      // Every option is removed first so that numbered type entries left from a longer earlier
      // list are not read back after the new last index.
      cat.Options.Clear();

      cat.SetValue("SelectionColor", selectionColor);
      cat.SetValue("SelectionRadius", selectionRadius);

      cat.SetValue("FrameSelection", frameSelection);

      cat.SetValue("HookColor", hookColor);
      cat.SetValue("HookSize", hookSize);

      int i = 0;
      foreach (Type type in selectableObjectsList) {
        Brivelin.PrilaZo.Configuration.CyConfigOption option = cat.Options
            [String.Format("SelectableObjectsList{0}{1}",
            Brivelin.PrilaZo.Configuration.CyConfig.DefaultTypeSubTypeSeparator, i), true];
        // The index advances only when an option was obtained, which keeps the stored keys
        // contiguous from 0 as ReadDefaults expects.
        if (option != null) {
          option.Value = Brivelin.PrilaZo.Serialization.Util.GetSmartTypeDescription(type);
          ++i;
        }
      }

      return cat.Configuration.PersistChanges();
    }

    public override object Clone() {
      return new SelectionSettings(this);
    }

    /// <summary>
    /// The type list is cleared and refilled with the same Type objects, so the destination keeps
    /// its own list instance.
    /// </summary>
    private void CopyTo(SelectionSettings destination) {
      destination.selectionColor = selectionColor;
      destination.selectionRadius = selectionRadius;
      destination.frameSelection = frameSelection;
      destination.selectableObjectsList.Clear();
      foreach (Type selectableType in selectableObjectsList) {
        destination.selectableObjectsList.Add(selectableType);
      }
      destination.hookColor = hookColor;
      destination.hookSize = hookSize;
    }

    /// <summary>
    /// SelectionSettingsPage maps CompleteInFrame to option index 0 and HitByFrame to index 1.
    /// </summary>
    public enum FrameSelectionType {
      CompleteInFrame,
      HitByFrame
    }
  }
}
