// Stand-in for the theme drawing support of Infragistics.Win (Infragistics Windows Forms) that ThemedExplorer
// builds on: the Windows XP visual styles (uxtheme) wrapper, theme items, draw parameters and image backgrounds.
// The host has no visual styles library under Mono: ThemesSupported is false there and theme parts are not drawn
// (the callers then draw plainly).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;

namespace Infragistics.Win
{
    [Flags]
    public enum UIElementButtonState { MouseOver = 2, MouseDown = 4, MouseDownAndOver = MouseDown | MouseOver, Inactive = 8 }
    public enum ThemeColorProperty { BORDERCOLOR = 3801, FILLCOLOR = 3802, TEXTCOLOR = 3803, GRADIENTCOLOR1 = 3810, GRADIENTCOLOR2 = 3811 }
    public enum AlphaBlendMode { Default, Standard, Optimized, Disabled }
    public enum ImageBackgroundStyle { Default, Centered, Tiled, Stretched }

    /// <summary>Widths of the four edges; Scaled tells whether they follow the display resolution.</summary>
    public class Margins
    {
        public Margins(int left, int top, int right, int bottom, bool scaled) { Left = left; Top = top; Right = right; Bottom = bottom; Scaled = scaled; }
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
        public bool Scaled { get; }
    }

    /// <summary>Edges of a background image that are kept unstretched.</summary>
    public struct ImageBackgroundStretchMargins
    {
        public ImageBackgroundStretchMargins(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left, Top, Right, Bottom;
    }

    /// <summary>The resolved look values an element is drawn with.</summary>
    public struct AppearanceData
    {
        public Image ImageBackground;
        public ImageBackgroundStyle ImageBackgroundStyle;
        public ImageBackgroundStretchMargins ImageBackgroundStretchMargins;
    }

    /// <summary>What an element is drawn with and where.</summary>
    public struct UIElementDrawParams
    {
        public Graphics Graphics;
        public AlphaBlendMode AlphaBlendMode;
        public Rectangle InvalidRect;
        public UIElement Element;
    }

    public static class DrawUtility
    {
        /// <summary>Draws the appearance's background image into rect: stretched with its margins kept (a
        /// nine-part draw), centred or tiled.</summary>
        public static void DrawImageBackground(Graphics g, ref AppearanceData appearance, AlphaBlendMode mode, Rectangle rect, UIElement element, Region clip)
        {
            var img = appearance.ImageBackground;
            if (img == null || rect.Width <= 0 || rect.Height <= 0) return;
            if (appearance.ImageBackgroundStyle == ImageBackgroundStyle.Centered) { g.DrawImage(img, rect.X + (rect.Width - img.Width) / 2, rect.Y + (rect.Height - img.Height) / 2, img.Width, img.Height); return; }
            if (appearance.ImageBackgroundStyle == ImageBackgroundStyle.Tiled) { using (var b = new TextureBrush(img, WrapMode.Tile)) g.FillRectangle(b, rect); return; }
            var m = appearance.ImageBackgroundStretchMargins;
            int[] sx = { 0, m.Left, img.Width - m.Right, img.Width }, sy = { 0, m.Top, img.Height - m.Bottom, img.Height };
            int[] dx = { rect.Left, rect.Left + m.Left, rect.Right - m.Right, rect.Right }, dy = { rect.Top, rect.Top + m.Top, rect.Bottom - m.Bottom, rect.Bottom };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    var dst = Rectangle.FromLTRB(dx[i], dy[j], dx[i + 1], dy[j + 1]);
                    if (dst.Width > 0 && dst.Height > 0 && sx[i + 1] > sx[i] && sy[j + 1] > sy[j])
                        g.DrawImage(img, dst, sx[i], sy[j], sx[i + 1] - sx[i], sy[j + 1] - sy[j], GraphicsUnit.Pixel);
                }
        }
    }

    /// <summary>GDI calls of the library.</summary>
    public class NativeWindowMethods
    {
        [DllImport("gdi32.dll")] public static extern bool DeleteObject(IntPtr hObject);
    }

    /// <summary>The Windows visual styles: whether they are on and the native calls around them.</summary>
    public static class XPThemes
    {
        private static bool? supported;

        /// <summary>True when the host draws visual styles (uxtheme is present and active).</summary>
        public static bool ThemesSupported
        {
            get
            {
                if (supported == null)
                {
                    try { supported = Environment.OSVersion.Platform == PlatformID.Win32NT && NativeWindowMethods.IsThemeActive(); }
                    catch (DllNotFoundException) { supported = false; }
                    catch (EntryPointNotFoundException) { supported = false; }
                }
                return supported.Value;
            }
        }

