using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using Brivelin.PrilaZo.Win32;

namespace Brivelin.PrilaZo.Drawing {

    public sealed class ImageListUtils {
        private ImageListUtils() {}

        public static void AddIcon(Icon sourceIcon, ImageList destinationImageList) {
            destinationImageList.Images.Add(sourceIcon);
        }

        /// <summary>
        /// Calls the private Code once we convert this to Bitmap.
        /// </summary>
        /// <param name="sourceImage"></param>
        /// <param name="destinationImageList"></param>
        public static void AddImage(Image sourceImage, ImageList destinationImageList) {
            // This calls the private Bitmap overload. A non-Bitmap Image, such as a Metafile,
            // throws InvalidCastException.
            AddImage((Bitmap)sourceImage, destinationImageList);
        }

        /// <summary>
        /// Calls the private Code once we convert to Bitmap or Icon as applicable.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="destinationImageList"></param>
        public static void AddFromFile(string path, ImageList destinationImageList) {
            Bitmap sourceBitmap = new Bitmap(path);
            if(sourceBitmap != null) {
                if(sourceBitmap.RawFormat.Guid == ImageFormat.Icon.Guid) {
                    Icon sourceIcon = new Icon(path);
                    // The ImageList copies the icon when it is added, so the source can be
                    // disposed right after.
                    destinationImageList.Images.Add(Icon.FromHandle(sourceIcon.Handle));
                    sourceIcon.Dispose();
                }
                else {
                    // The private overload may replace the bitmap with a resized copy, but this
                    // original is still disposed here.
                    AddImage(sourceBitmap, destinationImageList);
                }

                sourceBitmap.Dispose();
            }
        }

        /// <summary>
        /// Calls the private Code once we gather the embedded resource from the assembly and convert to Icon or Bitmap.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="destinationImageList"></param>
        public static void AddEmbeddedResource(string resourceName, ImageList destinationImageList) {
            // The resource is looked up in this library's assembly, not in the caller's. A missing
            // name gives a null stream, and the Bitmap constructor throws.
            Bitmap sourceBitmap = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName));
            if(sourceBitmap != null) {
                if(sourceBitmap.RawFormat.Guid == ImageFormat.Icon.Guid) {
                    // The stream is opened a second time because the first one belongs to the
                    // Bitmap.
                    Icon sourceIcon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName));
                    destinationImageList.Images.Add(Icon.FromHandle(sourceIcon.Handle));
                    sourceIcon.Dispose();
                }
                else {
                    AddImage(sourceBitmap, destinationImageList);
                }

                sourceBitmap.Dispose();
            }
        }

        private static void AddImage(Bitmap sourceBitmap, ImageList destinationImageList) {
            Bitmap resizedBitmap = null;
            if(sourceBitmap.Size != destinationImageList.ImageSize) {
                // The resized copy is disposed once its pixels have been copied.
                resizedBitmap = new Bitmap(sourceBitmap, destinationImageList.ImageSize.Width, destinationImageList.ImageSize.Height);
                sourceBitmap = resizedBitmap;
            }

            Gdi32Api.BITMAPINFO imageInfo;
            // 40 is the size of BITMAPINFOHEADER.
            imageInfo.biSize = 40;
            imageInfo.biBitCount = 32;
            imageInfo.biPlanes = 1;
            imageInfo.biWidth = sourceBitmap.Width;
            // A positive height makes a bottom-up DIB, with the last row stored first.
            imageInfo.biHeight = sourceBitmap.Height;

            imageInfo.biCompression = 0; // BI_RGB (uncompressed)
            imageInfo.biSizeImage = 0; // Not needed since uncompressed.
            imageInfo.biXPelsPerMeter = 0; // Ignored, no palette
            imageInfo.biYPelsPerMeter = 0; // Ignored, no palette
            imageInfo.biClrUsed = 0; // Not supported for this affect
            imageInfo.biClrImportant = 0; // Not supported for this affect

            imageInfo.colors = 0; // No palette, ignored.

            // Rotating 180 degrees and then flipping on X equals a vertical flip. This turns the
            // top-down GDI+ rows into the bottom-up order of the DIB. When no resize took place,
            // the caller's bitmap is flipped back once its pixels have been copied.
            sourceBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);

            IntPtr newBitmapHBitMap;
            IntPtr imagePointer;
            newBitmapHBitMap = Gdi32Api.CreateDIBSection(new System.IntPtr(0), ref imageInfo, 0, out imagePointer, new System.IntPtr(0), 0);
            BitmapData imageData = sourceBitmap.LockBits(new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // The copy length is height times stride. With 32 bpp the stride is width * 4, which
            // matches the DIB row size exactly.
            Kernel32Api.RtlMoveMemory(imagePointer, imageData.Scan0, sourceBitmap.Height * imageData.Stride);
            sourceBitmap.UnlockBits(imageData);
            if(resizedBitmap != null) {
                resizedBitmap.Dispose();
            }
            else {
                sourceBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            }

            // The mask is null, so transparency comes only from the 32-bit alpha channel.
            ComCtl32Api.ImageList_Add(destinationImageList.Handle, newBitmapHBitMap, new IntPtr(0));
            Gdi32Api.DeleteObject(newBitmapHBitMap);
        }
    }
}
