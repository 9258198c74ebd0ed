using System;

using StringList = System.Collections.Generic.List<string>;

using CyGUI = Brivelin.CyGUI;
using CyUtil = Brivelin.PrilaZo;
using CyMath = Brivelin.CyMath;

namespace Brivelin.CyCore.Settings {

  /// <summary>
  /// Represents common settings for CyCore.
  /// </summary>
  public class CommonSettings : CyGUI.Base.CyDialogData, CyGUI.Base.ICyDialogDefaultsProvider {
    private bool showLineWidth;
    private bool showGuides;
    private int maxCursorLineCount;

    /// <summary>
    /// Initializes a new instance of the <see cref="CommonSettings"/> class.
    /// </summary>
    public CommonSettings() {
      // These defaults must match the fallback values in ReadDefaults. Otherwise a new instance
      // and one read from an empty configuration would differ.
      this.showLineWidth = true;
      this.showGuides = true;
      this.maxCursorLineCount = 500;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CommonSettings"/> class from an existing instance.
    /// </summary>
    /// <param name="source">The source instance.</param>
    public CommonSettings(CommonSettings source)
      : base(source) {

      // The base constructor copies the base data. This line adds the three values held by this
      // class.
      source.CopyCoreValuesTo(this);
    }

    /// <summary>
    /// Gets or sets a value indicating whether whether to show line width.
    /// </summary>
    /// <remarks>Default is true.</remarks>
    public bool ShowLineWidth {
      get { return this.showLineWidth; }
      set { this.showLineWidth = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to show guides.
    /// </summary>
    /// <remarks>Default is true.</remarks>
    public bool ShowGuides {
      get { return this.showGuides; }
      set { this.showGuides = value; }
    }

    /// <summary>
    /// Gets or sets the maximum cursor line count that is be displayed.
    /// </summary>
    /// <value>The maximum cursor line count.</value>
    public int MaxCursorLineCount {
      get { return this.maxCursorLineCount; }
      set { this.maxCursorLineCount = value; }
    }

    /// <summary>
    /// Copies all values from this instance to the destination.
    /// </summary>
    /// <param name="destination"></param>
    public override void CopyValuesTo(CyGUI.Base.CyDialogData destination) {

      if (Object.ReferenceEquals(destination, null))
        throw new CyUtil.BaseArgumentNullException("destination");

      // Copying to itself is a no-op.
      if (Object.ReferenceEquals(destination, this))
        return;

      CommonSettings destSettings = destination as CommonSettings;
      // A destination of another settings type is left unchanged rather than rejected.
      if (destSettings == null)
        return;

      this.CopyCoreValuesTo(destSettings);

    }

    /// <summary>
    /// Called to read the defaults.
    /// </summary>
    /// <param name="eventArgs">The <see cref="Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the event data.</param>
    /// <returns>True if successfull, otherwise false.</returns>
    public bool ReadDefaults(CyGUI.Base.CyDialogDefaultsEventArgs eventArgs) {

      CyUtil.Configuration.CyConfigCategory cfgCategory = eventArgs.ConfigCategory;
      if (cfgCategory == null)
        return false;

      this.showLineWidth = cfgCategory.GetValue("ShowLineWidth", true);
      this.showGuides = cfgCategory.GetValue("ShowGuides", true);
      // Missing keys fall back to the same defaults as the parameterless constructor.
      this.maxCursorLineCount = cfgCategory.GetValue("MaxCursorLineCount", 500);

      return true;
    }

    /// <summary>
    /// Called to write the defaults.
    /// </summary>
    /// <param name="eventArgs">The <see cref="Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the event data.</param>
    /// <returns>True if successfull, otherwise false.</returns>
    public bool WriteDefaults(CyGUI.Base.CyDialogDefaultsEventArgs eventArgs) {

      CyUtil.Configuration.CyConfigCategory cfgCategory = eventArgs.ConfigCategory;
      if (cfgCategory == null)
        return false;

      cfgCategory.SetValue("ShowLineWidth", this.showLineWidth);
      cfgCategory.SetValue("ShowGuides", this.showGuides);
      cfgCategory.SetValue("MaxCursorLineCount", this.maxCursorLineCount);

      // The values are set in the category first. The result reflects whether the configuration
      // could be saved.
      return cfgCategory.Configuration.PersistChanges();

    }

    /// <summary>
    /// Creates a new instance with the same values as the current instance.
    /// </summary>
    /// <returns>Upon success the new instance otherwise null.</returns>
    public override object Clone() {
      // Cloning goes through the copy constructor, so the base data and the three values are both
      // copied.
      return new CommonSettings(this);
    }

    /// <summary>
    /// Copies the core values to destination.
    /// </summary>
    /// <param name="destination">The destination.</param>
    private void CopyCoreValuesTo(CommonSettings destination) {
      destination.showLineWidth = this.showLineWidth;
      destination.showGuides = this.showGuides;
      destination.maxCursorLineCount = this.maxCursorLineCount;
    }

  }
}
