/*
 * Compares two objects by content rather than by reference: it binary-serializes both and checks
 * that the encoded bytes match. If binary serialization throws, for example on a type not marked
 * Serializable, it compares their Json.NET strings instead.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;

namespace Prometheus.Configuration.ConfigLoader
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// 判断两个对象是否相等
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool Equals2<T>(this T a, T b)
        {
            try
            {
                //将两个对象序列化成字节流
                byte[] firstValue;
                using (var stream = new MemoryStream())
                {
                    var serializer = new BinaryFormatter();
                    // A null argument to this method reaches Serialize here, so it takes the JSON
                    // fallback below.
                    serializer.Serialize(stream, a);
                    firstValue = stream.ToArray();
                }
                byte[] secondValue;
                using (var stream = new MemoryStream())
                {
                    var serializer = new BinaryFormatter();
                    serializer.Serialize(stream, b);
                    secondValue = stream.ToArray();
                }
                //转化成字符串并判断它们是否相等
                return string.CompareOrdinal(Convert.ToBase64String(firstValue),
                    Convert.ToBase64String(secondValue)) == 0;
            }
            catch
            {
                // In the fallback only public state that JSON writes is compared, so fields
                // outside the JSON are ignored.
                var firstValue = JsonConvert.SerializeObject(a);
                var secondValue = JsonConvert.SerializeObject(b);
                return string.CompareOrdinal(firstValue, secondValue) == 0;
            }
        }
    }
}
