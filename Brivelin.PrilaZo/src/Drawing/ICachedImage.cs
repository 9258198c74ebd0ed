/*
 * Read-only view of a cached image's name and image, with a settable reference count.
 */
namespace Brivelin.PrilaZo.Drawing
{
    using System.Drawing;

    public interface ICachedImage
    {
        string FileName { get; }
        Image Image { get; }
        int ReferenceCount { get; set; }
    }
}
