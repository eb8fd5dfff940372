/*
 * Translates between native message type codes and the bridge's own DragonflyMessageType in both
 * directions. Seven pairs map one to one, so a round trip such as LedText to CmdLedText to LedText
 * returns the input. Any value outside those pairs falls back to UnknownCommand on the way in and
 * Unknown on the way out.
 */
using Com.Obberex.IoT.Dragonfly.Model;

namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  /// <summary>
  /// Dragonfly类转换器
  /// </summary>
  public class DragonflyMessageConvert
  {
    /// <summary>
    /// 将原生消息转换为扩展
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static DragonflyMessageType ConvertToDragonflyMessageType(DragonflyNativeMessageType type)
    {
      // The default for Unknown and for any value the switch does not list, including integers
      // cast from native codes that match no member.
      DragonflyMessageType msgType = DragonflyMessageType.UnknownCommand;
      switch (type)
      {
        case DragonflyNativeMessageType.Unknown:
          break;
        // Several names differ across the two enums: PrintQRCode pairs with CmdPrintBarcode,
        // ServerPush with CmdCustomize, SmallHardware with CmdShortJson and HardwareCommand with
        // CmdLongJson.
        case DragonflyNativeMessageType.CmdPrintBarcode:
          msgType = DragonflyMessageType.PrintQRCode;
          break;
        case DragonflyNativeMessageType.CmdLedText:
          msgType = DragonflyMessageType.LedText;
          break;
        case DragonflyNativeMessageType.CmdListenFace:
          msgType = DragonflyMessageType.ListenFace;
          break;
        case DragonflyNativeMessageType.CmdCustomize:
          msgType = DragonflyMessageType.ServerPush;
          break;
        case DragonflyNativeMessageType.CmdReadCard:
          msgType = DragonflyMessageType.ReadCard;
          break;
        case DragonflyNativeMessageType.CmdShortJson:
          msgType = DragonflyMessageType.SmallHardware;
          break;
        case DragonflyNativeMessageType.CmdLongJson:
          msgType = DragonflyMessageType.HardwareCommand;
          break;
      }
      return msgType;
    }

    public static DragonflyNativeMessageType ConvertToDragonflyNativeMessageType(DragonflyMessageType type)
    {
      // Types with no native counterpart, such as UnknownCommand, become Unknown, and
      // SendTinyCommand then sends Unknown's integer code.
      var msgType = DragonflyNativeMessageType.Unknown;
      switch (type)
      {
        case DragonflyMessageType.LedText:
          msgType = DragonflyNativeMessageType.CmdLedText;
          break;
        case DragonflyMessageType.PrintQRCode:
          msgType = DragonflyNativeMessageType.CmdPrintBarcode;
          break;
        case DragonflyMessageType.ServerPush:
          msgType = DragonflyNativeMessageType.CmdCustomize;
          break;
        case DragonflyMessageType.ListenFace:
          msgType = DragonflyNativeMessageType.CmdListenFace;
          break;
        case DragonflyMessageType.ReadCard:
          msgType = DragonflyNativeMessageType.CmdReadCard;
          break;
        case DragonflyMessageType.SmallHardware:
          msgType = DragonflyNativeMessageType.CmdShortJson;
          break;
        case DragonflyMessageType.HardwareCommand:
          msgType = DragonflyNativeMessageType.CmdLongJson;
          break;
      }
      return msgType;
    }
  }
}
