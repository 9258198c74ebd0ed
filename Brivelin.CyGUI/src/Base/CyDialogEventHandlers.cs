namespace Brivelin.CyGUI.Base {
#region Delegates

/// <summary>
/// Represents a method called after dialog is created.
/// </summary>
public delegate void CyInitDialogEventHandler(
	object sender, CyInitDialogEventArgs e);

/// <summary>
/// Represents a method called after dialog change (click Update button - manual or automatically).
/// </summary>
public delegate void CyUpdateDialogEventHandler(
	object sender, CyUpdateDialogEventArgs e);	

/// <summary>
/// Represents a method called after a structure data change.
/// </summary>
public delegate void CyDialogRequestEventHandler(object sender, 
															CyDialogRequestEventArgs e);	

/// <summary>
/// Represents a method called when the dialog has been closed.
/// </summary>
public delegate void CyFinishDialogEventHandler(object sender, 
															   CyFinishDialogEventArgs e);	

#region Events Tagfolder/Page

/// <summary>
/// Represents a method called after user has clicked a sidebar pager item.
/// </summary>
/// <remarks>
/// Method called after a tab out action of a page.<br />
/// Tab out action means: user has clicked another
/// page header panel, not necessarily another tag folder.
/// </remarks>
public delegate void CyPageTabOutHandler(object sender, CyPageTabOutEventArgs e);

#endregion Events Tagfolder/Page

#region Listbar Item Events

/// <summary>
/// Represents a method called after a list bar item index change.
/// </summary>
public delegate void CyListBarItemEventHandler(object sender, CyListBarItemEventArgs e);

/// <summary>
/// Represents a method called after a list bar item click.
/// </summary>
public delegate void CyListBarItemClickEventHandler(object sender, CyListBarItemClickEventArgs e);
#endregion Listbar Item Events

#endregion Delegates

} //end namespace Brivelin.CyGUI.Base
