/*
 * Declares the color sort orders None, Alphabetical and HSB, and the color-changed delegate.
 */
namespace Brivelin.CyGUI.Controls.ColorSelection
{
    public enum ColorsSortOrder { None, Alphabetical, HSB }

    #region Event Handler
    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);
    #endregion
}
