using System.Collections.Generic;

namespace Com.Garnolix.Pos.Entity
{
    /// <summary>
    /// 顾客屏图片显示结构实体
    /// </summary>
    public class PosDisplayImageReportEntity : PosReportBaseEntity
    {

        /// <summary>
        /// 图片尺寸，推荐尺寸为1920px X 1080px
        /// 各图片的格式应为一致，否则会导致布局缩放问题
        /// </summary>
        public string Size { get; set; }

        /// <summary>
        /// 图片轮播速度
        /// </summary>
        public int? SwiperSpeed { get; set; }

        /// <summary>
        /// 图片地址列表。
        /// </summary>
        public List<string> ImgList { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTimeStr { get; set; }

        /// <summary>
        /// 展示消息类型
        /// </summary>
        /// <value>The type of the display image report.</value>
        public PosDisplayImageReportType DisplayImageReportType { get; set; }
    }
}
