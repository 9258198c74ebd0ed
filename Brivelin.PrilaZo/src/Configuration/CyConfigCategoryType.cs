namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// Types of CyConfigCategory context action
	/// </summary>
	public enum CyConfigCategoryType
	{
		/// <summary>
		/// Default configuration for a dialog
		/// </summary>
		DefaultDialogData,

		/// <summary>
		/// Default configuration
		/// </summary>
		DefaultData,

		/// <summary>
		/// Configuration for a plug in
		/// </summary>
		PlugIn,

		/// <summary>
		/// Options of a tool
		/// </summary>
		Options,

		/// <summary>
		/// Further contexts of configuration categories.
		/// </summary>
		Local,
		GUI,
		Application,
		ApplicationPackage,
		AddIn,
		Plugin = PlugIn,
		// The defaults of a dialog's data (Apps: those the start wizard writes, as the landing page's
		// message settings, which the start reads with the other program settings; PlugInData: those
		// a plug-in's dialog reads, as the Cygniture export's, whose Defaults button writes them).
		DialogDefaults = DefaultDialogData, Defaults = DefaultDialogData, Apps = DefaultDialogData, PlugInData = DefaultDialogData,
		PlugIns,
		Tool,
		Tools,
		ToolSettings,
		Object,
		ObjectProperty,
		ModelObjectsProperties,
		Creation,
		Band,
		DataProject,
		SessionConfig
	}
}
