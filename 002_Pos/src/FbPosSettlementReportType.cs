// ReSharper disable once CheckNamespace

public enum FbPosSettlementReportType
{
    // 支付成功
    Success = 1, 
    
    // 支付失败
    Fail = 2,

    // 支付失败 - 超时
    OverTime = 3,

    // 支付中
    Paying = 4,

    // 待结算
    WaitingForSettlement = 5
}
