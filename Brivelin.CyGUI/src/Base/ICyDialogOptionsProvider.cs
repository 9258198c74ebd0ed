using Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.CyGUI.Base {
#region Interfaces

/// <summary>
/// Interface (late binding) for objects providing options.
/// </summary>
public interface ICyDialogOptionsProvider
{
  /// <summary>
  /// Gets the property container used by the property grid.
  /// </summary>
	PropertyContainer Options { get;}

  /// <summary>
  /// Updates the property grid control - called when user has clicked update button or
  /// options property tab has been selected.
  /// </summary>
	void UpdateGrid();

} // interface ICyDialogOptionsProvider

#endregion Interfaces

} //end namespace Brivelin.CyGUI.Base

//end
