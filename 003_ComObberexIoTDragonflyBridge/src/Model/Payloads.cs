namespace Com.Obberex.IoT.Dragonfly.Model
{
  /// <summary>墙贴支付</summary>
  public class FsPay
  {
  }

  /// <summary>会员支付、充值</summary>
  public class MemberPay
  {
  }

  /// <summary>设备与应用信息</summary>
  public class FsApplicationInfo
  {
  }

  /// <summary>会员充值</summary>
  public class HkIoTMemberRecharge
  {
  }

  /// <summary>支付</summary>
  public class HkPay
  {
  }

  /// <summary>结算订单</summary>
  public class HkIoTSettlementOrder
  {
  }

  /// <summary>预约订单</summary>
  public class FsBookingOrder
  {
  }
}
