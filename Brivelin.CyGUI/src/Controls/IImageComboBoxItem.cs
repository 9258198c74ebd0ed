/*
 * A read-only text and image pair for an image combo box item.
 */
using System.Drawing;

namespace Brivelin.CyGUI.Controls
{
    public interface IImageComboBoxItem
    {
        string Text { get; }
        Image Image { get; }
    }
}
