using System;

namespace Com.Garnolix.Pos.Entity
{
    /// <summary>
    /// 当前时间数据实体
    /// 原始字段 pojo
    /// </summary>
    public class PosCurrentTimeReportEntity : PosReportBaseEntity
    {
        /// <summary>
        /// 当前时间
        /// </summary>
        /// <value>The time.</value>
        public DateTime Time { get; set; }

        /// <summary>
        /// 时间所在页面显示的类型： 订单时间、营业开始时间、营业结束时间
        /// </summary>
        /// <value>The type of the current time report.</value>
        public PosCurrentTimeReportType CurrentTimeReportType { get; set; }
    }
}
