namespace Com.Garnolix.Pos.Entity
{
    public enum PosSettlementReportType
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 1,

        /// <summary>
        /// 失败
        /// </summary>
        Fail,

        /// <summary>
        /// 超时
        /// </summary>
        OverTime,

        /// <summary>
        /// 正在支付
        /// </summary>
        Paying,

        /// <summary>
        /// 等待结算
        /// </summary>
        WaitingForSettlement
    }
}
