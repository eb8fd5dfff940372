namespace Prometheus.Configuration.ConfigLoader
{
    /// <summary>
    /// 配置加载器类型
    /// </summary>
    public enum EConfigType
    {
        /// <summary>
        /// INI格式支持
        /// </summary>
        IniFile,

        /// <summary>
        /// YML格式格式支持
        /// </summary>
        Yaml,

        /// <summary>
        /// JSON格式文件
        /// </summary>
        Json,
    }

    /// <summary>
    /// 配置接口
    /// </summary>
    public interface IConfiguration
    {
        void Load();

        void Save();
    }

    /// <summary>
    /// 配置加载器：负责ConfigItem对象的保存和加载
    /// </summary>
    public interface IConfigLoader
    {
        void Save<T>(T config) where T : ConfigItem;

        void Save(string config);

        T Load<T>() where T : ConfigItem;
    }
}
