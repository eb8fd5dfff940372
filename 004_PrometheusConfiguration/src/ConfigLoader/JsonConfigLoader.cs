/*
 * Stores configuration objects as UTF-8 JSON text through Json.NET. It writes with shared settings
 * that omit null properties and reads with default settings.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Prometheus.Configuration.ConfigLoader
{
    /// <summary>
    /// JSON文件配置加载器
    /// </summary>
    [Serializable]
    public class JsonConfigLoader : ConfigFileLoader
    {
        static JsonConfigLoader()
        {
            SerializerSettings = new JsonSerializerSettings();
            // Null properties are left out of the written file, so reading it back leaves them at
            // whatever value the type's constructor sets.
            SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
        }

        public JsonConfigLoader(string configFilePath, bool required)
            : base(EConfigType.Json, configFilePath, required)
        {
        }

        public override byte[] Serialize<T>(T configItem)
        {
            var json = JsonConvert.SerializeObject(configItem, SerializerSettings);
            return Encoding.UTF8.GetBytes(json);
        }

        protected override T Parse<T>(FileStream fs)
        {
            using (var sr = new StreamReader(fs))
            {
                // Disposing the reader also closes the FileStream that Load passed in.
                return JsonConvert.DeserializeObject<T>(sr.ReadToEnd());
            }
        }

        private static readonly JsonSerializerSettings SerializerSettings;
    }
}
