using System.Windows.Forms;

namespace Brivelin.CyGUI.Base {
#region Enumerations

/// <summary>
/// Enumeration of possible data event types used while processing a request event.
/// </summary>
public enum DialogDataEventType
{
	/// <summary>
	/// Request object has to fill or update the intermediate data.
	/// </summary>
	UpdateDialog,
	/// <summary>
	/// Request object has to fill or update the user dialog.
	/// </summary>
	UpdateDialogUI,
	/// <summary>
	/// Request object has to apply the data to object.
	/// </summary>
	AppliedToObject,
	/// <summary>
	/// Request object has to apply the raw data struct to data.
	/// </summary>
	AppliedToData,
	/// <summary>
	/// Request object has to decide what to do.
	/// </summary>
	DialogRequest,
	/// <summary>
	/// The data changed outside a dialog: applied to the target object.
	/// </summary>
	DataChanged = AppliedToObject,
	// Names of the constructional parts (walls, openings, ceilings, building tools).
	ParametersChanged = AppliedToObject
}

#endregion Enumerations

} // namespace Brivelin.CyGUI.Base

//end
