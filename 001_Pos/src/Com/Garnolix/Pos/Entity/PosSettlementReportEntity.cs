namespace Com.Garnolix.Pos.Entity
{
    /// <summary>
    /// 收银支付完成的结算页面信息展示
    /// </summary>
    public class PosSettlementReportEntity : PosReportBaseEntity
    {
        /// <summary>
        /// 实际付款价格
        /// </summary>
        /// <value>The actually amount.</value>
        public decimal? ActuallyAmount { get; set; }

        /// <summary>
        /// 折扣（单品折扣）金额
        /// </summary>
        /// <value>The discount amount.</value>
        public decimal? DiscountAmount { get; set; }

        /// <summary>
        /// 是否会员扣费
        /// </summary>
        /// <value><c>true</c> if this instance is member charge; otherwise, <c>false</c>.</value>
        public bool IsMemberCharge { get; set; }

        /// <summary>
        /// 同款折扣 （50%写5）
        /// </summary>
        /// <value>The discount value.</value>
        public decimal DiscountValue { get; set; }

        /// <summary>
        /// 结算类型
        /// </summary>
        /// <value>The type of the settlement report.</value>
        public PosSettlementReportType SettlementReportType { get; set; }

        /// <summary>
        /// 结算是否显示余额抵扣行 true显示 false不显示
        /// </summary>
        /// <value><c>true</c> if [settlement page show member balance discout]; otherwise, <c>false</c>.</value>
        public bool SettlementPageShowMemberBalanceDiscout { get; set; }

        /// <summary>
        /// 假设的价格，订单位展示的总金额
        /// </summary>
        /// <value>The should total amount.</value>
        public decimal? ShouldTotalAmount { get; set; }
    }
}
