// ReSharper disable once CheckNamespace

public enum FbPosCurrentTimeReportType
{
    // Visible
    Visible = 1, 
    
    // Hidden
    Hidden = 2
}
