/*
 * Bridge back end built on the native SDK in AliTinyAPI. Construction registers QtTestCallback
 * with the native library. SendTinyCommand wraps a command's content as JSON and sends it over
 * each enabled channel, and the callback turns incoming short-JSON messages into DragonflyCommand
 * events. Members not overridden keep the no-op behaviour of FakeDragonflyService.
 */
using System;
using System.Text;
using Com.Obberex.IoT.Dragonfly.Model;
using Newtonsoft.Json;

namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  public class DragonflyWithCloudCompensateService : FakeDragonflyService
  {
    /// <summary>
    /// HID sending is on and serial sending off by default, until EnableUsbHid or EnableSerialPort
    /// changes them.
    /// </summary>
    private bool _enableUsbSerial = false;
    private bool _enableHid = true;

    public DragonflyWithCloudCompensateService()
    {
      // The delegate is stored in the static field before registration so it stays reachable while
      // native code holds its pointer. Constructing another instance replaces the registered
      // callback.
      AliTinyAPI.m_pCbDragonfly = QtTestCallback;
      AliTinyAPI.SetDragonflyCallback(AliTinyAPI.m_pCbDragonfly);
    }

    public delegate void DragonflyWithCloudInfoDelegate(DragonflyCommand command);

    public event DragonflyWithCloudInfoDelegate OnReceivedDragonflyWithCloudInfo;

    public override void EnableUsbHid(bool enable)
    {
      _enableHid = enable;
    }

    public override void EnableSerialPort(bool enable)
    {
      _enableUsbSerial = enable;
    }

    public override void SendTinyCommand(DragonflyCommand command)
    {
      var qtIoTCmd = new QtIoTJsonObject()
      {
        Target = "ix",
        Content = command.Content //根据Qt同事的说明，直接发送command.Content即可
      };
      string str = JsonConvert.SerializeObject(qtIoTCmd);
      DragonflyNativeMessageType type = DragonflyMessageConvert.ConvertToDragonflyNativeMessageType(command.MessageType);
      // With both flags on, the same payload goes out twice, once per channel; with both off,
      // nothing is sent.
      if (_enableUsbSerial)
      {
        AliTinyAPI.AsyncSend2Com((int) type, str);
      }
      if (_enableHid)
      {
        AliTinyAPI.AsyncSend2Hid((int) type, str);
      }
    }
    
    public void QtTestCallback(int tinyCmdType, StringBuilder info)
    {
      try
      {
        string str = info.ToString();
        var type = (DragonflyNativeMessageType) tinyCmdType;
        // Only non-empty CmdShortJson messages are forwarded, always as SmallHardware; other
        // types, and any message arriving with no subscriber, are dropped.
        if (OnReceivedDragonflyWithCloudInfo != null && !string.IsNullOrEmpty(str) && type == DragonflyNativeMessageType.CmdShortJson)
        {
          DragonflyMessageType chType = DragonflyMessageConvert.ConvertToDragonflyMessageType(type);
          OnReceivedDragonflyWithCloudInfo.Invoke(new DragonflyCommand(chType, str));
        }
      }
      catch (Exception ex)
      {
        // Exceptions, including those from subscriber code, are logged here instead of propagating
        // into the native code that invoked the callback.
        this.Error($"DragonflyWithCloudCompensateService: callback message {tinyCmdType} failed, error={ex}");
      }
    }
  }
}
