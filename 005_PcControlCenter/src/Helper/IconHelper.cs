/*
 * Loads the shell thumbnail of a file, given by path, into a WriteableBitmap for display. It
 * returns null rather than throwing when the file or its thumbnail can't be obtained. The class
 * also declares private Win32 icon and GDI interop signatures, along with the BITMAPINFO layouts
 * they take.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.Storage;
using Windows.Storage.FileProperties;

namespace PcControlCenter.Helper
{
    public class IconHelper
    {
        private const int DI_NORMAL = 3;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr ExtractIcon(IntPtr hInst, string lpszExeFileName, int nIconIndex);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("user32.dll")]
        private static extern bool DrawIconEx(IntPtr hdc, int xLeft, int yTop, IntPtr hIcon, int cxWidth, int cyHeight, int istepIfAniCur, IntPtr hbrFlickerFreeDraw, int diFlags);

        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height);

        [DllImport("gdi32.dll")]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        private static extern int GetDIBits(IntPtr hdc, IntPtr hbm, uint start, uint cLines, [Out] byte[] lpvBits, ref BITMAPINFO lpbmi, uint usage);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        struct BITMAPINFO
        {
            public BITMAPINFOHEADER bmiHeader;
            /// <summary>
            /// Marshalled inline as a fixed 1024-byte block, which is room for 256 four-byte color
            /// entries.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public byte[] bmiColors;
        }

        struct BITMAPINFOHEADER
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
        }

        /// <summary>
        /// Opens the file through StorageFile and asks for a single-item thumbnail of the requested
        /// size, 32 by default, scaled for the current display. It then decodes the stream into a
        /// size-by-size WriteableBitmap. Any exception, such as a missing file or an invalid path,
        /// is caught and turned into null, and a null thumbnail also ends in null, so callers must
        /// check the result. The method is static and needs no IconHelper instance.
        /// </summary>
        public static async Task<WriteableBitmap> GetAppIconAsync(string exePath, uint size = 32)
        {
            try
            {
                // 使用文件缩略图API
                var file = await StorageFile.GetFileFromPathAsync(exePath);
                var thumbnail = await file.GetThumbnailAsync(
                    ThumbnailMode.SingleItem,
                    size,
                    ThumbnailOptions.UseCurrentScale);

                if (thumbnail != null)
                {
                    var bitmap = new WriteableBitmap((int)size, (int)size);
                    await bitmap.SetSourceAsync(thumbnail);
                    return bitmap;
                }
            }
            catch
            {
                return null;
            }

            return null;
        }
    }
}
