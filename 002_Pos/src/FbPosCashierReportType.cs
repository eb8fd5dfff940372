// ReSharper disable once CheckNamespace

public enum FbPosCashierReportType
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
