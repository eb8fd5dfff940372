/*
 * Exercises ProConfiguration: each config item type is registered with a YAML or JSON loader tied
 * to a file and fetched with GetConfigItem. The fetched item is then changed in place and
 * committed to its file, rolled back, or exported and imported as a base64 JSON string. Each test
 * instance gets its own temp directory, removed in Dispose, and most tests build a new
 * ProConfiguration over it. The save test uses the shared Instance and AppEventHub, where a save
 * publishes a ConfigItemUpdatedEventMessage. The item classes below supply the defaults that
 * loaded files override.
 */
using System;
using System.IO;
using System.Threading;
using Com.Obberex.Prometheus.Foundation.EventBus;
using Prometheus.Configuration;
using Prometheus.Configuration.ConfigLoader;
using Prometheus.Configuration.EventBus.Message;
using Xunit;

namespace Prometheus.Configuration.Tests
{
    /// <summary>
    /// The property defaults show whether a value came from a file or from a fresh item; LockedItem
    /// reports itself read-only.
    /// </summary>
    [Serializable] public class ShopItem : ConfigItem { public string Name { get; set; } = "shop"; public int Port { get; set; } = 80; }
    [Serializable] public class SavedItem : ConfigItem { public string Name { get; set; } = "saved"; public int Port { get; set; } }
    [Serializable] public class StashItem : ConfigItem { public string Name { get; set; } = "stash"; }
    [Serializable] public class OtherStashItem : ConfigItem { public int Count { get; set; } }
    [Serializable] public class LockedItem : ConfigItem { public string Name { get; set; } = "locked"; public override bool IsReadOnly() => true; }
    [Serializable] public class JsonItem : ConfigItem { public string Name { get; set; } = "json"; public double Rate { get; set; } }
    [Serializable] public class YamlItem : ConfigItem { public string Name { get; set; } = "yaml"; public int Port { get; set; } public bool On { get; set; } }

    public class ProConfigurationTests : IDisposable
    {
        /// <summary>
        /// Each instance draws a new GUID, and xUnit makes one instance per test, so no two tests
        /// share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "procfg-" + Guid.NewGuid().ToString("N"));

        public ProConfigurationTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        private string PathOf(string name) => Path.Combine(_dir, name);

        [Fact]
        public void LoadsItemsFromYamlAndJsonFilesAndFreshItemsFromMissingOrEmptyOnes()
        {
            // The YAML keys are lowercase and still fill Name and Port.
            File.WriteAllText(PathOf("shop.yml"), "name: corner\nport: 8080\n");
            File.WriteAllText(PathOf("json.json"), "{\"Name\":\"j\",\"Rate\":1.5}");
            File.WriteAllText(PathOf("empty.yml"), "");
            var config = new ProConfiguration();
            config.RegisterConfigLoader<ShopItem>(new YamlConfigLoader(PathOf("shop.yml")));
            config.RegisterConfigLoader<JsonItem>(new JsonConfigLoader(PathOf("json.json"), true));
            // An empty YAML file, and a missing JSON file even with the flag true, both yield
            // items that keep their defaults.
            config.RegisterConfigLoader<StashItem>(new YamlConfigLoader(PathOf("empty.yml")));
            config.RegisterConfigLoader<LockedItem>(new JsonConfigLoader(PathOf("missing.json"), true));

            config.GetConfigItem(out ShopItem shop);
            config.GetConfigItem(out JsonItem json);
            config.GetConfigItem(out StashItem stash);
            config.GetConfigItem(out LockedItem locked);

            Assert.Equal(("corner", 8080), (shop.Name, shop.Port));
            Assert.Equal(("j", 1.5), (json.Name, json.Rate));
            Assert.Equal("stash", stash.Name);
            Assert.Equal("locked", locked.Name);
        }

        [Fact]
        public void UnparsableFileThrowsWhenRequiredAndOnlyWarnsOtherwise()
        {
            File.WriteAllText(PathOf("bad.json"), "{ not json");
            var config = new ProConfiguration();

            // With the flag true, an unparsable file makes registration throw; with false, the
            // item still registers and keeps its defaults.
            Assert.ThrowsAny<Exception>(() =>
                config.RegisterConfigLoader<JsonItem>(new JsonConfigLoader(PathOf("bad.json"), true)));
            config.RegisterConfigLoader<JsonItem>(new JsonConfigLoader(PathOf("bad.json"), false));
            config.GetConfigItem(out JsonItem item);
            Assert.Equal("json", item.Name);
        }

        [Fact]
        public void SaveWritesTheChangeNotifiesAndIsSeenAgain()
        {
            var file = PathOf("saved.yml");
            var received = new ManualResetEventSlim();
            ConfigItem notified = null;
            // Only SavedItem updates are recorded, since other item types can publish on the same
            // hub.
            AppEventHub.Subscribe<ConfigItemUpdatedEventMessage>(m =>
            {
                if (m.ConfigItem is SavedItem) { notified = m.ConfigItem; received.Set(); }
            });
            ProConfiguration.Instance.RegisterConfigLoader<SavedItem>(new YamlConfigLoader(file));
            // Save and Rollback on instances made with new, not taken from the configuration,
            // leave the file empty.
            new SavedItem {Port = 1}.Save();
            new SavedItem().Rollback();
            Assert.Equal(0, new FileInfo(file).Length);

            ProConfiguration.Instance.GetConfigItem(out SavedItem item);
            item.Port = 9527;
            // Saving the fetched instance writes the YAML file with lowercase keys and publishes
            // the update with that instance's values.
            item.Save();

            Assert.Contains("port: 9527", File.ReadAllText(file));
            Assert.True(received.Wait(5000));
            Assert.Equal(9527, ((SavedItem) notified).Port);
            // Both the same configuration and a new one reading the file see 9527.
            ProConfiguration.Instance.GetConfigItem(out SavedItem again);
            Assert.Equal(9527, again.Port);
            var fresh = new ProConfiguration();
            fresh.RegisterConfigLoader<SavedItem>(new YamlConfigLoader(file));
            fresh.GetConfigItem(out SavedItem reloaded);
            Assert.Equal(9527, reloaded.Port);
        }

