using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Distinguishes between list bar item styles.
    /// Text = Only the text field will be filled and drawn.
    /// Picture = Only the image field will be filled and drawn.
    /// TextAndPicture = Both text and image fields will be filled and drawn.
    /// Divider = A line divider will be drawn, text field and image field will be ignored.
    /// </summary>
    public enum ListBarItemStyle { Text, Picture, TextAndPicture, Divider }

    /// <summary>
    /// Distinguishes between list bar item states.
    /// Normal = the list item is in its normal state.
    /// Focus = the mouse cursor overlaps the list item.
    /// Selected = the list item is selected.
    /// </summary>
    public enum ListBarItemState { Normal, Focus, Selected }

    /// <summary>
    /// Where an item's text sits relative to its picture, for the TextAndPicture style.
    /// </summary>
    public enum ListBarItemTextAlign { Bottom, Right, Top, Left }

    /// <summary>
    /// Distinguishes between list bar styles.
    /// Vertical = List bar list items will be drawn one below the other.
    /// Horizontal = List bar list items will be drawn one near the other from left to right side.
    /// </summary>
    public enum ListBarStyle { Vertical, Horizontal }

    /// <summary>
    /// Distinguishes between list item colors provided by cyThemeInfo.
    /// </summary>
    public enum ListItemColorType
    {
        /// <summary>
        /// Each ListItemColorType value chooses one colour from the theme.
        /// </summary>
        Background,
        Border,
        Text,
        /// <summary>
        /// Focus colours apply while the mouse cursor is over an item, matching
        /// ListBarItemState.Focus.
        /// </summary>
        FocusBackground,
        FocusBorder,
        /// <summary>
        /// Selected colours apply to items in ListBarItemState.Selected.
        /// </summary>
        SelectedBackground,
        SelectedBorder,
        /// <summary>
        /// Used only to draw items with ListBarItemStyle.Divider, which have no text or image.
        /// </summary>
        Divider,
        SelectedText,
        FocusText
    }

    #region Event Handler

    /// <summary>
    /// Signatures for the list bar's image, border style and colour change notifications.
    /// </summary>
    public delegate void ImageChangedEventHandler(object sender, ImageChangedEventArgs e);
    public delegate void ItemBorderStyleChangedEventHandler(object sender, ItemBorderStyleChangedEventArgs e);
    public delegate void ItemColorChangedEventHandler(object sender, ItemColorChangedEventArgs e);
    #endregion

}
