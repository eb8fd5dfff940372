/*
 * Drives the bridge end to end through DragonflyBridgeInitializer in device mode and in cloud
 * mode, and observes it only through three static blocking queues filled by the Logger, OnMessage
 * and OnConnection callbacks. The helpers poll those queues with timeouts. Connected and Logged
 * throw away unmatched entries while they search, and Drain empties the message and log queues so
 * that later assertions see only new output. The queues are static and EventProcessorTests also
 * reads them, so the assembly attribute turns off parallel test runs. The tests switch the USB HID
 * and USB serial settings on and off, and each test sets HID back on before it ends.
 */
using System;
using System.Collections.Concurrent;
using Castle.DynamicProxy;
using Com.Obberex.IoT.Dragonfly.Bridge;
using Com.Obberex.IoT.Dragonfly.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dragonfly.Bridge.Tests
{
  public class BridgeTests
  {
    /// <summary>
    /// Internal so EventProcessorTests can search it through Logged; each entry is the level and
    /// the content joined by a space.
    /// </summary>
    internal static readonly BlockingCollection<string> Log = new BlockingCollection<string>();
    private static readonly BlockingCollection<Tuple<DragonflyMessageType, string>> Messages =
      new BlockingCollection<Tuple<DragonflyMessageType, string>>();
    private static readonly BlockingCollection<Tuple<string, DeviceInfo>> Connections =
      new BlockingCollection<Tuple<string, DeviceInfo>>();

    // Init keeps its first callbacks for good, so every test hands it these same ones.
    internal static void Logger(ELogLevel level, string content) => Log.Add(level + " " + content);
    internal static void OnMessage(DragonflyMessageType type, string content) => Messages.Add(Tuple.Create(type, content));
    internal static void OnConnection(string name, DeviceInfo info) => Connections.Add(Tuple.Create(name, info));

    private static DeviceInfo Connected(string device)
    {
      // Each take waits up to 5 s. Connections for other devices are consumed and lost, so a later
      // call cannot find them.
      while (Connections.TryTake(out var connection, 5000))
      {
        if (connection.Item2.Device == device)
        {
          // The matching entry must carry the DeviceConnected event name, not only the device.
          Assert.Equal("DeviceConnected", connection.Item1);
          return connection.Item2;
        }
      }
      // Reached only when no connection at all arrives within 5 s.
      throw new Xunit.Sdk.XunitException("no DeviceConnected for " + device);
    }

    /// <summary>
    /// The bridge handed out by Init is a Castle DynamicProxy, so the test unwraps it to see which
    /// concrete service was chosen.
    /// </summary>
    private static object Target(IDragonflyBridge bridge) => ((IProxyTargetAccessor) bridge).DynProxyGetTarget();

    internal static bool Logged(string text)
    {
      // Consumes lines up to and including the first match. It returns false once 3 s pass with no
      // new line.
      while (Log.TryTake(out var line, 3000))
      {
        if (line.Contains(text)) return true;
      }
      return false;
    }

    private static void Drain()
    {
      // TryTake without a timeout returns at once on an empty queue, so this never blocks.
      while (Messages.TryTake(out _)) { }
      while (Log.TryTake(out _)) { }
    }

    [Fact]
    public void DeviceModeLoadsTheDeviceAssemblyAndFallsBackWithoutIt()
    {
      // With EnableX64ArchRecognize set, the test expects the fallback FakeDragonflyService and an
      // "init Failed" log line.
      DragonflyBridgeInitializer.Init(Logger, OnMessage, OnConnection,
        new DragonflyBridgeConfig {EnableX64ArchRecognize = true});
      Assert.IsType<FakeDragonflyService>(Target(DragonflyBridgeInitializer.DragonflyBridge));
      Assert.True(Logged("init Failed"));

      // A default config loads the device assembly. Its type is checked by full name only.
      DragonflyBridgeInitializer.Init(Logger, OnMessage, OnConnection, new DragonflyBridgeConfig());
      var bridge = DragonflyBridgeInitializer.DragonflyBridge;
      Assert.Equal("Com.Obberex.IoT.Dragonfly.DragonflyCLR", Target(bridge).GetType().FullName);
      Assert.True(Logged("Dragonfly CLR stand-in 1.0"));

      // Starting the duplex daemon must report the device StandInDevice with serial SN-0001 and
      // log the call.
      bridge.StartDuplexCommDaemon();
      Assert.Equal("SN-0001", Connected("StandInDevice").SerialNumber);
      Assert.True(Logged("DragonFlyBridge:StartDuplexCommDaemon"));

      Drain();
      // A PAY command echoes exactly one message. A HardwareCommand produces none within 300 ms.
      bridge.SendTinyCommand(DragonflyCommandConstructor.Pay(new FsPay()));
      Assert.True(Messages.TryTake(out var message, 3000));
      Assert.Contains("\"PAY\"", message.Item2);
      bridge.SendTinyCommand(new DragonflyCommand(DragonflyMessageType.HardwareCommand, "{}"));
      Assert.False(Messages.TryTake(out _, 300));

      // With HID off, GoBack produces nothing. Turning serial on makes the same command produce a
      // message again.
      DragonflyBridgeInitializer.EnableUsbHid(false);
      bridge.SendTinyCommand(DragonflyCommandConstructor.GoBack());
      Assert.False(Messages.TryTake(out _, 300));
      DragonflyBridgeInitializer.EnableUsbSerial(true);
      bridge.SendTinyCommand(DragonflyCommandConstructor.GoBack());
      Assert.True(Messages.TryTake(out _, 3000));
      DragonflyBridgeInitializer.EnableUsbHid(true);
    }

    [Fact]
    public void CloudModeSendsThroughTheNativeSdkAndReportsShortJsonOnly()
    {
      // Cloud mode chooses DragonflyWithCloudCompensateService and reports a connection for the
      // device IoTSdk.
      DragonflyBridgeInitializer.Init(Logger, OnMessage, OnConnection, isCloud: true);
      var bridge = DragonflyBridgeInitializer.DragonflyBridge;
      Assert.IsType<DragonflyWithCloudCompensateService>(Target(bridge));
      Assert.Equal("Alipay IoTSdk", Connected("IoTSdk").Product);

      Drain();
      // QtPay with 12.5m yields a single SmallHardware message whose JSON starts with target ix
      // and holds the amount as "12.50".
      bridge.SendTinyCommand(DragonflyCommandConstructor.QtPay("B1", 12.5m));
      Assert.True(Messages.TryTake(out var message, 3000));
      Assert.Equal(DragonflyMessageType.SmallHardware, message.Item1);
      Assert.StartsWith("{\"target\":\"ix\",\"content\":", message.Item2);
      Assert.Contains("12.50", message.Item2);
      Assert.False(Messages.TryTake(out _, 300));

      // With serial also on, GoBack yields two messages.
      DragonflyBridgeInitializer.EnableUsbSerial(true);
      bridge.SendTinyCommand(DragonflyCommandConstructor.GoBack());
      Assert.True(Messages.TryTake(out _, 3000));
      Assert.True(Messages.TryTake(out _, 3000));

      // A null command surfaces as NullReferenceException, and the failure is also written to the
      // log.
      Assert.Throws<NullReferenceException>(() => bridge.SendTinyCommand(null));
      Assert.True(Logged("Call Method SendTinyCommand Failed"));

      // Serial is still on here, yet with HID off a LedText command produces no message.
      DragonflyBridgeInitializer.EnableUsbHid(false);
      bridge.SendTinyCommand(new DragonflyCommand(DragonflyMessageType.LedText, "hello"));
      Assert.False(Messages.TryTake(out _, 300));
      DragonflyBridgeInitializer.EnableUsbSerial(false);
      DragonflyBridgeInitializer.EnableUsbHid(true);
    }
  }
}
