namespace Brivelin.CyGUI.Base {
#region Enumerations

/// <summary>
/// Enumeration of possible dialog request types.
/// </summary>
public enum DialogRequestType : int
{
	/// <summary>
	/// A dialog page has to be inserted.
	/// </summary>
	InsertDialogPage	= 0,
	/// <summary>
	/// A dialog page has to be removed.
	/// </summary>
	RemoveDialogPage	= 1
}

#endregion Enumerations

} // namespace Brivelin.CyGUI.Base

//end
