/*
 * Base class for loaders that keep one configuration object in one file, with subclasses supplying
 * the byte format through Serialize and Parse. The constructor resolves the file path once and
 * creates its folder. Save serializes the object and replaces the whole file. Load opens the file,
 * or creates it empty, and passes the stream to Parse. A failed load is logged and, when the
 * loader is not required, returns null instead of throwing.
 */
using System;
using System.IO;
using Com.Obberex.Prometheus.Foundation.Logger;

namespace Prometheus.Configuration.ConfigLoader
{
    /// <summary>
    /// 使用配置文件作为加载和保存的介质
    /// </summary>
    [Serializable]
    public abstract class ConfigFileLoader : AbsConfigLoader
    {
        /// <summary>
        /// 配置文件路径
        /// </summary>
        protected string ConfigPath { get; }

        protected ConfigFileLoader(EConfigType configType, string filePath, bool required)
            : base(configType, required)
        {
            // Path resolution runs in the constructor, so just building a loader already creates
            // the target folder.
            ConfigPath = GetConfigFilePath(filePath);
        }

        /// <summary>
        /// 获取对象序列化后的字节数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="configItem"></param>
        /// <returns></returns>
        public abstract byte[] Serialize<T>(T configItem);

        /// <summary>
        /// 将字节数组反序列化到ConfigItem
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fs"></param>
        /// <returns></returns>
        protected abstract T Parse<T>(FileStream fs);

        #region Overrides of AbsConfigLoader

        /// <summary>
        /// 保存为配置文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="configItem">ConfigItem对象</param>
        public override void Save<T>(T configItem)
        {
            if (configItem.IsReadOnly())
            {
                // Read-only items are skipped without error, and the file on disk keeps its
                // previous content.
                return;
            }
            var data = Serialize(configItem);
            // FileMode.Create truncates an existing file, so a shorter payload leaves no trailing
            // bytes from the old content.
            using (var fs = new FileStream(ConfigPath, FileMode.Create))
            {
                fs.Write(data, 0, data.Length);
                // Passing true flushes through to the disk, not only out of the managed buffer.
                fs.Flush(true);
            }
        }

        /// <summary>
        /// Writes the given text as UTF-8 exactly as it is; unlike the generic Save there is no
        /// read-only check and no serialization step.
        /// </summary>
        public override void Save(string config)
        {
            var data = System.Text.Encoding.UTF8.GetBytes(config);
            using (var fs = new FileStream(ConfigPath, FileMode.Create))
            {
                fs.Write(data, 0, data.Length);
                fs.Flush(true);
            }
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public override T Load<T>()
        {
            try
            {
                // OpenOrCreate makes a missing file on first run, so Parse then receives an empty
                // stream instead of a file-not-found error.
                using (var fs = new FileStream(ConfigPath, FileMode.OpenOrCreate))
                {
                    return Parse<T>(fs);
                }
            }
            catch (Exception e)
            {
                ProLogger.Instance.Warning("配置文件\"" + ConfigPath + "\"读取失败, " + e.Message);
                // Required loaders pass the exception on to the caller after logging it; optional
                // ones fall through and return null.
                if (Required)
                {
                    throw;
                }
            }

            return default(T);
        }
        #endregion

        /// <summary>
        /// 获取配置文件所在的位置
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        protected string GetConfigFilePath(string filePath)
        {
            // For example "conf/app.yml" splits into dir "conf" and fileName "app.yml"; the
            // relative dir becomes BaseDirectory/conf.
            var dir = Path.GetDirectoryName(filePath) ?? "";
            var fileName = Path.GetFileName(filePath);

            if (!Path.IsPathRooted(dir))
            {
                dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir);
            }

            // The folder is created before the file name is checked, so a path such as "conf/"
            // still creates the folder and then throws.
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException();
            }

            return Path.Combine(dir, fileName);
        }
    }
}
