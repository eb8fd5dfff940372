namespace Com.Garnolix.Pos.Entity
{
    public enum PosCurrentTimeReportType
    {
        /// <summary>
        /// 可显示的
        /// </summary>
        Visible = 1,
        
        /// <summary>
        /// 隐藏的
        /// </summary>
        Hidden
    }
}
