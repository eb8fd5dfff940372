using System;
using YamlDotNet.Serialization;

namespace Prometheus.Configuration.ConfigLoader
{
    /// <summary>
    /// 配置对象加载程序
    /// 加载程序对象负责保存和加载ConfigItem对象
    /// </summary>
    [Serializable]
    public abstract class AbsConfigLoader : IConfigLoader
    {
        /// <summary>
        /// 加载器类型
        /// </summary>
        [YamlIgnore]
        public EConfigType ConfigType { get; private set; }

        protected bool Required { get; }

        /// <summary>
        /// 初始化ConfigLoader
        /// </summary>
        /// <param name="configType">加载器类型</param>
        /// <param name="required">是否必须获取到正确的值</param>
        protected AbsConfigLoader(EConfigType configType, bool required)
        {
            ConfigType = configType;
            Required = required;
        }

        /// <summary>
        /// 保存指定的对象到介质里面
        /// 将对象保存到配置中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="config"></param>
        public abstract void Save<T>(T config) where T : ConfigItem;

        public abstract void Save(string config);

        /// <summary>
        /// 将指定类型的对象从介质里面读取到
        /// 将配置读取到对象中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public abstract T Load<T>() where T : ConfigItem;
    }
}
