/*
 * Converts text to and from Base64 through UTF-8 bytes. Decoding input that is not valid Base64
 * throws FormatException.
 */
using System;
using System.Text;

namespace Com.Obberex.Prometheus.Foundation.Utils
{
    public static class EncodingUtil
    {
        public static string EncodeStringToBase64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string DecodeFromBase64ToString(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
