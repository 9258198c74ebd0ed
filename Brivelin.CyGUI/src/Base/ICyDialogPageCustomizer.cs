using System;
using System.Drawing;

namespace Brivelin.CyGUI.Base {

#region Interfaces

/// <summary>
/// Interface for classes, which customize the pager items content.
/// </summary>
public interface ICyDialogPageCustomizer {
	#region Internal - Properties

	/// <summary>
	/// Gets the number of customize-able pager items.
	/// </summary>
	int PageCount { get; }

	#endregion Internal - Properties

	#region Internal - Functions

	/// <summary>
	/// Customize the pager item text.
	/// </summary>
	/// <param name="pageIndex">Index of pager item to customize.</param>
	/// <param name="text">New text for pager item.</param>
	void CustomizeText(int pageIndex, string text);

	/// <summary>
	/// Customize the pager item image.
	/// </summary>
	/// <param name="pageIndex">Index of pager item to customize.</param>
	/// <param name="listImage">New list image for pager item.</param>
	/// <param name="treeImage">New tree image for pager item.</param>
	void CustomizeImage(int pageIndex, Image listImage, Image treeImage);

	#endregion Internal - Functions
}

#endregion Interfaces

} // namespace Brivelin.CyGUI.Base

//end
