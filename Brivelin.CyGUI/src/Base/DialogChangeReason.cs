namespace Brivelin.CyGUI.Base {
#region Enumerations

/// <summary>
/// Enumeration of possible dialog change reasons.
/// </summary>
public enum DialogChangeReason : int
{
	/// <summary>
	/// Unknown change reason. Can't process the change.
	/// </summary>
	Unknown					= 0,
	/// <summary>
	/// Visual parameter has changed, position, rotation etc. of the root object.
	/// </summary>
	VisualParamChanged		= 1,
	/// <summary>
	/// Visual parameter has changed, position, rotation etc. of a sub object.
	/// </summary>
	VisualSubParamChanged	= 2,
	/// <summary>
	/// Non visual parameter has changed, something else.
	/// </summary>
	NonVisualParamChanged	= 3,
	/// <summary>
	/// Material parameter has changed.
	/// </summary>
	MaterialChanged			= 4,
	/// <summary>
	/// A texture or shader has been transformed.
	/// </summary>
	TextureTransformed		= 5,
	/// <summary>
	/// The visual helper data has been changed.
	/// </summary>
	VisualHelperChanged		= 6,
	/// <summary>
	/// Apply raw data structure from intermediate form. Called during
	/// synchronization between cy dialog and intermediate data.
	/// </summary>
	ApplyData				= 7,
	/// <summary>
	/// The dialogs FinaliseDialog function is called. (For internal use)
	/// </summary>
	FinishingDialog			= 8,
	Edited = VisualParamChanged, MaterialReload = MaterialChanged,
	Changed = VisualParamChanged,
	// Another node or the whole object was chosen on a page: the highlight in the preview changes.
	NemTreeNodeSelected = VisualHelperChanged, Selection = VisualHelperChanged, ObjectChanged = VisualHelperChanged,
	// Names of the surface editor.
	Material = MaterialChanged, Dimensions = VisualParamChanged,
	// Names of the constructional parts (walls, openings, ceilings, building tools).
	Custom = VisualParamChanged,
	// The names the roof parts give: materials changed, data applied (with the dialog still open
	// or when it is finished with OK), the style, the geometry or other properties changed.
	MaterialsChanged = MaterialChanged, Apply = ApplyData, ApplyToFinished = FinishingDialog, OK = FinishingDialog,
	StyleChanged = VisualParamChanged, GeometryChanged = VisualParamChanged, PropertiesChanged = NonVisualParamChanged,
	// Names of the RoofConsEx bars (007): materials only, no change of the solids, a rebuild.
	Checked = MaterialChanged, UpdatedDisplayMaterial = MaterialChanged, Reconstruction = NonVisualParamChanged, Modified = VisualParamChanged, UpdatedParameters = VisualParamChanged
}

#endregion Enumerations

} // namespace Brivelin.CyGUI.Base

//end
