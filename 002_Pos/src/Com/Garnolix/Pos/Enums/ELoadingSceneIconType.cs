/*
 * Icon choices for the loading scene, starting with Default at 0.
 */
namespace Com.Garnolix.Pos.Enums
{
    public enum ELoadingSceneIconType
    {
        // 默认
        Default = 0,
        // 支付中
        Paying,
        // 手机动画
        CellPhone,
    }
}
