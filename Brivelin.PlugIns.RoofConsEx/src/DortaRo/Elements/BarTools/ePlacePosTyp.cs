/*
 * Horizontal placement choice: left, center or right, numbered 0 to 2.
 */
namespace DortaRo.Elements.BarTools
{
    public enum ePlacePosTyp
    {
        left,
        center,
        right
    }
}
