/*
 * Defines the log sink signature the host passes to Init; each bridge log line arrives with one of
 * three severity levels.
 */
namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  public delegate void BridgeLogger(ELogLevel lv, string content);

  public enum ELogLevel
  {
    Debug = 0, Info = 1, Error = 2
  }
}
