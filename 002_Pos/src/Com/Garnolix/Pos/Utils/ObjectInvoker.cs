/*
 * Extension helpers for casting, Json.NET serialization, directory creation and small conversions.
 * The methods are independent, except that ToLogString uses the shared default settings.
 */
namespace Com.Garnolix.Pos.Utils
{
    using System;
    using System.IO;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 扩展方法工具类
    /// </summary>
    public static class ObjectInvoker
    {
        /// <summary>
        /// Used by ToLogString when no settings are given: members with null values are left out,
        /// and non-ASCII characters are written as unicode escape sequences.
        /// </summary>
        private static readonly JsonSerializerSettings DefaultJsonSerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore, StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
        };

        /// <summary>
        /// 将object转换为T类型
        /// </summary>
        public static T To<T>(this object obj) where T : class
        {
            // Returns null when obj is null or is not a T; no conversion is attempted.
            return (obj as T) ?? default(T);
        }

        /// <summary>
        /// 对象序列化为json字符串
        /// </summary>
        /// <typeparam name="T">类型参数</typeparam>
        /// <param name="obj">实例</param>
        /// <returns>序列化后的字符串</returns>
        public static string SerializeAsJson<T>(this T obj)
        {
            // Uses Json.NET's default settings rather than DefaultJsonSerializerSettings, so null
            // members are written.
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <typeparam name="T">参数类型</typeparam>
        /// <param name="a">json字符串</param>
        /// <param name="defaultVal">默认值</param>
        /// <returns>反序列化的对象或返回默认值</returns>
        public static T DeserializeByJson<T>(this string a, T defaultVal = default)
        {
            // Null or empty input returns defaultVal without parsing. Malformed JSON also returns
            // defaultVal, because every exception is swallowed below.
            if (string.IsNullOrEmpty(a))
            {
                return defaultVal;
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(a);
            }
            catch
            {
                // ignored
            }

            return defaultVal;
        }

        /// <summary>
        /// 对象序列化为格式化的json字符串
        /// </summary>
        /// <typeparam name="T">类型参数</typeparam>
        /// <param name="obj">实例</param>
        /// <param name="settings">序列化配置</param>
        /// <returns>序列化后的字符串</returns>
        public static string ToLogString<T>(this T obj, JsonSerializerSettings settings = null)
        {
            // Escaped quotes are removed before bare quotes so that no backslash is left behind.
            // For example, a property k with the value a"b serializes as {"k":"a\"b"} and comes
            // out as {k:ab}.
            return JsonConvert.SerializeObject(obj, settings ?? DefaultJsonSerializerSettings)
                .Replace(@"\""", "").Replace(@"""", "");
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="filePath">目录</param>
        /// <param name="isFile">是否是文件</param>
        /// <returns></returns>
        public static bool CreateDirectory(this string filePath, bool isFile = true)
        {
            // Relative paths resolve against the current working directory. With isFile true the
            // last segment is dropped, so logs/app.txt creates only the logs folder.
            var fullFilePath = Path.GetFullPath(filePath);
            var path = isFile ? Path.GetDirectoryName(fullFilePath) : fullFilePath;
            if (Directory.Exists(path))
            {
                return true;
            }

            // GetDirectoryName returns null for a root such as C:\, which ends up here and returns
            // false.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // Creates every missing parent folder along the path.
            var directoryInfo = Directory.CreateDirectory(path);
            return directoryInfo.Exists;
        }

        /// <summary>
        /// 判断后的处理
        /// </summary>
        /// <param name="val">判断值</param>
        /// <returns></returns>
        public static int ToInt(this bool val)
        {
            return val ? 1 : 0;
        }

        /// <summary>
        /// 忽略大小写比较
        /// </summary>
        /// <param name="a">值a NotNull</param>
        /// <param name="b">值b NotNull</param>
        /// <param name="comparison">结果类型</param>
        /// <returns></returns>
        public static bool EqualsIgnoreCase(this string a, string b,
            StringComparison comparison = StringComparison.InvariantCultureIgnoreCase)
        {
            // Compares with the invariant culture, ignoring case, by default. A null a throws
            // NullReferenceException, and a null b gives false.
            return a.Equals(b, comparison);
        }
    }
}
