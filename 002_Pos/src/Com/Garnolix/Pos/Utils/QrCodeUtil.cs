/*
 * Turns a string into a WPF QR code image: QRCoder encodes the string, the code is drawn as a GDI+
 * bitmap, and ImageConverterUtil converts that bitmap. Any failure yields null.
 */
using System;
using System.Windows.Media;
using Com.Garnolix.Pos.Common;
using QRCoder;

namespace Com.Garnolix.Pos.Utils
{
    /// <summary>
    /// 二维码工具类
    /// </summary>
    public class QrCodeUtil
    {
        /// <summary>
        /// 创建二维码
        /// </summary>
        /// <param name="url">url地址</param>
        /// <returns>二维码图像</returns>
        public static ImageSource CreateQrCode(string url)
        {
            // 创建二维码
            try
            {
                using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
                {
                    // ECC level L is the lowest error correction, which gives the smallest code
                    // for a given string.
                    var qrCodeData = qrGenerator.CreateQrCode(url, QRCodeGenerator.ECCLevel.L);
                    using (var qrCode = new QRCode(qrCodeData))
                    {
                        // Draws three pixels per module, black on white, without the quiet zone
                        // border.
                        using (var bitmap = qrCode.GetGraphic(3, System.Drawing.Color.Black,
                            System.Drawing.Color.White, false))
                        {
                            return ImageConverterUtil.ChangeBitmapToBitmapSource(bitmap);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
