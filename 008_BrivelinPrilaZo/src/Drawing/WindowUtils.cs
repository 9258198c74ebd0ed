using System;
using System.Resources;

using Brivelin.PrilaZo.Win32;
using System.Drawing;

namespace Brivelin.PrilaZo.Drawing {
    public sealed class WindowUtils {
        private WindowUtils() {}

        public static Bitmap CaptureScreen() {
            // A null window gives the DC of the whole screen. Copying starts at 0,0, so on
            // multi-monitor setups with negative virtual-screen origins only part of the desktop
            // is captured.
            return CaptureWindow(IntPtr.Zero, System.Windows.Forms.SystemInformation.VirtualScreen.Width, System.Windows.Forms.SystemInformation.VirtualScreen.Height);
        }

        public static Bitmap CaptureWindow(IntPtr windowHandle, int width, int height) {
            IntPtr hdcSrc = User32Api.GetDC(windowHandle);
            Bitmap outImage = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(outImage);

            IntPtr hdcDest = g.GetHdc();
            // SRCCOPY copies pixels straight across; the source DC is released only after the
            // copy.
            Gdi32Api.BitBlt(hdcDest, 0, 0, outImage.Width, outImage.Height, hdcSrc, 0, 0, (int)Gdi32Api.RasterOperations.SRCCOPY);
			User32Api.ReleaseDC(windowHandle, hdcSrc);
            g.ReleaseHdc(hdcDest);
            g.Dispose();

            return outImage;
        }
    }
}
