/*
 * Signed direction for a move: Left is -1 and Right is +1.
 */
namespace Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview
{
    public enum eMoveDirection
    {
        Left = -1,
        Right =1
    }

}
