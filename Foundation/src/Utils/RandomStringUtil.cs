/*
 * Builds random strings from 62 letters and digits using one shared Random.
 */
using System;
using System.Text;

namespace Com.Obberex.Prometheus.Foundation.Utils
{
    public static class RandomStringUtil
    {
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static readonly Random Random = new Random();

        public static string NewRandomString(int length)
        {
            var sb = new StringBuilder(length);
            // The lock is needed because System.Random is not thread-safe and the instance is
            // shared.
            lock (Random)
            {
                for (var i = 0; i < length; i++)
                {
                    sb.Append(Chars[Random.Next(Chars.Length)]);
                }
            }
            return sb.ToString();
        }
    }
}
