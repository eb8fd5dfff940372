namespace Com.Garnolix.Pos.Entity
{
    public enum PosMerchandiseValuationType
    {
        /// <summary>
        /// 按数量计价
        /// </summary>
        ByQuantity = 1,

        /// <summary>
        /// 按重量计价
        /// </summary>
        ByWeight = 2
    }
}
