/*
 * Holds the JSON property names read from notification payloads: "event" carries the event name
 * and "data" the device details.
 */
namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  public class BridgeConstants
  {
    public const string Event = "event";
    public const string Data = "data";
  }
}
