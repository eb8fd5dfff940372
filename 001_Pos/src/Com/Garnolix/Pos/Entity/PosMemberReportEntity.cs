namespace Com.Garnolix.Pos.Entity
{
    /// <summary>
    /// 会员数据展示（首页、收银、结算）
    /// </summary>
    public class PosMemberReportEntity : PosReportBaseEntity
    {
        /// <summary>
        /// 会员二维码【收银收集会员信息时使用】
        /// </summary>
        /// <value>The member qr code string.</value>
        public string MemberQrCodeStr { get; set; }

        /// <summary>
        /// 会员昵称【首页显示会员信息】
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// 会员绑定手机号【首页显示会员信息】
        /// </summary>
        /// <value>The member phone.</value>
        public string MemberPhone { get; set; }

        /// <summary>
        /// 会员余额，单位－元
        /// </summary>
        /// <value>The balanbce.</value>
        public decimal? Balanbce { get; set; }

        /// <summary>
        /// 会员卡号【首页显示会员信息】
        /// </summary>
        /// <value>The member no.</value>
        public string MemberNo { get; set; }

        /// <summary>
        /// 会员权益卡名字【收银页显示可抵扣的权益卡】
        /// </summary>
        /// <value>The name of the right card.</value>
        public string RightCardNmae { get; set; }

        /// <summary>
        /// 会员权益卡卡号【收银页使用权益卡支付使用】
        /// </summary>
        /// <value>The right card no.</value>
        public string RightCardNo { get; set; }

        /// <summary>
        /// 是否为最优惠权益卡，true为最优，false不为最优【收银页使用权益卡支付使用】
        /// </summary>
        /// <value><c>true</c> if this instance is best right card; otherwise, <c>false</c>.</value>
        public bool IsBestRightCard { get; set; }

        /// <summary>
        /// 是否为自动选择此权益卡true 为 自动选择，false为手动选择【收银时判断】
        /// </summary>
        /// <value><c>true</c> if this instance is auto choose; otherwise, <c>false</c>.</value>
        public bool IsAutoChoose { get; set; }
        /// <summary>
        /// 会员类型
        /// </summary>
        /// <value>The type of the member report.</value>
        public PosMemberReportType MemberReportType { get; set; }
    }
}
