namespace Brivelin.CyGUI.Base {

#region Interfaces

/// <summary>
/// Interface provides functions to serialize and deserialize preset data.
/// </summary>
public interface ICyDialogPresetProvider {
	#region Internal - Functions

	/// <summary>
	/// Initialize provider by setting default paths.
	/// </summary>
	void InitPresetData();

	/// <summary>
	/// Save preset data specified by <see cref="InitPresetData"/>.
	/// </summary>
	/// <returns>True if successfull, otherwise false.</returns>
	bool SavePresetData();

	/// <summary>
	/// Load preset data specified by <see cref="InitPresetData"/>.
	/// </summary>
	/// <returns>True if successfull, otherwise false.</returns>
	bool LoadPresetData();

	#endregion Internal - Functions

} 

#endregion Interfaces

} // namespace Brivelin.CyGUI.Base

//end
