/*
 * Computes the MD5 of a string's UTF-8 bytes as hexadecimal text.
 */
using System.Security.Cryptography;
using System.Text;

namespace Com.Obberex.Prometheus.Foundation.Utils
{
    public static class HashingUtil
    {
        /// <summary>
        /// UTF-8文本的MD5，十六进制字符串
        /// </summary>
        public static string Md5(string text, bool upperCase)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    // Each of the 16 bytes becomes two digits, giving 32 characters. Byte 0x0A
                    // gives "0a", or "0A" when upperCase is set.
                    sb.Append(b.ToString(upperCase ? "X2" : "x2"));
                }
                return sb.ToString();
            }
        }
    }
}
