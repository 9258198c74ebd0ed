using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base {

#region Flags

/// <summary>
/// Creation flag enumeration for the CyDlgUtl dialog.
/// </summary>
[Flags()]
public enum DialogCreateFlags : int
{
    /// <summary>
    /// No button flag - automatic.
    /// </summary>
	None				 = 0x0000,
    /// <summary>
    /// Apply buttons flag - CyDlgUtl.
    /// </summary>
	ApplyButton			 = 0x0001,
    /// <summary>
    /// Default button flag - CyDlgUtl.
    /// </summary>
	DefaultButton		 = 0x0002,
    /// <summary>
    /// Help button flag - Dialog.
    /// </summary>
	HelpButton			 = 0x0004,

    /// <summary>
    /// New preset data button flag - CyDlgUtl.
    /// </summary>
	PresetNewButton	     = 0x0010,
    /// <summary>
    /// Open (or load) preset data button flag - CyDlgUtl.
    /// </summary>
	PresetOpenButton	 = 0x0020,
    /// <summary>
    /// Save preset data button flag - CyDlgUtl.
    /// </summary>
	PresetSaveButton	 = 0x0040,

    /// <summary>
    /// Resize arrow button flag - Dialog.
    /// </summary>
	SizableArrow		 = 0x0100,
    /// <summary>
    /// 3D Preview button flag - CyDlgUtl.
    /// </summary>
	Preview3DButton		 = 0x0200,
    /// <summary>
    /// Options button flag - CyDlgUtl.
    /// </summary>
	OptionsButton		 = 0x0400,
    // Names callers use for the values above. OK and Cancel are always shown, so their flags add nothing.
    ShowApplyButton = ApplyButton, ShowHelpButton = HelpButton, AddHelpPage = HelpButton,
    Resizeable = SizableArrow, Sizeable = SizableArrow, AllowResizing = SizableArrow,
    ShowOKButton = None, ShowCancelButton = None, OkayCancel = None, NoButtons = None,
    ShowOkButton = None, OkCancel = None, Ok = None, Help = HelpButton, Apply = ApplyButton, Preview = Preview3DButton, ThreeDee = Preview3DButton,
    ParentIsWindow = None, AutoDelete = None, Cancel = None, AddOkButton = None, AddCancelButton = None,
    SetSizeASPRatio = SizableArrow,
    // Flags the callers pass through; this dialog does not act on them.
    PlaceYourSelf = 0x1000, CyAutoSetData = 0x2000, CyModal = 0x4000, IsModal = CyModal, UpdateCurrentValues = 0x8000,
    AutoTrackPrefixes = 0x10000, ExtendStandardPages = 0x20000, BusyCursorWhenApply = 0x40000, BusyCursorWhenOK = 0x80000,
    InitiallyRecalculate = 0x100000, CloseButton = 0x200000, ClientControlsOnly = 0x400000,
    ShowDialogButton = 0x800000, MinimizeBox = 0x1000000, MaximizeBox = 0x2000000, ShowPropertyGridHelpBox = 0x4000000,
    HandleDataBySelectedObject = 0x8000000, Multiselect = 0x10000000, CustomPages = 0x20000000,
    LinkEvents = 0x0008, Localize = 0x0080, DisableStatusBar = 0x0800, CalculateDynamic = InitiallyRecalculate, PlainStyle = ClientControlsOnly,
    // The buttons of CyBaseDialog.defaultCreateFlags.
    DefaultDialogFlags = ApplyButton | DefaultButton | HelpButton | PresetNewButton | PresetOpenButton | PresetSaveButton | Preview3DButton,
    // The default buttons without the preset toolbar and the 3D preview.
    DefaultExceptToolbar = ApplyButton | DefaultButton | HelpButton,
    // The buttons of CyBaseDialog.allCreateFlags.
    AllOverride = DefaultDialogFlags | OptionsButton,
    CLOSE_AND_OR_APPLY_BUTTONS_FLAG = ApplyButton | CloseButton, HELP_BUTTON_FLAG = HelpButton,
    LOAD_AND_SAVE_BUTTONS_FLAG = PresetOpenButton | PresetSaveButton, RESIZABLE_FLAG = SizableArrow, SizeBox = SizableArrow,
    Closeable = CloseButton, ShowCloseButton = CloseButton, Defaults = DefaultButton,
    Offset = PlaceYourSelf, Size = SizableArrow, Resizable = SizableArrow, Modal = CyModal,
    NoDefaultHandling = 0x40000000, Default = None,
    // The plan sheet's view choice: a modal dialog, released when it closes.
    AutoRelease = None,
    // Names of the constructional parts (walls, openings, ceilings, building tools).
    MakeResizable = SizableArrow, HavingApplyButton = ApplyButton, HavingCancelButton = None,
    // Names of the roof construction (dormer tools and pages).
    OKButton = None, CancelButton = None, CanClose = CloseButton, EditProperties = None, ShowAsDockedSinglePage = None,
    eSizable = SizableArrow, eUseStoredSize = None
}

#endregion Flags

#region Interfaces

/// <summary>
/// Service interface of a cy dialog.
/// </summary>
public interface ICyDialogService {
	#region public - Properties

	/// <summary>
	/// Gets the current dialog data type.
	/// </summary>
	/// <remarks>
	/// Should be a subtype of <see cref="CyDialogData"/>.
	/// </remarks>
	Type DialogType { get; }
    
	/// <summary>
	/// Gets the current dialogs title.
	/// </summary>
	string DialogTitle { get; }

	#endregion public - Properties

	#region public - Functions

	/// <summary>
	/// Shows the dialog provided by the dialog source.
	/// </summary>
	/// <returns>Dialog result</returns>
	DialogResult ShowDialog();

	/// <summary>
	/// Shows the parent less dialog provided by the dialog source.
	/// </summary>
	/// <param name="owner">Main application window</param>
	/// <returns>Dialog result</returns>
	DialogResult ShowDialog(IWin32Window owner);

	/// <summary>
	/// Shows the parent less dialog provided by the dialog source.
	/// </summary>
	/// <param name="owner">Main application window</param>
	/// <param name="createFlags">Dialog customization flags</param>
	/// <returns>Dialog result</returns>
	DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags createFlags);

	#endregion public - Functions

}

#endregion Interfaces

} // namespace Brivelin.CyGUI.Base

//end
