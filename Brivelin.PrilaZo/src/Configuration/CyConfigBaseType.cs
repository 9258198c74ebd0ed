namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// Types of CyConfigBase objects.
	/// </summary>
	public enum CyConfigBaseType
	{
		/// <summary>
		/// Unable to determine CyConfigBase type.
		/// </summary>
		Null,

		/// <summary>
		/// CyConfigBase
		/// </summary>
		CyConfigBase,
		/// <summary>
		/// CyConfigOption
		/// </summary>
		CyConfigOption,
		/// <summary>
		/// CyConfigCategory
		/// </summary>
		CyConfigCategory,
		/// <summary>
		/// CyConfig
		/// </summary>
		CyConfig
	}
}
