/*
 * Builds DragonflyCommand objects for the device link. Most factories pass a type string and a
 * payload object to CreateFbIoTCommand, which wraps them in an FsIoTObjectCommand and hands it to
 * DragonflyIoTCommand.CreateFbIoTCommand. QtPay instead serializes its payload into a JSON-string
 * command through CreateQtIoTCommand. A few fixed commands are built once and held in static
 * fields.
 */
using Com.Obberex.IoT.Dragonfly.Model;
using Newtonsoft.Json;

namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  /// <summary>Dragonfly指令构造器</summary>
  public class DragonflyCommandConstructor
  {
    /// <summary>
    /// These are built once during type initialization, and every caller shares the same instances
    /// rather than getting fresh ones.
    /// </summary>
    public static DragonflyCommand ConnectionCheckCommand = ConnectionCheck();
    public static DragonflyCommand PhysicalCancelCommand = CancelCommand(true);
    public static DragonflyCommand AttemptCancelCommand = CancelCommand(false);
    /// <summary>
    /// A ServerPush message with empty content.
    /// </summary>
    public static DragonflyCommand SettingsCommand = CreateSettingsCommand();
    public static DragonflyCommand FaceScanCommand = CreateFaceScanCommand();

    //constructs
    private static DragonflyCommand ConnectionCheck()
    {
      var fsCommand = new FsIoTObjectCommand("CONNECTION_TEST", new object());
      return new DragonflyIoTCommand(fsCommand);
    }

    private static DragonflyCommand CancelCommand(bool physical = true)
    {
      return new DragonflyCancelCommand(physical);
    }
    
    /// <summary>创建DragonflyCommand对象</summary>
    /// <returns></returns>
    private static DragonflyCommand CreateSettingsCommand()
    {
      return new DragonflyCommand(DragonflyMessageType.ServerPush, "");
    }

    /// <summary>墙贴支付</summary>
    /// <param name="bizNo">商户订单号</param>
    /// <param name="totalAmount">订单金额</param>
    /// <returns></returns>
    public static DragonflyCommand QtPay(string bizNo, decimal totalAmount)
    {
      // "F2" formats with two decimals in the current culture: 12.5m becomes "12.50" and 3.456m
      // becomes "3.46", and a culture with a comma separator gives "12,50".
      QtPayCommand command = new QtPayCommand()
      {
        BizNo = bizNo, TotalAmount = totalAmount.ToString("F2")
      };

      return CreateQtIoTCommand(command);
    }

    /// <summary>墙贴支付</summary>
    /// <param name="entity"></param>
    public static DragonflyIoTCommand Pay(FsPay entity)
    {
      // Sends the same "PAY" type string as the HkPay overload below; the compiler picks the
      // overload by the argument's static type.
      return CreateFbIoTCommand("PAY", entity);
    }
    
    /// <summary>墙贴开通会员</summary>
    /// <returns></returns>
    public static DragonflyIoTCommand OpenMember(FsPay entity)
    {
      return CreateFbIoTCommand("FACE_AUTH", entity);
    }
    
    /// <summary>墙贴会员充值</summary>
    /// <returns></returns>
    public static DragonflyIoTCommand MemberRecharge(MemberPay entity)
    {
      // Sends the same "MEMBER_RECHARGE" type string as the HkIoTMemberRecharge overload further
      // down; only the payload type differs.
      return CreateFbIoTCommand("MEMBER_RECHARGE", entity);
    }
    
    /// <summary>墙贴会员支付</summary>
    /// <returns></returns>
    public static DragonflyIoTCommand MemberPay(MemberPay entity)
    {
      return CreateFbIoTCommand("MEMBER_PAY", entity);
    }
    
    
    /// <summary>上传设备信息</summary>
    /// <param name="application"></param>
    /// <returns></returns>
    public static DragonflyIoTCommand UploadApplicationInfo(FsApplicationInfo application)
    {
      return CreateFbIoTCommand("UPLOAD_DEVICE_INFO", application);
    }
    
    //创建wallpaper指令模板
    public static DragonflyIoTCommand CreateFbIoTCommand(string fsType, object fsData)
    {
      // All the Fb-style factories above and below pass through here, so the type string alone
      // names the operation the device should perform.
      FsIoTObjectCommand command = new FsIoTObjectCommand(fsType, fsData);
      return DragonflyIoTCommand.CreateFbIoTCommand(command);
    }

    //创建Qt指令模板
    public static DragonflyCommand CreateQtIoTCommand(object cmd)
    {
      // Only Content is set, so Target keeps its default, unlike SendTinyCommand in the SDK
      // service, which sets "ix".
      var fbCommand = new QtIoTJsonObject()
      {
        Content = cmd
      };
      // The whole wrapper is serialized, so the resulting command carries JSON text whose content
      // holds the BizNo and TotalAmount values.
      string str = JsonConvert.SerializeObject(fbCommand);

      return new DragonflyCommand(str);
    }

    private static DragonflyCommand CreateFaceScanCommand()
    {
      return new DragonflyCommand(DragonflyMessageType.ListenFace, "");
    }
    
    /// <summary>FACE-SDKAndroid平板后退事件</summary>
    /// <returns></returns>
    public static DragonflyIoTCommand GoBack()
    {
      // Uses an empty object as the payload, the same as CONNECTION_TEST.
      return CreateFbIoTCommand("GO_BACK", new object());
    }
    
    /// <summary>Android平板上传会员页展示推送图</summary>
    /// <param name="application"></param>
    /// <returns></returns>
    public static DragonflyIoTCommand MemberMessage(FsApplicationInfo application)
    {
      return CreateFbIoTCommand("MEMBER_MESSAGE", application);
    }
    
    /// <summary>会员充值</summary>
    /// <param name="hkIoTMemberRecharge"></param>
    /// <returns></returns>
    public static DragonflyIoTCommand MemberRecharge(HkIoTMemberRecharge hkIoTMemberRecharge)
    {
      return CreateFbIoTCommand("MEMBER_RECHARGE", hkIoTMemberRecharge);
    }
    
    /// <summary>支付</summary>
    /// <param name="entity"></param>
    public static DragonflyIoTCommand Pay(HkPay entity)
    {
      return CreateFbIoTCommand("PAY", entity);
    }
    
    /// <summary>结算订单</summary>
    public static DragonflyIoTCommand SettlementOrder(HkIoTSettlementOrder entity)
    {
      return CreateFbIoTCommand("SETTLEMENT_ORDER", entity);
    }

    /// <summary>提交预约订单</summary>
    /// <param name="bookingOrder"></param>
    /// <returns></returns>
    public static DragonflyIoTCommand TakeOrder(FsBookingOrder bookingOrder)
    {
      return CreateFbIoTCommand("BOOKING", bookingOrder);
    }
    
    /// <summary>接收预约订单成功消息</summary>
    /// <param name="takeOrderCount"></param>
    /// <returns></returns>
    public static DragonflyCommand TakeOrderResult(int takeOrderCount)
    {
        // An anonymous object with lower-case property names count and status, where status is
        // always true.
        var command = new
        {
            count = takeOrderCount,
            status = true
        };
        return CreateFbIoTCommand("BOOKING_SUCCESS", command);
    }
  }
}
