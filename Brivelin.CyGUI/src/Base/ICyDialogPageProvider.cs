namespace Brivelin.CyGUI.Base {
#region Interfaces

/// <summary>
/// Interface for classes whose objects provide standard dialog pages
/// for a sidebar navigation bar pager container.
/// </summary>
public interface ICyDialogPageProvider
{
	#region Internal - Procedures

	/// <summary>
	/// Adds dialog pages to a given pager container.
	/// </summary>
	/// <param name="args"><see cref="CyDialogPageArgs"/>, given arguments.</param>
	/// <returns>True if pages have been added, otherwise false.</returns>
	bool AddDialogPages(CyDialogPageArgs args);

	#endregion Internal - Procedures

} // interface ICyDialogPageProvider

#endregion Interfaces

} //end namespace Brivelin.CyGUI.Base
