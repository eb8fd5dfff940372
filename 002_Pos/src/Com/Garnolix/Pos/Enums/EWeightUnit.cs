namespace Com.Garnolix.Pos.Enums
{
    public enum EWeightUnit
    {
        /// <summary>
        /// 未定义
        /// </summary>
        NotDefined = 0,
        
        /// <summary>
        /// 千克
        /// </summary>
        Kilogram,
        
        /// <summary>
        /// 克
        /// </summary>
        Gram,
        
        /// <summary>
        /// 斤
        /// </summary>
        HalfKilogram,
        
        /// <summary>
        /// 两
        /// </summary>
        FiftyGrams
    }
}
