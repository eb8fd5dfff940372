/*
 * Holds scale display settings on top of the shared report fields and is sent through
 * ClientManager.PosConfigReport.
 */
namespace Com.Garnolix.Pos.Entity
{
    public class PosConfigReportEntity : PosReportBaseEntity
    {
        //是否显示称重数字
        public bool ShowScaleWeightNumber { get; set; }

        //称重单位
        public string ScaleWeightUnit { get; set; }

        //顾显是否默认显示称重，true为默认显示称重页面
        public bool CustomeAlwaysShowScale { get; set; }
    }
}
