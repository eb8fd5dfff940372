// ReSharper disable once CheckNamespace

public enum FbPosDisplayImageReportType
{
    // Close
    Close = 1, 
    
    // Open
    Open = 2
}
