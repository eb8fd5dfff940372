namespace Com.Garnolix.Pos.Entity
{
    /// <summary>
    /// 顾客屏BaseEntity
    /// </summary>
    public class PosReportBaseEntity
    {
        /// <summary>
        /// 定制使用
        /// </summary>
        /// <value>The is off line.</value>
        public bool? IsOffLine { get; set; }

        /// <summary>
        /// 定制使用
        /// </summary>
        /// <value>The gs uid.</value>
        public string GsUid { get; set; }

        /// <summary>
        /// 定制使用
        /// </summary>
        /// <value>The gs store identifier.</value>
        public string GsStoreId { get; set; }
    }
}
