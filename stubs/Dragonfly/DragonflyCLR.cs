/*
 * Stand-in for the face-pay device's SDK assembly (Com.Obberex.IoT.Dragonfly.CLR.dll), which
 * DragonflyBridgeInitializer loads from beside the program. There is no device: it gives a version,
 * reports a "DeviceConnected" notification for a stand-in device when the daemon is started, and
 * hands every command sent to it back to the OnReceivedDragonflyMessage listeners.
 */
using Com.Obberex.IoT.Dragonfly.Model;
using Newtonsoft.Json;

namespace Com.Obberex.IoT.Dragonfly
{
  public class DragonflyCLR : IDragonflyBridge
  {
    public static DragonflyCLR Instance { get; } = new DragonflyCLR();

    private bool _hid = true;
    private bool _serial;

    public event DragonflyLinkerDelegate OnReceivedDragonflyMessage;
    public event DragonflyLinkerNotificationDelegate OnReceivedDragonflyNotification;
    public event DragonflyLoggerDelegate OnReceivedLogger;

    public void StartDuplexCommDaemon()
    {
      OnReceivedLogger?.Invoke(1, "stand-in device daemon started");
      var device = new DeviceInfo
      {
        Device = "StandInDevice", DevDescriptor = "stand-in", Product = "Stand-in face-pay device",
        Manufactor = "stand-in", SerialNumber = "SN-0001", BaudRate = 115200
      };
      OnReceivedDragonflyNotification?.Invoke(JsonConvert.SerializeObject(new {@event = "DeviceConnected", data = device}));
    }

    public void StopDuplexCommDaemon()
    {
    }

    public string GetSdkVersion()
    {
      return "Dragonfly CLR stand-in 1.0";
    }

    public void StopDragonflyLinkerDaemon()
    {
    }

    public void SendTinyCommand(DragonflyCommand command)
    {
      if (_hid || _serial)
      {
        OnReceivedDragonflyMessage?.Invoke(command);
      }
    }

    public void SendQtCommand(DragonflyCommand command)
    {
      SendTinyCommand(command);
    }

    public DeviceInfoSummary GetDeviceInfoSummary()
    {
      return new DeviceInfoSummary();
    }

    public void EnableUsbHid(bool enable)
    {
      _hid = enable;
    }

    public void EnableSerialPort(bool enable)
    {
      _serial = enable;
    }

    public void CloseDuplexCommDevice(string devDescriptor)
    {
    }

    public void SetSerialPortFilteringPattern(string pattern)
    {
    }
  }
}
