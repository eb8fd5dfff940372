/*
 * Declares the Dragonfly bridge contract. Three events carry incoming commands, connection notices
 * and SDK log lines. The methods start and stop the duplex daemon, send tiny and Qt commands,
 * query devices and switch USB HID and serial ports.
 */
namespace Com.Obberex.IoT.Dragonfly.Model
{
  /// <summary>设备发来的指令</summary>
  public delegate void DragonflyLinkerDelegate(DragonflyCommand command);

  /// <summary>设备连接通知，data为JSON：{"event": 事件名, "data": DeviceInfo}</summary>
  public delegate void DragonflyLinkerNotificationDelegate(string data);

  /// <summary>SDK日志</summary>
  public delegate void DragonflyLoggerDelegate(int level, string data);

  /// <summary>Dragonfly设备桥接接口</summary>
  public interface IDragonflyBridge
  {
    event DragonflyLinkerDelegate OnReceivedDragonflyMessage;
    event DragonflyLinkerNotificationDelegate OnReceivedDragonflyNotification;
    event DragonflyLoggerDelegate OnReceivedLogger;

    void StartDuplexCommDaemon();

    void StopDuplexCommDaemon();

    string GetSdkVersion();

    void StopDragonflyLinkerDaemon();

    void SendTinyCommand(DragonflyCommand command);

    void SendQtCommand(DragonflyCommand command);

    DeviceInfoSummary GetDeviceInfoSummary();

    void EnableUsbHid(bool enable);

    void EnableSerialPort(bool enable);

    void CloseDuplexCommDevice(string devDescriptor);

    void SetSerialPortFilteringPattern(string pattern);
  }
}
