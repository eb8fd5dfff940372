/*
 * Provides P/Invoke bindings to the native SDK library. Two entry points send a typed command
 * string asynchronously, one over a COM (serial) channel and one over HID. A third registers a
 * Cdecl callback, through which the native side delivers incoming messages as a type code plus
 * text.
 */
using System.Runtime.InteropServices;
using System.Text;

// ReSharper disable once CheckNamespace
namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  /// <summary>
  /// Dragonfly API
  /// </summary>
  public class AliTinyAPI
  {
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void Duplex_CallbackDelegate(int tinyCmdType, StringBuilder info);

    private const string dllName = "iot_sdk.dll";

    /// <summary>
    /// Holding the registered delegate in this static field keeps it reachable, so the garbage
    /// collector does not reclaim it while native code still holds its function pointer.
    /// </summary>
    public static Duplex_CallbackDelegate m_pCbDragonfly;

    /// <summary>
    /// CharSet.Ansi marshals info as a null-terminated string in the system ANSI code page.
    /// </summary>
    [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "alipay_iot_tinycmd_COM_send_async")]
    public static extern int AsyncSend2Com(int tinyCmdType, string info);

    [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "alipay_iot_tinycmd_HID_send_async")]
    public static extern int AsyncSend2Hid(int tinyCmdType, string info);

    [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "alipay_iot_tinycmd_set_msg_listener")]
    public static extern void SetDragonflyCallback(Duplex_CallbackDelegate pCbDragonfly);
  }
}
