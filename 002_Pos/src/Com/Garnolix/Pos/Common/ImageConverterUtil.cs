/*
 * Converts GDI+ images into WPF image sources and downloads a remote image to disk. Both bitmap
 * conversions create a GDI bitmap handle, which must be freed with DeleteObject once WPF has made
 * its own copy. The two differ on failure: ChangeBitmapToImageSource throws, while
 * ChangeBitmapToBitmapSource returns null. The icon conversion reads the icon's existing handle
 * and frees nothing. SaveUrlImage issues a plain GET request, decodes the response body as an
 * image and saves it at the given path.
 */
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;

namespace Com.Garnolix.Pos.Common
{
    public class ImageConverterUtil
    {
        /// <summary>
        /// Handles from Bitmap.GetHbitmap are not released by the garbage collector, so each bitmap
        /// conversion passes its handle here.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(System.IntPtr hObject);

        public static ImageSource ChangeBitmapToImageSource(Bitmap bitmap)
        {
            var hBitmap = bitmap.GetHbitmap();
            var wpfBitmap = Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap, System.IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            // The handle is freed right after the WPF copy is made. A false result becomes a
            // Win32Exception carrying the last Win32 error, which SetLastError keeps available.
            if (!DeleteObject(hBitmap))
            {
                throw new Win32Exception();   
            }

            return wpfBitmap;
        }

        public static BitmapSource ChangeBitmapToBitmapSource(Bitmap bmp)
        {
            BitmapSource source;
            var hBitmap = System.IntPtr.Zero;
            try
            {
                hBitmap = bmp.GetHbitmap();
                source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            }
            catch
            {
                // Any failure in creating the handle or converting it yields null instead of an
                // exception, so callers must check the result.
                source = null;
            }
            finally
            {
                // Runs on both paths. If GetHbitmap threw, the handle is still IntPtr.Zero here.
                DeleteObject(hBitmap);
            }

            return source;
        }

        public ImageSource ChangeIconToImageSource(Icon icon)
        {
            // The icon keeps ownership of its handle, so nothing is deleted here.
            return Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle, 
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        ///  保存图片至本地
        /// </summary>
        /// <param name="url">图片URL</param>
        /// <param name="path">图片本地存储路径</param>
        public static void SaveUrlImage(string url, string path)
        {
            HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);

            request.ServicePoint.Expect100Continue = false;
            request.Method = "GET";
            request.KeepAlive = true;
            request.ContentType = "image/*";

            HttpWebResponse response = (HttpWebResponse) request.GetResponse();
            using (var responseStream = response.GetResponseStream())
            {
                if (responseStream != null)
                {
                    // Image.FromStream decodes the whole body. A body that is not an image makes
                    // it throw before anything is written to path.
                    using (var image = System.Drawing.Image.FromStream(responseStream))
                    {
                        image.Save(path);
                    }
                }
            }
        }
    }
}
