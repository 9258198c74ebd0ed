/*
 * Grabs screen pixels into new Bitmaps, either the whole virtual desktop through
 * Graphics.CopyFromScreen or one window's device context through BitBlt. Each returned Bitmap
 * belongs to the caller.
 */
using System;
using System.Resources;

using Brivelin.PrilaZo.Win32;
using System.Drawing;

namespace Brivelin.PrilaZo.Drawing {
    public sealed class WindowUtils {
        private WindowUtils() {}

        public static Bitmap CaptureScreen() {
            // Copying starts at the virtual-screen origin, so on multi-monitor setups with
            // negative virtual-screen origins the whole desktop is captured.
            Rectangle virtualScreen = System.Windows.Forms.SystemInformation.VirtualScreen;
            Bitmap outImage = new Bitmap(virtualScreen.Width, virtualScreen.Height);
            using (Graphics g = Graphics.FromImage(outImage)) {
                g.CopyFromScreen(virtualScreen.X, virtualScreen.Y, 0, 0, virtualScreen.Size);
            }
            return outImage;
        }

        public static Bitmap CaptureWindow(IntPtr windowHandle, int width, int height) {
            // GetDC gives the window's client-area DC; the copy starts at the client origin and
            // covers the width and height the caller gives.
            IntPtr hdcSrc = User32Api.GetDC(windowHandle);
            Bitmap outImage = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(outImage);

            IntPtr hdcDest = g.GetHdc();
            Gdi32Api.BitBlt(hdcDest, 0, 0, outImage.Width, outImage.Height, hdcSrc, 0, 0, (int)Gdi32Api.RasterOperations.SRCCOPY);
			// Both DCs are handed back before the Graphics is disposed, and the source DC goes
			// back to the same window it came from.
			User32Api.ReleaseDC(windowHandle, hdcSrc);
            g.ReleaseHdc(hdcDest);
            g.Dispose();

            return outImage;
        }
    }
}
