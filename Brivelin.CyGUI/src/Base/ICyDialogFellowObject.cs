namespace Brivelin.CyGUI.Base {
  #region Interfaces

/// <summary>
/// Interface provides access to the parent cy dialog object.
/// </summary>
public interface ICyDialogFellowObject
{
  /// <summary>
  /// Parent cy dialog object
  /// </summary>
	ICyDialogObject ParentDialogObject {
		// Links a fellow object to the dialog object that owns it, so it can reach the parent's
		// dialog services.
		get;
		set;
	}
} // interface ICyDialogFellowObject
#endregion Interfaces

} // namespace Brivelin.CyGUI.Base
