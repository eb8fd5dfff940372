public enum FbPosCurrentTimeReportType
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
