/*
 * Obtains shell icons for files, folders and extensions, extracts indexed icons from files, and
 * turns icons into bitmaps that keep their alpha. The Get...Icon overloads all funnel into
 * GetIconGeneric, which asks SHGetFileInfo by name and attribute only, so the path does not have
 * to exist; file variants pass the normal-file attribute and folder variants the directory
 * attribute. Each Icon handed back is a managed clone whose native handle has already been
 * destroyed, so callers dispose it like any other Icon. The ...IconImage overloads pass that icon
 * through IconToAlphaBitmap and InternalGetIconImage to place it on a fixed 24 or 48 pixel canvas.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using Brivelin.PrilaZo.Win32;


namespace Brivelin.PrilaZo.Drawing {
    /// <summary>
    /// Provides helper methods to aid in working with icons.
    /// </summary>
    public sealed class IconUtils {
        /// <summary>
        /// Selects the small or large shell icon and, for the image variants, the 24 or 48 pixel
        /// canvas.
        /// </summary>
        public enum IconSize {
            Small = 0,
            Large = 1,
        }

        private IconUtils() {}

        #region public methods

        #region Generic Routines

        public static Icon GetFileIcon(string path, IconSize iconSize) {
            return GetFileIcon(path, iconSize, false, false, false);
        }

        public static Icon GetFileIcon(string path, IconSize iconSize, bool selectedState, bool openState, bool linkOverlay) {
            return GetIconGeneric(true, path, iconSize, selectedState, openState, linkOverlay);
        }

        public static Image GetFileIconImage(string path, IconSize iconSize) {
            return GetFileIconImage(path, iconSize, false, false, false);
        }

        public static Image GetFileIconImage(string path, IconSize iconSize, bool selectedState, bool openState, bool linkOverlay) {
            Icon myIcon = GetIconGeneric(true, path, iconSize, selectedState, openState, linkOverlay);
            // The icon from GetIconGeneric is disposed here, as in GetFolderIconImage.
            Image myImage = InternalGetIconImage(myIcon, iconSize);
            myIcon.Dispose();

            return myImage;
        }

        #endregion

        #region File Extension

        public static Icon GetFileExtensionIcon(string extension, IconSize iconSize) {
            return GetFileExtensionIcon(extension, iconSize, false, false, false);
        }

        public static Icon GetFileExtensionIcon(string extension, IconSize iconSize, bool selectedState, bool openState, bool linkOverlay) {
            // An extension without a leading dot gets one, so "txt" and ".txt" both query the
            // shell with ".txt".
            if(extension.StartsWith(".")) {
                return GetIconGeneric(true, extension, iconSize, selectedState, openState, linkOverlay);
            }
            else {
                return GetIconGeneric(true, extension.Insert(0, "."), iconSize, selectedState, openState, linkOverlay);
            }
        }

        #endregion

        #region Folder / Directory

        public static Icon GetFolderIcon(IconSize iconSize) {
            return GetFolderIcon(null, iconSize);
        }

        public static Icon GetFolderIcon(string path, IconSize iconSize) {
            return GetFolderIcon(path, iconSize, false, false, false);
        }

        public static Icon GetFolderIcon(string path, IconSize iconSize, bool selectedState, bool openState, bool linkOverlay) {
            return GetIconGeneric(false, path, iconSize, selectedState, openState, linkOverlay);
        }

        public static Image GetFolderIconImage(IconSize iconSize) { 
            return GetFolderIconImage(null, iconSize);
        }

        public static Image GetFolderIconImage(string path, IconSize iconSize) {
            return GetFolderIconImage(path, iconSize, false, false, false);
        }

        public static Image GetFolderIconImage(string path, IconSize iconSize, bool selectedState, bool openState, bool linkOverlay) {
            Icon myIcon = GetIconGeneric(false, path, iconSize, selectedState, openState, linkOverlay);
            Image myImage = InternalGetIconImage(myIcon, iconSize);
            myIcon.Dispose();

            return myImage;
        }

        #endregion

        /// <summary>
        /// Converts an Icon instance into an Image instance while retaining alpha-blending.
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static Image IconToAlphaBitmap(Icon icon) {
            User32Api.ICONINFO iconInfo = new User32Api.ICONINFO();
            // GetIconInfo hands back its own copies of the colour and mask bitmaps, which the
            // caller must delete; FromHbitmap copies the colour bitmap first, so both can be
            // deleted right after.
            User32Api.GetIconInfo(icon.Handle, out iconInfo);

            Bitmap bitmap = Bitmap.FromHbitmap(iconInfo.hbmColor);
            Gdi32Api.DeleteObject(iconInfo.hbmColor);
            Gdi32Api.DeleteObject(iconInfo.hbmMask);

            Bitmap alphaBitmap = null;
            // Only 32 bpp colour bitmaps can carry alpha; other depths go straight to
            // icon.ToBitmap, which builds transparency from the mask.
            if(Image.GetPixelFormatSize(bitmap.PixelFormat) == 32) {
                BitmapData bitmapData;
                Rectangle rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

                // Locked in its own pixel format so that Scan0 and Stride describe the raw 32-bit
                // rows.
                bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, bitmap.PixelFormat);
                // The locked buffer of `bitmap` is wrapped and copied into a new Bitmap, and
                // the reinterpretation as ARGB lets the alpha byte show.
                using(Bitmap wrappedBitmap = new Bitmap(bitmapData.Width, bitmapData.Height, bitmapData.Stride, PixelFormat.Format32bppArgb, bitmapData.Scan0)) {
                    alphaBitmap = new Bitmap(wrappedBitmap);
                }
                // unlock
                bitmap.UnlockBits(bitmapData);

                // Looks for any partly transparent pixel and stops at the first one. If there is
                // none, every alpha byte is 0 or 255, which can mean no real alpha channel (all
                // zeros would render fully invisible), so icon.ToBitmap with its mask is used
                // instead. For example, one pixel with A = 128 keeps alphaBitmap, while a bitmap
                // holding only A = 0 and A = 255 falls back.
                bool alphaPixelExists = false;
                for(int x = 0; x < alphaBitmap.Width; x++) {
                    for(int y = 0; y < alphaBitmap.Height; y++) {
                        Color pixelColor = alphaBitmap.GetPixel(x, y);
                        if(pixelColor.A > 0 && pixelColor.A < 255) {
                            alphaPixelExists = true;
                            break;
                        }
                    }
                    if(alphaPixelExists) break;
                }
                if(!alphaPixelExists) {
                    alphaBitmap.Dispose();
                    alphaBitmap = icon.ToBitmap();
                }
            }
            else {
                alphaBitmap = icon.ToBitmap();
            }

            // The FromHbitmap copy is never returned, so it is disposed on every path; the caller
            // owns alphaBitmap.
            bitmap.Dispose();
            return alphaBitmap;
        }

        /// <summary>
        /// Counts the number of icon instances in a given file (DLL or EXE).
        /// </summary>
        /// <param name="path">Filesystem path.</param>
        /// <returns>Number of icon instances;</returns>
        public static int ExtraxtIconCount(string path) {
            // Get count of icons in file
            return Shell32Api.ExtractIconEx(path, -1, null, null, 0);
        }

        public static Icon ExtractIcon(string path, IconSize iconSize, int index) {
            int iconCount = ExtraxtIconCount(path);
            // An index outside 0 to count minus one, including any index for a file with no icons,
            // falls back to the shell icon for the path; for a file with 3 icons, index 3 or -1
            // takes that route.
            if(index < 0 || index >= iconCount) return GetFileIcon(path, iconSize);

            // ExtractIconEx fills only the array passed for the requested size, and the other
            // output is null, so one handle at most is produced.
            IntPtr[] iconHandles = new IntPtr[1];
            if(iconSize == IconSize.Small) {
                Shell32Api.ExtractIconEx(path, index, null, iconHandles, 1);
            }
            else {
                Shell32Api.ExtractIconEx(path, index, iconHandles, null, 1);
            }

            // A zero handle means nothing was extracted, and null is returned instead of an Icon.
            if(iconHandles[0] != IntPtr.Zero) {
                // The returned Icon is a clone that owns its own handle; the extracted native
                // handle is destroyed here.
                Icon icon = (Icon)Icon.FromHandle(iconHandles[0]).Clone();
                User32Api.DestroyIcon(iconHandles[0]);
                return icon;
            }
            else {
                return null;
            }
        }

        public static Image ReadImageFromFile(string path) {
            try {
                // The bytes are loaded into memory first so the file is not kept open; the
                // MemoryStream stays undisposed because Image.FromStream needs its stream for as
                // long as the image lives. Read or decode failures are logged and give null.
                return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch(Exception ex) {
                Logging.Log(null, ex);
                return null;
            }
        }

        #endregion

        #region private methods

        #region Generic Icon Extraction

        /// <summary>
        /// 
        /// </summary>
        /// <param name="input"></param>
        /// <param name="path"></param>
        /// <param name="iconSize"></param>
        /// <param name="selectedState"></param>
        /// <param name="openState"></param>
        /// <param name="linkOverlay"></param>
        /// <returns>An Icon instance that must be Disposed when finished with.</returns>
        private static Icon GetIconGeneric(bool input, string path, IconSize iconSize, bool selectedState, bool openState, bool linkOverlay) {
            Shell32Api.SHFILEINFO shinfo = new Shell32Api.SHFILEINFO();

            // UseFileAttributes makes the shell answer from the name and the attribute passed
            // below instead of reading the file.
            Shell32Api.SHGetFileInfoFlags flags = Shell32Api.SHGetFileInfoFlags.Icon
                | Shell32Api.SHGetFileInfoFlags.UseFileAttributes;

            if(selectedState) flags |= Shell32Api.SHGetFileInfoFlags.Selected;
            if(openState) flags |= Shell32Api.SHGetFileInfoFlags.OpenIcon;
            if(linkOverlay) flags |= Shell32Api.SHGetFileInfoFlags.LinkOverlay;
            
            // The icons are different!
            if(iconSize == IconSize.Small) {
                flags |= Shell32Api.SHGetFileInfoFlags.SmallIcon;
            }
            else {
                flags |= Shell32Api.SHGetFileInfoFlags.LargeIcon;
            }

            // The attribute is Normal for file lookups and Directory for folder lookups, chosen by
            // input.
            Shell32Api.SHGetFileInfo(path, // File path
                input ? Shell32Api.FileAttributes.Normal : Shell32Api.FileAttributes.Directory, // File/Folder attributes
                ref shinfo, // Info Out
                Marshal.SizeOf(shinfo), // Size of struct
                flags // Flags
            );

            // Icon handle is copied (cloned) to a new Icon instance. The icon handle retrieved from native code
            // must be destroyed manually. This frees the memory resources being allocated.
            Icon icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
            User32Api.DestroyIcon(shinfo.hIcon);

            return icon;
        }

        private static Image InternalGetIconImage(Icon sourceIcon, IconSize iconSize) {
            Image stretchedImage = IconToAlphaBitmap(sourceIcon);
            Image targetImage = null;

            // Small icons are drawn at offset 4 on a 24 pixel canvas and large ones at offset 8 on
            // a 48 pixel canvas. A 16 pixel icon gets 4 + 16 + 4 = 24 and a 32 pixel icon gets 8 +
            // 32 + 8 = 48, which centres each with a transparent border.
            if(iconSize == IconSize.Small) {
                targetImage = new Bitmap(24, 24, PixelFormat.Format32bppArgb);
            }
            else {
                targetImage = new Bitmap(48, 48, PixelFormat.Format32bppArgb);
            }

            // The Graphics and the intermediate bitmap are disposed before returning; only
            // targetImage goes back to the caller.
            Graphics g = Graphics.FromImage(targetImage);
            if(iconSize == IconSize.Small) {
                g.DrawImage(stretchedImage, 4, 4);
            }
            else {
                g.DrawImage(stretchedImage, 8, 8);
            }
            g.Dispose();
            stretchedImage.Dispose();

            return targetImage;
        }

        #endregion

        #endregion
    }
}