        [Fact]
        public void UnchangedAndReadOnlyItemsAreNeverWritten()
        {
            var config = new ProConfiguration();
            config.RegisterConfigLoader<ShopItem>(new YamlConfigLoader(PathOf("shop.yml")));
            config.RegisterConfigLoader<LockedItem>(new YamlConfigLoader(PathOf("locked.yml")));
            config.GetConfigItem(out ShopItem shop);
            config.GetConfigItem(out LockedItem locked);
            // The read-only item is changed but still not written, and the untouched ShopItem
            // writes nothing either; both files exist but stay empty.
            locked.Name = "changed";

            config.CommitChanges<ShopItem>();
            config.CommitChanges<LockedItem>();

            Assert.Equal(0, new FileInfo(PathOf("shop.yml")).Length);
            Assert.Equal(0, new FileInfo(PathOf("locked.yml")).Length);
        }

        [Fact]
        public void RollbackBringsBackTheLastSavedValues()
        {
            var config = new ProConfiguration();
            config.RegisterConfigLoader<StashItem>(new YamlConfigLoader(PathOf("stash.yml")));
            config.RegisterConfigLoader<OtherStashItem>(new YamlConfigLoader(PathOf("other.yml")));
            config.GetConfigItem(out StashItem stash);
            config.GetConfigItem(out OtherStashItem other);

            stash.Name = "one";
            // Rollback restores the same instance in place, back to its defaults when nothing has
            // been committed yet.
            config.RollbackChanges<StashItem>();
            Assert.Equal("stash", stash.Name);

            stash.Name = "two";
            other.Count = 2;
            // RollbackChanges with no type argument restores every registered item.
            config.RollbackChanges();
            Assert.Equal(("stash", 0), (stash.Name, other.Count));

            stash.Name = "three";
            other.Count = 3;
            // CommitChanges writes all items and becomes the new rollback point, so the later
            // rollback returns "three" instead of the defaults.
            config.CommitChanges();
            stash.Name = "four";
            config.RollbackChanges<StashItem>();
            Assert.Equal("three", stash.Name);
            Assert.Contains("count: 3", File.ReadAllText(PathOf("other.yml")));

            other.Count = 5;
            // CommitSettingChanges for one type also writes that type's file.
            config.CommitSettingChanges<OtherStashItem>();
            Assert.Contains("count: 5", File.ReadAllText(PathOf("other.yml")));
        }

        [Fact]
        public void ExportedItemsImportIntoTheirFilesAndLoadAgain()
        {
            var source = new ProConfiguration();
            source.RegisterConfigLoader<YamlItem>(new YamlConfigLoader(PathOf("a.yml")));
            source.RegisterConfigLoader<JsonItem>(new JsonConfigLoader(PathOf("a.json"), true));
            source.RegisterConfigLoader<LockedItem>(new YamlConfigLoader(PathOf("locked.yml")));
            source.RegisterConfigLoader<ShopItem>(new YamlConfigLoader(PathOf("shop.yml")));
            source.GetConfigItem(out YamlItem yaml);
            source.GetConfigItem(out JsonItem json);
            source.GetConfigItem(out LockedItem _);
            source.GetConfigItem(out ShopItem _);
            yaml.Name = "exported"; yaml.Port = 42; yaml.On = true;
            json.Rate = 2.25;
            // The changed YAML and JSON items are committed before the export.
            source.CommitChanges();

            // ShopItem is named for exclusion. The export is base64 text, decoded here to check
            // that neither the excluded item nor the read-only LockedItem appears under its
            // camel-case key.
            var exported = source.ExportAsJsonStr("ShopItem");
            var text = Com.Obberex.Prometheus.Foundation.Utils.EncodingUtil.DecodeFromBase64ToString(exported);
            Assert.DoesNotContain("shopItem", text);
            Assert.DoesNotContain("lockedItem", text);

            var target = new ProConfiguration();
            target.RegisterConfigLoader<YamlItem>(new YamlConfigLoader(PathOf("b.yml")));
            target.RegisterConfigLoader<JsonItem>(new JsonConfigLoader(PathOf("b.json"), true));
            target.GetConfigItem(out YamlItem _);
            // Only YamlItem was fetched from target, yet the import also fills b.json, which the
            // reload below reads.
            target.ImportJsonStr(exported);

            var reloaded = new ProConfiguration();
            reloaded.RegisterConfigLoader<YamlItem>(new YamlConfigLoader(PathOf("b.yml")));
            reloaded.RegisterConfigLoader<JsonItem>(new JsonConfigLoader(PathOf("b.json"), true));
            reloaded.GetConfigItem(out YamlItem yaml2);
            reloaded.GetConfigItem(out JsonItem json2);
            Assert.Equal(("exported", 42, true), (yaml2.Name, yaml2.Port, yaml2.On));
            Assert.Equal(2.25, json2.Rate);
        }
    }
}
