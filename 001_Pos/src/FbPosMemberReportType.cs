public enum FbPosMemberReportType
{
    /// <summary>
    /// 输入会员信息
    /// </summary>
    InputMemberInfo = 1,

    /// <summary>
    /// 取消会员信息
    /// </summary>
    CancelMemberInfo,

    /// <summary>
    /// 展示二维码
    /// </summary>
    ShowQRCode,

    /// <summary>
    /// 关闭二维码
    /// </summary>
    CloseQRCode,

    /// <summary>
    /// 展示"绑定会员"二维码
    /// </summary>
    ShowBindMemberQRCode
}
