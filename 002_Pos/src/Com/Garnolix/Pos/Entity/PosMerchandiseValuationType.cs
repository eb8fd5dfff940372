/*
 * Merchandise pricing method: by quantity is 1, by weight is 2.
 */
using System.Diagnostics.CodeAnalysis;

namespace Com.Garnolix.Pos.Entity
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum PosMerchandiseValuationType
    {
        // 按照数量计价
        ByQuantity = 1, 
    
        // 按照重量计价
        ByWeight = 2
    }
}