        public class NativeWindowMethods : Infragistics.Win.NativeWindowMethods
        {
            public const uint LOAD_LIBRARY_AS_DATAFILE = 0x2;
            public enum ResourceImageType : uint { IMAGE_BITMAP = 0 }
            [Flags] public enum LoadImageOptions : uint { CREATEDIBSECTION = 0x2000 }
            public enum EXPLORERBAR_PARTS { EBP_HEADERBACKGROUND = 1, EBP_HEADERCLOSE = 2, EBP_IEBARMENU = 4, EBP_NORMALGROUPBACKGROUND = 5, EBP_NORMALGROUPCOLLAPSE = 6, EBP_NORMALGROUPEXPAND = 7, EBP_NORMALGROUPHEAD = 8, EBP_SPECIALGROUPBACKGROUND = 9, EBP_SPECIALGROUPCOLLAPSE = 10, EBP_SPECIALGROUPEXPAND = 11, EBP_SPECIALGROUPHEAD = 12 }
            public enum EXPLORERBAR_CLASSPARTS { EBP_NORMALGROUPBACKGROUND, EBP_NORMALGROUPHEAD, EBP_NORMALITEM, EBP_SPECIALGROUPBACKGROUND, EBP_SPECIALGROUPHEAD, EBP_SPECIALGROUPITEM }
            public enum EXPLORERBAR_HEADERCLOSE_STATES { EBHC_NORMAL = 1, EBHC_HOT = 2, EBHC_PRESSED = 3 }

            [StructLayout(LayoutKind.Sequential)]
            public struct BITMAP { public int bmType, bmWidth, bmHeight, bmWidthBytes; public ushort bmPlanes, bmBitsPixel; public IntPtr bmBits; }

            [DllImport("uxtheme.dll")] public static extern bool IsThemeActive();
            [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)] public static extern int GetCurrentThemeName(StringBuilder themeFileName, int maxNameChars, StringBuilder colorBuff, int maxColorChars, StringBuilder sizeBuff, int maxSizeChars);
            [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)] public static extern IntPtr OpenThemeData(IntPtr hwnd, string classList);
            [DllImport("uxtheme.dll")] public static extern int CloseThemeData(IntPtr hTheme);
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)] public static extern IntPtr LoadLibraryEx(string fileName, IntPtr file, uint flags);
            [DllImport("kernel32.dll")] public static extern bool FreeLibrary(IntPtr module);
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)] public static extern IntPtr FindResource(IntPtr module, IntPtr name, string type);
            [DllImport("kernel32.dll")] public static extern int SizeofResource(IntPtr module, IntPtr resInfo);
            [DllImport("kernel32.dll")] public static extern IntPtr LoadResource(IntPtr module, IntPtr resInfo);
            [DllImport("user32.dll", CharSet = CharSet.Unicode)] public static extern IntPtr LoadImage(IntPtr instance, string name, ResourceImageType type, int cx, int cy, LoadImageOptions load);
            [DllImport("gdi32.dll", EntryPoint = "GetObject")] public static extern int GetBitmap(IntPtr hgdiobj, int cbBuffer, ref BITMAP bmp);
        }
    }

    /// <summary>A visual styles class (e.g. "EXPLORERBAR") whose parts are drawn from the current theme. Without
    /// visual styles nothing is drawn (false), sizes are empty and colours Color.Empty.</summary>
    public abstract class ThemeItemBase
    {
        private readonly string className;
        protected ThemeItemBase(string className) { this.className = className; }
        public string ClassName => className;

        /// <summary>Drops what was read from the theme (the theme changed).</summary>
        public void Reset() => ThemeHandleReset();
        protected virtual void ThemeHandleReset() { }

        public Size GetThemeItemSize(ref UIElementDrawParams drawParams, int part, int state) => GetThemeItemSize(drawParams.Graphics, part, state);
        public Size GetThemeItemSize(Graphics g, int part, int state) => Size.Empty;
        public bool DrawThemeBackground(ref UIElementDrawParams drawParams, int part, int state, Rectangle rect, Rectangle clipRect) => false;
        public bool DrawSystemSizeItemPart(ref UIElementDrawParams drawParams, int part, int state, Rectangle rect) => false;
        public Color GetThemeColor(int part, int state, ThemeColorProperty property) => Color.Empty;
    }
}
