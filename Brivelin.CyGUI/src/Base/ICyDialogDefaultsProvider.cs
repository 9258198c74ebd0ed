namespace Brivelin.CyGUI.Base {

#region Interfaces

/// <summary>
/// Interface for classes whose objects or whose type provide defaults.
/// </summary>
public interface ICyDialogDefaultsProvider {
	#region "Defaults"

	/// <summary>
	/// Restore the objects or types default from persistent storage.
	/// </summary>
	/// <param name="eventArgs"><see cref="CyDialogDefaultsEventArgs"/></param>
	/// <returns>True if successful, otherwise false.</returns>
	bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs);

	/// <summary>
	/// Store the objects or types default in persistent storage.
	/// </summary>
	/// <param name="eventArgs"><see cref="CyDialogDefaultsEventArgs"/></param>
	/// <returns>True if successful, otherwise false.</returns>
	bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs);

	#endregion "Default"
}

#endregion Interfaces

} // namespace Brivelin.CyGUI.Base

//end
