/*
 * Two fade directions for alpha forms: FadeIn is 0 and FadeOut is 1.
 */
namespace Brivelin.CyGUI.Controls.AlphaForms
{
    public enum FadeType
    {
        FadeIn,FadeOut
    }
}
