/*
 * Sets up the process-wide bridge that the rest of the program calls through DragonflyBridge. Init
 * picks one of two back ends: with EnableIotSdk it builds the native-SDK service, otherwise it
 * loads a CLR library from disk by reflection and takes its static Instance. Either way it
 * attaches a DragonflyEventProcessor that forwards device and message events to the host
 * callbacks, then publishes the back end wrapped in a logging proxy. Back ends are cached in
 * static fields, so later Init calls reuse them and only rewrap. Any exception during setup
 * installs a no-op FakeDragonflyService instead.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Castle.DynamicProxy;
using Com.Obberex.IoT.Dragonfly.Model;

namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  /// <summary>桥接初始化对象</summary>
  public class DragonflyBridgeInitializer
  {
    /// <summary>
    /// This object is only a receiver for the DragonflyBridgeLogger extension methods, which ignore
    /// it; Logger.Info(...) sends text to the host logger subscribed in Init.
    /// </summary>
    private static readonly object Logger = new object();

    private static DragonflyEventProcessor _eventProcessor;
    private static DragonflyEventProcessor.TinyMessageDelegate _tinyMessageDelegate;

    private static IDragonflyBridge _dragonflyBridge;
    private static DragonflyWithCloudCompensateService _dragonflyBridgeWithCloud;

    /// <summary>
    /// One shared generator lets Castle reuse its generated proxy type across Init calls.
    /// </summary>
    private static readonly ProxyGenerator ProxyGenerator = new ProxyGenerator();

    private const string ClrLibraryFileName = "Com.Obberex.IoT.Dragonfly.CLR.dll";

    /// <summary>实现对象</summary>
    public static IDragonflyBridge DragonflyBridge { get; private set; }

    /// <summary>
    /// Set from the resolved path even when the file then turns out to be missing.
    /// </summary>
    public static string ClrPath { get; private set; }

    /// <summary>经DragonflyBridgeInterceptor代理的桥接对象：记录每次调用，调用失败时记录日志后把异常抛给调用方</summary>
    private static IDragonflyBridge Intercepted(IDragonflyBridge bridge)
    {
      return ProxyGenerator.CreateInterfaceProxyWithTarget(bridge, new DragonflyBridgeInterceptor());
    }

    /// <summary>
    /// Resolves the CLR library path, then loads the assembly and reads the public static Instance
    /// property of its DragonflyCLR type. Example: with recognizeArch on a 64-bit process,
    /// IntPtr.Size is 8, so the candidate is BaseDirectory\x64\Com.Obberex.IoT.Dragonfly.CLR.dll.
    /// Without it, arch is empty and Path.Combine yields
    /// BaseDirectory\Com.Obberex.IoT.Dragonfly.CLR.dll.
    /// </summary>
    private static IDragonflyBridge DynamicLoadDragonflyBridge(bool recognizeArch = false)
    {
      string arch = "";
      if (recognizeArch)
      {
        bool is32bit = IntPtr.Size == 4;
        arch = is32bit ? "x86" : "x64";
      }
      
      string clrPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arch, ClrLibraryFileName);
      // When the base directory lacks the file, retry beside the executing assembly with the same
      // arch subfolder; the second existence check below decides whether loading goes on.
      if (!File.Exists(clrPath))
      {
        string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        if (!string.IsNullOrEmpty(directoryName))
        {
          clrPath = Path.Combine(directoryName, arch, ClrLibraryFileName);
        }
      }
      ClrPath = Path.GetDirectoryName(clrPath);

      if (!File.Exists(clrPath))
      {
        throw new FileNotFoundException($"未找到依赖文件{clrPath}");
      }

      Logger.Info($"Dynamic Load Df Linker Sdk, {clrPath}");

      Assembly assembly = Assembly.LoadFile(clrPath);
      Type type = assembly.GetType("Com.Obberex.IoT.Dragonfly.DragonflyCLR");
      PropertyInfo propertyInfo = type.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public);
      // If no such property exists, the null-conditional yields null instead of a bridge.
      return (IDragonflyBridge)propertyInfo?.GetValue(null, null);
    }

    /// <summary>
    /// Callbacks are optional: a null one leaves the processor's delegate unset, so that kind of
    /// event is dropped. A null config means both options are off, which selects the CLR-library
    /// path with no arch subfolder.
    /// </summary>
    public static void Init(
      BridgeLogger logger, DragonflyEventProcessor.TinyMessageDelegate tinyMessageCallback = null,
      DragonflyEventProcessor.DeviceConnectionMsgDelegate notificationCallback = null,
      DragonflyBridgeConfig config = null)
    {
      try
      {
        if (config == null) config = new DragonflyBridgeConfig();
        
        if (config.EnableIotSdk)
        {
          if (null == _dragonflyBridgeWithCloud)
          {
            // Removing before adding keeps the same logger delegate from being subscribed twice.
            DragonflyBridgeLogger.Log -= logger;
            DragonflyBridgeLogger.Log += logger;
            
            Logger.Info($"Load DragonflyBridge & DragonflyWithCloudCompensateService（IoTSdk）..");

            _dragonflyBridgeWithCloud = new DragonflyWithCloudCompensateService();

            string ver = _dragonflyBridgeWithCloud.GetSdkVersion();
            Logger.Info(ver);

            // Log lines raised by the back end are forwarded at Info level whatever their own
            // level.
            _dragonflyBridgeWithCloud.OnReceivedLogger += (level, data) => Logger.Info(data);

            _eventProcessor = new DragonflyEventProcessor(_dragonflyBridgeWithCloud);

            if (null != notificationCallback)
            {
              _eventProcessor.DeviceConnectionMsgInvoke = notificationCallback;
            }

            if (null != tinyMessageCallback)
            {
              _eventProcessor.TinyMessageInvoke = tinyMessageCallback;
              _tinyMessageDelegate = tinyMessageCallback;
              // The SDK service delivers incoming messages through this event;
              // ReceiveDragonflyTinyMessage relays them to the stored callback. Remove-then-add
              // avoids a double subscription.
              _dragonflyBridgeWithCloud.OnReceivedDragonflyWithCloudInfo -= ReceiveDragonflyTinyMessage;
              _dragonflyBridgeWithCloud.OnReceivedDragonflyWithCloudInfo += ReceiveDragonflyTinyMessage;
            }
          }

          // Runs on every Init in SDK mode, even when the service already existed, so the
          // published proxy always targets the cached instance.
          DragonflyBridge = Intercepted(_dragonflyBridgeWithCloud);

          // After a 2-second delay on a pool thread, reports a synthetic "DeviceConnected" to the
          // host so the SDK channel appears as a connected device; this happens on every call in
          // this mode.
          Task.Factory.StartNew(() =>
          {
            System.Threading.Thread.Sleep(2000);
            //通知Dragonfly连接已连通
            DeviceInfo connectionInfo = new DeviceInfo()
            {
              BaudRate = 0,
              DevDescriptor = "IoTSdk",
              Device = "IoTSdk",
              DeviceMask = 0,
              Manufactor = "Ant Financial(Hang Zhou) Network Technology Co., Ltd.",
              Product = "Alipay IoTSdk",
              VendorId = 0,
              ProductId = 0,
              SerialNumber = "",
            };
            // If no notification callback was ever supplied, the event is dropped.
            _eventProcessor.DeviceConnectionMsgInvoke?.Invoke("DeviceConnected", connectionInfo);
          });

          // Returning here skips the CLR path, so only one back end is published.
          return;
        }

        // The CLR back end is created only once. Later calls, even with different callbacks, keep
        // the first processor and its callbacks and only rebuild the proxy.
        if (null == _dragonflyBridge)
        {
          DragonflyBridgeLogger.Log -= logger;
          DragonflyBridgeLogger.Log += logger;
          
          Logger.Info($"Load DragonflyBridge & Linker Sdk ({(config.EnableX64ArchRecognize ? "x64" : "x86")})..");

          // A missing file or a failed load throws here and lands in the catch below.
          _dragonflyBridge = DynamicLoadDragonflyBridge(config.EnableX64ArchRecognize);

          string ver = _dragonflyBridge.GetSdkVersion();
          Logger.Info(ver);

          _dragonflyBridge.OnReceivedLogger += (level, data) => Logger.Info(data);

          _eventProcessor = new DragonflyEventProcessor(_dragonflyBridge);

          if (null != notificationCallback)
          {
            _eventProcessor.DeviceConnectionMsgInvoke = notificationCallback;
          }

          if (null != tinyMessageCallback)
          {
            _eventProcessor.TinyMessageInvoke = tinyMessageCallback;
          }
        }

        DragonflyBridge = Intercepted(_dragonflyBridge);
      }
      catch (Exception e)
      {
        // After a failure DragonflyBridge is still non-null: calls go to a FakeDragonflyService
        // that does nothing and returns null.
        Logger.Error($"DragonflyBridgeInitializer init Failed, {e}");
        Logger.Info("Downgrade to backup => Plan B");
        DragonflyBridge = Intercepted(new FakeDragonflyService());
      }
    }

    public static void Init(
      BridgeLogger logger, DragonflyEventProcessor.TinyMessageDelegate tinyMessageCallback = null,
      DragonflyEventProcessor.DeviceConnectionMsgDelegate notificationCallback = null, bool isCloud = false,
      FsApplicationInfo applicationInfo = null
    )
    {
      // Maps isCloud to EnableIotSdk, with arch recognition off.
      Init(logger, tinyMessageCallback, notificationCallback, new DragonflyBridgeConfig(){EnableIotSdk = isCloud, EnableX64ArchRecognize = false});
    }

    public static void EnableUsbHid(bool enable)
    {
      // Before Init, DragonflyBridge is null and this call does nothing; after Init, it goes
      // through the logging proxy.
      DragonflyBridge?.EnableUsbHid(enable);
    }

    public static void EnableUsbSerial(bool enable)
    {
      DragonflyBridge?.EnableSerialPort(enable);
    }

    private static void ReceiveDragonflyTinyMessage(DragonflyCommand command)
    {
      // This handler is subscribed only when a tiny-message callback was passed, so
      // _tinyMessageDelegate is set whenever it runs.
      _tinyMessageDelegate.Invoke(command.MessageType, command.Content);
    }
  }
}
