/*
 * Names cashier report actions with explicit values 1 to 5, the same as FbPosCashierReportType.
 */
using System.Diagnostics.CodeAnalysis;

namespace Com.Garnolix.Pos.Entity
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum PosCashierReportType
    {
        // Add
        Add = 1, 
    
        // Removed - 支持多选
        Removed =2 ,
    
        // Clear
        Clear = 3, 
    
        // Modify
        Modify = 4,
    
        // Add - 批量添加商品
        AddList = 5,
    }
}
