/*
 * Data holders for a connected device's identity, baud rate and serial number, plus the summary
 * type returned by GetDeviceInfoSummary, which has no members.
 */
namespace Com.Obberex.IoT.Dragonfly.Model
{
  /// <summary>已连接设备的信息</summary>
  public class DeviceInfo
  {
    public int BaudRate { get; set; }
    public string DevDescriptor { get; set; }
    public string Device { get; set; }
    public int DeviceMask { get; set; }
    public string Manufactor { get; set; }
    public string Product { get; set; }
    public int VendorId { get; set; }
    public int ProductId { get; set; }
    public string SerialNumber { get; set; }
  }

  public class DeviceInfoSummary
  {
  }
}
