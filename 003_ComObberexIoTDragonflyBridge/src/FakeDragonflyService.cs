/*
 * No-op IDragonflyBridge used as the fallback back end and as the base of the SDK service. Every
 * method does nothing or returns null, and its events are declared but not raised here, so callers
 * keep working with no device traffic. SendTinyCommand, EnableUsbHid and EnableSerialPort are
 * virtual so subclasses can override them.
 */
using Com.Obberex.IoT.Dragonfly.Model;

namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  /// <summary>
  /// 降级服务
  /// </summary>
  public class FakeDragonflyService: IDragonflyBridge
  {
    public event DragonflyLinkerDelegate OnReceivedDragonflyMessage;
    public event DragonflyLinkerNotificationDelegate OnReceivedDragonflyNotification;
    public event DragonflyLoggerDelegate OnReceivedLogger;

    public void StartDuplexCommDaemon()
    {
    }

    public void StopDuplexCommDaemon()
    {
    }

    public string GetSdkVersion()
    {
      // The SDK service inherits this method, so in that mode Init logs a null version.
      return null;
    }

    public void StopDragonflyLinkerDaemon()
    {
    }

    public virtual void SendTinyCommand(DragonflyCommand command)
    {
    }

    public void SendQtCommand(DragonflyCommand command)
    {
    }

    public DeviceInfoSummary GetDeviceInfoSummary()
    {
      // Callers get null here rather than an empty summary.
      return null;
    }

    public virtual void EnableUsbHid(bool enable)
    {
    }

    public virtual void EnableSerialPort(bool enable)
    {
    }

    public void CloseDuplexCommDevice(string devDescriptor)
    {
    }

    public void SetSerialPortFilteringPattern(string pattern)
    {
    }
  }
}
