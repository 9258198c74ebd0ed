/*
 * Vertical placement choice: top, center or bottom, numbered 0 to 2.
 */
namespace DortaRo.Elements.BarTools
{
    public enum ePlacePosHeightTyp
    {
        top,
        center,
        bottom
    }
}
