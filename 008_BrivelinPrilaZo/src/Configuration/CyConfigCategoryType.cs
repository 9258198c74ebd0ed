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
		PlugIn
	}
}
