/*
 * Checks that DragonflyEventProcessor forwards bridge events to its two callbacks. RaisingBridge
 * lets the test fire the message and notification events by hand. The test then checks which
 * notifications reach DeviceConnectionMsgInvoke, which messages reach TinyMessageInvoke, and that
 * JSON which cannot be parsed is logged.
 */
using System;
using System.Collections.Generic;
using Com.Obberex.IoT.Dragonfly.Bridge;
using Com.Obberex.IoT.Dragonfly.Model;
using Xunit;

namespace Dragonfly.Bridge.Tests
{
  /// <summary>A bridge whose events the test raises.</summary>
  public class RaisingBridge : FakeDragonflyService, IDragonflyBridge
  {
    /// <summary>
    /// These new events hide the base ones. Because the class lists IDragonflyBridge again,
    /// handlers attached through the interface get these events.
    /// </summary>
    public new event DragonflyLinkerDelegate OnReceivedDragonflyMessage;
    public new event DragonflyLinkerNotificationDelegate OnReceivedDragonflyNotification;

    public void Message(DragonflyCommand command) => OnReceivedDragonflyMessage?.Invoke(command);
    public void Notify(string data) => OnReceivedDragonflyNotification?.Invoke(data);
  }

  public class EventProcessorTests
  {
    [Fact]
    public void PassesConnectionEventsAndNonHardwareMessagesAndLogsBadJson()
    {
      // Init registers the shared logger, and the Logged check at the end reads that logger's
      // output.
      DragonflyBridgeInitializer.Init(BridgeTests.Logger, BridgeTests.OnMessage, BridgeTests.OnConnection, isCloud: true);
      var bridge = new RaisingBridge();
      var events = new List<string>();
      var messages = new List<DragonflyMessageType>();
      var processor = new DragonflyEventProcessor(bridge)
      {
        DeviceConnectionMsgInvoke = (name, info) => events.Add(name + ":" + info.Device),
        TinyMessageInvoke = (type, content) => messages.Add(type)
      };

      // Only the DeviceDisconnected notification reaches the events list. The unknown event name
      // and the text "not json" do not, and the latter is logged instead.
      bridge.Notify("{\"event\":\"DeviceDisconnected\",\"data\":{\"Device\":\"d1\"}}");
      bridge.Notify("{\"event\":\"SomethingElse\",\"data\":{\"Device\":\"d2\"}}");
      bridge.Notify("not json");
      // The HardwareCommand message is held back and only ReadCard reaches TinyMessageInvoke.
      bridge.Message(new DragonflyCommand(DragonflyMessageType.HardwareCommand, "{}"));
      bridge.Message(new DragonflyCommand(DragonflyMessageType.ReadCard, "card"));

      Assert.Equal(new[] {"DeviceDisconnected:d1"}, events);
      Assert.Equal(DragonflyMessageType.ReadCard, Assert.Single(messages));
      Assert.True(BridgeTests.Logged("BridgeOnOnReceivedDragonflyNotification"));
    }
  }
}
