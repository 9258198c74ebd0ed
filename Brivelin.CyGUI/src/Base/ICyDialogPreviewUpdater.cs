namespace Brivelin.CyGUI.Base {

#region Interfaces

/// <summary>
/// Interface for classes which may update a 3D preview object.
/// </summary>
public interface ICyDialogPreviewUpdater {
	#region Internal - Properties

	/// <summary>
	/// Provider interface for a 3D preview object.
	/// </summary>
	ICyDialogPreviewProvider PreviewProvider { get; set; }

	#endregion Internal - Properties

	#region Internal - Functions
	
	/// <summary>
	/// Updates the 3D preview object associated with this class.
	/// </summary>
	/// <param name="eventArgs"><see cref="CyDialogChangeEventArgs"/></param>
	void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs);

	#endregion Internal - Functions
}

#endregion Interfaces

} // namespace Brivelin.CyGUI.Base

//end
