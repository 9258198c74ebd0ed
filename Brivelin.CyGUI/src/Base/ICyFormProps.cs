namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// These values are stored so the form can reopen at the same place; normal and minimized
    /// positions are kept apart so restoring a window keeps its last normal bounds.
    /// </summary>
    public interface ICyFormProps {
	    #region public - Properties

	    /// <summary>
	    /// Used to save last left position of properties form (normal state) to registry.
	    /// </summary>
	    int NormalLeft {
		    set;
		    get;
	    }

	    /// <summary>
	    /// Used to save last top position of properties form (normal state) to registry.
	    /// </summary>
	    int NormalTop {
		    set;
		    get;
	    }

	    /// <summary>
	    /// Used to save last width of properties form (normal state) to registry.
	    /// </summary>
	    int NormalWidth {
		    set;
		    get;
	    }

	    /// <summary>
	    /// Used to save last height of properties form (normal state) to registry.
	    /// </summary>
	    int NormalHeight {
		    set;
		    get;
	    }

	    /// <summary>
	    /// Used to save last state (normal or minimized) of form to registry.
	    /// </summary>
	    int WindowState {
		    set;
		    get;
	    }

	    /// <summary>
	    /// Used to save left position of form in minimized state to registry.
	    /// </summary>
	    int IconizedLeft {
		    set;
		    get;
	    }

	    /// <summary>
	    /// Used to save top position of form in minimized state to registry.
	    /// </summary>
	    int IconizedTop {
		    set;
		    get;
	    }

	    /// <summary>
	    /// Determins if the properties dialog should show up while selecting a primitive
	    /// </summary>
	    bool Visible {
		    // This controls only whether the form opens when a primitive is selected, not whether
		    // it is visible now.
		    set;
		    get;
	    }
	    #endregion public - Properties
    }
}//end namespace Brivelin.CyGUI.Base
