/*
 * Member display actions numbered 1 to 5: entering or cancelling member info, and showing or
 * hiding QR codes.
 */
using System.Diagnostics.CodeAnalysis;

namespace Com.Garnolix.Pos.Entity
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum PosMemberReportType
    {
        // 输入会员信息
        InputMemberInfo = 1,
    
        // 取消会员信息
        CancelMemberInfo = 2,
    
        // 显示认证会员信息二维码
        ShowQRCode = 3,
    
        // 隐藏认证会员信息二维码
        CloseQRCode = 4,
    
        // 显示绑定二维码
        ShowBindMemberQRCode = 5
    }
}
