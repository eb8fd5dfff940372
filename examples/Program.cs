/*
 * Command-line samples for three libraries, with the mode taken from the first argument. config
 * loads a YAML-backed settings item, raises a counter, saves the item and prints the file. sdk
 * sends a fixed series of cashier, member, settlement, image and config reports to a display over
 * HTTP or Thrift. bridge initializes the Dragonfly bridge and sends two pay commands. Unknown or
 * incomplete arguments print the usage text and return 2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Com.Garnolix.Pos.Client;
using Com.Garnolix.Pos.Entity;
using Com.Obberex.IoT.Dragonfly.Bridge;
using Com.Obberex.IoT.Dragonfly.Model;
using Com.Obberex.Prometheus.Foundation.EventBus;
using Prometheus.Configuration;
using Prometheus.Configuration.ConfigLoader;
using Prometheus.Configuration.EventBus.Message;

namespace Examples
{
    /// <summary>
    /// The settings item behind the config sample. SaveCount goes up by one on every config run, so
    /// the file shows how many runs have saved it.
    /// </summary>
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
            // A mode word without its required arguments, such as "config" alone, falls through to
            // the usage branch.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "config" when args.Length > 1:
                    return Config(args[1]);
                case "sdk" when args.Length > 2:
                    return Sdk(args[1], args[2]);
                case "bridge" when args.Length > 1:
                    return Bridge(args[1] == "cloud");
                default:
                    Console.WriteLine("usage: Examples.exe config <file.yml>");
                    Console.WriteLine("       Examples.exe sdk <http|thrift> <endpoint>");
                    Console.WriteLine("       Examples.exe bridge <device|cloud>");
                    return 2;
            }
        }

        private static int Config(string file)
        {
            var received = new ManualResetEventSlim();
            // The handler releases the wait below when a ConfigItemUpdatedEventMessage is
            // delivered.
            AppEventHub.Subscribe<ConfigItemUpdatedEventMessage>(m =>
            {
                Console.WriteLine($"event: {m.GetType().Name} for {m.ConfigItem.GetType().Name}");
                received.Set();
            });
            ProConfiguration.Instance.RegisterConfigLoader<ExampleSettings>(new YamlConfigLoader(Path.GetFullPath(file)));
            // Fills settings with the ExampleSettings item from the loader registered just above.
            ProConfiguration.Instance.GetConfigItem(out ExampleSettings settings);
            settings.SaveCount++;
            settings.Save();
            // Waits at most five seconds for the update event, then prints the file whether or not
            // the event came.
            received.Wait(5000);
            Console.WriteLine($"--- {file}");
            Console.Write(File.ReadAllText(Path.GetFullPath(file)));
            return 0;
        }
    
        private static int Sdk(string mode, string endpoint)
        {
            // Line totals are quantity times unit price: 1.5 × 6 = 9 and 2 × 3.5 = 7, so the
            // AddList report carries 16.
            var goods = new List<PosGoods>
            {
                new PosGoods {Name = "Apple", SkuGuid = "sku-1", Unit = "kg", Quantity = 1.5m, TotalAmount = 9m, SingleRealSaleAmount = 6m},
                new PosGoods {Name = "Milk", SkuGuid = "sku-2", Unit = "box", Quantity = 2, TotalAmount = 7m, SingleRealSaleAmount = 3.5m}
            };
            // The reports follow one sale. Goods are added singly and as a list, a member is
            // attached, payment goes from Paying to Success, images and the scale unit are set,
            // and a Clear starts the next order.
            var reports = new PosReportBaseEntity[]
            {
                new PosCashierReportEntity {CashierReportType = PosCashierReportType.Add, Goods = goods[0], RealPayTotalAmount = 9m},
                new PosCashierReportEntity {CashierReportType = PosCashierReportType.AddList, GoodsList = goods, RealPayTotalAmount = 16m},
                new PosMemberReportEntity {MemberReportType = PosMemberReportType.InputMemberInfo, Name = "Li", MemberPhone = "13800001234", Balanbce = 50m},
                new PosSettlementReportEntity {SettlementReportType = PosSettlementReportType.Paying, ActuallyAmount = 16m},
                new PosSettlementReportEntity {SettlementReportType = PosSettlementReportType.Success, ActuallyAmount = 16m},
                new PosDisplayImageReportEntity {DisplayImageReportType = PosDisplayImageReportType.Open, Size = "16:9", SwiperSpeed = 5, ImgList = new List<string> {"http://127.0.0.1/poster.jpg"}},
                new PosConfigReportEntity {ShowScaleWeightNumber = true, ScaleWeightUnit = "千克"},
                new PosCashierReportEntity {CashierReportType = PosCashierReportType.Clear}
            };
            // over HTTP the SDK logs one answer for each report: the display's reply or the error
            var answers = new CountdownEvent(reports.Length);
            HkPosSdkFactory.SetModuleLogger((level, content) =>
            {
                Console.WriteLine($"[{level}] {content}");
                // The IsSet check avoids calling Signal once the count has reached zero, where it
                // would throw.
                if ((content.StartsWith("副屏发送数据成功") || content.StartsWith("请求错误")) && !answers.IsSet) answers.Signal();
            });
            // Any mode other than "thrift" uses the CpWeb server type.
            var sdk = HkPosSdkFactory.GetInstance(mode == "thrift" ? HkPosSdkFactory.SrvTypeThrift : HkPosSdkFactory.SrvTypeCpWeb);
            sdk.Open(endpoint);
            foreach (var report in reports)
            {
                sdk.PosReport(report);
            }
            // Thrift mode counts no answers and waits a fixed three seconds. HTTP mode waits up to
            // a minute for all eight answers.
            if (mode == "thrift")
            {
                Thread.Sleep(3000);
            }
            else
            {
                answers.Wait(TimeSpan.FromSeconds(60));
            }
            sdk.Close();
            return 0;
        }
    
        private static int Bridge(bool cloud)
        {
            DragonflyBridgeInitializer.Init((level, content) => Console.WriteLine($"[{level}] {content}"),
                (type, content) => Console.WriteLine($"message: {type} {content}"),
                (name, device) => Console.WriteLine($"connection: {name} {device.Device} ({device.Product})"),
                new DragonflyBridgeConfig {EnableIotSdk = cloud});
            var bridge = DragonflyBridgeInitializer.DragonflyBridge;
            // Only device mode starts the duplex daemon. Cloud mode waits 2.5 seconds instead,
            // while Sleep(0) in device mode only yields.
            if (!cloud)
            {
                bridge.StartDuplexCommDaemon();
            }
            Thread.Sleep(cloud ? 2500 : 0);
            // Both commands go out through SendTinyCommand, and the method returns right after
            // sending without stopping the bridge.
            bridge.SendTinyCommand(DragonflyCommandConstructor.QtPay("ORDER-0001", 16.8m));
            bridge.SendTinyCommand(DragonflyCommandConstructor.Pay(new FsPay()));
            return 0;
        }
    }
}
