using System;

namespace Prometheus.Configuration
{
    /// <summary>
    /// 配置条目
    /// One ConfigItem in configuration
    /// </summary>
    [Serializable]
    public class ConfigItem
    {
        /// <summary>
        /// 是否只读
        /// </summary>
        /// <returns></returns>
        public virtual bool IsReadOnly() => false;
    }
}
