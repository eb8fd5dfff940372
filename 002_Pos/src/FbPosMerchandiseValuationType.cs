// ReSharper disable once CheckNamespace

public enum FbPosMerchandiseValuationType
{
    // 按照数量计价
    ByQuantity = 1, 
    
    // 按照重量计价
    ByWeight = 2
}
