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
}
