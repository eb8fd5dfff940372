/*
 * Two message-type enums, each numbered implicitly from 0 to 7, so reordering members changes
 * their numeric values.
 */
namespace Com.Obberex.IoT.Dragonfly.Model
{
  /// <summary>扩展消息类型</summary>
  public enum DragonflyMessageType
  {
    UnknownCommand = 0,
    PrintQRCode,
    LedText,
    ListenFace,
    ServerPush,
    ReadCard,
    SmallHardware,
    HardwareCommand
  }

  /// <summary>原生（IoT SDK）消息类型</summary>
  public enum DragonflyNativeMessageType
  {
    Unknown = 0,
    CmdPrintBarcode,
    CmdLedText,
    CmdListenFace,
    CmdCustomize,
    CmdReadCard,
    CmdShortJson,
    CmdLongJson
  }
}
