using System;
using System.IO;
using System.Threading;
using Com.Obberex.Prometheus.Foundation.EventBus;
using Prometheus.Configuration;
using Prometheus.Configuration.ConfigLoader;
using Prometheus.Configuration.EventBus.Message;

namespace Examples
{
    [Serializable]
    public class ExampleSettings : ConfigItem
    {
        public string ShopName { get; set; } = "demo";
        public int SaveCount { get; set; }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "config" when args.Length > 1:
                    return Config(args[1]);
                default:
                    Console.WriteLine("usage: Examples.exe config <file.yml>");
                    return 2;
            }
        }

        private static int Config(string file)
        {
            var received = new ManualResetEventSlim();
            AppEventHub.Subscribe<ConfigItemUpdatedEventMessage>(m =>
            {
                Console.WriteLine($"event: {m.GetType().Name} for {m.ConfigItem.GetType().Name}");
                received.Set();
            });
            ProConfiguration.Instance.RegisterConfigLoader<ExampleSettings>(new YamlConfigLoader(Path.GetFullPath(file)));
            ProConfiguration.Instance.GetConfigItem(out ExampleSettings settings);
            settings.SaveCount++;
            settings.Save();
            received.Wait(5000);
            Console.WriteLine($"--- {file}");
            Console.Write(File.ReadAllText(Path.GetFullPath(file)));
            return 0;
        }
    }
}
