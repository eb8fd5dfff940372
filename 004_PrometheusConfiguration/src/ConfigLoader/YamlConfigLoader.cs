/*
 * Stores configuration objects as UTF-8 YAML through YamlDotNet, with camel-cased key names in
 * both directions. A new serializer or deserializer is built on each call.
 */
using System.IO;
using System.Text;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Prometheus.Configuration.ConfigLoader
{
    /// <summary>
    /// YML配置加载器
    /// 需要根据配置路径生成配置文件到默认目录
    /// </summary>
    public class YamlConfigLoader : ConfigFileLoader
    {
        /// <summary>
        /// 初始化配置加载器
        /// </summary>
        /// <param name="configFilePath">配置文件地址，在Windows下面如果不指定则生成在应用程序所在目录下面</param>
        /// <param name="required"></param>
        public YamlConfigLoader(string configFilePath, bool required = false)
            : base(EConfigType.Yaml, configFilePath, required)
        {
        }

        public override byte[] Serialize<T>(T configItem)
        {
            // The camel-case convention must match the one in Parse, or saved keys would no longer
            // bind to properties on the next load.
            var serializer = new SerializerBuilder().WithNamingConvention(CamelCaseNamingConvention.Instance).Build();
            var serialize = serializer.Serialize(configItem);
            return Encoding.UTF8.GetBytes(serialize);
        }

        protected override T Parse<T>(FileStream fs)
        {
            // IgnoreUnmatchedProperties lets a file that still has keys for removed properties
            // load without throwing.
            var deserializer = new DeserializerBuilder().WithNamingConvention(CamelCaseNamingConvention.Instance).IgnoreUnmatchedProperties().Build();
            using (var sr = new StreamReader(fs))
            {
                return deserializer.Deserialize<T>(sr.ReadToEnd());
            }
        }
    }
}
