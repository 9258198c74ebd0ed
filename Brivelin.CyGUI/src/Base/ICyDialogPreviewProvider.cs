using System.Windows.Forms;

using Brivelin.Preview;

namespace Brivelin.CyGUI.Base {
#region Interfaces

/// <summary>
/// Optional interface for classes which provide a 3D preview object.
/// </summary>
public interface ICyDialogPreviewProvider
{
	#region Properties

	/// <summary>
	/// Gets or sets 3D preview object of cy dialog.
	/// </summary>
	BrivelinPreview Preview3D { get; set; }

	/// <summary>
	/// Gets the 3D preview object of this cy dialog source.
	/// </summary>
	object PreviewObject { get; }

	#endregion Properties

	#region Internal - Procedures

	/// <summary>
	/// Create the 3D preview object.
	/// </summary>
	void CreatePreviewObject();

	/// <summary>
	/// Update the 3D preview object.
	/// </summary>
	/// <param name="eventArgs"><see cref="CyDialogChangeEventArgs"/></param>
	void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs);
    #endregion Internal - Procedures

} // interface ICyDialogPreviewProvider 
#endregion Interfaces
} // namespace Brivelin.CyGUI.Base
