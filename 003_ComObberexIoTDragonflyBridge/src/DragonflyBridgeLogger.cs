/*
 * Static log hub: Debug, Info and Error are extension methods on any object, so any class can
 * write this.Info(...). The receiver is ignored and the text goes to whatever BridgeLogger
 * handlers Init subscribed to Log; with no subscriber, each call does nothing.
 */
namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  internal static class DragonflyBridgeLogger
  {
    internal static event BridgeLogger Log;

    public static void Debug<T>(this T a, string content)
    {
      Log?.Invoke(ELogLevel.Debug, content);
    }

    public static void Info<T>(this T a, string content)
    {
      Log?.Invoke(ELogLevel.Info, content);
    }

    public static void Error<T>(this T a, string content)
    {
      Log?.Invoke(ELogLevel.Error, content);
    }
  }
}
