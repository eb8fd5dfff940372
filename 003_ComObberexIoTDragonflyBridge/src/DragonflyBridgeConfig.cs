/*
 * Holds the Init options: EnableIotSdk picks the native-SDK back end, and EnableX64ArchRecognize
 * adds an x86 or x64 subfolder when locating the CLR library; both default to false.
 */
namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  public class DragonflyBridgeConfig
  {
    public bool EnableIotSdk { get; set; } = false;
    
    public bool EnableX64ArchRecognize { get; set; } = false;
  }
}
