namespace Com.Garnolix.Pos.Entity
{
    public enum PosDisplayImageReportType
    {
        /// <summary>
        /// 关闭
        /// </summary>
        Close = 1,
        
        /// <summary>
        /// 打开
        /// </summary>
        Open
    }
}
