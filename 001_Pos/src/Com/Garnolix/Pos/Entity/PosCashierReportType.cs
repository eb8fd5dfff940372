namespace Com.Garnolix.Pos.Entity
{
    public enum PosCashierReportType
    {
        /// <summary>
        /// 添加商品
        /// </summary>
        Add = 1,
        
        /// <summary>
        /// 移除商品
        /// </summary>
        Removed ,

        /// <summary>
        /// 清空
        /// </summary>
        Clear,
        
        /// <summary>
        /// 修改
        /// </summary>
        Modify,
        
        /// <summary>
        /// 添加商品列表
        /// </summary>
        AddList
    }
}
