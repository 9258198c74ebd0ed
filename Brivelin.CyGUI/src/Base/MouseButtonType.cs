namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Distinguishes between mouse buttons.
    /// </summary>
    public enum MouseButtonType { Any, Left, Middle, Right }
}
