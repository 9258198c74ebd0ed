// Stand-in for Infragistics.Win.Appearance (Infragistics Windows Forms): a plain holder of look settings
// that the stand-in controls copy onto the Windows Forms control they are built on.
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// Appearance and FontData only hold values here. The added ApplyTo extension copies the back
    /// color, the fore color and the font onto a Windows Forms control, while gradients, images,
    /// borders and alpha are stored but never drawn.
    /// </summary>
    public class Appearance
    {
        public Appearance() { }
        public Appearance(string key) { Key = key; }
        public string Key { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public BackHatchStyle BackHatchStyle { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public object Image { get; set; }
        public Image ImageBackground { get; set; }
        public Color BackColorDisabled { get; set; }
        public Color BackColorDisabled2 { get; set; }
        public Alpha BorderAlpha { get; set; }
        public FontData FontData { get; } = new FontData();
    }

    /// <summary>Font settings of an appearance.</summary>
    public class FontData
    {
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public DefaultableBoolean Underline { get; set; }
        public string BoldAsString { get => Bold.ToString(); set => Bold = ParseBool(value); }
        private static DefaultableBoolean ParseBool(string s) => string.IsNullOrEmpty(s) ? DefaultableBoolean.Default : (DefaultableBoolean)System.Enum.Parse(typeof(DefaultableBoolean), s, true);

        /// <summary>The font these settings make from the given one.</summary>
        public Font Apply(Font font)
        {
            if (font == null || Name == null && SizeInPoints <= 0 && Bold == DefaultableBoolean.Default && Italic == DefaultableBoolean.Default && Underline == DefaultableBoolean.Default) return font;
            var style = font.Style;
            if (Bold != DefaultableBoolean.Default) style = Bold == DefaultableBoolean.True ? style | FontStyle.Bold : style & ~FontStyle.Bold;
            if (Italic != DefaultableBoolean.Default) style = Italic == DefaultableBoolean.True ? style | FontStyle.Italic : style & ~FontStyle.Italic;
            if (Underline != DefaultableBoolean.Default) style = Underline == DefaultableBoolean.True ? style | FontStyle.Underline : style & ~FontStyle.Underline;
            return new Font(Name ?? font.FontFamily.Name, SizeInPoints > 0 ? SizeInPoints : font.SizeInPoints, style);
        }
    }

    /// <summary>Copies the settings of an appearance onto a Windows Forms control.</summary>
    public static class AppearanceApplier
    {
        public static void ApplyTo(this Appearance a, System.Windows.Forms.Control c)
        {
            if (a == null || c == null) return;
            if (!a.BackColor.IsEmpty) try { c.BackColor = a.BackColor; } catch (System.ArgumentException) { } // transparent where the control has no such support
            if (!a.ForeColor.IsEmpty) c.ForeColor = a.ForeColor;
            var font = a.FontData.Apply(c.Font);
            if (font != c.Font) c.Font = font;
        }
    }
}
