/*
 * Wraps a System.Drawing Graphics in its raw GDI device context so that lines, rectangles,
 * ellipses and arcs can be drawn through gdi32 calls. The constructor takes the HDC from the
 * Graphics, creates a solid pen, selects it and sets the copy-pen mix mode, keeping the previous
 * pen and mode. Every Draw method then uses that shared HDC and pen. Dispose puts the old mode and
 * pen back, deletes the pen and hands the HDC back, so an instance should be disposed before the
 * Graphics is used again.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Brivelin.PrilaZo.Drawing {
    /// <summary>
    /// Provides support for drawing directly onto an existing Graphics instance.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public sealed class GdiDrawing : IDisposable {
        // Binary Raster operations

        private const int R2_MASKPENNOT = 0x05;
        private const int R2_XORPEN = 0x07;
        private const int R2_NOTXORPEN = 0x0A;
        /// <summary>
        /// The constructors select this mode, which paints the plain pen colour over the existing
        /// pixels.
        /// </summary>
        private const int R2_COPYPEN = 0x0D;

        /// <summary>
        /// Pen colour for the one-argument constructor; 0 is what RGB(0, 0, 0) returns.
        /// </summary>
        private const int STANDARD_COLOR = 0;

        /// <summary>
        /// Packs the channels as a GDI colour value with red in the low byte and blue in bits 16 to
        /// 23, e.g. RGB(255, 0, 0) = 255 and RGB(0, 0, 255) = 16711680. Nothing masks the inputs,
        /// so they are expected in 0 to 255; RGB(256, 0, 0) gives 256, the same as RGB(0, 1, 0).
        /// </summary>
        public static int RGB(int R, int G, int B) {
            return (int)(R | (G << 8) | (B << 16));
        }

        // Implementing IDisposable https://www.dofactory.com/c-sharp-design-patterns/disposable
        private bool mDisposed;

        private System.Drawing.Graphics mGraphics;
        /// <summary>
        /// Mix mode the HDC had before the constructor ran, as returned by SetROP2, and put back on
        /// dispose.
        /// </summary>
        private int mBinaryRasterOperation;

        private IntPtr mGraphicsHandle = IntPtr.Zero;
        private IntPtr mPenHandle = IntPtr.Zero;
        /// <summary>
        /// Pen that was selected before this one; reselecting it on dispose takes the created pen
        /// out of the HDC so it can be deleted.
        /// </summary>
        private IntPtr mOldObjectHandle = IntPtr.Zero;

        public GdiDrawing(System.Drawing.Graphics graphics) {
            if(graphics == null) throw new ArgumentNullException();

            mGraphics = graphics;
            // GetHdc holds the HDC until ReleaseHdc in Dispose, and meanwhile the Graphics itself
            // should not be drawn on.
            mGraphicsHandle = graphics.GetHdc();
            mPenHandle = CreatePen(PenStyles.PS_SOLID, 1, STANDARD_COLOR);

            mBinaryRasterOperation = SetROP2(mGraphicsHandle, R2_COPYPEN);
            mOldObjectHandle = SelectObject(mGraphicsHandle, mPenHandle);
        }

        public GdiDrawing(System.Drawing.Graphics graphics, int penWidth, int penColorRGB) {
            if(graphics == null) throw new ArgumentNullException();

            mGraphics = graphics;
            mGraphicsHandle = graphics.GetHdc();
            mPenHandle = CreatePen(PenStyles.PS_SOLID, penWidth, penColorRGB);

            mBinaryRasterOperation = SetROP2(mGraphicsHandle, R2_COPYPEN);
            mOldObjectHandle = SelectObject(mGraphicsHandle, mPenHandle);
        }

        ~GdiDrawing() {
            Dispose(false);
        }

        /// <summary>
        /// Undoes the constructor in reverse: mix mode, then old pen, then deleting the pen and
        /// releasing the HDC; mDisposed turns a second call into a no-op.
        /// </summary>
        private void Dispose(bool disposing) {
            if(!mDisposed) {
                // Release the unmanaged resources.
                SetROP2(mGraphicsHandle, mBinaryRasterOperation);
                SelectObject(mGraphicsHandle, mOldObjectHandle);
                DeleteObject(mPenHandle);
                mGraphics.ReleaseHdc(mGraphicsHandle);

                mGraphicsHandle = IntPtr.Zero;
                mPenHandle = IntPtr.Zero;
                mOldObjectHandle = IntPtr.Zero;
                mBinaryRasterOperation = 0;
            }

            mDisposed = true;
        }

        #region IDisposable

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region P/Invoke Declarations

        [DllImport("gdi32.dll")]
        private static extern int SetROP2(IntPtr hdc, int style);

        private enum PenStyles : int {
            PS_SOLID		= 0,	//solid
            PS_DASH			= 1,	//dash
            PS_DOT			= 2,	//dot
            PS_DASHDOT		= 3,	//dash dot
            PS_DASHDOTDOT	= 4		//dash dot dot
        }

        [DllImport("gdi32.dll")]
        private static extern IntPtr CreatePen(PenStyles penStyle, int width, int color);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr graphicsObject);

        [DllImport("gdi32.dll")]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr penObject);

        [DllImport("gdi32.dll")]
        private static extern void Rectangle(IntPtr hdc, int topLeftX, int topLeftY, int bottomRightX, int bottomRightY);

        [DllImport("gdi32.dll")]
        private static extern void Ellipse(IntPtr hdc, int topLeftX, int topLeftY, int bottomRightX, int bottomRightY);

        [DllImport("gdi32.dll")]
        private static extern void Arc(IntPtr hdc, int topLeftX, int topLeftY, int bottomRightX, int bottomRightY, int startPointX, int startPointY, int endPointX, int endPointY);

        [DllImport("gdi32.dll")]
        private static extern IntPtr GetStockObject(int stock);

        [DllImport("gdi32.dll")]
        private static extern bool MoveToEx(IntPtr hdc, int startPointX, int startPointY, IntPtr prevPoint);

        [DllImport("gdi32.dll")]
        private static extern bool LineTo(IntPtr hdc, int endPointX, int endPointY);

        #endregion

        public void DrawLine(System.Drawing.Point startPoint, System.Drawing.Point endPoint) {
            // MoveToEx only sets the current position, and IntPtr.Zero skips returning the old
            // one; LineTo then draws with the selected pen and leaves the position at the end
            // point.
            MoveToEx(mGraphicsHandle, startPoint.X, startPoint.Y, IntPtr.Zero);
            LineTo(mGraphicsHandle, endPoint.X, endPoint.Y);
        }

        public void DrawLine(int startX, int startY, int endX, int endY) {
            MoveToEx(mGraphicsHandle, startX, startY, IntPtr.Zero);
            LineTo(mGraphicsHandle, endX, endY);
        }

        public void DrawRectangle(System.Drawing.Point topLeft, System.Drawing.Point bottomRight) {
            // The outline uses the selected pen; the inside is filled with whatever brush the HDC
            // already has, because this class never selects one.
            Rectangle(mGraphicsHandle, topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }

        public void DrawArc(System.Drawing.Point topLeft, System.Drawing.Point bottomRight, System.Drawing.Point startPoint, System.Drawing.Point endPoint) {
            // Follows the ellipse bounded by the two corners, from the ray through startPoint to
            // the ray through endPoint, in the HDC's current arc direction.
            Arc(mGraphicsHandle, topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y, startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
        }

        public void DrawEllipse(System.Drawing.Point topLeft, System.Drawing.Point bottomRight) {
            Ellipse(mGraphicsHandle, topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }
    }
}
