namespace Brivelin.CyGUI.Base {

#region Enumerations

/// <summary>
/// Enumeration of possible help types used while processing a help request.
/// </summary>
public enum DialogHelpType
{
    /// <summary>
    /// Shows the web page, specified in the property <see cref="ICyDialogHelpProvider.HelpPage"/>.
    /// </summary>
    HtmlPage,
    /// <summary>
    /// Shows the help content at the top of the user guide.
    /// </summary>
    Content,
    /// <summary>
    /// Searches the user guide for the word, specified in the property <see cref="ICyDialogHelpProvider.HelpPage"/>.
    /// </summary>
    Search,
    /// <summary>
    /// Shows the help topics for the word, specified in the property <see cref="ICyDialogHelpProvider.HelpPage"/>.
    /// </summary>
    Index,
    /// <summary>
    /// The help content at the top of the user guide (name of the quantities' pages).
    /// </summary>
    Default = Content
}

#endregion

#region Interfaces

/// <summary>
/// Interface for classes whose objects provide help.
/// </summary>
public interface ICyDialogHelpProvider
{
    #region Properties 

    /// <summary>
    /// Gets the precompiled help file. May be a local path or an url.
    /// </summary>
	string HelpFile { get; }
    /// <summary>
    /// Gets the help topic to display. May be a local path or an url.
    /// </summary>
	string HelpPage { get; }
    /// <summary>
    /// <see cref="DialogHelpType"/>
    /// </summary>
    DialogHelpType HelpType { get; }

    #endregion Properties 
}

#endregion Interfaces

} // namespace Brivelin.CyGUI.Base

//end
