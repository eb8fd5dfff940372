/*
 * Subscribes to a bridge's message and notification events and turns them into two host callbacks.
 * Tiny messages go to TinyMessageInvoke. Connection notifications whose JSON event name is
 * DeviceConnected or DeviceDisconnected go to DeviceConnectionMsgInvoke with the parsed
 * DeviceInfo. Both callbacks are public fields set after construction, and while they are null the
 * matching events are dropped.
 */
using System;
using System.Linq;
using Com.Obberex.IoT.Dragonfly.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  /// <summary>Dragonfly事件处理器</summary>
  public class DragonflyEventProcessor
  {
    private static readonly string[] DeviceConnectionEvents = new[]
    {
      "DeviceDisconnected",
      "DeviceConnected"
    };

    public delegate void TinyMessageDelegate(DragonflyMessageType type, string content);

    public delegate void DeviceConnectionMsgDelegate(string eventName, DeviceInfo deviceInfo);

    public DeviceConnectionMsgDelegate DeviceConnectionMsgInvoke;
    public TinyMessageDelegate TinyMessageInvoke;

    private IDragonflyBridge _bridge;

    public DragonflyEventProcessor(IDragonflyBridge bridge)
    {
      _bridge = bridge;
      // The handlers are never removed, so the processor stays attached to the bridge for as long
      // as the bridge raises events.
      bridge.OnReceivedDragonflyMessage += ProcessTinyCommand;
      bridge.OnReceivedDragonflyNotification += BridgeOnOnReceivedDragonflyNotification;
    }

    private void BridgeOnOnReceivedDragonflyNotification(string data)
    {
      try
      {
        // Expected shape: {"event":"DeviceConnected","data":{...}}. A missing "event" key makes
        // ToString throw, and the catch logs it.
        JToken obj = JsonConvert.DeserializeObject<JToken>(data);
        string eventName = obj[BridgeConstants.Event].ToString();
        if (IsDeviceConnectionEvent(eventName))
        {
          // The data token is rendered back to JSON text and deserialized into DeviceInfo.
          string jsonMsg = obj[BridgeConstants.Data].ToString();
          DeviceInfo deviceInfo = JsonConvert.DeserializeObject<DeviceInfo>(jsonMsg);
          DeviceConnectionMsgInvoke?.Invoke(eventName, deviceInfo);
        }
      }
      catch (Exception e)
      {
        this.Error($"BridgeOnOnReceivedDragonflyNotification, data:{e}");
      }
    }

    private static bool IsDeviceConnectionEvent(string eventName)
    {
      // An exact, case-sensitive match, so "deviceconnected" is ignored.
      return DeviceConnectionEvents.Any(p => p == eventName);
    }

    private void ProcessTinyCommand(DragonflyCommand command)
    {
      // HardwareCommand messages are dropped; every other type, including UnknownCommand, is
      // forwarded.
      if (command.MessageType == DragonflyMessageType.HardwareCommand) //旧版本ANDROID的设备状态通知暂不处理
      {
        return;
      }
      else
      {
        TinyMessageInvoke?.Invoke(command.MessageType, command.Content);
      }
    }
  }
}
