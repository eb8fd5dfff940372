namespace Prometheus.Configuration
{
    public static class ConfigItemExtension
    {
        /// <summary>
        /// 保存对配置条目做的修改
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="a"></param>
        public static void Save<T>(this T a) where T : ConfigItem
        {
            ProConfiguration.Instance.CommitChanges<T>();
        }

        /// <summary>
        /// 回滚对配置条目做的修改
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="a"></param>
        public static void Rollback<T>(this T a) where T : ConfigItem
        {
            ProConfiguration.Instance.RollbackChanges<T>();
        }
    }
}
