namespace Com.Garnolix.Pos.Enums
{
    /// <summary>
    /// 计价方式
    /// </summary>
    public enum EValuationType
    {
        UnKnown = 0,
        
        /// <summary>
        /// 按数量计量
        /// </summary>
        ByQuantity,

        /// <summary>
        /// 按重量计量
        /// </summary>
        ByWeight
    }
}
