/*
 * Holds configuration objects in two caches keyed by type name. ConfigItems has the committed
 * values and StashItems has working copies that GetConfigItem hands out. Callers edit the stash
 * copy; a commit copies it into the committed value, saves it through the loader registered under
 * the same name and dispatches an update message. A rollback copies committed values back into the
 * stash copy. _sync guards both caches and _syncFile guards loaders and file writes; where the two
 * are nested, _sync is always taken first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Obberex.Prometheus.Foundation.EventBus;
using Com.Obberex.Prometheus.Foundation.Logger;
using Com.Obberex.Prometheus.Foundation.Utils;
using Force.DeepCloner;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Prometheus.Configuration.ConfigLoader;
using Prometheus.Configuration.EventBus.Message;
using Prometheus.Configuration.Utils;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Prometheus.Configuration
{
    /// <summary>
    /// 配置管理容器
    /// Configuration Container
    /// 
    /// 
    /// 配置信息存放在配置文件或数据库中
    /// 在访问key时首先回到暂存数据中寻找是否已经加载进来
    /// 如果已经加载，则返回该配置信息
    /// 如果没有加载，则需要从配置数据中加载配置信息
    /// </summary>
    public class ProConfiguration
    {
        /// <summary>
        /// Shared instance used by the Save and Rollback extension methods on ConfigItem.
        /// </summary>
        public static ProConfiguration Instance = new ProConfiguration();

        private readonly object _sync = new object();
        private readonly object _syncFile = new object();

        /// <summary>
        /// 已经加载的配置项缓存，缓存名称由Type.Name决定
        /// </summary>
        Dictionary<string, ConfigItem> ConfigItems { get; } = new Dictionary<string, ConfigItem>();

        /// <summary>
        /// 暂存的配置项缓存，缓存名称由Type.Name决定
        /// </summary>
        Dictionary<string, ConfigItem> StashItems { get; set; } = new Dictionary<string, ConfigItem>();

        /// <summary>
        /// Keys are Type.Name without namespace, so two types with the same short name share one
        /// loader and one cache entry.
        /// </summary>
        readonly Dictionary<string, AbsConfigLoader> _configLoaders = new Dictionary<string, AbsConfigLoader>();


        /// <summary>
        /// 为指定类型注册配置加载器和保存器
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="loader"></param>
        public void RegisterConfigLoader<T>(AbsConfigLoader loader) where T : ConfigItem
        {
            Type type = typeof(T);
            T data;
            lock (_syncFile)
            {
                _configLoaders[type.Name] = loader;
                // The file is read as soon as the loader is registered, still under _syncFile, so
                // it cannot overlap a write to the same file.
                data = loader.Load<T>();
            }
            if (data == null)
            {
                // A null load result, from a failed optional load, leaves any existing committed
                // value in place.
                return;
            }

            lock (_sync)
            {
                // Only the committed cache is replaced; an existing stash copy for this type keeps
                // its old values until rolled back or fetched afresh.
                ConfigItems[type.Name] = data;
            }
        }

        /// <summary>
        /// 获取指定类型的配置，如果缓存中不存在，去加载
        /// 如果加载还没有的话，需要进行初始化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool GetConfigItem<T>(out T item) where T : ConfigItem, new()
        {
            // Lookup order is stash, then a clone of the committed value, then a new default
            // instance; in each case the same object is stored as the stash copy.
            lock (_sync)
            {
                item = default(T);
                // 用缓存的名字来作为程是在配置中的名称，相当于Key
                var configName = typeof(T).Name;
                if (!string.IsNullOrEmpty(configName))
                {
                    // 先尝试从暂存中获取数据
                    if (StashItems.ContainsKey(configName) && StashItems[configName] is T)
                    {
                        // Each call returns the same stash instance, so every holder sees the
                        // edits of the others until a commit or rollback.
                        item = (T)StashItems[configName];
						return true;
                    }

                    // 如果已经在配置信息里面，那么用现有的配置信息来初始化数据
                    // 这里出现现有的修改的数据和原始数据，所以不应该使用ConfigItem对象作为Key
                    // 这会导致值过去以后修改被同步了，默认不是我们想要的结果
                    if (ConfigItems.ContainsKey(configName) && ConfigItems[configName] is T)
                    {
                        // 映射出现的实例，这里不应该修改当前已保存的内容
                        var tInstance = ((T)ConfigItems[configName]).DeepClone();
                        // A deep clone keeps edits to the stash copy from reaching the committed
                        // value before a commit.
                        StashItems[configName] = tInstance;
                        item = tInstance;

						return true;
                    }
                    
                    // 如果不存在的话，这里会产生一个新的实例，并把新加入的实例及时的保存到配置里！
                    // 防治对象为默认状态，提升程序的健壮性！
                    item = new T();
                    StashItems[configName] = item;
                    // The committed side gets an equal clone, so committing without edits finds no
                    // difference and writes nothing.
                    ConfigItems[configName] = item.DeepClone();

					return true;
                }
            }

	        // Reached only when the type name is empty.
	        return false;
        }

		/// <summary>
		/// 提交所有修改，并同步到配置文件中
		/// </summary>
		/// <param name="sendNotification">是否广播通知，默认进行广播</param>
		public void CommitChanges(bool sendNotification = true)
        {
            lock (_sync)
            {
                var keys = StashItems.Keys;
                foreach (var key in keys)
                {
                    // For each stashed key the committed value is compared with the stash copy.
                    var item = ConfigItems[key];
                    var itemStashed = StashItems[key];

                    // 如果还有修改则进行修改
                    if (item != null && item.Equals2(itemStashed))
                    {
                        // An unchanged item is skipped without a save or a notification.
                        continue;
                    }

                    // 如果ConfigItems没有该项，则生成
                    if (item == null)
                    {
                        // With no committed value yet, a clone of the stash copy becomes the
                        // committed value.
                        item = itemStashed.DeepClone();
                        ConfigItems[key] = item;
                    }

                    // 配置信息保存到内存
                    itemStashed.MapperTo(item);

                    // 配置信息保存到文件或者是数据库
                    lock (_syncFile)
                    {
                        // 如果修改新状态没有加载器，则忽略
                        if (!_configLoaders.ContainsKey(key))
                        {
                            // With no loader for this key the save and message are skipped, but
                            // the in-memory committed copy has already been updated above.
                            continue;
                        }

                        // 保存配置到磁盘里面
                        _configLoaders[key].Save(itemStashed);

                        // 如果存在配置变更，且需要广播，则通过EventBus广播自身的通知
                        if (sendNotification)
                        {
                            // The message carries the stash instance itself, which callers may
                            // keep editing after the dispatch.
                            AppEventHub.Dispatch(new ConfigItemUpdatedEventMessage(this, itemStashed), true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 提交指定类型的修改
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void CommitChanges<T>(bool sendNotification = true) where T : ConfigItem
        {
            // Commits one type only; the steps match the loop in CommitChanges but return instead
            // of continuing.
            lock (_sync)
            {
                var key = typeof(T).Name;
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }

                // item stays null when this type has never been committed or loaded.
                ConfigItems.TryGetValue(key, out var item);
                // 从未通过GetConfigItem获取的条目没有暂存，也就没有可提交的修改
                if (!StashItems.TryGetValue(key, out var itemStashed))
                {
                    // Nothing was fetched through GetConfigItem, so there is no stash copy to
                    // commit.
                    return;
                }

                // 如果还有修改则进行修改
                if (item != null && item.Equals2(itemStashed))
                {
                    // Equal content means no save and no message.
                    return;
                }

                // 如果ConfigItems没有该项，则生成
                if (item == null)
                {
                    item = itemStashed.DeepClone();
                    ConfigItems[key] = item;
                }

                // 配置信息保存到内存
                itemStashed.MapperTo(item);

                // 配置信息保存到文件或者是数据库
                lock (_syncFile)
                {
                    // 如果修改新状态没有加载器，则忽略
                    if (!_configLoaders.ContainsKey(key))
                    {
                        // No loader is registered, so the change stays in memory only.
                        return;
                    }

                    // 保存配置到磁盘里面
                    _configLoaders[key].Save(itemStashed);

                    // 如果存在配置变更，且需要广播，则通过EventBus广播自身的通知
                    if (sendNotification)
                    {
                        // Subscribers receive the stash instance, not the committed copy.
                        AppEventHub.Dispatch(new ConfigItemUpdatedEventMessage(this, itemStashed), true);
                    }
                }
            }
        }

        /// <summary>
        /// 提交指定类型的修改
        /// 没有健壮性检查，直接保存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void CommitSettingChanges<T>(bool sendNotification = true) where T : ConfigItem
        {
            // Same flow as CommitChanges<T>, but the committed value is rebuilt through a JSON
            // round trip instead of being deep-copied into the existing object.
            lock (_sync)
            {
                var key = typeof(T).Name;
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }

                ConfigItems.TryGetValue(key, out var item);
                // 从未通过GetConfigItem获取的条目没有暂存，也就没有可提交的修改
                if (!StashItems.TryGetValue(key, out var itemStashed))
                {
                    return;
                }

                // 如果还有修改则进行修改
                if (item != null && item.Equals2(itemStashed))
                {
                    return;
                }

                if (item == null)
                {
                    var temp = JsonConvert.SerializeObject(itemStashed);
                    item = JsonConvert.DeserializeObject<T>(temp);
                    ConfigItems[key] = item;
                }

                var tempConfig = JsonConvert.SerializeObject(itemStashed);
                var tItem = JsonConvert.DeserializeObject<T>(tempConfig);

                // The committed entry becomes a new object, so code still holding the old
                // committed instance keeps the old values; state that Json.NET does not write is
                // not carried over.
                ConfigItems[key] = tItem;

                // 配置信息保存到文件或者是数据库
                lock (_syncFile)
                {
                    // 如果修改新状态没有加载器，则忽略
                    if (!_configLoaders.ContainsKey(key))
                    {
                        return;
                    }

                    // 保存配置到磁盘里面
                    _configLoaders[key].Save(itemStashed);

                    // 如果存在配置变更，且需要广播，则通过EventBus广播自身的通知
                    if (sendNotification)
                    {
                        AppEventHub.Dispatch(new ConfigItemUpdatedEventMessage(this, itemStashed), true);
                    }
                }
            }
        }

        /// <summary>
        /// 回滚当前所暂存的修改
        /// </summary>
        public void RollbackChanges()
        {
            // Restores every stash copy in place from its committed value, so holders of the stash
            // instance see the old values again.
            lock (_sync)
            {
                var keys = StashItems.Keys;
                foreach (var key in keys)
                {
                    var item = ConfigItems[key];
                    var itemStashed = StashItems[key];

                    // 如果没有修改则不进行操作
                    if (item == null || item.Equals2(itemStashed))
                    {
                        // Items with no committed value, or with no edits, are left as they are.
                        continue;
                    }

                    // 恢复数据
                    itemStashed.MapperFrom(item);
                }
            }
        }

        /// <summary>
        /// 回滚指定一个类型所暂存的修改
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void RollbackChanges<T>() where T : ConfigItem
        {
            // Rollback for one type; it takes no file lock because nothing is written.
            lock (_sync)
            {
                var key = typeof(T).Name;
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }

                ConfigItems.TryGetValue(key, out ConfigItem item);
                // 从未通过GetConfigItem获取的条目没有暂存，也就没有可回滚的修改
                if (!StashItems.TryGetValue(key, out ConfigItem itemStashed))
                {
                    return;
                }

                // 如果没有修改则不进行操作
                if (item != null && item.Equals2(itemStashed))
                {
                    return;
                }

                // Copies committed values into the existing stash object instead of replacing it,
                // so references returned by GetConfigItem stay valid.
                itemStashed.MapperFrom(item);
            }
        }
        /// <summary>
        /// Exports committed, non-read-only items, except those whose type name is in ignoreKeys,
        /// as indented JSON wrapped in base64; property names and type-name keys come out
        /// camel-cased.
        /// </summary>
        public string ExportAsJsonStr(params string[] ignoreKeys)
        {
            lock (_sync)
            {
                try
                {
                    var tempDic = new Dictionary<string, ConfigItem>();
                    foreach (var keyValuePair in ConfigItems)
                    {
                        // ignoreKeys is matched against the type name exactly and
                        // case-sensitively, e.g. "AppConfig" and not "appConfig".
                        if (!keyValuePair.Value.IsReadOnly() && !ignoreKeys.Contains(keyValuePair.Key))
                        {
                            tempDic[keyValuePair.Key] = keyValuePair.Value;
                        }
                    }
                    var json = JsonConvert.SerializeObject(tempDic, Formatting.Indented, new JsonSerializerSettings
                    {
                        ContractResolver = new CamelCasePropertyNamesContractResolver()
                    });
                    return EncodingUtil.EncodeStringToBase64(json);
                }
                catch (Exception)
                {
                    // On a serialization error the result is the plain text "{}", not base64.
                    return "{}";
                }
            }
        }

        /// <summary>
        /// Writes each entry of an exported string straight into the file of the loader with the
        /// matching name; the in-memory caches are not changed here.
        /// </summary>
        public void ImportJsonStr(string jsonStr)
        {
            // A YAML deserializer reads the decoded JSON because JSON objects are valid flow-style
            // YAML.
            var deserializer = new DeserializerBuilder().WithNamingConvention(CamelCaseNamingConvention.Instance).Build();
            var json = EncodingUtil.DecodeFromBase64ToString(jsonStr);
            var obj = deserializer.Deserialize<Dictionary<string, object>>(json);
            foreach (var keyValuePair in obj)
            {
                // Undoes the camel-casing from export so the key matches the registered type name,
                // e.g. "appConfig" becomes "AppConfig".
                var key = keyValuePair.Key.Substring(0, 1).ToUpper() + keyValuePair.Key.Substring(1);
                lock (_syncFile)
                {
                    // 如果修改新状态没有加载器，则忽略
                    if (!_configLoaders.ContainsKey(key))
                    {
                        // Entries for types with no registered loader are dropped.
                        continue;
                    }

                    //保存
                    if (keyValuePair.Value != null)
                    {
                        // The value is serialized back to JSON text and written raw, whatever
                        // format the loader normally writes.
                        _configLoaders[key].Save(JsonConvert.SerializeObject(keyValuePair.Value));
                    }
                }
            }
        }

        /// <summary>
        /// 加载保存的配置信息
        /// </summary>
        public void Load()
        {

        }
    }
}
