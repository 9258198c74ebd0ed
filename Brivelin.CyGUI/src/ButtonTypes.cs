using System;

namespace Brivelin.CyGUI
{
    /// <summary>
    /// Represents a method called after a button has been clicked.
    /// </summary>
    public delegate void ButtonClickHandler(Guid buttonGuid, object data);

    /// <summary>
    /// Represents a method called after a button has been right clicked.
    /// </summary>
    public delegate void ButtonRightClickHandler(Guid buttonGuid, object data);

    /// <summary>
    /// Enumeration of button types.
    /// </summary>
    public enum ButtonType : int
    {
        /// <summary>
        /// Button opening a popup.
        /// </summary>
        PopupButton = 0,
        /// <summary>
        /// Simple push button.
        /// </summary>
        PushButton = 1,
        /// <summary>
        /// Button with a checked state.
        /// </summary>
        CheckButton = 2,
        NormalButton = PushButton, ExclusiveWorkingState = CheckButton
    }
}
