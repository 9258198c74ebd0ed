namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// Types of CyConfigBase action.
	/// </summary>
	public enum CyConfigBaseAction
	{
		/// <summary>
		/// No action
		/// </summary>
		None,

		/// <summary>
		/// A CyConfigBase has been added.
		/// </summary>
		Added,
		/// <summary>
		/// A CyConfigBase has been modified.
		/// </summary>
		Changed,
		/// <summary>
		/// A CyConfigBase has been removed.
		/// </summary>
		Removed
	}
}
