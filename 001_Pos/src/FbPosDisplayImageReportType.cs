public enum FbPosDisplayImageReportType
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
