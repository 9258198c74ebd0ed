namespace Brivelin.CyGUI.Base {
#region Delegates

/// <summary>
/// Represents a method called during the process
/// step AddDialogPages.
/// </summary>
public delegate void AddDialogPagesEventHandler(object sender, AddDialogPagesEventArgs e);

#endregion Delegates

} // namespace Brivelin.CyGUI.Base

//end
