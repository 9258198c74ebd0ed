using System.Windows.Forms;
using System.Collections;

namespace Brivelin.CyGUI.Base {
#region Interfaces

/// <summary>
/// Interface for classes, whose objects are providing a standard double-sided dialog.
/// </summary>
/// <remarks>
/// This interface should be implemented as well by a source, as by a target dialog
/// unit class. That means by a dialog data class.
/// </remarks>
public interface ICyDialogObject : ICyDialogService {
	#region Implementation - Functions

	/// <summary>
	/// Resolves the objects runtime type name and provides a case depending
	/// naming string.
	/// </summary>
	/// <param name="nameCase">Case of type name string.</param>
	/// <returns>A type name string.</returns>
	string GetTypeName(TypeNameCase nameCase);

	/// <summary>
	/// Pre-processing function before calling AddDialogPages 
	/// at ICyDialogPageProvider.
	/// </summary>
	/// <param name="args"><see cref="CyDialogPageArgs"/></param>
	/// <returns>Container of selected dialog data objects</returns>
	IList PreparePageDialog(CyDialogPageArgs args);

	/// <summary>
	/// Empty the specified dialog pages of the object implementing this interface
	/// and build it from scratch.
	/// </summary>
	/// <param name="args"><see cref="CyDialogPageArgs"/></param>
	/// <returns>Container of selected data objects</returns>
	IList AddDialogPages(CyDialogPageArgs args);

	/// <summary>
	/// Gets the dialog data from the object.
	/// </summary>
	/// <param name="deepCopyDataObjects">True copy data objects deep, otherwise flat.</param>
	/// <returns>Container of dialog data objects</returns>
	IList GetDataFromObject(bool deepCopyDataObjects);

	/// <summary>
	/// Apply the data from a dialog page to the object providing those pages.
	/// <see cref="AddDialogPages"/>
	/// </summary>
	/// <param name="modifiedDataObjects">Modified data objects</param>
	/// <param name="eventArgs"><see cref="CyDialogChangeEventArgs"/></param>
	/// <returns>False if operation has been cancelled, otherwise true</returns>
	bool ApplyDataToObject(IList modifiedDataObjects, CyDialogChangeEventArgs eventArgs);

	/// <summary>
	/// Apply the data from a dialog page to the object providing those pages.
	/// <see cref="AddDialogPages"/>
	/// </summary>
	/// <param name="modifiedData">Modified data</param>
	/// <param name="eventArgs"><see cref="CyDialogChangeEventArgs"/></param>
	/// <returns>False if operation has been cancelled, otherwise true</returns>
	bool ApplyDataToObject(CyDialogData modifiedData, CyDialogChangeEventArgs eventArgs);

	/// <summary>
	/// Prepare the dialog process - master.
	/// </summary>
	/// <returns>True if successful, false if not (update not possible).</returns>
	bool InitializeUpdate();

	/// <summary>
	/// Finalize the last dialog process - master.
	/// </summary>
	/// <param name="initializeResult">Usually the result of <see cref="InitializeUpdate"/></param>
	void FinalizeUpdate(bool initializeResult);

	#endregion Implementation - Functions

	#region Properties

	/// <summary>
	/// Indicates whether objects of this type have fellow objects.
	/// </summary>
	bool HasFellowObjects { get; }
    
	/// <summary>
	/// Gets the fellow objects.
	/// </summary>
	CyDialogFellowObjectList FellowObjects { get; }
    
	#endregion Properties
}

#endregion Interfaces

} // namespace Brivelin.CyGUI.Base

//end
